using System.Collections.Generic;
using LanraVel;

namespace DraviNix
{
    /// <summary>按代码查证券的应答</summary>
    public class SearchSecuInfoFromSecuCodeEventArgs
    {
        public SearchSecuInfoFromSecuCodeEventArgs(Security securityInfo)
        {
            SecurityInfo = securityInfo;
        }

        /// <summary>查到的证券；没查到为null</summary>
        public Security SecurityInfo { get; set; }
    }

    /// <summary>按多个代码查证券的应答</summary>
    public class SearchSecuInfosFromSecuCodeEventArgs
    {
        public SearchSecuInfosFromSecuCodeEventArgs(int requestID, List<Security> lstSecurityInfos)
        {
            RequestID = requestID;
            LstSecurityInfos = lstSecurityInfos;
        }

        public int RequestID { get; set; }
        /// <summary>查到的证券(没查到的代码不在其中)</summary>
        public List<Security> LstSecurityInfos { get; set; }
    }

    /// <summary>键盘精灵匹配的应答：每条 "代码$简称$发布代码$类别代码"</summary>
    public class MatchSecuAsstReceiveEventArgs
    {
        public MatchSecuAsstReceiveEventArgs(List<string> matchedLstSecuAsstData)
        {
            MatchedLstSecuAsstData = matchedLstSecuAsstData;
        }

        public List<string> MatchedLstSecuAsstData { get; set; }
    }

    /// <summary>键盘精灵检索的应答：检索的关键字和匹配结果(每条为五行的MatchResultData文本，各条以换行相接)</summary>
    public class FilterSecuAsstReceiveEventArgs
    {
        public FilterSecuAsstReceiveEventArgs(string filterCode, string matchResults)
        {
            FilterCode = filterCode;
            MatchResults = matchResults;
        }

        public string FilterCode { get; set; }
        /// <summary>没有匹配时为空串</summary>
        public string MatchResults { get; set; }
    }

    public delegate void MatchSecuAsstReceiveEventHandle(MatchSecuAsstReceiveEventArgs args);

    public delegate void FilterSecuAsstReceiveEventHandle(FilterSecuAsstReceiveEventArgs args);

    public delegate void SearchSecuInfoFromSecuCodeEventHandle(SearchSecuInfoFromSecuCodeEventArgs args);

    public delegate void SearchSecuInfosFromSecuCodeEventHandle(SearchSecuInfosFromSecuCodeEventArgs args);

    /// <summary>
    /// 键盘精灵(证券检索)服务
    /// </summary>
    public class ClientSecuAsstService
    {
        public int Timeout = 30000;

        public event SearchSecuInfoFromSecuCodeEventHandle SearchSecuInfoReceive;
        public event SearchSecuInfosFromSecuCodeEventHandle SearchMultiSecuInfosReceive;
        public event MatchSecuAsstReceiveEventHandle MatchSecuAsstReceive;
        public event FilterSecuAsstReceiveEventHandle FilterSecuAsstReceive;

        /// <summary>
        /// 键盘精灵检索：关键字、检索范围(SecuAsstBlockType的值)和分类页签(";"分隔)，结果以FilterSecuAsstReceive返回；
        /// 数据进程只答最新的一次检索
        /// </summary>
        public void FilterSecuAsst(string filterCode, int blockType, string tabs)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "FILTERSECUASST";
            message.RequestString = filterCode + "`" + blockType + "`" + tabs;
            message.RequestID = ClientCallBack.GetInstance().RequestID;
            ClientCallBack.GetInstance().Send(message);
        }

        /// <summary>
        /// 在指定的键盘精灵页(tabs，"|"分隔，空为全部)里匹配关键字(codes，"|"分隔)，结果以MatchSecuAsstReceive返回
        /// </summary>
        public void MatchSecuAsstFromExistCharacter(string codes, string tabs)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "MATCHSECUASST";
            message.RequestString = codes + "`" + tabs;
            message.RequestID = ClientCallBack.GetInstance().RequestID;
            ClientCallBack.GetInstance().Send(message);
        }

        /// <summary>按代码查一个证券，结果以SearchSecuInfoReceive返回</summary>
        public void SearchOneSecuInfo(string code)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "FILTERONESECU";
            message.RequestString = code;
            message.RequestID = ClientCallBack.GetInstance().RequestID;
            ClientCallBack.GetInstance().Send(message);
        }

        /// <summary>按代码查一个证券并等结果；没查到或无应答为null</summary>
        public Security SearchOneSecuInfoSync(string code)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "FILTERONESECUSYNC";
            message.RequestString = code;
            ProcessMessage reply = ClientCallBack.GetInstance().SendSync(message, Timeout);
            return reply == null ? null : JSONHelper.DeserializeObject<SearchSecuInfoFromSecuCodeEventArgs>(reply.RequestString).SecurityInfo;
        }

        /// <summary>按逗号分隔的多个代码查证券，结果以SearchMultiSecuInfosReceive返回(带同一请求号)</summary>
        public void SearchMulitSecuInfos(int requestID, string codes)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "SEARCHMULITSECUINFOS";
            message.RequestString = codes;
            message.RequestID = requestID;
            ClientCallBack.GetInstance().Send(message);
        }

        /// <summary>证券更名等信息通知数据进程更新键盘精灵</summary>
        public void UpdateStockInfo(string info)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "UPDATESTOCKINFO2";
            message.RequestString = info;
            ClientCallBack.GetInstance().Send(message);
        }

        internal bool Receive(ProcessMessage message)
        {
            switch (message.RequestType.ToUpper())
            {
                case "FILTERONESECU":
                    SearchSecuInfoFromSecuCodeEventHandle one = SearchSecuInfoReceive;
                    if (one != null)
                    {
                        one(JSONHelper.DeserializeObject<SearchSecuInfoFromSecuCodeEventArgs>(message.RequestString));
                    }
                    return true;
                case "SEARCHMULITSECUINFOS":
                    SearchSecuInfosFromSecuCodeEventHandle multi = SearchMultiSecuInfosReceive;
                    if (multi != null)
                    {
                        multi(JSONHelper.DeserializeObject<SearchSecuInfosFromSecuCodeEventArgs>(message.RequestString));
                    }
                    return true;
                case "FILTERSECUASST":
                    FilterSecuAsstReceiveEventHandle filter = FilterSecuAsstReceive;
                    if (filter != null)
                    {
                        string text = message.RequestString;
                        int end = text.IndexOf("\r\n");
                        filter(end < 0 ? new FilterSecuAsstReceiveEventArgs(text, string.Empty)
                            : new FilterSecuAsstReceiveEventArgs(text.Substring(0, end), text.Substring(end + 2)));
                    }
                    return true;
                case "MATCHSECUASST":
                    MatchSecuAsstReceiveEventHandle match = MatchSecuAsstReceive;
                    if (match != null)
                    {
                        match(JSONHelper.DeserializeObject<MatchSecuAsstReceiveEventArgs>(message.RequestString));
                    }
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// 板块服务(客户端)
    /// </summary>
    public class ClientBlockService
    {
        /// <summary>证券更名等信息通知数据进程更新板块</summary>
        public void UpdateStockInfo(string info)
        {
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "UPDATESTOCKINFO";
            message.RequestString = info;
            ClientCallBack.GetInstance().Send(message);
        }
    }
}
