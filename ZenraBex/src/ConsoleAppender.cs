/*
 * Log appender that prints each message as a line on the console; Init needs no settings.
 */
using System;

namespace ZenraBex
{
    public class ConsoleAppender : IAppender
    {
        public void Write(string message)
        {
            Console.WriteLine(message);
        }

        public void Init(AppenderElement element)
        {
        }
    }
}
