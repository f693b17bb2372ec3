/*
 * Reads string values from the Windows registry and uses them to find where office programs and
 * the .NET Framework v4 are installed. Every lookup goes through GetValue or GetRegistryValue,
 * which open a subkey read-only under a given root (LocalMachine when none is given) and return
 * the value's ToString() text or null. GetValue swallows every exception and returns null, while
 * GetRegistryValue lets exceptions from opening the key reach the caller. The install-path lookups
 * try the 14.0 keys first, then their Wow6432Node copies, and fall back to the 12.0 keys.
 */
using System;
using Microsoft.Win32;

using System.IO;

namespace GalraNix.Helper
{
    /// <summary>
    /// windows注册表相关辅助类
    /// </summary>
    public sealed class RegistryHelper
    {

        /// <summary>
        /// 获取注册表键值
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="registryKey"></param>
        /// <returns></returns>
        public static string GetValue(string path, string key, RegistryKey registryKey)
        {
            try
            {
                // The parameter is reused to hold the opened subkey; OpenSubKey returns null when
                // the path does not exist, which falls through to the null result.
                registryKey = registryKey.OpenSubKey(path, false);
                if (registryKey != null)
                {
                    var value = registryKey.GetValue(key);
                    // Non-string values such as DWORDs come back as their ToString() text, so a
                    // DWORD of 1 returns "1".
                    if (value != null) return value.ToString();
                }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// 从本地获取注册表
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetValue(string path, string key)
        {
            return GetValue(path, key, Registry.LocalMachine);
        }

        /// <summary>
        /// 判断是否已经安装过
        /// </summary>
        /// <returns></returns>
        public static bool IsInstalledExcelAddin()
        {
           
            // Installed means the RootPath value under the current user's add-in key exists and is
            // not empty; a missing key gives null and so false. Unlike GetValue, an exception
            // while opening the key propagates to the caller.
            return !string.IsNullOrEmpty(GetRegistryValue(@"SOFTWARE\Microsoft\Office\Excel\Addins_Ext\Brivovo.Dlh.Excel.ExcelAddIn2007", "RootPath", Registry.CurrentUser));
        }

        public static int Is64BitOffice()
        {
            // A processor identifier containing X86 returns 0 before any Office key is read; a
            // missing value becomes empty so ToUpper cannot fail.
            var cpu = GetRegistryValue(@"Hardware\Description\System\CentralProcessor\0", "Identifier") ?? string.Empty;
            if (cpu.ToUpper().IndexOf("X86") != -1) return 0;
            // The Bitness value is compared case-insensitively, so "X64" and "x64" both give 1;
            // the 12.0 key is read only when the 14.0 value is missing or empty.
            var type = GetRegistryValue(@"SOFTWARE\Microsoft\Office\14.0\Outlook", "Bitness");
            if (string.IsNullOrEmpty(type))
                type = GetRegistryValue(@"SOFTWARE\Microsoft\Office\12.0\Outlook", "Bitness");

            if (string.Compare(type, "x86", true) == 0)
                return 0;
            else if ((string.Compare(type, "x64", true) == 0))
                return 1;

            var excelRoot = GetExcelRoot() ?? string.Empty;
            // Both branches return 0, so every path other than Bitness "x64" gives 0; a null
            // GetExcelRoot result becomes empty.
            if (excelRoot.ToUpper().IndexOf("x86") != 0) return 0;
            return 0;
        }
        /// <summary>
        /// 获取Excel安装路径
        /// </summary>
        /// <returns></returns>
        public static string GetExcelRoot()
        {
            var officeRoot = GetRegistryValue(@"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot", "Path");
            if (string.IsNullOrEmpty(officeRoot))
            {
                officeRoot = GetRegistryValue(@"SOFTWARE\Wow6432Node\Microsoft\Office\14.0\Common\InstallRoot", "Path");
            }

            // A 14.0 path is kept only when Excel.exe exists in it; the 12.0 fallbacks are
            // accepted without that file check, and the result is null when no key holds a path.
            if (!string.IsNullOrEmpty(officeRoot))
            {
                if (!System.IO.File.Exists(Path.Combine(officeRoot, "Excel.exe")))
                    officeRoot = null;
            }

            if (string.IsNullOrEmpty(officeRoot))
            {
                officeRoot = GetRegistryValue(@"SOFTWARE\Microsoft\Office\12.0\Common\InstallRoot", "Path");
            }
            if (string.IsNullOrEmpty(officeRoot))
            {
                officeRoot = GetRegistryValue(@"SOFTWARE\Wow6432Node\Microsoft\Office\12.0\Common\InstallRoot", "Path");
            }
            return officeRoot;
        }
        /// <summary>
        /// 获取Word安装路径
        /// </summary>
        /// <returns></returns>
        public static string GetWordRoot()
        {
            var officeRoot = GetRegistryValue(@"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot", "Path");
            if (string.IsNullOrEmpty(officeRoot))
            {
                officeRoot = GetRegistryValue(@"SOFTWARE\Wow6432Node\Microsoft\Office\14.0\Common\InstallRoot", "Path");
            }

            // Same order as GetExcelRoot but checks for WINWORD.exe, so the two methods can return
            // different roots on one machine when only one of the programs is in the 14.0 folder.
            if (!string.IsNullOrEmpty(officeRoot))
            {
                if (!System.IO.File.Exists(Path.Combine(officeRoot, "WINWORD.exe")))
                    officeRoot = null;
            }

            if (string.IsNullOrEmpty(officeRoot))
            {
                officeRoot = GetRegistryValue(@"SOFTWARE\Microsoft\Office\12.0\Common\InstallRoot", "Path");
            }
            if (string.IsNullOrEmpty(officeRoot))
            {
                officeRoot = GetRegistryValue(@"SOFTWARE\Wow6432Node\Microsoft\Office\12.0\Common\InstallRoot", "Path");
            }
            return officeRoot;
        }

        /// <summary>
        /// 获取Framework V4根目录
        /// </summary>
        /// <returns></returns>
        public static string GetFrameworkV4Root()
        {
            var frameworkRoot = GetRegistryValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Client", "InstallPath");
            // The Client key wins; Full is read only when Client has no InstallPath or an empty
            // one.
            if (string.IsNullOrEmpty(frameworkRoot))
            {
                frameworkRoot = GetRegistryValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "InstallPath");
            }
            return frameworkRoot;
        }
        /// <summary>
        /// 获取注册表值
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="registryKey">需要从哪个root获取</param>
        /// <returns></returns>
        public static string GetRegistryValue(string path, string key, RegistryKey registryKey)
        {
            registryKey = registryKey.OpenSubKey(path, false);
            if (registryKey != null)
            {
                var value = registryKey.GetValue(key);
                if (value != null) return value.ToString();
            }
            return null;
        }

        public static string GetRegistryValue(string path, string key)
        {
            // Defaults to HKEY_LOCAL_MACHINE; the explicit Wow6432Node paths in the lookups read
            // the 32-bit view of that hive directly.
            return GetRegistryValue(path, key, Registry.LocalMachine);
        }
    }
}
