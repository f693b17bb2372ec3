using System;
using System.IO;
using LanraVel;
using Xunit;

namespace Client.Tests.LanraVel
{
    /// <summary>LogWriter keeps its scope level in a static field, so its tests share one class (run one at a time).</summary>
    public class LoggingTests
    {
        [Fact]
        public void ShippedConfigWritesTitledMessagesToItsLogFile()
        {
            string text = "start " + Guid.NewGuid().ToString("N");
            LogWriter.Configure(TestFiles.BinPath(Path.Combine("config", "Log", "log4start.xml")));

            // Publish passes every scope level, so this holds whatever the other test left behind.
            LogWriter.Write("启动", text, LogScope.Publish);

            Assert.Contains("[启动]" + text, File.ReadAllText(TestFiles.BinPath(Path.Combine("log", "start.log"))));
        }

        [Fact]
        public void ScopeTagsDropDebugThenKeepOnlyPublish()
        {
            string dir = TestFiles.NewDir();
            string release = WriteConfig(dir, "rel", "<scope>Release</scope>");
            LogWriter.Configure(release);
            Assert.False(LogWriter.DebugMode);
            LogWriter.Write("t", "debug-line", LogScope.Debug);
            LogWriter.Write("t", "error-line", LogScope.Error);
            string relLog = File.ReadAllText(Path.Combine(dir, "rel.log"));
            Assert.DoesNotContain("debug-line", relLog);
            Assert.Contains("[t]error-line", relLog);

            LogWriter.Configure(WriteConfig(dir, "pub", "<scope>Publish</scope>"));
            LogWriter.Write("t", "error-line", LogScope.Error);
            LogWriter.Write("t", "publish-line", LogScope.Publish);
            string pubLog = File.ReadAllText(Path.Combine(dir, "pub.log"));
            Assert.DoesNotContain("error-line", pubLog);
            Assert.Contains("[t]publish-line", pubLog);
        }

        private static string WriteConfig(string dir, string name, string scope)
        {
            string path = Path.Combine(dir, name + ".xml");
            File.WriteAllText(path, "<log4net>" + scope +
                "<appender name=\"" + name + "\" type=\"log4net.Appender.FileAppender\"><file value=\"" + Path.Combine(dir, name + ".log") + "\"/>" +
                "<lockingModel type=\"log4net.Appender.FileAppender+MinimalLock\"/><layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%message%newline\"/></layout></appender>" +
                "<logger name=\"" + name + "\"><level value=\"DEBUG\"/><appender-ref ref=\"" + name + "\"/></logger></log4net>");
            return path;
        }
    }
}
