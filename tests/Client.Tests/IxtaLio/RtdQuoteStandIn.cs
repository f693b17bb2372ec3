using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using IxtaLio;
using IxtaLio.Entity;
using QS = QuoteServer;

namespace Client.Tests.IxtaLio
{
    /// <summary>
    /// The HTTP quote stand-in on a free port, with the RTD server's interface addresses (a setting, HttpQuoteConfig.json)
    /// pointed at it. The RTD server keeps its data servers and last results in static fields for the process: they are
    /// emptied so that the next ServerStart builds them for this address. With stockOnly only the stock interface has an
    /// address, as in the RTD server's own default without the settings file.
    /// </summary>
    static class RtdQuoteStandIn
    {
        public static QS.HttpQuote Start(QS.Market market, bool stockOnly = false)
        {
            var http = new QS.HttpQuote(market);
            int port = http.Listen("127.0.0.1:0");
            var urls = new Dictionary<QuoteInterfaceType, CategoryUrlInfo>();
            foreach (QuoteInterfaceType t in Enum.GetValues(typeof(QuoteInterfaceType)))
                if (!stockOnly || t == QuoteInterfaceType.股票)
                    urls[t] = new CategoryUrlInfo(t.ToString(), "http://127.0.0.1:" + port + "/quote/customStockIndex", new List<int>());
            urls[QuoteInterfaceType.股票].CategoryCodeList.Add(1);
            const BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(EmQuotRtd).GetField("_categoryUrlDict", statics).SetValue(null, urls);
            ((IDictionary)typeof(EmQuotRtd).GetField("_quoteServerDict", statics).GetValue(null)).Clear();
            ((IDictionary)typeof(EmQuotRtd).GetField("_receivedDict", statics).GetValue(null)).Clear();
            return http;
        }

        /// <summary>
        /// Ends the RTD server's polling thread (it loops for the life of the process and, once the test's signed-in state is
        /// put back, would start a sign-in of its own); the next ServerStart starts a new one.
        /// </summary>
        public static void StopPolling()
        {
            FieldInfo field = typeof(EmQuotRtd).GetField("_requestThread", BindingFlags.NonPublic | BindingFlags.Static);
            var thread = (Thread)field.GetValue(null);
            if (thread == null) return;
            thread.Abort();
            thread.Join(5000);
            field.SetValue(null, null);
        }
    }
}
