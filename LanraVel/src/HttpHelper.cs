/*
 * A static helper for HTTP form requests and file downloads. Synchronous POST and GET encode a
 * Hashtable as key=value pairs, send them with HttpWebRequest and return either the open response
 * or its body as a string. Any WebException raised while the request is built or sent is turned
 * into a ServerConnectException that carries only the URL. The asynchronous POST configures a
 * request and passes a RequestState to the caller's stream callback. The download methods use
 * WebClient to save to a folder under a cache directory.
 */
using System.Data;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.OleDb;

namespace LanraVel
{
    public class HttpHelper
    {
        #region 私有成员

        /// <summary>
        /// The private constructor stops anyone creating an instance, so every member is used
        /// through the class name.
        /// </summary>
        private HttpHelper()
        {
        }

        /// <summary>
        /// This is the AsyncState for BeginGetRequestStream. The stream callback gets the request,
        /// the bytes to write and the callback for the response stage; nothing in this class reads
        /// GetResponseCallback.
        /// </summary>
        private class RequestState
        {
            public HttpWebRequest Request;
            public Byte[] PostData;
            public AsyncCallback GetResponseCallback;

            public RequestState()
            {
                Request = null;
                PostData = null;
                GetResponseCallback = null;
            }
        }

        #endregion 私有成员

        #region 公共方法

        /// <summary>
        /// 通过Post方式调用服务器端的一个地址，以得到一个Response
        /// </summary>
        /// <param name="url">要请求的服务器端完整的URL</param>
        /// <param name="parameters">Post的参数</param>
        /// <returns>服务器端的Response</returns>
        public static string GetResponseStringByPost(string url, Hashtable parameters)
        {
            return GetResponseStringByPost(url, parameters, null);
        }

        /// <summary>
        /// 通过Post方式调用服务器端的一个地址，以得到一个Response
        /// </summary>
        /// <param name="url">要请求的服务器端完整的URL</param>
        /// <param name="parameters">Post的参数</param>
        /// <returns>服务器端的Response</returns>
        public static string GetResponseStringByPost(string url, Hashtable parameters, IWebProxy proxy)
        {
            // If the request fails, the exception propagates, so this empty value is never
            // returned for a failed call.
            string responseString = string.Empty;

            // The using block disposes the response after its body has been read, which releases
            // the connection.
            using (HttpWebResponse response = GetResponseByPost(url, parameters, proxy))
            {
                Stream stream = response.GetResponseStream();
                responseString = Stream2String(stream);
            }
            return responseString;
        }

        /// <summary>
        /// 通过Get方式调用服务器端的一个地址，以得到一个Response
        /// </summary>
        /// <param name="url">要请求的服务器端完整的URL</param>
        /// <param name="parameters">get参数集合</param>
        /// <returns>服务器端返回的响应</returns>
        public static string GetResponseStringByGet(string url, Hashtable parameters)
        {
            return GetResponseStringByGet(url, parameters, null);
        }

        /// <summary>
        /// 通过Get方式调用服务器端的一个地址，以得到一个Response
        /// </summary>
        /// <param name="url">要请求的服务器端完整的URL</param>
        /// <param name="parameters">get参数集合</param>
        /// <returns>服务器端返回的响应</returns>
        public static string GetResponseStringByGet(string url, Hashtable parameters, IWebProxy proxy)
        {
            string responseString = string.Empty;

            using (HttpWebResponse response = GetResponseByGet(url, parameters, proxy))
            {
                Stream stream = response.GetResponseStream();
                responseString = Stream2String(stream);
            }
            return responseString;
        }

        /// <summary>
        /// 获得请求服务器端的HttpResponse对象
        /// </summary>
        /// <param name="url">请求的URL路径</param>
        /// <param name="parameters">Post参数集合</param>
        /// <returns>HttpResponse对象。当完成工作后，应调用Response.Close()，
        /// 以将占用的资源进行释放</returns>
        public static HttpWebResponse GetResponseByPost(string url, Hashtable parameters)
        {
            return GetResponseByPost(url, parameters, null);
        }

        /// <summary>
        /// 获取请求服务器端的HttpResponse对象
        /// </summary>
        /// <param name="url">请求的URL路径</param>
        /// <param name="parameters">get参数集合</param>
        /// <returns>HttpResponse对象。当完成工作后，应调用Response.Close()，
        /// 以将占用的资源进行释放</returns>
        public static HttpWebResponse GetResponseByGet(string url, Hashtable parameters)
        {
            return GetResponseByGet(url, parameters, null);
        }

        /// <summary>
        /// 获得请求服务器端的HttpResponse对象
        /// </summary>
        /// <param name="url">请求的URL路径</param>
        /// <param name="parameters">Post参数集合</param>
        /// <returns>HttpResponse对象。当完成工作后，应调用Response.Close()，
        /// 以将占用的资源进行释放</returns>
        public static HttpWebResponse GetResponseByPost(string url, Hashtable parameters, IWebProxy proxy)
        {
            // The parameters are encoded to UTF-8 bytes first; the private overload works only on
            // the byte payload.
            byte[] payload = GetRequestPostData(parameters);
            return GetResponseByPost(url, payload, proxy);
        }

        /// <summary>
        /// The request is configured, the whole body is written and the request stream is closed;
        /// only then is the response requested.
        /// </summary>
        private static HttpWebResponse GetResponseByPost(string url, Byte[] payload, IWebProxy proxy)
        {
            string requestUrl = url;
            HttpWebRequest req;
            HttpWebResponse response = null;
            Stream stmReq = null;
            try
            {
                req = (HttpWebRequest)WebRequest.Create(requestUrl);
                if (proxy != null)
                {
                    req.Proxy = proxy;
                }
                // Both limits are 60,000 ms, one minute. Timeout applies to GetRequestStream and
                // GetResponse; ReadWriteTimeout applies to each read or write on the streams.
                req.ReadWriteTimeout = 1000 * 60;
                req.Timeout = 1000 * 60;
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; .NET CLR 1.0.3705)";
                req.AllowAutoRedirect = true;
                // ContentLength must be set before GetRequestStream, and it matches exactly the
                // bytes written below. An empty payload gives a zero-length body.
                req.ContentLength = payload.Length;
                
                stmReq = req.GetRequestStream();
                stmReq.Write(payload, 0, payload.Length);
                // The request stream is closed before GetResponse so the body is complete when the
                // response is requested.
                stmReq.Close();

                // HttpWebRequest also throws WebException for error status codes, so a 404 or 500
                // ends in ServerConnectException rather than returning a response.
                response = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException we)
            {
                // stmReq is non-null only if the failure came after the stream was opened. It is
                // closed best-effort, and an error from Close is swallowed so it cannot hide the
                // WebException.
                if (stmReq != null)
                {
                    try { stmReq.Close(); } catch (Exception) { }
                }
                // An error response holds an open connection, so it is closed before the exception
                // is replaced.
                if (we.Response != null)
                {
                    we.Response.Close();
                }
                // The WebException and its status are not passed on. Exceptions of other types,
                // such as those from WebRequest.Create for a malformed URL, are not caught and
                // propagate as they are.
                throw new ServerConnectException(url);
            }
            return response;
        }

        /// <summary>
        /// Each entry becomes UrlEncode(key)=UrlEncode(value) followed by "&amp;", and
        /// Convert.ToString turns a null value into an empty string. Example: {a:1, b:"x y"} gives
        /// "a=1&amp;b=x+y" (order follows Hashtable enumeration, which is unspecified). A null or
        /// empty table yields a zero-length byte array.
        /// </summary>
        private static byte[] GetRequestPostData(Hashtable parameters)
        {
            StringBuilder builder = new StringBuilder();
            if (parameters != null && parameters.Count > 0)
            {
                foreach (DictionaryEntry de in parameters)
                {
                    builder.Append(HttpUtility.UrlEncode(Convert.ToString(de.Key)));
                    builder.Append("=");
                    builder.Append(HttpUtility.UrlEncode(Convert.ToString(de.Value)));
                    builder.Append("&");
                }
                // This removes the trailing "&" after the last pair; it runs only when at least
                // one pair was appended.
                builder.Remove(builder.Length - 1, 1);
            }
            string data = builder.ToString();
            return Encoding.UTF8.GetBytes(data);
        }

        /// <summary>
        /// 以异步Post方式请求服务器端，取得请求流后调用GetRequestStreamCallback
        /// </summary>
        /// <param name="url">请求的URL路径</param>
        /// <param name="postData">Post的数据</param>
        public static void GetResponseByPostAsync(string url, byte[] postData, AsyncCallback GetRequestStreamCallback, IWebProxy proxy, AsyncCallback getResponseCallback)
        {
            string requestUrl = url;
            HttpWebRequest req;
            RequestState rs = new RequestState();
            try
            {
                req = (HttpWebRequest)WebRequest.Create(requestUrl);
                if (proxy != null)
                {
                    req.Proxy = proxy;
                }
                req.ReadWriteTimeout = 1000 * 60;
                req.Timeout = 1000 * 60;
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; .NET CLR 1.0.3705)";
                req.AllowAutoRedirect = true;

                rs.Request = req;
                rs.PostData = postData;
                rs.GetResponseCallback = getResponseCallback;
                
            }
            catch (WebException we)
            {
                throw new ServerConnectException(url);
            }

            // BeginGetRequestStream is valid here only because Method was set to POST above; the
            // RequestState becomes the callback's AsyncState.
            req.BeginGetRequestStream(GetRequestStreamCallback, rs);
        }

        /// <summary>
        /// 获取请求服务器端的HttpResponse对象
        /// </summary>
        /// <param name="url">请求的URL路径</param>
        /// <param name="parameters">get参数集合</param>
        /// <returns>HttpResponse对象。当完成工作后，应调用Response.Close()，
        /// 以将占用的资源进行释放</returns>
        public static HttpWebResponse GetResponseByGet(string url, Hashtable parameters, IWebProxy proxy)
        {
            string requestUrl = url;
            
            
            StringBuilder builder = new StringBuilder();
            builder.Append("?");
            if (parameters != null && parameters.Count > 0)
            {
                foreach (DictionaryEntry de in parameters)
                {
                    builder.Append(HttpUtility.UrlEncode(Convert.ToString(de.Key)));
                    builder.Append("=");
                    builder.Append(HttpUtility.UrlEncode(Convert.ToString(de.Value)));
                    builder.Append("&");
                }
                // This removes the trailing "&" left after the last key=value pair.
                builder.Remove(builder.Length - 1, 1);
            }
            
            requestUrl += builder.ToString();
            HttpWebRequest req;
            HttpWebResponse response;
            try
            {
                req = (HttpWebRequest)WebRequest.Create(requestUrl);
                if (proxy != null)
                {
                    req.Proxy = proxy;
                }
                req.ContentType = "application/x-www-form-urlencoded";
                req.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; .NET CLR 1.0.3705)";
                req.AllowAutoRedirect = true;
                response = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException we)
            {
                // The error response is closed so its connection is released before
                // ServerConnectException is thrown.
                if (we.Response != null)
                {
                    we.Response.Close();
                }
                throw new ServerConnectException(url);
            }


            return response;
        }

        /// <summary>
        /// StreamReader decodes as UTF-8 unless a byte-order mark says otherwise, and disposing it
        /// also closes the response stream. A read failure is rethrown as a plain Exception with
        /// the original as InnerException.
        /// </summary>
        private static string Stream2String(Stream stream)
        {

            string res = String.Empty;
            using ( StreamReader streamReader=new StreamReader(stream) )
            {
                try
                {
                    res = streamReader.ReadToEnd();
                }
                catch(Exception exception )
                {
                    throw new Exception("GTE:Stream to String Exception",exception);
                }
                return res;
            }
        }
        #endregion

        #region Methods
        public static string GetDownloadFile(string url, Hashtable parameters, string folder,string fileName,string dirDataCache)
        {
            return GetDownloadFile(url, parameters, folder, fileName, dirDataCache,null);
        }

        /// <summary>
        /// The target folder is created if it is missing, and any existing file at the path is
        /// deleted before the download. Keys are cast to string, so a non-string key throws
        /// InvalidCastException. The method returns the full local path.
        /// </summary>
        public static string GetDownloadFile(string url, Hashtable parameters,string folder,string fileName,string dirDataCache,IWebProxy proxy)
        {
            string downloadDataFolderPath = Path.Combine(dirDataCache, folder); //获取数据文件夹目录
            if (!Directory.Exists(downloadDataFolderPath))
            {
                Directory.CreateDirectory(downloadDataFolderPath);
            }
            string downloadDataFileInfoResultFile = Path.Combine(downloadDataFolderPath, fileName); //获取数据文件路径
            if (File.Exists(downloadDataFileInfoResultFile))
            {
                File.Delete(downloadDataFileInfoResultFile);
            }

            WebClient webClient = new WebClient();
            webClient.QueryString.Clear();
            if (parameters != null && parameters.Count > 0)
            {
                foreach (DictionaryEntry de in parameters)
                {
                    webClient.QueryString.Add(HttpUtility.UrlEncode((string)de.Key), HttpUtility.UrlEncode(Convert.ToString(de.Value)));
                }
            }
            if (proxy != null)
            {
                webClient.Proxy = proxy;
            }
            // DownloadFile blocks until the file is written. On failure its WebException reaches
            // the caller unchanged, not as ServerConnectException.
            webClient.DownloadFile(new Uri(url), downloadDataFileInfoResultFile);
            return downloadDataFileInfoResultFile;
        }

        public static string GetDownloadFileAsync(string url, Hashtable parameters, string folder, string fileName, string dirDataCache, AsyncCompletedEventHandler asyncCompletedEventHandler, DownloadProgressChangedEventHandler downloadProgressChangedEventHandler)
        {
            return GetDownloadFileAsync(url, parameters, folder, fileName, dirDataCache, asyncCompletedEventHandler, downloadProgressChangedEventHandler, null);
        }

        /// <summary>
        /// The preparation matches the synchronous download: the folder is created, an existing
        /// file is deleted and the parameters become the query string. The returned path may not
        /// hold the finished file until DownloadFileCompleted fires.
        /// </summary>
        public static string GetDownloadFileAsync(string url, Hashtable parameters, string folder, string fileName, string dirDataCache, AsyncCompletedEventHandler asyncCompletedEventHandler, DownloadProgressChangedEventHandler downloadProgressChangedEventHandler,IWebProxy proxy)
        {
            string downloadDataFolderPath = Path.Combine(dirDataCache, folder); //获取数据文件夹目录
            if (!Directory.Exists(downloadDataFolderPath))
            {
                Directory.CreateDirectory(downloadDataFolderPath);
            }
            string downloadDataFileInfoResultFile = Path.Combine(downloadDataFolderPath, fileName); //获取数据文件路径
            if (File.Exists(downloadDataFileInfoResultFile))
            {
                File.Delete(downloadDataFileInfoResultFile);
            }

            WebClient webClient = new WebClient();
            webClient.QueryString.Clear();
            if (parameters != null && parameters.Count > 0)
            {
                foreach (DictionaryEntry de in parameters)
                {
                    webClient.QueryString.Add(HttpUtility.UrlEncode((string)de.Key), HttpUtility.UrlEncode(Convert.ToString(de.Value)));
                }
            }
            if (proxy != null)
            {
                webClient.Proxy = proxy;
            }
            // The handlers are attached before DownloadFileAsync so no progress or completion
            // event is missed; a null handler adds nothing.
            webClient.DownloadFileCompleted += asyncCompletedEventHandler;
            webClient.DownloadProgressChanged += downloadProgressChangedEventHandler;
            // This returns at once, and the download continues in the background.
            webClient.DownloadFileAsync(new Uri(url), downloadDataFileInfoResultFile);
            return downloadDataFileInfoResultFile;
        }

        #endregion
    }
}
