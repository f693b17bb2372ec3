/*
 * Fetches quote fields for a list of stock codes from an HTTP endpoint and keeps the decoded reply
 * in RealTimeQuoteData. Codes and field numbers are de-duplicated and joined with "|" into the
 * code and index parameters. The asynchronous path posts them, then deserializes the JSON in a
 * completion handler and reformats any 8103 column as hh:mm:ss. The synchronous path issues a GET
 * and only deserializes. Result lists the requested indexes, and each code's Value list follows
 * that same order.
 */
using System;
using System.Collections.Generic;
using BrisaTia.Utils;


namespace RenreLin.Utils
{
    /// <summary>
    /// 返回给插件的数据
    /// </summary>
    public class RealTimeQuoteReceivedData
    {
        private string desc;

        public string Desc
        {
            get { return desc; }
            set { desc = value; }
        }
        private bool isResult;

        public bool IsResult
        {
            get { return isResult; }
            set { isResult = value; }
        }
        private Result result;

        public Result Result
        {
            get { return result; }
            set { result = value; }
        }
    }

    /// <summary>
    /// Each StockValue.Value list is matched by position against Index, which PostProcessDate
    /// relies on. The other integers are copied as is from the reply.
    /// </summary>
    public class Result
    {
        private List<int> index;

        public List<int> Index
        {
            get { return index; }
            set { index = value; }
        }
        private List<StockValue> list;

        public List<StockValue> List
        {
            get { return list; }
            set { list = value; }
        }
        private int pages;

        public int Pages
        {
            get { return pages; }
            set { pages = value; }
        }
        private int pno;

        public int Pno
        {
            get { return pno; }
            set { pno = value; }
        }
        private int psize;

        public int Psize
        {
            get { return psize; }
            set { psize = value; }
        }
        private int total;

        public int Total
        {
            get { return total; }
            set { total = value; }
        }
    }

    /// <summary>
    /// Value holds one entry per requested field, in the order of Result.Index, and entries may be
    /// null.
    /// </summary>
    public class StockValue
    {
        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private List<object> _value;

        public List<object> Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    public class IndexAndValue
    {
        
        private Dictionary<int, string> _entity;
        public Dictionary<int, string> entity
        {
            get { return _entity; }
            set { _entity = value; }
        
        }
    }
    /// <summary>
    /// JS调用customStockIndex接口获取数据
    /// 会根据指标数返回相应的数据
    /// </summary>
    public class RealTimeQuoteHelper
    {
        /// <summary>
        /// Stays null until a reply has been deserialized. Each later reply, from either path,
        /// replaces it.
        /// </summary>
        private RealTimeQuoteReceivedData realTimeQuoteData;

        public RealTimeQuoteReceivedData RealTimeQuoteData
        {
            get { return realTimeQuoteData; }
        }
        /// <summary>
        /// One request object is reused by every asynchronous call.
        /// </summary>
        private AsynchronousWebRequest asynRequst = new AsynchronousWebRequest();
        //1000		代码,6位
        //1001		名称
        //1002		最新价
        //1003		涨跌
        //1004 		涨幅
        //1005 		成交量
        //1006 		成交额
        //1007 		时间,格式为yyyymmdd
        //1008 		今开
        //1009 		最高
        //1010 		最低
        //1011 		昨收
        //1012 		振幅
        //1013 		行情状态
        //1014 		量比
        //1015 		现手
        //1016 		外盘
        //1017 		内盘  
        private string requestBase = "http://203.0.113.10:2000/customStockIndex";
        private string requestParametersTemplate = "code={0}&index={1}";
        private string requestBaseAndParmURL = "http://203.0.113.10:2000/customStockIndex?code={0}&index={1}";
        private string errorMsg = string.Empty;
        public RealTimeQuoteHelper()
        {

        }

        public void RequstRealTimeQuoteASync(List<string> stockCodes, List<int> fields)
        {
            // Duplicates are removed before joining, so a code requested twice is sent only once.
            string stock = DataHelper.ConvertList2String<string>(DataHelper.SelectDistinctOfList<string>(stockCodes), "|");
            string requestFields = DataHelper.ConvertList2String<int>(DataHelper.SelectDistinctOfList<int>(fields), "|");
            string parameters = string.Format(requestParametersTemplate, stock, requestFields);
            asynRequst.OnReadDataComplected += new ReadDataComplectedEventHandler(asynRequst_OnReadDataComplected);
            // errorMsg receives the out message from this call. The reply arrives later through
            // asynRequst_OnReadDataComplected.
            asynRequst.BeginRequestUsingPost(requestBase, parameters, out  errorMsg);
        }
        //code=600000|000001|&index=8103|1035
        //stockCodes
        //new List<string>() { "600000", "399006", "000001" };
        //field
        //new List<int>() { 8103 }
        //payLoad:
        //{"Desc":"ok","IsResult":true,"Result":{"Index":[8103,1035],"List":[{"Code":"600000","Value":[null,9.289],"StockValue":{8103:"093026",1035:9.289}},{"Code":"399006","Value":[null,100.73],"StockValue":{8103:"093421",1035:100.73}},{"Code":"000001","Value":[null,4.3],"StockValue":{8103:"093026",1035:4.3}}],"pages":1,"pno":1,"psize":50,"total":3}}
        private void asynRequst_OnReadDataComplected(string data)
        {
            try
            {
                // If deserializing throws, the previous RealTimeQuoteData is kept. If formatting
                // throws, the new reply stays partly formatted. In both cases the error is only
                // logged.
                realTimeQuoteData = LanraVel.JSONHelper.DeserializeObject<RealTimeQuoteReceivedData>(data);
                if (realTimeQuoteData.Result != null)
                {
                    PostProcessDate(realTimeQuoteData);
                }
            }
            catch (Exception ex)
            {
                GalraNix.Helper.LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 对数据进行后处理，如需要将093126转换成为09:31:26，时间，等等
        /// </summary>
        /// <param name="realTimeQuoteData"></param>
        private void PostProcessDate(RealTimeQuoteReceivedData realTimeQuoteData)
        {
            // The position of field 8103 in Index is the column rewritten in every Value list.
            // Nothing changes if that field was not requested.
            int index = realTimeQuoteData.Result.Index.IndexOf(8103);
            if (index >= 0)
            {
                foreach (StockValue item in realTimeQuoteData.Result.List)
                {
                    if (item.Value[index] == null) continue;
                    string time = item.Value[index].ToString();
                    // Null entries and strings shorter than six characters are left as they are.
                    // Longer strings use only their first six characters, so "093026" becomes
                    // "09:30:26".
                    if (time.Length < 6) continue;
                    item.Value[index] = string.Format("{0}:{1}:{2}", time.Substring(0, 2), time.Substring(2, 2), time.Substring(4, 2));
                }

            }
        }

        /// <summary>
        /// Blocks until the whole response is read. Unlike the asynchronous path, it neither
        /// catches errors nor reformats the 8103 column, and the field numbers arrive as strings
        /// here.
        /// </summary>
        public void RequstRealTimeQuoteSync(List<string> stockCodes, List<string> fields)
        {
            //取行情
            string stock = DataHelper.ConvertList2String<string>(DataHelper.SelectDistinctOfList<string>(stockCodes), "|");
            string requestFields = DataHelper.ConvertList2String<string>(DataHelper.SelectDistinctOfList<string>(fields), "|");
            string url = string.Format(requestBaseAndParmURL, stock, requestFields);
            
            System.Net.HttpWebRequest myRequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);//url为查询网址
            myRequest.Method = "get";
            string read2;
            using (System.Net.HttpWebResponse mytesponse = (System.Net.HttpWebResponse)myRequest.GetResponse())
            using (System.IO.Stream st = mytesponse.GetResponseStream())
            using (System.IO.StreamReader read = new System.IO.StreamReader(st))
            {
                read2 = read.ReadToEnd();
            }
            realTimeQuoteData = LanraVel.JSONHelper.DeserializeObject<RealTimeQuoteReceivedData>(read2);
        }
    }
}
