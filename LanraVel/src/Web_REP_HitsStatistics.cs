/*
 * A serializable record of the hit count for one INFOCODE, holding the count as a long and the
 * time of the last change. Its members only store values; nothing here increments TotalCount or
 * updates LastModifyDate.
 */
using System;

namespace LanraVel
{
    [Serializable]
    public class Web_REP_HitsStatistics
    {
        #region fields/properties
        private string infocode;

        /// <summary>
        /// 点击率编号
        /// 关联word.ds_kindword 的Infocode
        /// </summary>
        public string INFOCODE
        {
            get { return infocode; }
            set { infocode = value; }
        }

        /// <summary>
        /// A long, so counts beyond the int range are held without overflow.
        /// </summary>
        private long totalCount;

        /// <summary>
        /// 点击率
        /// </summary>
        public long TotalCount
        {
            get { return totalCount; }
            set { totalCount = value; }
        }

        private DateTime lastModifyDate;

        /// <summary>
        /// 点击点击率信息的时间
        /// </summary>
        public DateTime LastModifyDate
        {
            get { return lastModifyDate; }
            set { lastModifyDate = value; }
        }
        #endregion
    }
}
