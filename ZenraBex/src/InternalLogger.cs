/*
 * Buffered logging backend shared as a single instance. The constructor loads a LogSection, sizes
 * a fixed entry buffer and creates the configured appenders. Write(Entry) stores entries under a
 * lock, and when the buffer is full it gathers their text and passes it asynchronously to
 * Write(string), which sends it to every appender. If Interval is at least 1000 ms, a background
 * thread also flushes the buffer on that period; only entries at or above the section's Level are
 * written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Configuration;

namespace ZenraBex
{
    internal class InternalLogger : ILog
    {
        internal static LogSection section;
        private Entry[] entries;
        private int pos;
        private Thread workerThread;
        private IList<IAppender> appenders;

        internal bool enable;

        private InternalLogger()
        {
            try
            {
                // Looks up the section by the LogSection type name in the application config, then
                // falls back to ..\config\Servers.config relative to the base directory; any
                // exception is ignored and defaults are used below.
                section = ConfigurationManager.GetSection(typeof(LogSection).Name) as LogSection;
                if (section == null)
                {
                    ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                    map.ExeConfigFilename = AppDomain.CurrentDomain.BaseDirectory + @"..\config\Servers.config";
                    System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                    section = config.GetSection(typeof(LogSection).Name) as LogSection;
                }
            }
            catch
            {
            }

            if (section == null)
            {
                section = new LogSection();
            }

            // pos is the index of the last stored entry; -1 means the buffer is empty.
            pos = -1;
            entries = new Entry[section.BufferSize];

            // Below 1000 ms no flush thread runs, so entries are written only when the buffer
            // fills.
            if (section.Interval >= 1000)
            {
                workerThread = new Thread(Run);
                workerThread.IsBackground = true;
                workerThread.Start();
            }
            enable = !(section.Level == Level.Off);


            int count = 0;
            AppenderElement appender = null;
            if (section.Appenders != null)
            {
                if ((count = section.Appenders.Count) > 0)
                {
                    appenders = new List<IAppender>();
                    IAppender item = null;
                    for (int i = 0; i < count; i++)
                    {
                        appender = section.Appenders[i];
                        if (appender.Enable)
                        {
                            // Each enabled appender is created by reflection from its type name
                            // and initialised with its config element.
                            item = Activator.CreateInstance(Type.GetType(appender.Type)) as IAppender;
                            item.Init(appender);
                            appenders.Add(item);
                        }
                    }
                }
            }
            // The console appender is used only when no list was built; if every configured
            // appender is disabled the list stays empty and nothing is written.
            if (appenders == null)
            {
                appenders = new IAppender[] { new ConsoleAppender() };
            }
        }

        void Run()
        {
            while (true)
            {
                StringBuilder sb = new StringBuilder(512);
                Entry item = null;
                int i = 0;

                lock (entries)
                {
                    // Flushes indices 0 through pos under the same lock Write uses, clearing each
                    // slot; the text goes to the appenders after the lock is released.
                    for (i = 0; i <= pos; i++)
                    {
                        item = entries[i];
                        if (item != null && item.level >= section.Level)
                        {
                            sb.AppendLine(item.ToString());
                        }
                        entries[i] = null;
                    }
                    pos = 0;
                }
                if (sb.Length > 0)
                {
                    Write(sb.ToString());
                }

                Thread.Sleep(section.Interval);
            }
        }
        public static InternalLogger Current
        {
            get { return instance; }
        }


        public void Write(Entry entry)
        {

            StringBuilder sb = new StringBuilder(256);

            lock (entries)
            {
                // Example with BufferSize 3: the first three calls store at indices 0, 1 and 2; on
                // the fourth pos becomes 3, entries 0 to 2 are collected and cleared, and the new
                // entry goes to index 0.
                if (++pos < section.BufferSize)
                {
                    entries[pos] = entry;
                }
                else
                {
                    Entry item = null;
                    int i = 0;

                    for (i = 0; i < pos; i++)
                    {
                        item = entries[i];
                        if (item != null && item.level >= section.Level)
                        {
                            sb.AppendLine(item.ToString());
                        }
                        entries[i] = null;
                    }

                    pos = 0;
                    entries[pos] = entry;
                }
            }

            if (sb.Length > 0)
            {
                // BeginInvoke runs Write(string) asynchronously, so appender output happens off
                // the caller's thread and outside the lock.
                Action<string> write = Write;
                write.BeginInvoke(sb.ToString(), null, null);
            }
        }

        public void Write(string message)
        {

            for (int i = 0; i < appenders.Count; i++)
            {
                appenders[i].Write(message);
            }
        }

        /// <summary>
        /// Created when the type initialises; its constructor also assigns the static section that
        /// Logger reads.
        /// </summary>
        private static readonly InternalLogger instance = new InternalLogger();
    }
}
