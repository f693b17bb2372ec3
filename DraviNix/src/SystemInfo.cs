/*
 * Collects hardware identifiers through WMI and a native CPUID routine and combines them into one
 * machine code. Each reader returns an empty string, or X from PropertyValue, instead of throwing.
 * GetJQM hashes each identifier with Encrypt and joins the five uppercase hex parts with colons,
 * leaving an empty part for each identifier that came back empty.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Management;
using System.Runtime.InteropServices;
using System.Data;
using System.Security.Principal;

namespace DraviNix
{
    public class SystemInfo
    {
        /// <summary>
        /// 获取CPU序列号
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static int CPUID(StringBuilder str) { return EMGData.CPUID(str); }

        public static string GetCPUID()
        {
            // The native routine fills the builder; any exception leaves the result empty.
            string str = string.Empty;
            try
            {
                StringBuilder strBd = new StringBuilder();
                int nLen = CPUID(strBd);
                str = strBd.ToString();
            }
            catch
            {
            }
            return str;
        }
        /// <summary>
        /// 返回指定参数的硬件属性
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="PropertyName"></param>
        /// <returns></returns>
        public static string PropertyValue(string typeName, string PropertyName)
        {
            // Concatenates the property from every instance of the WMI class with no separator,
            // skipping empty values; for example, two memory modules with serials A1 and B2 give
            // A1B2. A bad class name or a query failure returns X, while a failing single instance
            // is skipped.
            try
            {
                ManagementClass mc = new ManagementClass(new ManagementPath(typeName));

                string propertyValue = "";

                foreach (ManagementObject mo in mc.GetInstances())
                {
                    try
                    {
                        object mainPropertyValue = getArrayValues(mo, PropertyName);
                        if (mainPropertyValue == null || mainPropertyValue.ToString().Trim() == "")
                            continue;
                        if (propertyValue == null)
                        {
                            propertyValue = mainPropertyValue.ToString();
                        }
                        else
                            propertyValue += mainPropertyValue.ToString();
                    }
                    catch
                    {
                    }
                }

                return propertyValue;
            }
            catch
            {
                return "X";
            }
        }

        private static string getArrayValues(ManagementObject mo, string PropertyName)
        {
            // Array properties are flattened element by element; because the accumulator starts as
            // an empty string, each element is appended after " -- ", so values a and b become "
            // -- a -- b". A null property or any exception gives an empty string.
            string mainString = "";
            try
            {
                object mainPropertyValue = mo.GetPropertyValue(PropertyName);
                if (mainPropertyValue == null)
                    return mainString;
                if ((mainPropertyValue) is System.Array)
                {
                    System.Array arrayOfPropertyValues = (System.Array)mainPropertyValue;
                    foreach (object objectValue in arrayOfPropertyValues)
                    {
                        if (mainString == null)
                        {
                            mainString = objectValue.ToString();
                        }
                        else
                        {
                            mainString = mainString + " -- " + objectValue.ToString();
                        }
                    }
                }
                else
                {
                    mainString = mainPropertyValue.ToString();
                }
            }
            catch (Exception e)
            {
                mainString = "";
            }
            if (mainString == null)
                mainString = "";
            return mainString;
        }

        public static string GetMemoryNumber()
        {
            return PropertyValue("Win32_PhysicalMemory", "SerialNumber");
        }

        public static string GetBIOSNumber()
        {
            return PropertyValue("Win32_BIOS", "SerialNumber");
        }

        public static string GetBoardNumber()
        {
            return PropertyValue("Win32_BaseBoard", "SerialNumber");
        }
        /// <summary>
        /// 获取硬盘识别码
        /// </summary>
        /// <returns></returns>
        public static string GetDiskSerialNumber()
        {
            // Takes the VolumeSerialNumber of the first logical disk WMI enumerates and stops;
            // with no disks or on failure, it stays empty.
            string diskNumber = "";
            ManagementClass mc = null;
            ManagementObjectCollection moc = null;
            try
            {
                mc = new ManagementClass("Win32_LogicalDisk");
                moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    diskNumber = (string)mo.Properties["VolumeSerialNumber"].Value;
                    break;
                }
            }
            catch
            {
            }
            finally
            {
                if (mc != null)
                    mc.Dispose();
                if (moc != null)
                    moc.Dispose();
            }
            return diskNumber;
        }

        /// <summary>
        /// 用于获取CPU ID与磁盘ID混合生成期加密串
        /// </summary>
        /// <returns></returns>
        public static string GetJQM()
        {
            // Each identifier is hashed separately, so one missing component empties only its own
            // part; the parts are joined in the order CPU, disk, memory, BIOS, board.
            string cpuID = Encrypt(GetCPUID());
            string diskID = Encrypt(GetDiskSerialNumber());
            string memoryID = Encrypt(GetMemoryNumber());
            string biosID = Encrypt(GetBIOSNumber());
            string boardID = Encrypt(GetBoardNumber());

            string id = cpuID + ":" + diskID + ":" + memoryID + ":" + biosID + ":" + boardID;
            return id;
        }


        #region MD5 加密
        public static string Encrypt(string str)
        {
            // Null or empty input returns an empty string instead of a hash.
            if (str == null || str.Length == 0)
            {
                return "";
            }
            MD5 md5 = new MD5CryptoServiceProvider();
            // Encoding.Default is the system ANSI code page, so non-ASCII input can hash
            // differently on machines with different locales.
            byte[] byStr = System.Text.Encoding.Default.GetBytes(str);
            byte[] newStr = md5.ComputeHash(byStr);
            md5.Clear();
            string rstStr = "";
            // The loop stops before the last of the 16 digest bytes, so the result has 30 hex
            // characters; PadLeft keeps each byte at two digits, e.g. 0x0a becomes 0a, and ToUpper
            // then gives 0A.
            for (int i = 0; i < newStr.Length - 1; i++)
            {
                rstStr += newStr[i].ToString("x").PadLeft(2, '0');
            }
            return rstStr.ToUpper();
        }
        #endregion
    }

}
