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
        /// Public mutable statics, so any code can change these settings at run time.
        /// </summary>
        public static string ftpUserID = "<FTP_USER>";
        public static string ftpPassword = "<FTP_PASSWORD>";
        public static string FTPAddress = "ftp://203.0.113.10:21/OfficeTemplate/";
        public static String RelativePath = ConstPath.OfficeTemplateDownloadPath;
        /// <summary>
        /// Backslashes become forward slashes and exactly one trailing slash is kept, so relative
        /// paths can be appended directly.
        /// </summary>
        public static String LocalRootPath = RuntimeHelper.MapRootPath("").Replace('\\', '/').TrimEnd(new char[] { '/' }) + "/";
        public static string billingFilePath;
    }

    #endregion
}
