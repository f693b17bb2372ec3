/*
 * Reads HKEY_LOCAL_MACHINE to find which Excel versions are installed and where. OfficePath reads
 * the CPU identifier under the hardware description key and picks the Office registry branch from
 * it. LoadAddedExcelVersionAndPath walks that branch and builds a table of version subkey names to
 * Excel.exe paths. Both rely on GetRegistryKeyValue_Machine or direct OpenSubKey calls on the same
 * LocalMachine root.
 */
using System.Collections;
using Microsoft.Win32;

namespace TalvaTix.Cls
{
    /// <summary>
    /// 注册表操作类
    /// </summary>
    public static class RegeditHelper
    {
        #region 变量
        /// <summary>
        /// 描述CPU的目录，用于区分32位还是64位
        /// </summary>
        static string SystemVersionPath = @"Hardware\Description\System\CentralProcessor\0";

        /// <summary>
        /// Microsoft所在的目录
        /// </summary>
        public static string OfficePath
        {
            get
            {
                string Identifier = GetRegistryKeyValue_Machine(SystemVersionPath, "Identifier").ToString();
                //判断是不是32位操作系统
                if (Identifier.ToUpper().IndexOf("X86") > -1)
                    return @"SOFTWARE\Microsoft\Office";
                // Any identifier without X86, for example one starting with Intel64 or AMD64,
                // selects the Wow6432Node branch.
                return @"SOFTWARE\Wow6432Node\Microsoft\Office";
            }
        }

        static RegistryKey Registry_Machine = Registry.LocalMachine;
        #endregion

        /// <summary>
        /// 装表取系统已安装的Excel
        /// </summary>
        public static Hashtable LoadAddedExcelVersionAndPath()
        {
            Hashtable ht = new Hashtable();
            RegistryKey p = Registry_Machine.OpenSubKey(OfficePath, false);
            if (p != null)
            {
                string[] names = p.GetSubKeyNames();
                foreach (string name in names)
                {
                    // A version subkey without Excel\InstallRoot gives null here and is skipped,
                    // so non-Excel or non-version subkeys add nothing.
                    RegistryKey pp = Registry_Machine.OpenSubKey(OfficePath + "\\" + name + "\\Excel\\InstallRoot");
                    if (pp != null)
                    {
                        object path = pp.GetValue("Path");
                        if (path != null)
                        {
                            // The key is the version subkey name, such as 16.0, and the value is
                            // the Path string followed by \Excel.exe; subkey names under one key
                            // are distinct, so Add sees no duplicates.
                            ht.Add(name, path + "\\Excel.exe");
                        }
                    }

                }
            }

            // Empty when the Office branch is absent or no version has an Excel install root with
            // a Path.
            return ht;

        }

        #region 获取主键路径
        /// <summary>
        /// 获取HKLM下路径上主键的值。
        /// </summary>
        /// <param name="path">
        /// 主键名称
        /// 如果对应的子键主键不存在，返回null
        /// </param>
        /// <param name="key">值键的名称</param>
        /// <returns></returns>
        public static object GetRegistryKeyValue_Machine(string path, string key)
        {
            // Returns null both when the subkey is missing and when the named value is missing
            // under it.
            RegistryKey pp = Registry_Machine.OpenSubKey(path, false);//参数false代表只读打开
            object result = null;
            if (pp != null)
            {
                result = pp.GetValue(key);
            }
            return result;
        }
        #endregion
    }
}
