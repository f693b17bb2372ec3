// Stand-in for the product's quote server, which cannot be had here.
// QuoteServer.exe [host:port] [--time HHmm] [--step ms] [--data folder]
//   host:port  where to listen (default 127.0.0.1:18520, the address in the quote core's QuoteServer.xml)
//   --time     the minute of today (the last trade date of the data) the replay starts at (default 1000)
//   --step     milliseconds per replayed minute (default 3000; 0 = the clock stands still)
//   --data     the quote data folder (default <exe folder>/stubdata/quote, or EM_STUB_DATA/quote)
//   --http     where the HTTP quote service listens (default 127.0.0.1:18521, the address in the Excel add-in's HttpQuoteConfig.json)
using System;
using System.Threading;

namespace QuoteServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string address = "127.0.0.1:18520";
            string dir = MarketData.DefaultDir;
            int time = 1000;
            int step = 3000;
            string http = "127.0.0.1:18521";
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--time": time = int.Parse(args[++i]); break;
                    case "--step": step = int.Parse(args[++i]); break;
                    case "--data": dir = args[++i]; break;
                    case "--http": http = args[++i]; break;
                    default: address = args[i]; break;
                }
            }
            int point = Array.IndexOf(MarketData.MinuteTimes, time);
            if (point < 0)
            {
                Console.Error.WriteLine("--time {0}: not a trading minute (0930..1130, 1301..1500)", time);
                return 2;
            }
            MarketData data = MarketData.Load(dir);
            using (Server server = new Server(data, point, step))
            using (HttpQuote httpQuote = new HttpQuote(server.Market))
            {
                int port = server.Listen(address);
                Console.WriteLine("HTTP quote stand-in on {0}:{1}", http.Split(':')[0], httpQuote.Listen(http));
                Console.WriteLine("quote stand-in on {0}:{1}, {2} securities, today {3} from {4:0000}", address.Split(':')[0], port, data.Securities.Count, data.Today, time);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
