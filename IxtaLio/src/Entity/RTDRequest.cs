using GalraNix.Globals;

namespace IxtaLio.Entity
{
    /// <summary>
    /// RTD单元格的一个行情请求：主题号、证券代码、行情指标，及返回的值
    /// </summary>
    public class RTDRequest
    {
        public RTDRequest(int topicID, string secuCode, QuoteIndexType index)
        {
            TopicID = topicID;
            SecuCode = secuCode;
            Index = index;
        }

        public int TopicID { get; set; }

        public string SecuCode { get; set; }

        public QuoteIndexType Index { get; set; }

        /// <summary>证券类别代码（证券查询返回的类型代码）</summary>
        public int CategoryCode { get; set; }

        public object Value { get; set; }
    }
}
