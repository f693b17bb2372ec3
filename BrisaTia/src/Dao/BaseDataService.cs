/*
 * Keeps BindingType lists in step with block edits: AddToBlockTree appends entries and collapses
 * duplicates through GetDistinctBindTypeAccordingId, UpdateBlockTree swaps entries by ID, and
 * DeleteBlockTree removes entries by ID. All three change the caller's source list in place.
 * GetUniques is a generic helper that instead keeps only the values seen exactly once.
 */
using System.Collections.Generic;
using GalraNix.Entity;
using System.Data;

namespace BrisaTia.Dao
{
    public class BaseDataService
    {       
        public DataTable GetDataSource(string sourceId)
        {
            return null;
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="wantToAddEntity">要添加的节点</param>
        /// <param name="sourceEntity">原始数据</param>
        /// <returns>去重复后的数据</returns>
        public List<BindingType> AddToBlockTree(List<BindingType> wantToAddEntity, List<BindingType> sourceEntity)
        {
            // The caller's sourceEntity grows by every added item, duplicates included, while the
            // returned list is a separate, deduplicated one; a null argument throws here.
            sourceEntity.AddRange(wantToAddEntity);
            return GetDistinctBindTypeAccordingId(sourceEntity);
        }

        /// <summary>
        /// 按指定条件去重复
        /// </summary>
        /// <returns></returns>
        static IEnumerable<T> GetUniques<T>(IEnumerable<T> things)
        {
            // Counts each value under T's Equals and GetHashCode and yields only those counted
            // exactly once, so [x, y, x] yields just y; the body runs lazily, when the result is
            // enumerated.
            var map = new Dictionary<T, int>();
            foreach (var thing in things)
            {
                int count;
                if (map.TryGetValue(thing, out count))
                {
                    map[thing] = ++count;
                }
                else
                {
                    map.Add(thing, 1);
                }
            }

            foreach (var pair in map)
                if (pair.Value == 1)
                    yield return pair.Key;
        }

        /// <summary>
        /// Keeps each entry once; equality is BindingType's Equals and GetHashCode, not the ID
        /// the name mentions.
        /// </summary>
        private List<BindingType> GetDistinctBindTypeAccordingId(List<BindingType> sourceEntity)
        {
            var unionList = new List<BindingType>();
            // A null entry throws ArgumentNullException, because it cannot be a dictionary key.
            var map = new Dictionary<BindingType, int>();
            foreach (var entity in sourceEntity)
            {
                int distinctCount;
                if (map.TryGetValue(entity, out distinctCount))
                {
                    map[entity] = ++distinctCount;
                }
                else
                {
                    map.Add(entity, 1);
                }
            }
            // Each key has a count of at least 1, so every distinct entry is kept once: [a, b, a]
            // counts a twice and b once, and returns a and b.
            foreach (var pair in map)
                if (pair.Value >= 1)
                    unionList.Add(pair.Key);
            return unionList;
        }

        /// <summary>
        /// 更新块属性
        /// </summary>
        /// <param name="sourceEntity"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public List<BindingType> UpdateBlockTree(List<BindingType> sourceEntity, BindingType entity)
        {
            for (int i = 0; i < sourceEntity.Count; i++)
            {
                // Every element with a matching ID is replaced, not just the first; with no match
                // the list comes back unchanged.
                if (sourceEntity[i].ID == entity.ID)
                {
                    sourceEntity[i] = entity;
                }
            }
            return sourceEntity;
        }

        /// <summary>
        /// 删除块
        /// </summary>
        /// <param name="wantToDelEntity"></param>
        /// <param name="sourceEntity"></param>
        /// <returns></returns>
        public List<BindingType> DeleteBlockTree(List<BindingType> wantToDelEntity, List<BindingType> sourceEntity)
        {
            foreach (var entity in wantToDelEntity)
            {
                // Each entry removes all source elements sharing its ID; IDs with no match are
                // ignored.
                sourceEntity.RemoveAll(entityNode => entityNode.ID == entity.ID);
            }
            return sourceEntity;
        }      
    }
}
