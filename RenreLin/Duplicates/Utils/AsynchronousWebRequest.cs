/*
 * Sends HTTP GET or POST requests, waits for the responses asynchronously, and hands each response
 * body as a string to subscribers of a completion event. Each Begin method builds an
 * HttpWebRequest with a 10-second timeout and keep-alive. POST methods write their form body
 * synchronously. Each then calls BeginGetResponse with responseCallback and returns true once the
 * request has started. Setup errors are logged and reported through errorMsg with a false return.
 * When a response arrives, responseCallback reads its body for a 200 status and raises the event.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;
using System.Text;
using GalraNix.Helper;

namespace RenreLin.Utils 
{
    /// <summary>
    /// 封装HttpWebRequest的异步请求。
    /// 包括异步GET和异步POST请求
    /// </summary>
    public class AsynchronousWebRequest
    {
       

        #region 异步请求完成的事件
        //将原始的delegate换做event，这样可以屏蔽一些直接赋值操作。
        private ReadDataComplectedEventHandler onReadDataComplected;//异步请求完成的事件

        /// <summary>
        /// Custom accessors retry a compare-and-swap until the field still holds the value read
        /// before combining, so an add or remove made by another thread in between is not
        /// overwritten.
        /// </summary>
        public event ReadDataComplectedEventHandler OnReadDataComplected
        {
            add
            {
                ReadDataComplectedEventHandler received;
                ReadDataComplectedEventHandler comparand;
                received = onReadDataComplected;
                do
                {
                    comparand = received;
                    ReadDataComplectedEventHandler rec = (ReadDataComplectedEventHandler)
                        System.Delegate.Combine(comparand, value);
                    // CompareExchange returns the field's value before the attempt; if that
                    // differs from comparand, another thread changed the list, and the loop
                    // retries with the newer value.
                    received = System.Threading.Interlocked.CompareExchange(ref onReadDataComplected, rec, comparand);
                } while (received != comparand);
            }
            remove
            {
                ReadDataComplectedEventHandler received;
                ReadDataComplectedEventHandler comparand;
                received = onReadDataComplected;
                do
                {
                    comparand = received;
                    ReadDataComplectedEventHandler rem = (ReadDataComplectedEventHandler)
                        System.Delegate.Remove(comparand, value);
                    // Removing a handler that was never added leaves the delegate unchanged, so
                    // the swap succeeds and the loop ends on its first pass.
                    received = System.Threading.Interlocked.CompareExchange(ref onReadDataComplected, rem, comparand);
                } while (received != comparand);
            }
        } 
        #endregion


        /// <summary>
        /// Copies a response stream into state.ms in chunks of at most 1024 bytes, starting the
        /// next BeginRead from each completion; for example 2500 bytes may arrive as 1024, 1024 and
        /// 452, and then a read of 0. state.Buffer must hold at least 1024 bytes.
        /// </summary>
        protected void readDataCallback(IAsyncResult ar)
        {
            WebReqState state = ar.AsyncState as WebReqState;
            // EndRead returns 0 only at the end of the stream, which is the branch that closes the
            // stream and the response.
            int bytesRead = state.OrginalStream.EndRead(ar);
            if (bytesRead > 0)
            {
                state.ms.Write(state.Buffer, 0, bytesRead);
                state.OrginalStream.BeginRead(
                    state.Buffer, 0, 1024,
                    new AsyncCallback(readDataCallback), state);
            }
            else
            {
                #region 关闭流和释放资源
                state.OrginalStream.Close();
                state.WebResponse.Close(); 
                #endregion
            }
        }

        /// <summary>
        /// The request travels in AsyncState so EndGetResponse can be called on the same object
        /// that began it.
        /// </summary>
        protected void responseCallback(IAsyncResult ar)
        {
            HttpWebRequest request = ar.AsyncState as HttpWebRequest;
            if (request == null)
            {
                //没有值，无法判断，直接返回
                return;
            }

            try
            {
                HttpWebResponse webResponse = request.EndGetResponse(ar) as HttpWebResponse;
                // For most error statuses (4xx, 5xx), EndGetResponse throws a WebException, which
                // is handled in the catch below. Other non-200 responses are closed here, and
                // subscribers receive no event for them.
                if (webResponse.StatusCode != HttpStatusCode.OK)
                {
                    webResponse.Close();
                    return;
                }

                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    // The whole body is read into memory before any handler runs.
                    StreamReader sr = new StreamReader(responseStream);
                    string response = sr.ReadToEnd();
                    // Handlers run on the thread that completed the response; an exception thrown
                    // by a handler is caught and logged below.
                    if (onReadDataComplected != null)
                        onReadDataComplected(response);
                }
            }
            catch (Exception ex)
            {
               LogHelper.Error(ex);
            }
        } 
        /// <summary>
        /// 开启异步请求
        /// </summary> 
        public bool BeginRequestUsingPost(string url, string requstMethod, string content,out string errorMsg)
        {
            // The HTTP method is supplied by the caller, and the body is sent as form-encoded
            // data.
            try
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                errorMsg = "";
                request.Method = requstMethod;
                request.Timeout = 10000;
                request.KeepAlive = true;

                // Encoding.ASCII turns each non-ASCII character into '?'; "a=中" becomes the 3
                // bytes "a=?", and ContentLength is 3.
                byte[] bts = Encoding.ASCII.GetBytes(content);
                request.ContentLength = bts.Length;
                request.ContentType = "application/x-www-form-urlencoded";

                #region 向请求中写入数据流
                //向请求中写入数据流
                Stream requestStream = request.GetRequestStream();
                // The body is uploaded and the stream closed before the response is requested.
                requestStream.Write(bts, 0, bts.Length);
                requestStream.Close();
                #endregion

                #region 开启异步请求。
                request.BeginGetResponse(new AsyncCallback(responseCallback), request);
                #endregion
                // True means only that the request was started; its result arrives later through
                // the event.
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
        /// 开启异步请求
        /// </summary> 
        public bool BeginRequestUsingGet(string url, out string errorMsg)
        {
            try
            {
                // A GET carries no body, so neither ContentType nor ContentLength is set.
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                errorMsg = "";
                request.Method = "GET";
                request.Timeout = 10000;
                request.KeepAlive = true;

                #region 开启异步请求。
                request.BeginGetResponse(new AsyncCallback(responseCallback), request);
                #endregion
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
        /// 开启异步请求
        /// </summary> 
        public bool BeginRequestUsingPost(string baseUrl,string parameters,out string errorMsg)
        {
            try
            {
                HttpWebRequest request = WebRequest.Create(baseUrl) as HttpWebRequest;
                errorMsg = "";
                request.Method = "POST";
                request.Timeout = 10000;
                request.KeepAlive = true;
                // Without Expect100Continue, the body is sent without waiting for a 100 Continue
                // reply; the setting is on the ServicePoint, which is shared by requests to the
                // same host.
                request.ServicePoint.Expect100Continue = false;
                request.ContentType = "application/x-www-form-urlencoded";
                // UTF-8 gives "a=中" as 5 bytes, so ContentLength counts bytes, not characters.
                byte[] bts = Encoding.UTF8.GetBytes(parameters);
                request.ContentLength = bts.Length;

                #region 向请求中写入数据流
                //向请求中写入数据流
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(bts, 0, bts.Length);
                requestStream.Close();
                #endregion
                //开启异步请求。
                request.BeginGetResponse(new AsyncCallback(responseCallback), request);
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
