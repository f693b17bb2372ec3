/*
 * Fetches the forum thread list for a security over HTTP, turns the reply into BBSItem objects
 * held in one static list, and also posts new threads and replies. RequestData clears the list,
 * records the requested code and starts an asynchronous JSON request. The callback parses the
 * reply only if its code is still the latest one requested, swaps in the new list and raises
 * OnBBSReceived, so the list to read afterwards is BBSContent. NewPost and ReplyComment are
 * synchronous: each picks a host from the code with GetDomain, adds a pass key from GetPassKey
 * (which goes through the native DES functions) and sends a gb2312 form. ReadPost fetches a post
 * page asynchronously and hands its text to OnPostReceived.
 */
using System;
using System.Text;
using System.Net;
using System.Web;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using LorreNor;
using System.Runtime.InteropServices;
using DalsaVexDataCore;

namespace SolveZa.BBS
{
    /// <summary>
    /// 股吧管理器
    /// </summary>
    public class BBSManager
    {
        /// <summary>
        /// 股吧数据接收事件
        /// </summary>
        public delegate void BBSReceived();

        /// <summary>
        /// 股吧帖子返回
        /// </summary>
        public delegate void PostReceived(string result);

        /// <summary>
        /// Backing delegate for OnBBSReceived; it is called from the web-response callback thread
        /// after each completed list reply, not on the thread that called RequestData.
        /// </summary>
        private static BBSReceived _onBbsReceived;

        /// <summary>
        /// Backing delegate for OnPostReceived; ReadPost's callback passes it the raw page text.
        /// </summary>
        private static PostReceived _onPostReceived;
        

        /// <summary>
        /// 正则-匹配Html超级连接
        /// </summary>
        private static readonly Regex AuthReg = new Regex("<a[^<>]*?hrefs*=s*['\"s]([^\"']*)['\"][^<>]*?>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// 股吧对象
        /// </summary>
        private static List<BBSItem> bbsItems = new List<BBSItem>();
        /// <summary>
        /// Time of the last reply attempt. It starts at type initialization, so ReplyComment
        /// refuses any reply made within the first 8 seconds after the class is first used.
        /// </summary>
        private static DateTime _replyTime = DateTime.Now;
        // The code last asked for: a reply for an earlier code is dropped.
        private static int _requestCode;
        
        /// <summary>
        /// Returns whatever list bbsItems refers to at the moment. A full parse assigns a new list
        /// object, so a reference taken earlier keeps the old contents.
        /// </summary>
        public static List<BBSItem> BBSContent
        {
            get
            {
                return bbsItems;
            }
        }

        /// <summary>
        /// 请求股吧数据
        /// </summary>
        /// <param name="code"></param>
        public static List<BBSItem> RequestData(int code)
        {
            // Clears the current list in place, so any caller still holding it sees it empty. The
            // parsed reply later goes into a different list object, which means the list returned
            // below stays empty.
            bbsItems.Clear();
            // Set before the request starts so the callback can compare against it. After
            // RequestData(A) and then RequestData(B), the late reply for A is dropped.
            _requestCode = code;
            GetJson(code);
            // Returns before any response is read, because GetJson only starts the request.
            return bbsItems;
        }

        /// <summary>
        /// 获取XML
        /// </summary>
        /// <param name="code"></param>
        private static void GetXml(int code)
        {
            string result = string.Empty;
            try
            {
                MarketType market = DataCenterCore.CreateInstance().GetMarketType(code);
                string strCode = DataCenterCore.CreateInstance().GetFieldDataString(code,FieldIndex.CODE);
                //拼接Url
                string strUrl = string.Format(EmQTCP.ConnectManager.ForumUrl + "get_code_by_xml.aspx?code={0}", strCode);
                // Both index markets ignore the code and ask for one fixed list id instead.
                if (market == MarketType.BIGCOING || market == MarketType.SHANGHAI)//指数市场特殊处理
                {
                    strUrl = EmQTCP.ConnectManager.ForumUrl + "get_type_by_xml.aspx?id=zblist";
                }
                // Setting Proxy to null means no proxy is used, and the current user's default
                // credentials are sent.
                WebRequest webRequest = WebRequest.Create(strUrl);
                webRequest.Proxy = null;
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                //异步请求
                webRequest.BeginGetResponse((ar) =>
                {
                    try
                    {
                        HttpWebResponse response = (HttpWebResponse)webRequest.EndGetResponse(ar);
                        // The XML page is read with Encoding.Default, whereas the JSON path uses
                        // UTF-8.
                        StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.Default);
                        result = sr.ReadToEnd();
                        // A stale reply is not parsed, but the event below still fires for it.
                        if (code == _requestCode) AnalysisXML(result);
                        sr.Dispose();
                        if (_onBbsReceived != null)
                        {
                            _onBbsReceived();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in reading or parsing is only logged. bbsItems then keeps
                        // its earlier contents and no event is raised.
                        LogUtilities.LogMessage(ex.Message);
                    }
                }, null);
            }
            catch (Exception ex)
            {
                // Failures before the request starts, such as WebRequest.Create rejecting the URL,
                // are logged and nothing is raised.
                LogUtilities.LogMessage(ex.Message);
            }
        }

        /// <summary>
        /// 解析XML
        /// </summary>
        /// <param name="xml"></param>
        private static void AnalysisXML(string xml)
        {
            // Null or empty text leaves bbsItems untouched.
            if (!string.IsNullOrEmpty(xml))
            {
                // The reply fills a list of its own that then replaces the shown one.
                List<BBSItem> items = new List<BBSItem>();
                XmlDocument objXmlDocument = new XmlDocument();
                // With a null XmlResolver, the parser does not resolve external DTDs or entities.
                objXmlDocument.XmlResolver = null;
                objXmlDocument.LoadXml(xml);
                // The reply needs a top-level element named root. If it is missing, xmlRoot is
                // null and the loop throws, and the callback's catch logs that.
                XmlNode xmlRoot = objXmlDocument.SelectSingleNode("root");
                foreach (XmlNode item in xmlRoot.ChildNodes)
                {
                    // Only Article children become items. Each needs at least nine child nodes in
                    // a fixed order: title, show time, link, author, clicks, answers, last update,
                    // topic bar and fixed flag. A missing node or an empty one (other than the
                    // topic bar) throws.
                    if (item.Name == "Article")
                    {
                        BBSItem bbsItem = new BBSItem();
                        bbsItem.Title = item.ChildNodes[0].FirstChild.Value.Replace("\r", "").Replace("\n", "");
                        bbsItem.ShowTime = item.ChildNodes[1].FirstChild.Value;
                        bbsItem.Link = item.ChildNodes[2].FirstChild.Value;
                        //作者节点可能是<a>超级链接
                        if (item.ChildNodes[3].FirstChild.Value.Contains("<a"))
                        {
                            // Group 2 of AuthReg is the anchor's inner text, so an anchor wrapping
                            // a nickname yields just the nickname. If the pattern does not match,
                            // Author stays unset.
                            Match match = AuthReg.Match(item.ChildNodes[3].FirstChild.Value);
                            if (match.Success)
                            {
                                bbsItem.Author = match.Groups[2].ToString();
                            }
                        }
                        else
                        {
                            bbsItem.Author = item.ChildNodes[3].FirstChild.Value;
                        }
                        bbsItem.Click = item.ChildNodes[4].FirstChild.Value;
                        bbsItem.Answer = item.ChildNodes[5].FirstChild.Value;
                        bbsItem.LastUpdate = item.ChildNodes[6].FirstChild.Value;
                        // The topic bar is the only node allowed to have no child; in that case it
                        // becomes an empty string.
                        bbsItem.TopicBar = item.ChildNodes[7].FirstChild == null ? string.Empty : item.ChildNodes[7].FirstChild.Value;
                        // Any value other than the exact text 0 marks the thread as pinned, for
                        // example 1 or 2.
                        if (item.ChildNodes[8].FirstChild.Value != "0")
                        {
                            bbsItem.Fixed = true;
                        }
                        items.Add(bbsItem);
                    }
                }
                // The reference is swapped only after every article has parsed, so a throw midway
                // leaves the previous list in place.
                bbsItems = items;
            }
        }

        /// <summary>
        /// 获取Json
        /// </summary>
        /// <param name="code"></param>
        private static void GetJson(int code)
        {
            string result = string.Empty;
            try
            {
                MarketType market = DataCenterCore.CreateInstance().GetMarketType(code);
                string strCode = DataCenterCore.CreateInstance().GetFieldDataString(code, FieldIndex.CODE);
                //拼接Url
                string strUrl = string.Empty;
                // Futures and futures options query by the lower-cased market name followed by the
                // lower-cased contract code; market FUTURE with code X1 gives futurex1. Index
                // markets use one fixed list id, and every other market uses the plain code.
                switch (market)
                {
                    case MarketType.FUTURE:
                    case MarketType.FUTUREOPTION:
                        //期货和期权代码组成为交易所+ 合约代码
                        strUrl = string.Format(EmQTCP.ConnectManager.ForumUrl + "get_code_by_json.aspx?code={0}{1}",market.ToString().ToLower(), strCode.ToLower());
                        break;
                    case MarketType.BIGCOING:
                    case MarketType.SHANGHAI:
                        //指数市场特殊处理
                        strUrl = EmQTCP.ConnectManager.ForumUrl + "get_type_by_json.aspx?id=zblist";
                        break;
                    default:
                        strUrl = string.Format(EmQTCP.ConnectManager.ForumUrl + "get_code_by_json.aspx?code={0}", strCode);
                        break;
                }
                WebRequest webRequest = WebRequest.Create(strUrl);
                webRequest.Proxy = null;
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                //异步请求
                webRequest.BeginGetResponse((ar) =>
                {
                    try
                    {
                        HttpWebResponse response = (HttpWebResponse)webRequest.EndGetResponse(ar);
                        // This path reads UTF-8, unlike the XML path.
                        StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                        result = sr.ReadToEnd();
                        // Same stale-reply rule as the XML path: the reply is parsed only for the
                        // latest code, but the event still fires.
                        if (code == _requestCode) AnalysisJson(result, false);
                        sr.Dispose();
                        if (_onBbsReceived != null)
                        {
                            _onBbsReceived();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions, including date parsing failures inside AnalysisJson, are
                        // logged, and in that case the event is not raised.
                        LogUtilities.LogMessage(ex.Message);
                    }
                }, null);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
        }

        /// <summary>
        /// 解析Json数据
        /// </summary>
        /// <param name="json"></param>
        /// <param name="isInsert">是否始终插到最前面(为true时,上端按时间排)</param>
        internal static void AnalysisJson(string json, bool isInsert = false)
        {
            //解析对象
            StockBbsListJson bbsListJson = LanraVel.JSONHelper.DeserializeObject<StockBbsListJson>(json);
            // A null deserialization result changes nothing.
            if (bbsListJson != null)
            {
                // A whole list fills a list of its own that then replaces the shown one; an
                // inserted post goes on top of the shown list.
                List<BBSItem> items = isInsert ? bbsItems : new List<BBSItem>();
                // A null Re list throws here.
                foreach (StockBbsItemJson item in bbsListJson.Re)
                {
                    BBSItem bbsItem = new BBSItem();
                    bbsItem.Title = item.Tt;
                    // The link is the forum base URL plus news,Cd,Id.html; Cd 600000 and Id 123
                    // give news,600000,123.html.
                    bbsItem.Link = string.Format(EmQTCP.ConnectManager.ForumUrl + "news,{0},{1}.html", item.Cd, item.Id);
                    bbsItem.Author = item.Nc;//昵称
                    bbsItem.Click = item.Nm.ToString();
                    bbsItem.Answer = item.Pm.ToString();
                    // DateTime.Parse uses the current culture and throws on unparseable text,
                    // which aborts the rest of the loop. Ht is shown as month-day hour:minute, and
                    // Ti on the next line as month-day only.
                    bbsItem.LastUpdate = DateTime.Parse(item.Ht).ToString("MM-dd HH:mm");
                    bbsItem.ShowTime =DateTime.Parse(item.Ti).ToString("MM-dd");
                    // Only Zd equal to 1 pins the thread; any other value, including 2, does not.
                    bbsItem.Fixed = item.Zd == 1;
                    bbsItem.Type = item.Ty;
                    bbsItem.ShareHolder = item.St;
                    bbsItem.HasImg =item.Ig;
                    // Inserting each item at index 0 reverses the batch: posts A then B end up as
                    // B, A, followed by the older items.
                    if (isInsert)
                    {
                        items.Insert(0, bbsItem);
                    }else
                    {
                        items.Add(bbsItem);
                    }
                }
                // For an insert this reassigns the same list; for a full list it swaps in the new
                // one. If an insert throws partway, the items already added stay in bbsItems.
                bbsItems = items;
            }
        }

        /// <summary>
        /// 新的一套校验算法
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        [DllImport("DesEncrypt.dll", EntryPoint = "SetKey")]
        private static extern int SetKey([MarshalAs(UnmanagedType.LPArray)] byte[] Key, int Length);

        /// <summary>
        /// GetPassKey calls this right after SetKey, passing an Out buffer that is In's length
        /// rounded up to a multiple of 8.
        /// </summary>
        [DllImport("DesEncrypt.dll", EntryPoint = "Des_Encrypt")]
        private static extern int Des_Encrypt([MarshalAs(UnmanagedType.LPArray)] byte[] Out, [MarshalAs(UnmanagedType.LPArray)] byte[] In, int Length, int nStart, int nEnd);

        [DllImport("DesEncrypt.dll", EntryPoint = "Des_Decrypt")]
        private static extern int Des_Decrypt([MarshalAs(UnmanagedType.LPArray)] byte[] Out, [MarshalAs(UnmanagedType.LPArray)] byte[] In, int Length);

        /// <summary>
        /// 发贴事件
        /// </summary>
        public static event PostReceived OnPostReceived
        {
            add { _onPostReceived += value; }
            remove
            {
                if (_onPostReceived != null)
                {
                    _onPostReceived -= value;
                }
            }
        }

        /// <summary>
        /// Raised on the web-response thread after each completed list request, including a stale
        /// one whose data was dropped, so a handler that touches UI controls has to marshal to the
        /// UI thread itself.
        /// </summary>
        public static event BBSReceived OnBBSReceived
        {
            add { _onBbsReceived += value; }
            remove
            {
                if (_onBbsReceived != null)
                {
                    _onBbsReceived -= value;
                }
            }
        }

        /// <summary>
        /// 判断服务器
        /// </summary>
        /// <param name="code">股票代码</param>
        /// <returns></returns>
        public static string GetDomain(string code)
        {
            string Domain = string.Empty;
            // Picks a posting host by comparing the code as a string against fixed bounds, from
            // highest to lowest, with one code given its own host. The comparison is lexical:
            // 600100 is at least 600070 and below 600200, so it lands in that band. A null code
            // throws at the first CompareTo.
            if (code == "300059")
            {
                Domain = "forumpost11.example";//创业板单独
            }
            else if (code.CompareTo("aaaaaa") >= 0)
            {
                //期货     
                Domain = "forumpost.example";
            }
            else if (code.CompareTo("601500") >= 0 && code.CompareTo("aaaaaa") < 0)
            {
                Domain = "forumpost9.example";     //上海60，很多 
            }
            else if (code.CompareTo("600730") >= 0 && code.CompareTo("601500") < 0)
            {
                Domain = "forumpost2.example";
            }
            else if (code.CompareTo("600490") >= 0 && code.CompareTo("600730") < 0)
            {
                Domain = "forumpost3.example";
            }
            else if (code.CompareTo("600200") >= 0 && code.CompareTo("600490") < 0)
            {
                Domain = "forumpost4.example";
            }
            else if (code.CompareTo("600070") >= 0 && code.CompareTo("600200") < 0)
            {
                Domain = "forumpost5.example";
            }
            else if (code.CompareTo("600000") >= 0 && code.CompareTo("600070") < 0)
            {
                Domain = "forumpost10.example";     //上海60，很多 
            }
            else if (code.CompareTo("100000") >= 0 && code.CompareTo("600000") < 0)
            {
                Domain = "forumpost12.example";     //上海60，很多
            }
            else if (code.CompareTo("000930") >= 0 && code.CompareTo("100000") < 0)
            {
                Domain = "forumpost6.example";
            }
            else if (code.CompareTo("000620") >= 0 && code.CompareTo("000930") < 0)
            {
                Domain = "forumpost7.example";
            }
            else
            {
                // Codes below 000620, such as 000001, fall through to this host.
                Domain = "forumpost8.example";
            }
            return Domain;
        }

        /// <summary>
        /// 获取校验码
        /// </summary>
        /// <param name="toEncryptString"></param>
        /// <returns></returns>
        public static string GetPassKey(string toEncryptString)
        {
            try
            {
                byte[] Key = Encoding.ASCII.GetBytes("CHANGEME");
                // The key is set on the native side on every call, before encrypting.
                SetKey(Key, Key.Length);
                // The 14-digit local timestamp is prepended, so the same text gives a different
                // key each second.
                string sExt = DateTime.Now.ToString("yyyyMMddHHmmss");
                toEncryptString = sExt + toEncryptString;
                // UTF-16 gives two bytes per char. Six characters of content plus the timestamp
                // make 20 chars, which is 40 bytes.
                byte[] In = Encoding.Unicode.GetBytes(toEncryptString);
                byte[] Out;
                // The output length rounds up to a multiple of 8, the DES block size. 40 bytes
                // stay 40, while 3 content chars (34 bytes) become 40.
                if (In.Length % 8 == 0)
                {
                    Out = new byte[In.Length];
                }
                else
                {
                    Out = new byte[((In.Length / 8) + 1) * 8];
                }
                Des_Encrypt(Out, In, In.Length, 0, In.Length);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < Out.Length; i++)
                {
                    // Each byte becomes two lowercase hex digits, so 40 bytes yield an
                    // 80-character key.
                    sb.AppendFormat("{0:x2}", Out[i]);
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Any failure, for example the native library failing to load, is logged and
                // yields an empty key, which callers still put into the URL.
                LogUtilities.LogMessage(ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 发新帖
        /// </summary>
        /// <param name="code"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static bool NewPost(string code, string content)
        {
            // Posts with an empty title.
            return NewPost(code,content,string.Empty);
        }

        public static bool NewPost(string code, string content,string title)
        {
            // Null or empty content is rejected before any request is made.
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }
            // The pass key covers only the first six characters of the content, or all of it if it
            // is shorter.
            string strSearch = content.Length > 6 ? content.Substring(0, 6) : content.Substring(0, content.Length);
            // The host comes from GetDomain rather than ForumUrl, over http.
            string url = string.Format("http://{0}/ruanjian_post.aspx?code={1}&pass={2}", GetDomain(code), code, GetPassKey(strSearch));
            Encoding encoding = Encoding.GetEncoding("gb2312");
            // Both fields are URL-encoded as gb2312 bytes, matching the charset declared in
            // ContentType.
            string postData = "text=" + HttpUtility.UrlEncode(content, encoding) + "&title=" + HttpUtility.UrlEncode(title, encoding);
            byte[] data = encoding.GetBytes(postData);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded;charset=gb2312";
            request.ContentLength = data.Length;
            // This is synchronous: it blocks the calling thread, and network or HTTP-status
            // exceptions from here and from GetResponse reach the caller.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            using (WebResponse response = request.GetResponse())
            {
                StreamReader reader = new StreamReader(response.GetResponseStream());
                String result = reader.ReadToEnd();
                reader.Close();
                // Only a body exactly equal to ok counts as success; any other text returns false.
                if (result.Equals("ok"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 评论贴回复
        /// </summary>
        /// <param name="code"></param>
        /// <param name="id"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static bool ReplyComment(string code, string id, string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }
            // Throttle: a reply within 8 seconds of the previous attempt is refused. Attempts at 0
            // s, 5 s and 9 s send, refuse and send.
            TimeSpan ts = DateTime.Now - _replyTime;
            if (ts.TotalSeconds < 8)
            {
                return false;
            }
            // The time is stamped before sending, so a send that fails or is rejected still starts
            // a new 8-second wait.
            _replyTime = DateTime.Now;
            string strSearch = content.Length > 6 ? content.Substring(0, 6) : content.Substring(0, content.Length);
            // Uses the reply endpoint with the thread id; the pass key, encoding and success check
            // work as in NewPost.
            string url = string.Format("http://{0}/ruanjian_lpost.aspx?id={1}&code={2}&pass={3}", GetDomain(code), id, code, GetPassKey(strSearch));
            Encoding encoding = Encoding.GetEncoding("gb2312");
            string postData = "text=" + HttpUtility.UrlEncode(content, encoding);
            byte[] data = encoding.GetBytes(postData);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded;charset=gb2312";
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            using (WebResponse response = request.GetResponse())
            {
                StreamReader reader = new StreamReader(response.GetResponseStream());
                String result = reader.ReadToEnd();
                reader.Close();
                if (result.Equals("ok"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 阅读帖子
        /// </summary>
        /// <param name="code"></param>
        /// <param name="postid"></param>
        /// <returns></returns>
        public static string ReadPost(string code, string postid,int pageindex)
        {
            string result = string.Empty;
            try
            {
                //拼接Url
                string strUrl = string.Format(EmQTCP.ConnectManager.ForumUrl + "gzhengwen.aspx?code={0}&id={1}&page={2}", code, postid, pageindex);
                WebRequest webRequest = WebRequest.Create(strUrl);
                webRequest.Proxy = null;
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                //异步请求
                webRequest.BeginGetResponse((ar) =>
                {
                    try
                    {
                        HttpWebResponse response = (HttpWebResponse)webRequest.EndGetResponse(ar);
                        StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.Default);
                        result = sr.ReadToEnd();
                        sr.Dispose();
                        // The page text goes to OnPostReceived on the callback thread.
                        if (_onPostReceived != null)
                        {
                            _onPostReceived(result);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage(ex.Message);
                    }
                }, null);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
            // Returns right after starting the request, so this is the initial empty string unless
            // the callback has already finished; the text itself is delivered through
            // OnPostReceived.
            return result;
        }
    }

    /// <summary>
    /// 帖子
    /// </summary>
    public class PostItem
    {
        /// <summary>
        /// 帖子ID
        /// </summary>
        private string _postId;

        /// <summary>
        /// 标题
        /// </summary>
        private string _title;

        /// <summary>
        /// 内容
        /// </summary>
        private string _content;

        /// <summary>
        /// 作者
        /// </summary>
        private string _auth;

        /// <summary>
        /// 发送时间
        /// </summary>
        private string _postTime;

        /// <summary>
        /// 层数
        /// </summary>
        private string _floor;

        /// <summary>
        /// Each property is a plain get/set over its field, with no checks.
        /// </summary>
        public string PostId
        {
            get
            {
                return _postId;
            }
            set
            {
                _postId = value;
            }
        }

        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }

        public string Content
        {
            get
            {
                return this._content;
            }
            set
            {
                this._content = value;
            }
        }

        public string Auth
        {
            get
            {
                return this._auth;
            }
            set
            {
                this._auth = value;
            }
        }

        public string PostTime
        {
            get
            {
                return this._postTime;
            }
            set
            {
                this._postTime = value;
            }
        }

        public string Floor
        {
            get
            {
                return this._floor;
            }
            set
            {
                this._floor = value;
            }
        }
    }
}
