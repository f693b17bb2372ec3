using System;
using System.IO;
using System.Threading;
using ZenraBex;
using Xunit;

namespace Client.Tests.ZenraBex
{
    public class LoggerTests
    {
        /// <summary>
        /// The logger reads its LogSection once per process, so it runs in a fresh AppDomain whose config file
        /// names a file appender at level Info with a one-entry buffer.
        /// </summary>
        [Fact]
        public void ConfiguredFileAppenderKeepsEntriesAtOrAboveTheLevel()
        {
            string dir = TestFiles.NewDir();
            string logName = "zlog-" + Guid.NewGuid().ToString("N") + "/bond.txt";
            string config = Path.Combine(dir, "app.config");
            File.WriteAllText(config,
                "<configuration><configSections><section name=\"LogSection\" type=\"ZenraBex.LogSection, ZenraBex\"/></configSections>" +
                "<LogSection level=\"Info\" bufferSize=\"1\" source=\"client\">" +
                "<appender name=\"f\" type=\"ZenraBex.FileAppender, ZenraBex\"><add name=\"file\" value=\"" + logName + "\"/></appender>" +
                "</LogSection></configuration>");
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("zlog", null, setup);
            try
            {
                domain.DoCallBack(WriteEntries);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            string text = "";
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, logName);
            for (int i = 0; i < 600 && !text.Contains("third"); i++)
            {
                Thread.Sleep(100);
                text = File.Exists(path) ? ReadShared(path) : "";
            }
            Assert.Contains("Info client's Bond - {first}", text);
            Assert.Contains("third", text);
            Assert.DoesNotContain("second", text);
        }

        private static void WriteEntries()
        {
            Logger.Write("first", "Bond");
            Logger.Write("second", Level.Debug, "Bond");
            Logger.Write("third", "Bond");
            Logger.Write("fourth", "Bond");
            Thread.Sleep(500);
        }

        private static string ReadShared(string path)
        {
            using (StreamReader r = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return r.ReadToEnd();
        }
    }
}
