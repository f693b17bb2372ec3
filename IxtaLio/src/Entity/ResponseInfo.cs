using System.Collections.Generic;

namespace IxtaLio.Entity
{
    /// <summary>
    /// HTTP行情接口的应答
    /// </summary>
    public class ResponseInfo
    {
        public bool IsResult { get; set; }

        public string Message { get; set; }

        public ResultInfo Result { get; set; }
    }

    /// <summary>
    /// 应答结果：证券个数、指标列表（各证券的值按此顺序）、各证券的值
    /// </summary>
    public class ResultInfo
    {
        public int Total { get; set; }

        public short[] Index { get; set; }

        public List<StockIndexValue> List { get; set; }
    }

    /// <summary>
    /// 一个证券的指标值
    /// </summary>
    public class StockIndexValue
    {
        public string Code { get; set; }

        public object[] Value { get; set; }
    }
}
