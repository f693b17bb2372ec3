/*
 * Links a sector code to a DataTable of its constituents and an update time, stored as
 * [Serializable] plain properties.
 */
using System;
using System.Data;

namespace LanraVel
{
    /// <summary>
    /// 板块成份实体
    /// </summary>
    [Serializable]
    public class SecuritySectorEntity
    {
        private string _blockSectorCode;
        /// <summary>
        /// A fresh instance reports DateTime.MinValue until DtUpdate is set.
        /// </summary>
        private DateTime _dtUpdate = DateTime.MinValue;
        /// <summary>
        /// The table stays null until assigned, and the property returns the same DataTable
        /// reference that was set.
        /// </summary>
        private DataTable _sectorSecurityTable;

        /// <summary>
        /// 板块代码
        /// </summary>
        public string BlockSectorCode
        {
            get { return _blockSectorCode; }
            set { _blockSectorCode = value; }
        }

        /// <summary>
        /// 板块成份表
        /// </summary>
        public DataTable SectorSecurityTable
        {
            get { return _sectorSecurityTable; }
            set { _sectorSecurityTable = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime DtUpdate
        {
            get { return _dtUpdate; }
            set { _dtUpdate = value; }
        }
    }
}
