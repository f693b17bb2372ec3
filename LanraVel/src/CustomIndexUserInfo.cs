/*
 * Holds one user's custom index settings as a serializable record: a user ID, creation and
 * modification times, and four opaque strings for stock, fund, bond and future index data. Every
 * member is a plain get/set pair with no checks, so null strings and unset dates
 * (DateTime.MinValue) pass through unchanged.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// The Serializable attribute makes the runtime serializers copy every private field, so
    /// renaming or retyping a field changes the serialized form.
    /// </summary>
    [Serializable]
    public class CustomIndexUserInfo
    {
        private string userID;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }


        private DateTime createDate;
        /// <summary>
        /// 创建的日期
        /// </summary>
        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        private DateTime modifyDate;
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyDate
        {
            get { return modifyDate; }
            set { modifyDate = value; }
        }

        /// <summary>
        /// Kept as a raw string; nothing in this class parses or validates its content.
        /// </summary>
        private string stockIndexData;
        /// <summary>
        /// 股票指数信息
        /// </summary>
        public string StockIndexData
        {
            get { return stockIndexData; }
            set { stockIndexData = value; }
        }

        private string fundIndexData;

        /// <summary>
        /// 基金指数信息
        /// </summary>
        public string FundIndexData
        {
            get { return fundIndexData; }
            set { fundIndexData = value; }
        }

        private string bondIndexData;

        /// <summary>
        /// 债券指数信息
        /// </summary>
        public string BondIndexData
        {
            get { return bondIndexData; }
            set { bondIndexData = value; }
        }

        private string futureIndexData;
        /// <summary>
        /// 期货指数信息
        /// </summary>
        public string FutureIndexData
        {
            get { return futureIndexData; }
            set { futureIndexData = value; }
        }
    }
}
