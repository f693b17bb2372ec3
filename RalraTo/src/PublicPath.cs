using System;
using System.IO;
using System.Reflection;

namespace RalraTo
{
    /// <summary>
    /// 保存全局路径（单例）。更新程序放在安装目录下，config\、temp\、data\sdata\ 与它同级。
    /// </summary>
    public class PublicPath
    {
        private static PublicPath instance = null;
        private static readonly object padlock = new object();//加锁
        private DirectoryInfo dir;//当前进程目录（安装目录）

        private PublicPath()
        {
            dir = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        /// <summary>
        /// 创建单例对象
        /// </summary>
        public static PublicPath Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new PublicPath();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// 安装目录
        /// </summary>
        public string RunDir
        {
            get { return dir.FullName; }
        }

        /// <summary>
        /// 数据目录
        /// </summary>
        public string SdataDir
        {
            get { return Path.Combine(dir.FullName, "data", "sdata") + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// 临时数据目录
        /// </summary>
        public string TempDir
        {
            get { return Path.Combine(dir.FullName, "temp") + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// 配置目录
        /// </summary>
        public string ConfigDir
        {
            get { return Path.Combine(dir.FullName, "config"); }
        }

        /// <summary>
        /// 数据包中的版本文件（解压后）
        /// </summary>
        public string VerOldNameDir
        {
            get { return Path.Combine(SdataDir, "packVersion.txt"); }
        }

        /// <summary>
        /// 数据完整的版本文件（终端读取）
        /// </summary>
        public string VerNewNameDir
        {
            get { return Path.Combine(SdataDir, "packVersion722.txt"); }
        }

        /// <summary>
        /// 建立必要目录；数据版本文件不存在时返回 true（需要修复数据）
        /// </summary>
        public bool CheckNecessaryFileAndPath()
        {
            Directory.CreateDirectory(SdataDir);
            Directory.CreateDirectory(TempDir);
            return !File.Exists(VerNewNameDir);
        }
    }
}
