/*
 * Downloads one file with WebClient into a folder under a local cache directory, either blocking
 * or in the background. Both paths create the folder if needed, delete any existing file of the
 * same name, add each Hashtable entry as a URL-encoded query parameter, and use the optional
 * IWebProxy when one is given. The blocking form returns the local path once the file is written.
 * The asynchronous form returns the path at once and raises FileDownloadFileCompleted only when
 * the transfer ends without error or cancellation.
 */
using System;
using System.Net;
using System.IO;
using System.Collections;
using System.ComponentModel;

namespace LanraVel
{
    /// <summary>
    /// FileDownloader实现了下载文件的各种操作
    /// </summary>
    public class FileDownloader
    {
        /// <summary>
        /// Carries no path or error details; a failed or cancelled background download raises
        /// nothing at all.
        /// </summary>
        public event EventHandler FileDownloadFileCompleted;

        /// <summary>
        /// 从远端服务下载文件到本地
        /// </summary>
        /// <param name="url">文件所在URL地址</param>
        /// <param name="folder">本地存放目录</param>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public string GetDownloadFile(string url, Hashtable parameters, string folder, string fileName,
                                      string dirDataCache)
        {
            return GetDownloadFile(url, parameters, folder, fileName, dirDataCache, null);
        }

        /// <summary>
        /// 从远端服务下载文件到本地
        /// </summary>
        /// <param name="url">文件所在URL地址</param>
        /// <param name="folder">本地存放目录</param>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public string GetDownloadFile(string url, Hashtable parameters, string folder, string fileName,
                                      string dirDataCache, IWebProxy proxy)
        {
            // Plain concatenation: dirDataCache must end with a separator, since "C:\cache" +
            // "docs" gives "C:\cachedocs".
            string localPath = dirDataCache + folder;
            //判断下载目录是否存在， 如果不存在则创建目录
            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
            }

            string localFile = Path.Combine(localPath, fileName);

            // 如果本地存在同名文件，则删除
            if (File.Exists(localFile))
            {
                // Deleting first means a failed download leaves no older copy at this path.
                File.Delete(localFile);
            }

            WebClient client = new WebClient();
            client.QueryString.Clear();
            //设置参数
            if (parameters != null && parameters.Count > 0)
            {
                foreach (DictionaryEntry item in parameters)
                {
                    // Keys must be strings or the cast throws; a null value becomes an empty
                    // string through Convert.ToString.
                    client.QueryString.Add(System.Web.HttpUtility.UrlEncode((String)item.Key), System.Web.HttpUtility.UrlEncode(Convert.ToString(item.Value)));
                }
            }

            //设置代理
            if (proxy != null)
            {
                client.Proxy = proxy;
            }

            // 下载文件
            client.DownloadFile(new Uri(url), localFile);
            return localFile;
        }

        public string GetDownloadFileAsync(string url, Hashtable parameters, string folder, string fileName,
                                           string dirDataCache)
        {
            return GetDownloadFileAsync(url, parameters, folder, fileName, dirDataCache, null);
        }

        public string GetDownloadFileAsync(string url, Hashtable parameters, string folder, string fileName,
                                           string dirDataCache, IWebProxy proxy)
        {
            // Path.Combine inserts a separator when needed, unlike the blocking overload; a rooted
            // folder replaces dirDataCache entirely.
            string localPath = Path.Combine(dirDataCache, folder);

            //判断下载目录是否存在， 如果不存在则创建目录
            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
            }
            string localFile = Path.Combine(localPath, fileName);

            // 如果本地文件存在则删除
            if (File.Exists(localFile))
            {
                File.Delete(localFile);
            }

            WebClient client = new WebClient();
            client.QueryString.Clear();
            //设置参数
            if (parameters != null && parameters.Count > 0)
            {
                foreach (DictionaryEntry item in parameters)
                {
                    client.QueryString.Add(System.Web.HttpUtility.UrlEncode((String)item.Key), System.Web.HttpUtility.UrlEncode(Convert.ToString(item.Value)));
                }
            }
            //设置代理
            if (proxy != null)
            {
                client.Proxy = proxy;
            }

            // 下载文件
            client.DownloadFileCompleted += DownloadCompleted;
            client.DownloadProgressChanged += DownloadProgressChanged;
            client.DownloadFileAsync(new Uri(url), localFile);

            // The file may not exist yet when this returns; callers should wait for
            // FileDownloadFileCompleted.
            return localFile;

        }

        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
        }

        private void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Errors and cancellations end here silently.
            if (e.Error != null || e.Cancelled)
            {
                return;
            }
            FileDownloadCompleted();
        }

        private void FileDownloadCompleted()
        {
            if (FileDownloadFileCompleted != null)
            {
                FileDownloadFileCompleted(this, new EventArgs());
            }
        }
    }
}
