using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace RalraTo
{
    /// <summary>
    /// HTTP 下载（带进度）
    /// </summary>
    public class HttpClient
    {
        /// <summary>
        /// 下载进度代理，进度 0-200（NowByte / TotalSize）
        /// </summary>
        public delegate void HttpProgressEventHandle(int progress);
        public event HttpProgressEventHandle HttpProgressEvent;
        /// <summary>
        /// 已下载字节数
        /// </summary>
        public long NowByte;
        /// <summary>
        /// 要下载的总字节数
        /// </summary>
        public long TotalSize;
        private int lastProgress = -1;

        /// <summary>
        /// 取文件长度，取不到（不存在、网络错误）返回 0
        /// </summary>
        public long GetHttpLength(string url)
        {
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Method = "HEAD";
                using (WebResponse response = request.GetResponse())
                {
                    return Math.Max(response.ContentLength, 0);
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 下载文件；md5 不为空时校验，不符则删除文件并返回 false
        /// </summary>
        public bool DownLoadWithProgress(string url, string fileName, string md5, bool showProgress)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                using (WebResponse response = WebRequest.Create(url).GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(fileName, FileMode.Create))
                {
                    byte[] buffer = new byte[8192];
                    int count;
                    while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, count);
                        NowByte += count;
                        int progress = TotalSize > 0 ? (int)(NowByte * 200 / TotalSize) : 0;
                        if (showProgress && progress != lastProgress && HttpProgressEvent != null)
                        {
                            lastProgress = progress;
                            HttpProgressEvent(progress);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(md5) && !string.Equals(GetMD5(fileName), md5.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    File.Delete(fileName);
                    FileHelper.WriteLog("MD5校验失败", url);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                FileHelper.WriteLog("下载失败", url + "\r\n" + e.Message);
                return false;
            }
        }

        private static string GetMD5(string fileName)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(fileName))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
            }
        }
    }
}
