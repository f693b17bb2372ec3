/*
 * Keeps an in-memory list of BindingType entries in step with additions, replacements and
 * removals. AddToBlockTree appends the new entries to the source list and then collapses repeats
 * with a dictionary counting pass. UpdateBlockTree swaps in an entry wherever the ID matches, and
 * DeleteBlockTree drops every entry that shares an ID with one to remove. Update and delete change
 * the passed-in list and return it, so callers holding that list see the change.
 */
using System.Collections.Generic;
using QuateMex.Helper;
using System.Data;
using GalraNix.Entity;
using CyriTo;
using GalraNix.Helper;
using WcfServices;

namespace BrisaTia.Dao
{
    public class BaseDataService
    {
        public DataTable GetDataSource(string sourceId)
        {
            DataTable result = null;

            return result;
        }

        /// <summary>
        /// The source list grows in place before deduplication. After the call it still holds the
        /// added entries, repeats included, while the returned list is a separate one.
        /// </summary>
        public List<BindingType> AddToBlockTree(List<BindingType> wantToAddEntity, List<BindingType> sourceEntity)
        {
            sourceEntity.AddRange(wantToAddEntity);
            // Entries occurring more than once are kept once, so adding an entry already
            // present leaves it in the result.
            List<BindingType> entityList = GetDistinctBindTypeAccordingId(sourceEntity);
            return entityList;
        }

        private static IEnumerable<T> GetUniques<T>(IEnumerable<T> things)
        {
            Dictionary<T, int> occurrences = new Dictionary<T, int>();

            foreach (var thing in things)
            {
                int count;
                if (occurrences.TryGetValue(thing, out count))
                    occurrences[thing] = count + 1;
                else
                    occurrences.Add(thing, 1);
            }

            foreach (var item in occurrences)
                if (item.Value == 1)
                    yield return item.Key;
        }

        /// <summary>
        /// Counts each entry under the dictionary's default equality for BindingType, then copies
        /// out every key, so an entry seen three times appears once. A null entry makes the
        /// dictionary throw.
        /// </summary>
        private List<BindingType> GetDistinctBindTypeAccordingId(List<BindingType> sourceEntity)
        {
            List<BindingType> distinctEntity = new List<BindingType>();

            Dictionary<BindingType, int> occurrences = new Dictionary<BindingType, int>();

            foreach (BindingType thing in sourceEntity)
            {
                int count;
                if (occurrences.TryGetValue(thing, out count))
                    occurrences[thing] = count + 1;
                else
                    occurrences.Add(thing, 1);
            }

            foreach (var item in occurrences)
                if (item.Value >= 1)
                    distinctEntity.Add(item.Key);

            return distinctEntity;
        }
      
        /// <summary>
        /// Replaces every position whose ID equals entity.ID, not just the first. With no match,
        /// the list comes back unchanged.
        /// </summary>
        public List<BindingType> UpdateBlockTree(List<BindingType> sourceEntity, BindingType entity)
        {
            for (int i = 0; i < sourceEntity.Count;i++)
            {
                if (sourceEntity[i].ID == entity.ID)
                {
                    sourceEntity[i] = entity;
                }
            }
            return sourceEntity;
        }

        /// <summary>
        /// Removal goes by ID alone, so every entry matching any ID in wantToDelEntity is dropped
        /// whatever its other fields hold. An empty removal list returns the source untouched.
        /// </summary>
        public List<BindingType> DeleteBlockTree(List<BindingType> wantToDelEntity, List<BindingType> sourceEntity)
        {
            foreach (var entity in wantToDelEntity)
            {
                sourceEntity.RemoveAll((entityNode) => (entityNode.ID == entity.ID));
            }
            return sourceEntity;
        }
    }

    //根据ID判断是否相同
    class SectorEntityComparer : IEqualityComparer<BindingType>
    {
        public bool Equals(BindingType r1, BindingType r2)
        {
            return r1.ID == r2.ID;
        }

        public int GetHashCode(BindingType obj)
        {
            return obj.ToString().GetHashCode();
        }
    }
}
