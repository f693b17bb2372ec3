/*
 * Stores DataTables as GZip-compressed XML with schema in a per-day folder under the app temp
 * directory, and reads them back as DataSets. GetFileName builds each path and, on its first call
 * in the process, deletes and recreates an existing folder for the day, dropping files left from
 * earlier runs. The SerializerState lock covers the file write and read. The two Compress
 * overloads skip the folder logic and write no schema.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using CyriTo;

namespace TalreRo.SpecialCommon
{
    /// <summary>
    /// 查询的DataSet对象的序列化操作类
    /// </summary>
    public class SerializerDataTable
    {
        /// <summary>
        /// 对象序列化并写到指定文件中
        /// </summary>
        /// <param name="filename">文件名称</param>
        /// <param name="ds">Userp数据容器对象</param>
        public static void DataTableSerializerToFile(String filename, DataTable ds)
        {
            if (ds != null)
            {
                // The lock is shared with DataTableDeserialize, so within this process a read
                // never overlaps a write.
                lock (SerializerState)
                {
                    String Filepath = GetFileName(filename);
                    //序列化DataSet对象
                    // 写入文件
                    using (FileStream fs = new FileStream(Filepath, FileMode.Create, FileAccess.Write))
                    {
                        // 压缩文件
                        GZipStream gr = new GZipStream(fs, CompressionMode.Compress);

                        // 序列化
                        ds.WriteXml(gr, XmlWriteMode.WriteSchema);

                        // Closing the GZipStream writes the final compressed block before the file
                        // stream is disposed; without it the file would be cut short.
                        gr.Close();
                    }

                }
            }
        }
        public static String GetFileName(String name)
        {
            // The path is TempDir, then "SpecialReportData\", then a folder named from the server
            // date, so TempDir must already end with a separator.
            String Dirs = String.Format("{0}SpecialReportData\\{1}",
                CyriTo.ServiceHelper.GetService<IApp>().TempDir,
                CommonContant.ServerDateTime.ToString("yyyMMdd"));
            var dir = new DirectoryInfo(Dirs);
            if (!dir.Exists)
            {
                dir.Create();
            }
            else if (_blnLogin)
            {
                dir.Delete(true);
                dir.Create();
                _blnLogin = false;
            }
            return Dirs + "\\" + name;
        }
        /// <summary>
        /// 从指定文件中序列化对象为Userp数据容器
        /// </summary>
        /// <param name="filepath">对象文件名称</param>
        /// <returns></returns>
        public static DataSet DataTableDeserialize(String filepath)
        {
            String Filepath = GetFileName(filepath);
            // A missing file gives null rather than an exception.
            if (File.Exists(Filepath) == false)
                return null;
            lock (SerializerState)
            {
                using (FileStream inFile = new FileStream(Filepath, FileMode.Open))
                {
                    // 序列化对象
                    GZipStream gr = new GZipStream(inFile, CompressionMode.Decompress);
                    DataSet ds1 = new DataSet();// 序列反化对象
                    // ReadSchema relies on the inline schema written by DataTableSerializerToFile.
                    ds1.ReadXml(gr, XmlReadMode.ReadSchema);
                    gr.Close();
                    return ds1;
                }

            }
        }
        /// <summary>
        /// 解压缩字节数组到DataSet
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static DataSet Compress(Byte[] bytes)
        {
            using (MemoryStream ms1 = new MemoryStream(bytes))
            {
                GZipStream gr = new GZipStream(ms1, CompressionMode.Decompress);
                DataSet ds = new DataSet();
                // No read mode is given, so Auto is used, which reads an inline schema when one is
                // present.
                ds.ReadXml(gr);
                gr.Close();
                return ds;
            }
        }
        // 保存datasert到文件
        public static Byte[] Compress(DataSet ds, string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                GZipStream gr = new GZipStream(fs, CompressionMode.Compress);

                // Written without a schema, so a later read infers the column types.
                ds.WriteXml(gr);

                gr.Close();
                // The data goes only to the file, and the return value is always null.
                return null;
            }
        }

        public static object SerializerState = new object();
        private static Boolean _blnLogin = true;
    }
}
