/*
 * Holds process-wide folder paths and two XML-backed DataSets that are loaded lazily for the
 * analysis module. The path fields are built from the IApp service when the class initializes, so
 * that service must be resolvable through ServiceHelper before any member is first used. SysConfig
 * and SysData each load once, on their first read, through LoadSysConfig and LoadSysData, and then
 * return the cached set. SetSysConfig writes the config set back to its file.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

using System.Windows.Forms;

using CyriTo;

namespace IxreBex.Core.Common
{ 
    public class AppCommon
    {         
        public static string ConfigFilePath
        {
            get { return configFilePath; }
        }

        /// <summary>
        /// 取得数据文件存放目录路径
        /// </summary>
        public static string TempPath
        {
            get { return tempPath; }
        }
        
        /// <summary>
        /// 取得选股管理目录路径
        /// </summary>
        public static string IndMgrPath
        {
            get { return indMgrPath; }
        }

        /// <summary>
        /// Static initializers like this one read App, so a failure to resolve IApp here surfaces
        /// as a type-initialization error the first time any member is used.
        /// </summary>
        private static string configFilePath = App.ConfigDir + "Analysis";
        /// <summary>
        /// The settings file inside the configuration folder (the config getters list that folder).
        /// </summary>
        private static string sysConfigFilePath = Path.Combine(configFilePath, "SysConfig.xml");
        private static string dataFilePath = App.SdataDir + "Analysis";
        private static string runBinPath = Application.StartupPath;
        private static string tempPath = App.TempDir;

        private static string _setUpBinPath = App.AppDir + "\\bin";
        private static string indMgrPath = App.ConfigDir +"tools";
        private static DataSet sysConfig;
        private static DataSet sysData;

        /// <summary>
        /// Resolved through ServiceHelper on every access rather than cached.
        /// </summary>
        public static IApp App
        {
            get
            {
                return ServiceHelper.GetService<IApp>();
            }
        }

        /// <summary>
        /// 取得数据文件存放目录路径
        /// </summary>
        public static string DataFilePath
        {
            get { return dataFilePath; }
        }

        public static string RunBinPath
        {
            get
            {
                return runBinPath;
            }
            // Defaults to Application.StartupPath; a set replaces it for every later caller.
            set { runBinPath = value; }
        }

        public static string SetUpBinPath
        {
            get { return _setUpBinPath; }
            set { _setUpBinPath = value; }
        }

        /// <summary>
        /// 系统配置
        /// </summary>
        public static DataSet SysConfig
        {
            get {
                // Loading happens inside the getter, so the first read may touch the disk, and
                // assigning null through the setter makes the next read load the file again.
                LoadSysConfig();
                return sysConfig; }
            set { sysConfig = value; }
        }

        /// <summary>
        /// 系统配置
        /// </summary>
        public static DataSet SysData
        {
            get {
                LoadSysData();
                return sysData; }
            set { sysData = value; }
        }

        public static DataSet LoadSysConfig()
        {
            // A null field is the only trigger for loading; after the first attempt the set is
            // kept even if the file was missing or unreadable.
            if (AppCommon.sysConfig == null)
            {
                AppCommon.sysConfig = new System.Data.DataSet();
                // The empty set is assigned before reading, so a missing file yields an empty
                // DataSet rather than null.
                if (File.Exists(sysConfigFilePath))
                {
                    // Any read error is swallowed: rows read before the failure stay in the set,
                    // and the load is not retried.
                    try
                    {
                        using (XmlReader reader = XmlReader.Create(sysConfigFilePath, CreateSafeReaderSettings()))
                        {
                            AppCommon.sysConfig.ReadXml(reader);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return AppCommon.sysConfig;
        }

        public static DataSet LoadSysData()
        {
            if (AppCommon.sysData == null)
            {
                AppCommon.sysData = new System.Data.DataSet();
                if (File.Exists(dataFilePath))
                {
                    try
                    {
                        using (XmlReader reader = XmlReader.Create(dataFilePath, CreateSafeReaderSettings()))
                        {
                            AppCommon.sysData.ReadXml(reader);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return AppCommon.sysData;
        }

        private static XmlReaderSettings CreateSafeReaderSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // A document with a DOCTYPE throws while it is read, and the callers' catch turns that
            // into an empty or partial set.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            // No resolver is set, so no external entities or schemas are fetched.
            settings.XmlResolver = null;
            return settings;
        }


        /// <summary>
        /// 保存设置
        /// </summary>
        public static void SetSysConfig()
        {
            // This reads the field directly, so SysConfig or LoadSysConfig must have run first, or
            // the field is null. AcceptChanges marks every row Unchanged, so the saved state
            // becomes the baseline for later change tracking.
            sysConfig.AcceptChanges(); 
            sysConfig.WriteXml(sysConfigFilePath);
        }


    }
}
