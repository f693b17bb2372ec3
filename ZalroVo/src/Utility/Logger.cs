/*
 * Sends log text to LogWriter under one fixed module name; exceptions go to three log scopes,
 * while plain and formatted messages go only to the all-messages file scope.
 */
using System;
using System.Text;
using LanraVel;

namespace ZalroVo.Utility {
    public sealed class Logger {

        private const string CurrModuleName = "EDB";

        public static void Write(Exception ex) {
            // Walks to the innermost exception, so only its message and stack trace are logged and
            // the outer wrappers are dropped.
            while(ex.InnerException != null) {
                ex = ex.InnerException;
            }

            StringBuilder ExceptionMessage = new StringBuilder();
            // Placeholder {0} is the newline, so the entry starts on a fresh line and the message
            // sits above the stack trace.
            ExceptionMessage.AppendFormat("{0}{1}{0}{2}",
                Environment.NewLine,
                ex.Message,
                ex.StackTrace
                );
            LogWriter.Write(CurrModuleName, ExceptionMessage.ToString(), LogScope.FileForAll);
            LogWriter.Write(CurrModuleName, ExceptionMessage.ToString(), LogScope.FileForError);
            LogWriter.Write(CurrModuleName, ExceptionMessage.ToString(), LogScope.FileHeadError);
        }

        public static void Write(string message) {
            LogWriter.Write(CurrModuleName, message, LogScope.FileForAll);
        }

        public static void Write(string message, params  Object[] arg) {
            StringBuilder ExceptionMessage = new StringBuilder();
            ExceptionMessage.AppendFormat(message, arg);
            LogWriter.Write(CurrModuleName, ExceptionMessage.ToString(), LogScope.FileForAll);
        }
    }
}
