/*
 * Holds template-download settings as static fields filled when the class is first used: FTP
 * credentials and address from local settings with fallbacks, the relative download path, and the
 * application root as a forward-slash path.
 */
using System;
using GalraNix.Helper;
using GalraNix.Globals;
using GalraNix.Const;

namespace GaldaLix.OfficeTemplate
{
    #region Job全局信息
    /// <summary>
    /// Summary description for JobConst.
    /// </summary>
    public class JobConst
    {
        public JobConst()
        {
        }

        /// <summary>
        /// Read once per process; later changes to the settings are not picked up.
        /// </summary>
        public static string ftpUserID = Setting("FTPUser", "");
        public static string ftpPassword = Setting("FTPPassword", "");
        public static string FTPAddress = Setting("FTPAddress", "ftp://127.0.0.1:21/OfficeTemplate/");
        public static String RelativePath = ConstPath.OfficeTemplateDownloadPath;
        /// <summary>
        /// Turns backslashes into slashes and ends with exactly one slash: "D:\Office\" and
        /// "D:/Office" both become "D:/Office/".
        /// </summary>
        public static String LocalRootPath = RuntimeHelper.MapRootPath("").Replace('\\', '/').TrimEnd(new char[] { '/' }) + "/";
        public static string billingFilePath;

        /// <summary>
        /// 模板服务器的地址和账号取自本地设置(OfficeSettings.xml)，没有设置时用默认值
        /// </summary>
        private static string Setting(string key, string defaultValue)
        {
            try
            {
                GalraNix.XmlConfigData.ConfigurationAdd add = GalraNix.XmlConfigData.OfficeSettingsOperator.DefaultInstance.GetConfiguration(key);
                // A missing entry and an empty value both fall back to defaultValue.
                return add != null && !string.IsNullOrEmpty(add.Value) ? add.Value : defaultValue;
            }
            catch (Exception)
            {
                // Any failure while reading settings also falls back, so a broken settings file
                // shows up only as default values.
                return defaultValue;
            }
        }
    }

    #endregion
}
