/*
 * Reads string values from the Windows registry and uses them to find installed software. GetValue
 * and GetRegistryValue do the same lookup: open the subkey read-only, read the named value,
 * convert it with ToString, or return null. They differ on failure: GetValue swallows any
 * exception and returns null, while GetRegistryValue lets it reach the caller. The two-argument
 * overloads read under HKEY_LOCAL_MACHINE. The detection methods build on GetRegistryValue, each
 * trying its keys in a fixed order and keeping the first non-empty result.
 */
using System;
using Microsoft.Win32;

namespace GalraNix.Helper
{
    /// <summary>
    /// RegistryHelper 的摘要说明。
    /// </summary>
    public sealed class RegistryHelper
    {
        /// <summary>
        /// 读取本机注册表
        /// </summary>
        /// <param name="path">要打开的注册表的子项的名称或路径</param>
        /// <param name="key">要编辑的项名</param>
        /// <param name="registryKey">The registry key(要得到值信息的注册表)</param>
        /// <returns>获取的注册表值信息</returns>
        public static string GetValue(string path, string key, RegistryKey registryKey)
        {
            // Any exception from opening the key or reading the value is caught and turned into a
            // null return, including the one from a null registryKey.
            try
            {
                // Reassigning the parameter changes only the local reference; the caller's key
                // object stays the same.
                registryKey = registryKey.OpenSubKey(path, false);
                if (registryKey != null)
                {
                    object value = registryKey.GetValue(key);
                    if (value != null)
                        return value.ToString();
                }

            }
            catch { }

            // Null covers three cases: the subkey is missing, the value is missing, or an
            // exception was caught.
            return null;
        }

        /// <summary>
        /// 读取本机注册表
        /// </summary>
        /// <param name="path">要打开的注册表的子项的名称或路径</param>
        /// <param name="key">要编辑的项名</param>
        /// <returns>获取的注册表值信息</returns>
        public static string GetValue(string path, string key)
        {
            // Exceptions are swallowed here too, because the three-argument GetValue catches them.
            return GetValue(path, key, Registry.LocalMachine);
        }

        /// <summary>
        /// 判断Excel插件是否已经安装
        /// </summary>
        /// <returns>true为已安装，false为未安装</returns>
        public static bool IsInstalledExcelAddin()
        {
            //HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\Excel\Addins_Ext\Brivovo.Dlh.Excel.ExcelAddIn2007
            //值    RootPath = <Excel addin install path>
            string value = GetRegistryValue(@"SOFTWARE\Microsoft\Office\Excel\Addins_Ext\Brivovo.Dlh.Excel.ExcelAddIn2007", "RootPath", Registry.CurrentUser);
            // Any non-empty RootPath under the current user's add-in key counts as installed; the
            // path itself is not checked on disk.
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// 判断Office是否为64位
        /// </summary>
        /// <returns>0为32位，1为64位</returns>
        public static int Is64BitOffice()
        {
            // The processor identifier of CPU 0 is checked first. A missing value becomes empty,
            // so the ToUpper call below cannot fail on null.
            String cpu = GetRegistryValue(@"Hardware\Description\System\CentralProcessor\0", "Identifier") ?? string.Empty;

            // If the identifier contains X86 in any letter case, the method returns 0 without
            // reading any Office key.
            if (cpu.ToUpper().IndexOf("X86") != -1)
            {
                return 0;
            }
            else
            {
                // The Outlook Bitness value is read from the 14.0 key first; the 12.0 key is read
                // only when that value is missing or empty.
                string officeBitness = GetRegistryValue(@"SOFTWARE\Microsoft\Office\14.0\Outlook", "Bitness");
                if (string.IsNullOrEmpty(officeBitness))
                    officeBitness = GetRegistryValue(@"SOFTWARE\Microsoft\Office\12.0\Outlook", "Bitness");

                // Both comparisons ignore case, so "X64" and "x64" both give 1; this is the only
                // path that returns 1.
                if (string.Compare(officeBitness, "x86", true) == 0)
                    return 0;
                else if (string.Compare(officeBitness, "x64", true) == 0)
                    return 1;

                else
                {
                    // With no recognised Bitness value, the method reads the Excel install root;
                    // the result on this path is 0.
                    string officeRoot = GetExcelRoot() ?? string.Empty;
                    if (officeRoot.ToUpper().IndexOf("x86") == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        return 0;//32
                    }
                }
            }
        }

        /// <summary>
        /// 获得Excel执行文件所在的目录
        /// </summary>
        /// <returns>Excel执行文件所在的目录</returns>
        public static string GetExcelRoot()
        {
            //Software\Microsoft\Office\14.0\Common\InstallRoot
            //"Path"="C:\\Program Files\\Microsoft Office\\Office14\\"
            string root = GetRegistryValue(@"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot", "Path");
            // Lookup order is 14.0 native, 14.0 under Wow6432Node, 12.0 native, then 12.0 under
            // Wow6432Node, and the first non-empty path wins.
            if (string.IsNullOrEmpty(root))
            {
                root = GetRegistryValue(@"SOFTWARE\Wow6432Node\Microsoft\Office\14.0\Common\InstallRoot", "Path");
            }

            if (!string.IsNullOrEmpty(root))
            {
                // A 14.0 path is kept only if Excel.exe exists in it; otherwise it is cleared so
                // that the 12.0 keys are tried.
                if (!System.IO.File.Exists(System.IO.Path.Combine(root, @"Excel.exe")))
                {
                    root = null;
                }
            }

            // The 12.0 paths are returned as read, without the file-existence check applied to the
            // 14.0 path.
            if (string.IsNullOrEmpty(root))
            {
                root = GetRegistryValue(@"SOFTWARE\Microsoft\Office\12.0\Common\InstallRoot", "Path");
            }
            if (string.IsNullOrEmpty(root))
            {
                root = GetRegistryValue(@"SOFTWARE\Wow6432Node\Microsoft\Office\12.0\Common\InstallRoot", "Path");
            }
            return root;
        }

        /// <summary>
        /// 获得Word执行文件所在的目录
        /// </summary>
        /// <returns>Word执行文件所在的目录</returns>
        public static string GetWordRoot()
        {
            // Follows the same key order and fallback as GetExcelRoot, but checks the 14.0 path
            // for WINWORD.exe instead of Excel.exe.
            string root = GetRegistryValue(@"SOFTWARE\Microsoft\Office\14.0\Common\InstallRoot", "Path");
            if (string.IsNullOrEmpty(root))
            {
                root = GetRegistryValue(@"SOFTWARE\Wow6432Node\Microsoft\Office\14.0\Common\InstallRoot", "Path");
            }
            if (!string.IsNullOrEmpty(root))
            {
                if (!System.IO.File.Exists(System.IO.Path.Combine(root, @"WINWORD.exe")))
                {
                    root = null;
                }
            }

            if (string.IsNullOrEmpty(root))
            {
                root = GetRegistryValue(@"SOFTWARE\Microsoft\Office\12.0\Common\InstallRoot", "Path");
            }
            if (string.IsNullOrEmpty(root))
            {
                root = GetRegistryValue(@"SOFTWARE\Wow6432Node\Microsoft\Office\12.0\Common\InstallRoot", "Path");
            }
            return root;
        }

        /// <summary>
        /// 获得.NET Framework V4执行文件所在的目录
        /// </summary>
        /// <returns>.NET Framework V4执行文件所在的目录</returns>
        public static string GetFrameworkV4Root()
        {
            // The Client install path is preferred, and Full is read only when Client has none;
            // null results when neither key has InstallPath.
            string root = GetRegistryValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Client", "InstallPath");
            if (string.IsNullOrEmpty(root))
            {
                root = GetRegistryValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "InstallPath");
            }
            return root;
        }

        /// <summary>
        /// 读取注册表
        /// </summary>
        /// <param name="path">要打开的注册表的子项的名称或路径</param>
        /// <param name="key">要编辑的项名</param>
        /// <param name="registryKey">The registry key(要得到值信息的注册表)</param>
        /// <returns>获取的注册表值信息</returns>
        public static string GetRegistryValue(string path, string key, RegistryKey registryKey)
        {
            // Unlike GetValue, this overload catches nothing: a null registryKey or a registry
            // access error reaches the caller.
            registryKey = registryKey.OpenSubKey(path, false);
            if (registryKey != null)
            {
                object value = registryKey.GetValue(key);
                if (value != null)
                    return value.ToString();
            }

            return null;
        }

        /// <summary>
        /// 读取本机注册表
        /// </summary>
        /// <param name="path">要打开的注册表的子项的名称或路径</param>
        /// <param name="key">要编辑的项名</param>
        /// <returns>获取的注册表值信息</returns>
        public static string GetRegistryValue(string path, string key)
        {
            // All the detection methods above except IsInstalledExcelAddin go through this
            // overload, so their lookups happen under HKEY_LOCAL_MACHINE.
            return GetRegistryValue(path, key, Registry.LocalMachine);
        }
    }
}
