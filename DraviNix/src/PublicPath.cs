/*
 * Resolves and caches the install's directory paths and process names, all derived from one base
 * folder. A lazily created singleton picks that folder: the "bin" folder under the AppDomain's
 * "appdir" value when one is set, otherwise the executing assembly's folder. Every other path
 * hangs off that folder's parent. Construction reads config\appsetting.xml once to fill the three
 * process-name fields, and each path property builds its string on first read and reuses it
 * afterwards. EmHttpAddress reads the same XML again on demand, and UriVer is built from
 * EmHttpAddress.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Win32;

namespace DraviNix
{
    /// <summary>
    /// 保存全局路径
    /// 单例模式
    /// </summary>
    public class PublicPath
    {
        /// <summary>
        /// Stays null until the first read of Instance and is assigned only inside the lock.
        /// </summary>
        private static PublicPath instance = null;
        private static readonly object padlock = new object();//加锁
        private DirectoryInfo dir;//当前进程目录
        private string sdataDir;//数据目录
        private string tempDir;//临时数据目录
        private string runDir;//安装目录
        private string keySpriteDir;//关键精灵
        private string stockBlockDataDir;//自定义板块_一般板块
        private string logDir;
        private string specialComboxDir;//组合对照数据，由组合编辑工具生成
        private string stockBlockDataCombineDir;//自定义板块_组合板块
        /// <summary>
        /// Filled by LoadAppInfo during construction; they are public, so callers can overwrite
        /// them, and the ProcName properties read them afresh on every call.
        /// </summary>
        public string EmStartName;
        public string DraviNixName;
        public string RalraToName;

        private string appSettingDir;
        private string emHttpAddress;
        private string uriVer;
        private string proxyAddress;
        private string dataVer;
        public static bool OffLine = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        private PublicPath()
        {
            // 主程序给出程序根目录(AppDomain数据appdir，同LanraVel.PathHelper)时，数据进程视为在根目录的bin下
            object appDir = AppDomain.CurrentDomain.GetData("appdir");
            // Example: an appdir of D:\App gives D:\App\bin, whose parent D:\App is the root for
            // every path below, so SdataDir becomes D:\App\data\sdata\.
            dir = appDir != null ? new DirectoryInfo(Path.Combine(Convert.ToString(appDir), "bin")) : new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            // Must follow the assignment of dir, because AppSettingDir builds the config path from
            // dir.Parent; running it here means the process names are set before Instance returns.
            LoadAppInfo();
        }
        /// <summary>
        /// 数据进程所在目录(安装目录下的bin)
        /// </summary>
        public DirectoryInfo HostDir
        {
            get { return dir; }
        }
        /// <summary>
        /// 创建单例对象
        /// </summary>
        public static PublicPath Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the object exists,
                // and the inner test stops a second construction when two threads pass the outer
                // test together.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new PublicPath();
                        }
                    }
                }
                return instance;
            }
        }
        /// <summary>
        /// 自定义板块组合板块数据目录
        /// </summary>
        public string StockBlockDataCombineDir
        {
            get
            {
                if (stockBlockDataCombineDir == null)
                {
                    // Paths are joined with backslashes and end in a separator, so callers can
                    // append a file name directly. The null-check caching is unlocked, so
                    // concurrent first reads just compute the same string.
                    stockBlockDataCombineDir = dir.Parent.FullName + "\\data\\sdata\\StockBlockDataCombine\\";
                }
                return stockBlockDataCombineDir;
            }
        }
        /// <summary>
        /// 组合对照数据目录
        /// </summary>
        public string SpecialComboxDir
        {
            get
            {
                if (specialComboxDir == null)
                {
                    specialComboxDir = dir.Parent.FullName + "\\data\\sdata\\SpecialCombox\\";
                }
                return specialComboxDir;
            }
        }
        /// <summary>
        /// 关键精灵数据目录
        /// </summary>
        public string KeySpriteDir
        {
            get
            {
                if (keySpriteDir == null)
                {
                    keySpriteDir = dir.Parent.FullName + "\\data\\sdata\\KeySprite\\";
                }
                return keySpriteDir;
            }
        }
        /// <summary>
        /// 自定义板块普通板块数据目录
        /// </summary>
        public string StockBlockDataDir
        {
            get
            {
                if (stockBlockDataDir == null)
                {
                    stockBlockDataDir = dir.Parent.FullName + "\\data\\sdata\\StockBlockData\\";
                }
                return stockBlockDataDir;
            }
        }
        /// <summary>
        /// 数据目录
        /// </summary>
        public string SdataDir
        {
            get
            {
                if (sdataDir == null)
                {
                    sdataDir = dir.Parent.FullName + "\\data\\sdata\\";
                }
                return sdataDir;
            }
        }
        /// <summary>
        /// 日志路径
        /// </summary>
        public string LogDir
        {
            get
            {
                if (logDir == null)
                {
                    logDir = dir.Parent.FullName + "\\log\\";
                }
                return logDir;
            }
        }
        /// <summary>
        /// 临时数据目录
        /// </summary>
        public string TempDir
        {
            get
            {
                if (tempDir == null)
                {
                    tempDir = dir.Parent.FullName + "\\temp\\";
                }
                return tempDir;
            }
        }
        /// <summary>
        /// 安装目录
        /// </summary>
        public string RunDir
        {
            get
            {
                if (runDir == null)
                {
                    // Unlike the data directories, this value has no trailing separator.
                    runDir = dir.Parent.FullName;
                }
                return runDir;
            }
        }
        /// <summary>
        /// EmStart进程名（不带.exe）
        /// </summary>
        public string EmStartProcName
        {
            get
            {
                // Replace strips every ".exe" in the name, not only a suffix, and is
                // case-sensitive: "Start.exe" becomes "Start" but "Start.EXE" is unchanged.
                if (EmStartName != null)
                    return EmStartName.Replace(".exe", "");

                return null;
            }
        }
        /// <summary>
        /// EmHost进程名（不带.exe）
        /// </summary>
        public string DraviNixProcName
        {
            get
            {
                if (DraviNixName != null)
                    return DraviNixName.Replace(".exe", "");

                return null;
            }
        }
        /// <summary>
        /// RalraTo进程名（不带.exe）
        /// </summary>
        public string RalraToProcName
        {
            get
            {
                if (RalraToName != null)
                    return RalraToName.Replace(".exe", "");

                return null;
            }
        }
        /// <summary>
        /// 加载进程相关信息
        /// </summary>
        private void LoadAppInfo()
        {
            // Read outside the try, so a failure while building the path escapes the constructor,
            // while load and parse errors below are swallowed.
            string filePath = AppSettingDir;
            // A missing or malformed file is ignored by the outer catch, leaving all three names
            // null so the ProcName properties return null.
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(filePath);
                XmlNode app = xdoc.DocumentElement;
                string k;
                string v;
                // Each child is expected to carry key and value attributes; a node lacking either
                // throws inside the inner try and is skipped alone, and a repeated key overwrites
                // the earlier value.
                foreach (XmlNode aspinfo in app.ChildNodes)
                {
                    try
                    {
                        k = aspinfo.Attributes["key"].Value;
                        v = aspinfo.Attributes["value"].Value;
                        switch (k)
                        {
                            case "AppStartName":
                                EmStartName = v;
                                break;
                            case "AppUpdateName":
                                RalraToName = v;
                                break;
                            case "AppHostName":
                                DraviNixName = v;
                                break;
                            // Keys other than the three names are ignored here; EmHttpAddress
                            // reads its own entry separately.
                            default:
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch 
            {

            }
        }
        /// <summary>
        /// AppSeting配置文件路径
        /// </summary>
        public string AppSettingDir
        {
            get
            {
                if (appSettingDir == null)
                {
                    appSettingDir = Path.Combine(dir.Parent.FullName, "config\\appsetting.xml");
                }
                return appSettingDir;
            }
        }
        public string EmHttpAddress
        {
            get
            {
                // A failed load or a missing RepairPath entry leaves the field null, so the file
                // is read again on the next access.
                if (emHttpAddress == null)
                {
                    try
                    {
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.Load(AppSettingDir);
                        System.Xml.XmlNode root = doc.DocumentElement;
                        foreach (System.Xml.XmlNode node in root.ChildNodes)
                        {
                            // Checking Attributes and key first lets non-element nodes pass
                            // without an exception; the first matching entry wins.
                            if (node.Attributes != null && node.Attributes["key"] != null && node.Attributes["key"].Value == "RepairPath")
                            {
                                emHttpAddress = node.Attributes["value"].Value;
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // Also covers a RepairPath node without a value attribute, whose lookup
                        // throws.
                        emHttpAddress = null;
                    }
                }
                return emHttpAddress;
            }
        }
        public string UriVer
        {
            get
            {
                if (uriVer == null)
                {
                    // The address is used as a prefix, so it needs its own trailing separator:
                    // "abc/" gives "abc/newest.txt". A null address formats as empty, and the
                    // resulting "newest.txt" is cached even if the address later loads.
                    uriVer = String.Format("{0}newest.txt",EmHttpAddress);
                }
                return uriVer;
            }
        }

        public string ProxyAddress
        {
            get
            {
                if (proxyAddress == null)
                {
                    // A file path under the install's temp folder.
                    proxyAddress = Path.Combine(dir.Parent.FullName, "temp\\ServerTest.txt");
                }
                return proxyAddress;
            }
        }

        public string DataVer
        {
            get
            {
                if (dataVer == null)
                {
                    // A fixed file name inside the sdata folder, resolved against the same parent
                    // as SdataDir.
                    dataVer = Path.Combine(dir.Parent.FullName, "data\\sdata\\packVersion722.txt");
                }
                return dataVer;
            }
        }
    }
}
