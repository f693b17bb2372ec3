/*
 * Sends HTTP GET or form-encoded POST requests and hands the whole response text to subscribers of
 * OnReadDataComplected. Each Begin method builds an HttpWebRequest with a ten-second timeout,
 * writes any body synchronously, and passes the request as async state to responseCallback. That
 * callback drops non-OK responses, reads the body to the end and invokes the shared dp delegate.
 * Failures before the request starts are logged and returned through errorMsg with false, while
 * failures inside the callback are only logged.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Text;
using GalraNix.Helper;


namespace RenreLin.Utils
{
    /// <summary>
    /// State for a chunked read loop: the stream being read, its response, one buffer reused for
    /// every BeginRead, and a MemoryStream that collects each chunk.
    /// </summary>
    internal class WebReqState
    {
        // constant for the buffersize, could be larger...
        public const int BufferSize = 1024;
        // buffer for storing the response stream
        public byte[] Buffer;

        /// <summary>
        /// Must be set before readDataCallback runs, because that method calls EndRead and Close on
        /// it with no null check.
        /// </summary>
        public Stream OrginalStream;
        /// <summary>
        /// Closed by readDataCallback once the stream reports end of data.
        /// </summary>
        public HttpWebResponse WebResponse;

        // Memory stream is used as a buffer while receiving async response stream
        public MemoryStream ms;

        /// <summary>
        /// Only the buffer and memory stream are created here, so the stream and response fields
        /// start out null.
        /// </summary>
        public WebReqState()
        {
            // allocate the buffer
            Buffer = new byte[BufferSize];
            ms = new MemoryStream();
        }
    }

    /// <summary>
    /// 异步http请求时，当响应的数据已完成时，产生的事件
    /// </summary>
    /// <param name="data">数据</param>
    public delegate void ReadDataComplectedEventHandler(string data);

    /// <summary>
    /// 异步http请求类
    /// </summary>
    public class AsynchronousWebRequest
    {
        /// <summary>
        /// 用于处理异步http请求时，当响应的数据已完成时，产生的事件的对象
        /// </summary>
        private ReadDataComplectedEventHandler dp;

        /// <summary>
        /// 在异步http请求时，响应的数据已完成时，产生的事件
        /// </summary>
        public event ReadDataComplectedEventHandler OnReadDataComplected
        {
            // Synchronized locks the instance while a handler is added or removed, so concurrent
            // subscribers don't overwrite each other's change to dp.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                dp += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                dp -= value;
            }
        }

        /// <summary>
        /// Reads one buffer at a time. Each completion appends the bytes read to ms and starts the
        /// next read with this same method as callback, so the chain repeats until EndRead returns
        /// 0. At that point the stream and the response are closed.
        /// </summary>
        protected void readDataCallback(IAsyncResult ar)
        {
            //获取异步http请求时的信息
            WebReqState so = ar.AsyncState as WebReqState;

            //获取异步http请求时，内容的大小
            int bytesread = so.OrginalStream.EndRead(ar);

            //当读取的数据长度大于零时
            if (bytesread > 0)
            {
                //存储数据
                so.ms.Write(so.Buffer, 0, bytesread);

                //执行异步http请求数据
                so.OrginalStream.BeginRead(so.Buffer, 0, WebReqState.BufferSize, new AsyncCallback(this.readDataCallback), so);
            }
            else
            {
                //关闭请求数据流
                so.OrginalStream.Close();

                //关闭请求响应
                so.WebResponse.Close();
            }
        }

        /// <summary>
        /// Completion callback passed to BeginGetResponse by all three request methods. It runs on
        /// whichever thread completes the request, so OnReadDataComplected handlers are not called
        /// on the requesting thread.
        /// </summary>
        protected void responseCallback(IAsyncResult ar)
        {
            //通过Http协议通知远程服务端，获取请求响应的相关信息
            HttpWebRequest wr = ar.AsyncState as HttpWebRequest;

            // The state is the HttpWebRequest passed to BeginGetResponse; if it is null, the
            // callback ends silently.
            if (wr == null)
                return;

            // EndGetResponse throws a WebException on a timeout and on error statuses, so those
            // cases end in the catch block and are only logged, even though the Begin method has
            // already returned true.
            try
            {
                //获取http请求响应的相关信息
                HttpWebResponse res = wr.EndGetResponse(ar) as HttpWebResponse;

                //判断请求处理回应码是否成功
                if (res.StatusCode != HttpStatusCode.OK)
                {
                    //关闭请求响应
                    res.Close();
                    // A successful but non-OK status such as 204 ends here without notifying
                    // subscribers.
                    return;
                }

                //获取请求响应的数据流
                using (Stream reader = res.GetResponseStream())
                {
                    // StreamReader detects the encoding from a byte-order mark and otherwise
                    // assumes UTF-8; it ignores the charset in the response headers.
                    StreamReader myStream = new StreamReader(reader);
                    string myContent = myStream.ReadToEnd();
                    // Subscribers receive the entire body as one string; with no subscribers the
                    // body is read and discarded.
                    if (dp != null)
                    {
                        dp(myContent);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 向web服务器发起了异步的HTTP请求方式,并接受异步返回的数据
        /// </summary>
        /// <param name="url">web服务的URI地址</param>
        /// <param name="requstMethod">指定了请求方式,如POST、GET等</param>
        /// <param name="content">指定了异步请求正文内容</param>
        /// <param name="errorMsg">返回请求失败时的错误信息</param>
        /// <returns>返回您请求是否成功</returns>
        public bool BeginRequestUsingPost(string url, string requstMethod, string content, out string errorMsg)
        {
            // True only means the body was sent and BeginGetResponse was started, not that the
            // server answered.
            try
            {
                // 向指定的URI请求提交
                HttpWebRequest wr = WebRequest.Create(url) as HttpWebRequest;
                // As an out parameter, errorMsg must be assigned on every path; it stays empty on
                // success.
                errorMsg = "";
                // 指定Http请求的方式
                wr.Method = requstMethod;
                //设置超时时间10秒
                wr.Timeout = 10000;
                //设置连接状态保存
                wr.KeepAlive = true;
                // The body is ASCII-encoded, so any non-ASCII character is sent as '?'.
                // ContentLength is set from the encoded byte count.
                byte[] by = Encoding.ASCII.GetBytes(content);
                // 指定SOAP,HTTP的MIMI类型，text/xml， text/html等
                wr.ContentLength = by.Length;
                // The content type is always form data, even though the caller chooses the method.
                wr.ContentType = "application/x-www-form-urlencoded";

                // 获取向服务器输入的数据流
                Stream requestStream = wr.GetRequestStream();
                // 向服务器输入数据
                requestStream.Write(by, 0, by.Length);
                // 关闭流
                requestStream.Close();
                // 异步获得服务器的响应
                wr.BeginGetResponse(new AsyncCallback(responseCallback), wr);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // The caller gets only the exception message, while the full exception goes to the
                // log.
                errorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 向web服务器发起了异步的HTTP请求方式,并接受异步返回的数据
        /// </summary>
        /// <param name="url">web服务的URI地址</param>
        /// <param name="errorMsg">返回请求失败时的错误信息</param>
        /// <returns>返回您请求是否成功</returns>
        public bool BeginRequestUsingGet(string url, out string errorMsg)
        {
            // Same flow as the POST methods but with no body, so BeginGetResponse starts right
            // after setup.
            try
            {
                // 向指定的URI请求提交
                HttpWebRequest wr = WebRequest.Create(url) as HttpWebRequest;
                errorMsg = "";
                // 指定Http请求的方式
                wr.Method = "GET";
                //设置超时时间10秒
                wr.Timeout = 10000;
                //设置连接状态保存
                wr.KeepAlive = true;

                // 异步获得服务器的响应
                wr.BeginGetResponse(new AsyncCallback(responseCallback), wr);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                errorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 向web服务器发起了异步的HTTP请求方式,并接受异步返回的数据
        /// </summary>
        /// <param name="baseUrl">web服务的URI地址</param>
        /// <param name="parameters">指定了异步请求正文内容</param>
        /// <param name="errorMsg">返回请求失败时的错误信息</param>
        /// <returns>返回您请求是否成功</returns>
        public bool BeginRequestUsingPost(string baseUrl, string parameters, out string errorMsg)
        {
            // Unlike the four-argument overload, this one fixes the method as POST, encodes the
            // body as UTF-8 and turns off Expect: 100-continue.
            try
            {
                // 向指定的URI请求提交
                HttpWebRequest wr = WebRequest.Create(baseUrl) as HttpWebRequest;
                errorMsg = "";
                // 指定Http请求的方式,POST、GET等
                wr.Method = "POST";
                //设置超时时间10秒
                wr.Timeout = 10000;
                //设置连接状态保存
                wr.KeepAlive = true;
                // With this off, the body goes out with the headers instead of waiting for the
                // server's 100 Continue reply. The setting lives on the ServicePoint, which is
                // shared by requests to the same host, so it also affects later requests there.
                wr.ServicePoint.Expect100Continue = false;
                // 指定SOAP,HTTP的MIMI类型，text/xml， text/html等
                wr.ContentType = "application/x-www-form-urlencoded";

                // 准备要输入的字符串内容
                byte[] by = Encoding.UTF8.GetBytes(parameters);
                // The length must be counted in bytes, not characters: "a=1&b=é" has 7 characters
                // but 8 UTF-8 bytes, so ContentLength is 8.
                wr.ContentLength = by.Length;

                // 获取向服务器输入的数据流
                Stream requestStream = wr.GetRequestStream();
                // 向服务器输入数据
                requestStream.Write(by, 0, by.Length);
                // 关闭数据流
                requestStream.Close();
                // 异步获得服务器的响应
                wr.BeginGetResponse(new AsyncCallback(responseCallback), wr);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                errorMsg = ex.Message;
                return false;
            }
        }
    }
}
