/*
 * Flattens an exception and its chain of inner exceptions into one string of messages, each inner
 * message preceded by an "InnerException:" header on its own line. ToFullString writes the outer
 * message and hands the chain to the recursive InnerExceptionToString, which stops after a fixed
 * depth. Only Message is read from each level, so types and stack traces are not included.
 */
using System;
using System.Text;

namespace LanraVel
{
    /// <summary>
    /// 异常帮助类
    /// </summary>
    public class ExceptionHelper
    {
        /// <summary>
        /// 将异常对象转换成完整的字符串内容
        /// </summary>
        public static string ToFullString(Exception ex)
        {
            // ex must not be null, because its Message is read straight away.
            StringBuilder sb = new StringBuilder();
            sb.Append(ex.Message);
            if (ex.InnerException != null)
            {
                sb.Append("\r\nInnerException:\r\n");
                sb.Append(InnerExceptionToString(ex.InnerException, 0));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 提取嵌套的异常的信息
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="index">已经提取的次数</param>
        private static string InnerExceptionToString(Exception ex, int index)
        {
            // index counts levels below the outer exception. Levels 0 to 5 are written, so at most
            // six inner messages appear and anything deeper is cut off here.
            if (ex == null || index > 5)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.Append(ex.Message);
            if (ex.InnerException != null)
            {
                sb.Append("\r\nInnerException:\r\n");
                sb.Append(InnerExceptionToString(ex.InnerException, index + 1));
            }
            return sb.ToString();
        }
    }
}
