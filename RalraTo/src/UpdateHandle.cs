using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

namespace RalraTo
{
    /// <summary>
    /// 更新处理：读取本地版本与配置，获取补丁列表，下载、校验并安装补丁
    /// </summary>
    public static class UpdateHandle
    {
        /// <summary>
        /// 安装目录（补丁解压到这里）
        /// </summary>
        public static string AppPath;
        /// <summary>
        /// 由 Excel 插件启动（更新后不重启终端）
        /// </summary>
        public static bool IsOffice;
        /// <summary>
        /// 待安装的补丁（从本地版本起依次衔接）
        /// </summary>
        public static List<UpdateInfo> UpSettings;
        public static UpdateSettings UpdateSettings = new UpdateSettings();
        public static HttpClient httpClient = new HttpClient();
        /// <summary>
        /// 已下载并校验通过的补丁
        /// </summary>
        private static List<UpdateInfo> downLoaded = new List<UpdateInfo>();

        private static string PatchDir
        {
            get { return Path.Combine(PublicPath.Instance.TempDir, "update"); }
        }

        /// <summary>
        /// 读取配置与补丁列表 UpdatePath/patchlist.xml，取出从本地版本开始的补丁链
        /// </summary>
        public static void Init()
        {
            if (AppPath == null)
            {
                AppPath = PublicPath.Instance.RunDir;
            }
            UpdateSettings.LoadFromXml();
            UpSettings = new List<UpdateInfo>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(UpdateSettings.UpdatePath + "patchlist.xml");
                XmlNodeList nodes = doc.DocumentElement.ChildNodes;
                string version = UpdateSettings.Version;
                // Each round takes the patch that starts at the version reached so far.
                for (int round = 0; round < nodes.Count; round++)
                {
                    foreach (XmlNode node in nodes)
                    {
                        UpdateInfo info = new UpdateInfo();
                        info.ReadXml(node);
                        if (info.From == version && info.To != version)
                        {
                            UpSettings.Add(info);
                            version = info.To;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FileHelper.WriteLog("获取补丁列表失败", e.Message);
            }
        }

        /// <summary>
        /// 所有补丁的大小
        /// </summary>
        public static long DownLoadAllFileSize()
        {
            long size = 0;
            foreach (UpdateInfo info in UpSettings)
            {
                size += httpClient.GetHttpLength(UpdateSettings.UpdatePath + info.FileName);
            }
            return size;
        }

        /// <summary>
        /// 累加进度的总字节数
        /// </summary>
        public static void AddTotalSize(long size)
        {
            httpClient.TotalSize += size;
        }

        /// <summary>
        /// 依次下载补丁并校验 MD5；某个失败则其后的补丁不再下载
        /// </summary>
        public static void DownLoadPatchs()
        {
            downLoaded.Clear();
            foreach (UpdateInfo info in UpSettings)
            {
                if (!httpClient.DownLoadWithProgress(UpdateSettings.UpdatePath + info.FileName, Path.Combine(PatchDir, info.FileName), info.MD5, true))
                {
                    break;
                }
                downLoaded.Add(info);
            }
        }

        /// <summary>
        /// 终端、数据进程或 Excel 是否在运行
        /// </summary>
        public static bool HasKillApp
        {
            get { return GetKillApps().Count > 0; }
        }

        private static List<Process> GetKillApps()
        {
            List<Process> procs = new List<Process>();
            foreach (string name in new string[] { UpdateSettings.StartAppName, UpdateSettings.HostName, "EXCEL" })
            {
                if (!string.IsNullOrEmpty(name))
                {
                    procs.AddRange(Process.GetProcessesByName(name));
                }
            }
            return procs;
        }

        /// <summary>
        /// 结束终端、数据进程和 Excel
        /// </summary>
        public static void KillApp()
        {
            foreach (Process proc in GetKillApps())
            {
                try
                {
                    proc.Kill();
                    proc.WaitForExit(5000);
                }
                catch (Exception e)
                {
                    FileHelper.WriteLog("结束进程失败", proc.ProcessName + "\r\n" + e.Message);
                }
            }
        }

        /// <summary>
        /// 按顺序安装已下载的补丁：解压、删除 DELETEPATHS、复制到安装目录，记下新版本。
        /// 被占用的文件写成 &lt;文件&gt;.copy（由启动程序 AutoLoad 替换），更新程序自身写成 .up。
        /// </summary>
        public static void RunUpdates()
        {
            string selfPath = Assembly.GetExecutingAssembly().Location;
            foreach (UpdateInfo info in downLoaded)
            {
                try
                {
                    string unzipDir = Path.Combine(PatchDir, Path.GetFileNameWithoutExtension(info.FileName));
                    if (Directory.Exists(unzipDir))
                    {
                        Directory.Delete(unzipDir, true);
                    }
                    new Zip().DeCompress(Path.Combine(PatchDir, info.FileName), unzipDir, "", false);
                    foreach (string path in info.DeletePaths ?? new string[0])
                    {
                        string fullPath = Path.Combine(AppPath, path);
                        if (Directory.Exists(fullPath))
                        {
                            Directory.Delete(fullPath, true);
                        }
                        else if (File.Exists(fullPath))
                        {
                            File.Delete(fullPath);
                        }
                    }
                    foreach (string file in Directory.GetFiles(unzipDir, "*", SearchOption.AllDirectories))
                    {
                        string target = Path.Combine(AppPath, file.Substring(unzipDir.Length + 1));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        if (string.Equals(Path.GetFullPath(target), selfPath, StringComparison.OrdinalIgnoreCase))
                        {
                            File.Copy(file, target + ".up", true);
                            continue;
                        }
                        try
                        {
                            File.Copy(file, target, true);
                        }
                        catch (IOException)
                        {
                            File.Copy(file, target + ".copy", true);
                        }
                    }
                    UpdateSettings.SaveVersion(info.To);
                }
                catch (Exception e)
                {
                    FileHelper.WriteLog("安装补丁失败", info.FileName + "\r\n" + e.Message);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 更新配置，读自 config\update.xml（元素名即属性名）
    /// </summary>
    public class UpdateSettings
    {
        /// <summary>
        /// 本地版本
        /// </summary>
        public string Version;
        /// <summary>
        /// 终端进程名（不带.exe）
        /// </summary>
        public string StartAppName;
        /// <summary>
        /// 数据进程名（不带.exe）
        /// </summary>
        public string HostName;
        /// <summary>
        /// 更新完成后启动的程序（相对安装目录）
        /// </summary>
        public string StartApp;
        /// <summary>
        /// 补丁地址（patchlist.xml 与补丁包所在目录）
        /// </summary>
        public string UpdatePath;
        /// <summary>
        /// 数据修复地址（newest.txt 与 &lt;版本&gt;/full.zip 所在目录）
        /// </summary>
        public string RepairPath;
        /// <summary>
        /// 大版本重置页面
        /// </summary>
        public string DownLoadPath;

        public UpdateSettings()
        {
            LoadFromXml();
        }

        private static string FilePath
        {
            get { return Path.Combine(PublicPath.Instance.ConfigDir, "update.xml"); }
        }

        /// <summary>
        /// 读取配置文件；文件不存在或有误时保留原值
        /// </summary>
        public void LoadFromXml()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(FilePath);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    FieldInfo field = typeof(UpdateSettings).GetField(node.Name);
                    if (field != null)
                    {
                        field.SetValue(this, node.InnerText.Trim());
                    }
                }
            }
            catch (Exception e)
            {
                FileHelper.WriteLog("读取更新配置失败", e.Message);
            }
        }

        /// <summary>
        /// 记下安装后的版本
        /// </summary>
        public void SaveVersion(string version)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);
            XmlNode node = doc.DocumentElement["Version"] ?? doc.DocumentElement.AppendChild(doc.CreateElement("Version"));
            node.InnerText = version;
            doc.Save(FilePath);
            Version = version;
        }
    }
}
