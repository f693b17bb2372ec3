// Stand-in for the product's HTTP quote service, which cannot be had here (the Excel add-in's RTD quote server asks it
// for real-time fields: POST <address>/quote/<interface> with form fields code=CODE1|CODE2 and index=8002|8044|...).
// The answer is computed from the same made-up market and replay clock as the TCP quote server:
// {"IsResult":true,"Result":{"Total":n,"Index":[8002,...],"List":[{"Code":"600901.SH","Value":[...]},...]}}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace QuoteServer
{
    public class HttpQuote : IDisposable
    {
        private readonly Market market;
        private HttpListener listener;

        public HttpQuote(Market market)
        {
            this.market = market;
        }

        /// <summary>Starts listening on "host:port" (port 0 takes a free one) and returns the port.</summary>
        public int Listen(string address)
        {
            string[] parts = address.Split(':');
            int port = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Parse(parts[0]), 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + parts[0] + ":" + port + "/");
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "HttpQuote accept" }.Start();
            return port;
        }

        private void Accept()
        {
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var form = HttpUtility.ParseQueryString(context.Request.HttpMethod == "POST" ? body : context.Request.Url.Query.TrimStart('?'));
            string json;
            int status = 200;
            if (!context.Request.Url.AbsolutePath.StartsWith("/quote/", StringComparison.OrdinalIgnoreCase))
            {
                status = 404;
                json = "{\"IsResult\":false,\"Message\":\"no such service\"}";
            }
            else
                json = Reply(form["code"], form["index"]);
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The quote fields asked for, of the codes that are known (unknown codes and fields are left out).</summary>
        public string Reply(string codes, string indices)
        {
            if (string.IsNullOrEmpty(codes) || string.IsNullOrEmpty(indices))
                return "{\"IsResult\":false,\"Message\":\"code and index are required\"}";
            List<short> fields = new List<short>();
            foreach (string f in indices.Split('|'))
            {
                short id;
                if (short.TryParse(f, out id) && Field(null, id) != null)
                    fields.Add(id);
            }
            StringBuilder list = new StringBuilder();
            int total = 0;
            foreach (string code in codes.Split('|').Distinct())
            {
                Security s = market.Data.Find(code.Trim().ToUpperInvariant());
                if (s == null)
                    continue;
                Quote q = market.Quote(s);
                if (total++ > 0)
                    list.Append(',');
                list.Append("{\"Code\":\"").Append(s.EmCode).Append("\",\"Value\":[");
                list.Append(string.Join(",", fields.Select(id => Json(Field(q, id)))));
                list.Append("]}");
            }
            return "{\"IsResult\":true,\"Result\":{\"Total\":" + total + ",\"Index\":[" + string.Join(",", fields) + "],\"List\":[" + list + "]}}";
        }

        /// <summary>A field of a quote by its id (null quote: whether the id is known).</summary>
        private static object Field(Quote q, short id)
        {
            bool known = true;
            Func<object> f;
            switch (id)
            {
                case 8103: f = () => q.Time * 100; break;                       // 时间 HHmmss
                case 8044: f = () => q.PreClose; break;                         // 昨收
                case 8042: f = () => q.Open; break;                             // 今开
                case 8028: f = () => q.High; break;
                case 8040: f = () => q.Low; break;
                case 8002: f = () => q.Now; break;                              // 最新
                case 8060: f = () => Math.Round(q.AvgPrice, 3); break;          // 均价
                case 8005: f = () => Math.Round(q.Change, 3); break;            // 涨跌
                case 8004: f = () => Math.Round(q.ChangeRatio * 100, 2); break; // 涨跌幅(%)
                case 8024: f = () => q.Amount; break;                           // 成交额
                case 8006: f = () => q.Volume; break;                           // 成交量
                case 8008: f = () => q.BuyPrices[0]; break;
                case 8020: f = () => q.SellPrices[0]; break;
                case 8063: f = () => q.BuyVolumes[0]; break;
                case 8064: f = () => q.SellVolumes[0]; break;
                default:
                    if (id >= 8011 && id <= 8019) { f = () => q.BuyPrices[id - 8010]; break; }
                    if (id >= 8031 && id <= 8039) { f = () => q.SellPrices[id - 8030]; break; }
                    if (id >= 8071 && id <= 8079) { f = () => q.BuyVolumes[id - 8070]; break; }
                    if (id >= 8091 && id <= 8099) { f = () => q.SellVolumes[id - 8090]; break; }
                    known = false; f = null; break;
            }
            if (q == null)
                return known ? true : null;
            return f();
        }

        private static string Json(object v)
        {
            if (v is double)
                return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }
    }
}
