/*
 * Static front end that turns messages and exceptions into Entry objects and forwards them to the
 * shared InternalLogger, stamping each with a source name; every method does nothing while enable
 * is false.
 */
using System;
using System.Diagnostics;

namespace ZenraBex
{
    public static class Logger
    {
        private static ILog log;
        private static string source;
        /// <summary>
        /// Copied from the logger at startup, false when the configured Level is Off; being public,
        /// callers can switch logging on or off.
        /// </summary>
        public static bool enable;
        


        static Logger()
        {
            // Reading Current first makes InternalLogger initialise and fill its static section
            // before Source is read; an empty Source is replaced by the process name with ".exe"
            // removed.
            log = InternalLogger.Current;

            source = InternalLogger.section.Source;
            enable = InternalLogger.Current.enable;
            if (source.Length == 0)
            {
                source = Process.GetCurrentProcess().ProcessName.Replace(".exe", string.Empty);
            }
        }

        public static void Write(string message, string moduleName)
        {
            if (enable)
            {
                log.Write(new Entry(message, null, Level.Info, source, moduleName));
            }
        }

        public static void Write(string message, Exception ex, string moduleName)
        {
            if (enable)
            {
                log.Write(new Entry(message, ex, Level.Error, source, moduleName));
            }
        }

        public static void Write(Exception ex, string moduleName)
        {
            if (enable)
            {
                // Uses the exception's message as the text, so ex must not be null.
                log.Write(new Entry(ex.Message, ex, Level.Error, source, moduleName));
            }
        }

        public static void Write(string message, Exception ex, Level level, string aSource, string moduleName)
        {
            if (enable)
            {
                // A null aSource falls back to the default source name.
                log.Write(new Entry(message, ex, level, aSource == null ? source : aSource, moduleName));
            }
        }

        public static void Write(string message, Level level, string moduleName)
        {
            if (enable)
            {
                log.Write(new Entry(message, null, level, source, moduleName));
            }
        }

        public static void WriteFormat(string format, params object[] args)
        {
            if (enable)
            {
                // Logged at Info level under the fixed module name "Bond".
                log.Write(new Entry(string.Format(format, args), null, Level.Info, source, "Bond"));
            }
        }

        public static void WriteFormat(string format, Level level, string moduleName, params object[] args)
        {
            if (enable)
            {
                log.Write(new Entry(string.Format(format, args), null, level, source, moduleName));
            }
        }
    }
}
