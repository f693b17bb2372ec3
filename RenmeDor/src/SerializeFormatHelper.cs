/*
 * Writes a list of TermStructureModule objects to a file as XML with DataContractSerializer and
 * reads it back. Errors are swallowed: a failed save gives no signal, and a failed read returns
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using CyriTo;


namespace RenmeDor
{
    /// <summary>
    /// 序列化
    /// </summary>
    public class SerializeFormatHelper
    {
        private static IApp AppComponent = ServiceHelper.GetService<IApp>();
        public static void ToSaveCache(List<TermStructureModule> bindingType, string filePath)
        {
            try
            {
                // FileMode.Create truncates an existing file first, so each save replaces the
                // whole previous cache.
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(List<TermStructureModule>));
                    serializer.WriteObject(fs, bindingType);
                    fs.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public static List<TermStructureModule> ToReadCache(String filePath)
        {
            List<TermStructureModule> list = null;
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(List<TermStructureModule>));
                    // The as cast yields null when the file's root is another type, and a missing
                    // or unreadable file ends in the catch, so callers must treat null as no
                    // cache.
                    list = serializer.ReadObject(fs) as List<TermStructureModule>;
                    fs.Close();
                }
            }
            catch (Exception)
            {
                return null;
            }
            return list;
        }
    }
}
