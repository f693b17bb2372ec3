/*
 * Describes one sector by its code, name, parent sector code, category code and an int field named
 * IsUser. All members are unchecked get/set pairs, so a new Sector has null strings and IsUser set
 * to 0.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 版块
    /// </summary>
    [Serializable]
    public class Sector
    {
        public Sector()
        { }

        private string _sectorCode;
        private string _sectorName;
        /// <summary>
        /// Holds a parent sector's code; nothing here checks that such a sector exists or that the
        /// chain of parents ends.
        /// </summary>
        private string _pSectorCode;
        private string _sectorCategoryCode;

        /// <summary>
        /// Any int is accepted, and no range is enforced.
        /// </summary>
        private int _isUser;

        /// <summary>
        /// 版块代码
        /// </summary>
        public string SectorCode
        {
            get { return _sectorCode; }
            set { _sectorCode = value; }
        }
        /// <summary>
        /// 版块名称
        /// </summary>
        public string SectorName
        {
            get { return _sectorName; }
            set { _sectorName = value; }
        }
        /// <summary>
        /// 父合代码
        /// </summary>
        public string PSectorCode
        {
            get { return _pSectorCode; }
            set { _pSectorCode = value; }
        }
        /// <summary>
        /// 版块级别
        /// </summary>
        public int IsUser
        {
            get { return _isUser; }
            set { _isUser = value; }
        }

        /// <summary>
        /// 版块分类
        /// </summary>
        public string SectorCategoryCode
        {
            get { return _sectorCategoryCode; }
            set { _sectorCategoryCode = value; }
        }
    }
}
