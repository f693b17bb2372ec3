/*
 * Holds one log message with its level, source, trigger and optional exception, timestamped at
 * construction, and formats it as a single line in ToString, folding any exception into the text
 * through Utils.GetMessageFromException.
 */
using System;

namespace ZenraBex
{
    /// <summary>
    /// 一条日志信息。
    /// </summary>
    public class Entry
    {
        private string trigger;

        private string content;
        private Exception e;

        /// <summary>
        /// Set from DateTime.Now in the main constructor, so it is local time at creation, not the
        /// time the entry is written out.
        /// </summary>
        public DateTime dateTime;
        public Level level;
        public string source;

        public Entry()
            : this(string.Empty, null, Level.Debug, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// 用指定内容，初始化一个日志实例，日志等级为Debug。
        /// </summary>
        /// <param name="content"></param>
        public Entry(string content)
            : this(content, null, Level.Debug, string.Empty, string.Empty)
        {
        }

        public Entry(string content, string source, string trigger)
            : this(content, null, Level.Debug, source, trigger)
        {
        }

        /// <summary>
        /// 用指定内容，异常，等级，来源，改动，初始化日志实例。
        /// </summary>
        /// <param name="content"></param>
        /// <param name="e"></param>
        /// <param name="level"></param>
        /// <param name="source"></param>
        /// <param name="trigger"></param>
        public Entry(string content, Exception e, Level level, string source, string trigger)
        {
            this.content = content;
            this.e = e;

            this.level = level;
            this.source = source;
            this.trigger = trigger;

            dateTime = DateTime.Now;
        }

        /// <summary>
        /// 把此实例对象转换为字符型。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string s = null;
            try
            {
                string message;
                if (e == null)
                {
                    message = content;
                }
                else
                {
                    message = Utils.GetMessageFromException(e, content);
                }
                // Gives for example "14:05:09.123 Debug A's B - {text}"; the doubled braces emit
                // literal braces around the message, and only the time of day is shown.
                s = String.Format("{0} {1} {2}'s {3} - {{{4}}}", dateTime.ToString("HH:mm:ss.fff"), level, source, trigger, message);
            }
            catch (Exception ex)
            {
                // If formatting fails, the failure's message and stack trace are returned instead,
                // so ToString itself does not throw.
                s = String.Format("{0}, StackTrace:{1}", ex.Message, ex.StackTrace);
            }



            return s;
        }
    }
}
