/*
 * Downloads and installs a full data package. The constructor takes the base URL from
 * UpdateSettings.RepairPath, creates the ALLPackedData\temp folder under TempDir, and sets the
 * local archive path and the SdataDir target. Init must run next: it reads the first line of
 * newest.txt from the base URL and builds Url as that version's full.zip. RepairAllFiles runs
 * RepairAll on a new thread, which downloads, unpacks and renames the version folder. RepairAll
 * then reports through isRepair (a success flag and a message) and then RepairCompleted. The rulst
 * field carries the first error text, gates each later step, and is cleared at the end.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Net;
using System.Text;

namespace RalraTo
{
    public class Repair
    {
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// 是否修复完成代理
        /// </summary>
        public delegate void isRepairHander(bool b, string str);
        /// <summary>
        /// This default is always replaced in the constructor by UpdateSettings.RepairPath.
        /// </summary>
        private string httpPath = "http://203.0.113.10/GloabData/";
        private string url;
        private string filePath;
        private string path;
        private string rulst;
        private isRepairHander repairHandler;
        public event isRepairHander isRepair
        {
            add
            {
                repairHandler += value;
            }
            remove
            {
                repairHandler -= value;
            }
        }
        private bool isOver = false;
        /// <summary>
        /// 是否修复结束
        /// </summary>
        public bool IsOver
        {
            get { return isOver; }
        }
        private Zip zip = new Zip();

        public Repair()
        {
            httpPath = UpdateHandle.UpdateSettings.RepairPath;
            if (!System.IO.Directory.Exists(Path.Combine(PublicPath.Instance.TempDir, "ALLPackedData\\temp\\")))
                System.IO.Directory.CreateDirectory(Path.Combine(PublicPath.Instance.TempDir, "ALLPackedData\\temp\\"));
            // TempDir is joined by plain concatenation here, so it must end with a separator.
            // Example: "C:\T\" gives "C:\T\ALLPackedData\temp\full.zip".
            filePath = PublicPath.Instance.TempDir + "ALLPackedData\\temp\\full.zip";
            path = PublicPath.Instance.SdataDir;
        }
        public void Init()
        {
            string newVer = string.Empty;
            try
            {
                // Path.Combine adds a backslash when httpPath lacks a trailing '/' or '\', so the
                // configured path is expected to end with '/'.
                WebRequest wr = WebRequest.Create(Path.Combine(httpPath, "newest.txt"));
                WebResponse ws = wr.GetResponse();
                Stream str = ws.GetResponseStream();
                using (StreamReader sr = new StreamReader(str, Encoding.Default))
                {
                    // All spaces are removed from the first line only. For example, a line "v 3"
                    // becomes "v3". Any later lines are ignored.
                    newVer = sr.ReadLine().Replace(" ", "");
                }
            }
            catch
            {
 
            }
            url = Path.Combine(httpPath, newVer + "/full.zip");
        }
        /// <summary>
        /// 开始补丁
        /// </summary>
        public void RepairAllFiles()
        {
            // The worker thread is not a background thread. Both events fire on that thread, so UI
            // handlers must marshal to the UI thread themselves.
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(RepairAll));
            thread.Start();
        }
        /// <summary>
        /// 压缩方式
        /// </summary>
        public Zip Zip
        {
            get { return zip; }
            set { zip = value; }
        }
        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="localZipFileName">Zip路径</param>
        /// <param name="targetDir">放到那个文件夹下</param>
        /// <returns>是否解压成功</returns>
        private bool UnCompress(string localZipFileName, string targetDir)
        {
            try
            {
                // A missing archive returns false with no message. RepairAll then records the
                // unpack failure text.
                if (!System.IO.File.Exists(localZipFileName))
                    return false;
                return this.zip.DeCompress(localZipFileName, targetDir, "", false);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\r\n" + e.StackTrace);
                rulst = "解压失败！";
                return false;
            }
        }
        /// <summary>
        /// 重命名文件夹
        /// </summary>
        /// <param name="oldNamePath"></param>
        /// <param name="newNamePath"></param>
        private bool RenameFile(string oldNamePath, string newNamePath)
        {
            try
            {
                // Only a file at the destination is deleted. DirectoryInfo.MoveTo throws if a
                // directory already exists there, and that case ends in the catch block.
                if(System.IO.File.Exists(newNamePath))
                {
                    System.IO.File.Delete(newNamePath);
                }
                DirectoryInfo di = new DirectoryInfo(oldNamePath);
                di.MoveTo(newNamePath);
                return true;
            }
            catch
            {
                rulst="重命名失败！" ;
                return false;
            }
        }
        /// <summary>
        /// 线程方法
        /// </summary>
        private void RepairAll()
        {
            //下载
            UpdateHandle.httpClient.DownLoadWithProgress(url, filePath, "",true);
            // Each step runs only while rulst is still null, meaning no error has been recorded.
            if (rulst == null)
            {
                //解压
                if (!UnCompress(filePath, path))
                    rulst = "解压失败！";
                if (rulst == null)
                {
                    // The return value is ignored. A failed rename still sets rulst, so it is
                    // reported below.
                    RenameFile(PublicPath.Instance.VerOldNameDir, PublicPath.Instance.VerNewNameDir);
                }
            }
            if (rulst != null)
            {
                if (repairHandler != null)
                {
                    repairHandler(false, rulst);
                }
                isOver = false;
            }
            else
            {
                if (repairHandler != null)
                {
                    repairHandler(true, "");
                }
                isOver = true;
            }
            // Cleared so that a later RepairAllFiles call does not start with a stale error.
            rulst = null;
            // RepairCompleted fires after isRepair whatever the outcome, so subscribers to it
            // alone cannot tell success from failure without reading IsOver.
            if (repairCompletedHandler != null)
            {
                repairCompletedHandler();
            }
        }
        /// <summary>
        /// 修复完毕
        /// </summary>
        public delegate void RepairComplete();
        private RepairCompletedEventHandle repairCompletedHandler;
        public event RepairCompletedEventHandle RepairCompleted
        {
            add
            {
                repairCompletedHandler += value;
            }
            remove
            {
                repairCompletedHandler -= value;
            }
        }
    }

}
