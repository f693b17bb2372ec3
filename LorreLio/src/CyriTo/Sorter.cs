/*
 * Defines a record of four string fields and a comparer that orders such records by their Spell
 * value. A List<OrgInstanceData>.Sort call given an OrgInstanceCompare would arrange items by
 * Spell.
 */
using System;
using System.Collections.Generic;

namespace CyriTo
{
    public class OrgInstanceData
    {
        /// <summary>
        /// The parameter order (id, name, prize, spell) is not the order in which the fields are
        /// assigned, so callers must pass name second.
        /// </summary>
        public OrgInstanceData(string id, string name, string prize, string spell)
        {
            this.id = id;
            this.prize = prize;
            this.name = name;
            this.spell = spell;
        }

        private string id;

        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        private string prize;

        public string Prize
        {
            get { return prize; }
            set { prize = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string spell;

        public string Spell
        {
            get { return spell; }
            set { spell = value; }
        }
    }

    public class OrgInstanceCompare : IComparer<OrgInstanceData>
    {
        #region IComparer<OrgInstanceData> 成员

        /// <summary>
        /// Uses string.CompareTo, which compares by the current culture rather than ordinally. It
        /// throws if x, y or x.Spell is null, while a null y.Spell sorts before any non-null value.
        /// Example: Spell "b" versus "a" gives a positive result, so "a" comes first.
        /// </summary>
        public int Compare(OrgInstanceData x, OrgInstanceData y)
        {
            return x.Spell.CompareTo(y.Spell);
        }

        #endregion
    }
}
