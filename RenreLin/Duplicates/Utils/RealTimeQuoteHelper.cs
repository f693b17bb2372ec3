/*
 * Requests field values for a set of security codes from an HTTP service and keeps the parsed
 * reply in RealTimeQuoteData. The async path posts the query through AsynchronousWebRequest,
 * parses the reply in its completion handler and then reformats field 8103. The sync path sends a
 * GET with the same query in the URL and stores the reply without that step. Both write the one
 * stored result, so it holds whichever reply was parsed last.
 */
using LanraVel;
using BrisaTia.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RenreLin.Utils
{
    public class RealTimeQuoteHelper
    {
        /// <summary>
        /// Null until a reply has been parsed, then replaced as a whole by each new reply.
        /// </summary>
        private RealTimeQuoteReceivedData realTimeQuoteData;

        public RealTimeQuoteReceivedData RealTimeQuoteData
        {
            get { return realTimeQuoteData; }
        }

        AsynchronousWebRequest asynRequst = new AsynchronousWebRequest();

        string requestBase = "http://203.0.113.3:2000/customStockIndex";
        string requestParametersTemplate = "code={0}&index={1}";
        string requestBaseAndParmURL = "http://203.0.113.3:2000/customStockIndex?code={0}&index={1}";
        string errorMsg = string.Empty;

        public RealTimeQuoteHelper()
        {
        }

        /// <summary>
        /// 异步请求数据
        /// </summary>
        /// <param name="stockCodes"></param>
        /// <param name="fields"></param>
        public void RequstRealTimeQuoteASync(List<string> stockCodes, List<int> fields)
        {
            // Codes and fields are de-duplicated and joined with '|'; for example, the codes a, b,
            // a give a|b.
            string stocks = DataHelper.ConvertList2String(DataHelper.SelectDistinctOfList(stockCodes), "|");
            string fieldsStrs = DataHelper.ConvertList2String(DataHelper.SelectDistinctOfList(fields), "|");
            string parameters = string.Format(requestParametersTemplate, stocks, fieldsStrs);
            // Each call adds the handler again to the single request object this instance holds.
            asynRequst.OnReadDataComplected += new ReadDataComplectedEventHandler(asynRequst_OnReadDataComplected);
            asynRequst.BeginRequestUsingPost(requestBase, parameters, out errorMsg);
        }

        void asynRequst_OnReadDataComplected(string data)
        {
            try
            {
                // Any exception from parsing or reformatting is logged and swallowed. The field is
                // assigned before reformatting, so a failure there leaves partly rewritten data in
                // place.
                realTimeQuoteData = JSONHelper.DeserializeObject<RealTimeQuoteReceivedData>(data);
                if (realTimeQuoteData.Result != null)
                    PostProcessDate(realTimeQuoteData);
            }
            catch (Exception ex)
            {
                GalraNix.Helper.LogHelper.Error(ex);
            }
        }

        private void PostProcessDate(RealTimeQuoteReceivedData realTimeQuoteData)
        {
            //寻找是否有取时间字段，特殊处理
            int timeIndex = realTimeQuoteData.Result.Index.IndexOf(8103);
            // When field 8103 was requested, its value in each row is split into three pairs of
            // characters joined by colons, so 093015 becomes 09:30:15. A value shorter than six
            // characters throws.
            if (timeIndex >= 0)
            {
                string temp;
                foreach (var item in realTimeQuoteData.Result.List)
                {
                    temp = item.Value[timeIndex].ToString();
                    item.Value[timeIndex] = string.Format("{0}:{1}:{2}", temp.Substring(0, 2), temp.Substring(2, 2),
                                                          temp.Substring(4, 2));
                }
            }
        }
        /// <summary>
        /// 同步请求数据
        /// </summary>
        /// <param name="stockCodes"></param>
        /// <param name="fields"></param>
        public void RequstRealTimeQuoteSync(List<string> stockCodes, List<string> fields)
        {
            string stocks = DataHelper.ConvertList2String(DataHelper.SelectDistinctOfList(stockCodes), "|");
            string fieldsStrs = DataHelper.ConvertList2String(DataHelper.SelectDistinctOfList(fields), "|");

            string requestURL = string.Format(requestBaseAndParmURL, stocks, fieldsStrs);
            var request = (HttpWebRequest)HttpWebRequest.Create(requestURL);
            request.Method = "get";
            // Blocks until the reply arrives. Nothing here catches exceptions, so a failed request
            // throws to the caller.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream stream = response.GetResponseStream();
            StreamReader reader = new StreamReader(stream);
            string result = reader.ReadToEnd();
            realTimeQuoteData = JSONHelper.DeserializeObject<RealTimeQuoteReceivedData>(result);
        }
    }
}
