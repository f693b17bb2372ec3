namespace GalraNix.Entity
{
    public class SecurityObj
    {
        /// <summary>
        /// 证券代码
        /// </summary>
        private string secuCode;

        /// <summary>
        /// 内部证券代码
        /// </summary>
        private string emCode;

        /// <summary>
        /// 交易代码
        /// </summary>
        private string tradingCode;

        /// <summary>
        /// 交易所名称
        /// </summary>
        private string exchangeName;

        /// <summary>
        /// 证券简称
        /// </summary>
        private string secuAbbr;

        /// <summary>
        /// 中文拼音
        /// </summary>
        private string chiSpelling;

        /// <summary>
        /// 证券类别代码一级
        /// </summary>
        private int secuCategoryCodeI;

        /// <summary>
        /// 证券类别
        /// </summary>
        private string secuCategory;

        /// <summary>
        /// 证券代码
        /// </summary>
        public string SecuCode
        {
            get { return secuCode; }
            set { secuCode = value; }
        }

        /// <summary>
        /// 内部证券代码
        /// </summary>
        public string EmCode
        {
            get { return emCode; }
            set { emCode = value; }
        }

        /// <summary>
        /// 交易代码
        /// </summary>
        public string TradingCode
        {
            get { return tradingCode; }
            set { tradingCode = value; }
        }

        /// <summary>
        /// 交易所名称
        /// </summary>
        public string ExchangeName
        {
            get { return exchangeName; }
            set { exchangeName = value; }
        }

        /// <summary>
        /// 证券简称
        /// </summary>
        public string SecuAbbr
        {
            get { return secuAbbr; }
            set { secuAbbr = value; }
        }

        /// <summary>
        /// 中文拼音
        /// </summary>
        public string ChiSpelling
        {
            get { return chiSpelling; }
            set { chiSpelling = value; }
        }

        /// <summary>
        /// 证券类别代码一级
        /// </summary>
        public int SecuCategoryCodeII
        {
            get { return secuCategoryCodeI; }
            set { secuCategoryCodeI = value; }
        }

        /// <summary>
        /// 证券类别
        /// </summary>
        public string SecuCategory
        {
            get { return secuCategory; }
            set { secuCategory = value; }
        }
    }
}
