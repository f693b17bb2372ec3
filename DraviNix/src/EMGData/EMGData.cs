using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DraviNix
{
    /// <summary>
    /// 板块与键盘精灵的数据存储(原为本地库EMGData.dll，函数名和调用方式不变，见ServerBlockService、ServerSecuAsstService、SystemInfo)。
    /// 各函数返回0为成功；结果写进调用方给的StringBuilder(先清空)，以"\t\n"结尾。
    /// 文件都是文本(UTF-8)：记录以"}"结尾，字段以"$"分隔。
    /// </summary>
    public static partial class EMGData
    {
        /// <summary>结果的结束标记</summary>
        public const string END = "\t\n";
        private const char RECORD = '}';
        private const char FIELD = '$';

        private static readonly object dataLock = new object();
        private static string logFile;

        /// <summary>设置日志文件(目录没有则建)</summary>
        public static int EMGInitLogFileName(string filePath)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                logFile = filePath;
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>读整个文件；文件不存在返回1</summary>
        public static int ReadFileContent(string filePath, StringBuilder fileContent)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                Output(fileContent, string.Empty);
                return 1;
            }
            Output(fileContent, File.ReadAllText(filePath, Encoding.UTF8));
            return 0;
        }

        /// <summary>
        /// 处理器标识(厂商-family-model-stepping)，取自/proc/cpuinfo或环境变量PROCESSOR_IDENTIFIER；返回长度
        /// </summary>
        public static int CPUID(StringBuilder str)
        {
            string id = string.Empty;
            try
            {
                if (File.Exists("/proc/cpuinfo"))
                {
                    Dictionary<string, string> values = new Dictionary<string, string>();
                    foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                    {
                        // 只取第一个处理器
                        if (line.Trim().Length == 0 && values.Count > 0)
                        {
                            break;
                        }
                        int colon = line.IndexOf(':');
                        if (colon > 0 && !values.ContainsKey(line.Substring(0, colon).Trim()))
                        {
                            values.Add(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim());
                        }
                    }
                    List<string> parts = new List<string>();
                    foreach (string key in new string[] { "vendor_id", "cpu family", "model", "stepping" })
                    {
                        string value;
                        if (values.TryGetValue(key, out value))
                        {
                            parts.Add(value);
                        }
                    }
                    id = string.Join("-", parts.ToArray());
                }
                if (id.Length == 0)
                {
                    id = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                Log("CPUID:" + ex.Message);
            }
            if (str != null)
            {
                str.Length = 0;
                str.Append(id);
            }
            return id.Length;
        }

        /// <summary>结果写进StringBuilder(先清空)，加结束标记</summary>
        private static void Output(StringBuilder result, string text)
        {
            if (result == null)
            {
                return;
            }
            result.Length = 0;
            result.Append(text);
            result.Append(END);
        }

        /// <summary>按"}"拆记录(去掉空记录)</summary>
        private static List<string> Records(string text)
        {
            return new List<string>((text ?? string.Empty).Split(new char[] { RECORD }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>记录的第一个字段(代码或ID)</summary>
        private static string KeyOf(string record)
        {
            int index = record.IndexOf(FIELD);
            return index < 0 ? record : record.Substring(0, index);
        }

        private static void Log(string message)
        {
            string file = logFile;
            if (file == null)
            {
                return;
            }
            try
            {
                File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception)
            {
            }
        }
    }
}
