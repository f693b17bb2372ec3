/*
 * A serializable sector category node with a code, a name, its parent's code and an int user flag.
 * The constructor sets the strings to empty rather than null and the flag to 0, so a new instance
 * reads as blank.
 */
using System;

namespace LanraVel
{
    [Serializable]
    public class SectorCategory
    {
        private string _sectorCategoryCode;
        private string _sectorCategoryName;
        private string _sectorParentCategoryCode;
        private int _isUser;
        public string SectorCategoryCode { get { return _sectorCategoryCode; } set { _sectorCategoryCode = value; } }
        public string SectorCategoryName { get { return _sectorCategoryName; } set { _sectorCategoryName = value; } }
        public string SectorParentCategoryCode { get { return _sectorParentCategoryCode; } set { _sectorParentCategoryCode = value; } }
        public int IsUser { get { return _isUser; } set { _isUser = value; } }

        /// <summary>
        /// Empty strings here mean callers can compare or concatenate without null checks.
        /// </summary>
        public SectorCategory()
        {
            _sectorCategoryCode = "";
            _sectorCategoryName = "";
            _sectorParentCategoryCode = "";
            _isUser = 0;
        }
    }
}
