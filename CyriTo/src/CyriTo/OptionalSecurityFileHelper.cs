/*
 * Static helpers that check for, read, overwrite and append to text files by path, with no state
 * shared between calls. ReadFile returns the whole text, or null when the file is absent.
 * WriteFile replaces the content, and AppendFile adds the content plus a line terminator. Both
 * writers catch and ignore every exception, so a caller gets no signal of whether the write
 * happened.
 */
using System.IO;

namespace CyriTo
{
    /// <summary>
    /// 本地和远程通信操作文件帮助文件
    /// </summary>
    public class OptionalSecurityFileHelper
    {
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsExistFile(string fileName)
        {
            string filePath = fileName;
            // File.Exists returns false for a null or invalid path or a path the caller cannot
            // access, rather than throwing.
            if (File.Exists(filePath))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ReadFile(string path)
        {
            // Stays null when the file is absent, so callers must tell a missing file from an
            // empty one, which gives "".
            string s = null;
            if (File.Exists(path))
            {
                // FileShare.ReadWrite lets the file be opened while another handle is reading or
                // writing it.
                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1000, true))
                {
                    using (StreamReader sr = new StreamReader(fileStream))
                    {
                        s = sr.ReadToEnd();
                    }
                }
            }
            return s;
        }
        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="content"></param>
        public static void WriteFile(string path, string content)
        {
            try
            {
                // FileMode.Create truncates an existing file, so no tail of longer old content
                // remains after the new text.
                using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, 1000, true))
                {
                    using (StreamWriter sw = new StreamWriter(fileStream))
                    {
                        sw.Write(content);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 追加写入
        /// </summary>
        /// <param name="path"></param>
        /// <param name="content"></param>
        public static void AppendFile(string path, string content)
        {
            try
            {
                // FileMode.Append creates a missing file and is only allowed with
                // FileAccess.Write.
                using (FileStream fileStream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.Write, 1000, true))
                {
                    using (StreamWriter sw = new StreamWriter(fileStream))
                    {
                        sw.WriteLine(content);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
