/*
 * A mutable record describing one security. It holds the security, EMC and trading codes, the
 * exchange, the abbreviation, the short pinyin spelling, and the category both as an integer and
 * as text. Each property reads and writes its own backing field, with no validation and no derived
 * values.
 */
namespace GalraNix.Entity
{
    /// <summary>
    /// 证券数据实体
    /// </summary>
    public class SecurityObj
    {
        private string secuCode;
        private string emCode;
        private string tradingCode;
        private string exchangeName;
        private string secuAbbr;
        private string chiSpelling;
        /// <summary>
        /// This int field backs the SecuCategoryCodeII property, though its name ends in a single
        /// I.
        /// </summary>
        private int secuCategoryCodeI;
        private string secuCategory;

        /// <summary>
        /// 证券代码
        /// </summary>
        public string SecuCode { get { return this.secuCode; } set { this.secuCode = value; } }
        /// <summary>
        /// EMC的CodeId
        /// </summary>
        public string EmCode { get { return this.emCode; } set { this.emCode = value; } }
        /// <summary>
        /// 交易代码
        /// </summary>
        public string TradingCode { get { return this.tradingCode; } set { this.tradingCode = value; } }
        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeName { get { return this.exchangeName; } set { this.exchangeName = value; } }
        /// <summary>
        /// 简称
        /// </summary>
        public string SecuAbbr { get { return this.secuAbbr; } set { this.secuAbbr = value; } }
        /// <summary>
        /// 简拼音
        /// </summary>
        public string ChiSpelling { get { return this.chiSpelling; } set { this.chiSpelling = value; } }
        /// <summary>
        /// 证券类型整数
        /// </summary>
        public int SecuCategoryCodeII { get { return this.secuCategoryCodeI; } set { this.secuCategoryCodeI = value; } }
        /// <summary>
        /// 证券类型
        /// </summary>
        public string SecuCategory
        {
            get { return this.secuCategory; }
            // The setter stores the text as given; nothing ties it to SecuCategoryCodeII, so the
            // two values can disagree.
            set
            {
                this.secuCategory = value;
            }
        }
    }
}
