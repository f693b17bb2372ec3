/*
 * Finds installed Excel executables by reading HKEY_LOCAL_MACHINE. OfficePath chooses the Office
 * key from processor 0's Identifier, and LoadAddedExcelVersionAndPath walks that key's version
 * subkeys, looking for each one's Excel InstallRoot Path. GetRegistryKeyValue_Machine is the
 * shared read helper.
 */
using System;
using Microsoft.Win32;
using System.Collections;
namespace TalvaTix.Cls
{
    public static class RegeditHelper
    {  
        private static RegistryKey Registry_Machine = Registry.LocalMachine;
        /// <summary>
        /// 处理器架构的键注册表
        /// </summary>
        private static string SystemVersionPath = @"Hardware\Description\System\CentralProcessor\0";
       
        public static string OfficePath
        {
            get
            { 
                object oid = GetRegistryKeyValue_Machine(RegeditHelper.SystemVersionPath, "Identifier");

                // Any Identifier that does not contain "X86" is treated as 64-bit, so the
                // Wow6432Node path is returned.
                if (oid.ToString().ToUpper().IndexOf("X86") > -1)//x32系统路径
                {
                    return @"SOFTWARE\Microsoft\Office";

                }
                else//x64系统路径
                {
                    return @"SOFTWARE\Wow6432Node\Microsoft\Office";
                }               
                
            }
        }
        /// <summary>
        /// 加载Excel的版本号，和其安装的路径
        /// </summary>
        public static Hashtable LoadAddedExcelVersionAndPath()
        {
            Hashtable ht = new Hashtable();
            RegistryKey keys = Registry_Machine.OpenSubKey(OfficePath, false);
            if(keys!=null)
            {
                string[] strNames = keys.GetSubKeyNames();
                foreach (string name in strNames)
                { 
                    // OfficePath is evaluated again here, so the processor key is read on every
                    // iteration; for subkey "16.0" this opens Office\16.0\Excel\InstallRoot, and
                    // subkeys without that key are skipped.
                    RegistryKey metKey=Registry_Machine.OpenSubKey(OfficePath+"\\"+name+"\\Excel"+@"\InstallRoot");
                    if (metKey != null)
                    {
                        object metValue = metKey.GetValue(@"Path");
                        // Only versions that have a Path value are added, keyed by subkey name.
                        if (metValue != null)
                            ht.Add(name, metValue.ToString() + @"\Excel.exe");
                    }
                }
            }
            return ht;
        }

        #region 读方法
        /// <summary>
        /// 获取机器版本注册表路径下的键值
        /// </summary>
        /// <param name="path">注册表路径</param>
        /// <param name="key">键值</param>
        /// <returns></returns>
        public static object GetRegistryKeyValue_Machine(string path, string key)
        {
            RegistryKey rk = Registry_Machine.OpenSubKey(path, false);
            // A missing key gives null rather than an exception.
            if (rk == null) return null;
            else
                return rk.GetValue(key);
        }
        #endregion

    }
}
