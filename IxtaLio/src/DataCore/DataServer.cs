using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace IxtaLio.DataCore
{
    public enum HttpRequestMethod
    {
        GET,
        POST
    }

    /// <summary>
    /// HTTP请求的应答包：Id为发出请求的DataServer的Id
    /// </summary>
    public class HttpRequestDataPacket
    {
        public int Id { get; set; }

        public bool Success { get; set; }

        public string Data { get; set; }

        public string Error { get; set; }
    }

    /// <summary>
    /// HTTP数据服务：按表单参数向Url发请求（后台线程），应答以HttpRequestDataReceived返回
    /// </summary>
    public class DataServer
    {
        public DataServer(string url, int id)
        {
            Url = url;
            Id = id;
        }

        public string Url { get; private set; }

        public int Id { get; private set; }

        public event Action<HttpRequestDataPacket> HttpRequestDataReceived;

        public void Connect(Dictionary<string, string> parameters, HttpRequestMethod method)
        {
            StringBuilder form = new StringBuilder();
            foreach (var kv in parameters)
            {
                if (form.Length > 0) form.Append('&');
                form.Append(HttpUtility.UrlEncode(kv.Key)).Append('=').Append(HttpUtility.UrlEncode(kv.Value));
            }
            ThreadPool.QueueUserWorkItem(_ => Request(form.ToString(), method));
        }

        private void Request(string form, HttpRequestMethod method)
        {
            HttpRequestDataPacket packet = new HttpRequestDataPacket { Id = Id };
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(method == HttpRequestMethod.GET ? Url + "?" + form : Url);
                request.Method = method.ToString();
                request.Timeout = 15000;
                if (method == HttpRequestMethod.POST)
                {
                    byte[] body = Encoding.UTF8.GetBytes(form);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = body.Length;
                    using (Stream s = request.GetRequestStream())
                    {
                        s.Write(body, 0, body.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    packet.Data = reader.ReadToEnd();
                    packet.Success = true;
                }
            }
            catch (Exception ex)
            {
                packet.Error = ex.Message;
            }
            Action<HttpRequestDataPacket> handler = HttpRequestDataReceived;
            if (handler != null)
            {
                handler(packet);
            }
        }
    }
}
