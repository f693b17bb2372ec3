using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace CyriTo
{
    /// <summary>
    /// 方块选配所需的方法类
    /// </summary>
    public class OptionalSecurityOperation
    {
        /// <summary>
        /// Set to true only by ToSaveBlockDetails, after the file has been written without an
        /// exception; a failed save, or an add or delete that cannot read the file, sets it back
        /// to false.
        /// </summary>
        private static bool isOptionalSecuritySaved = false;//方块信息整合是否已经保存

        /// <summary>
        /// 方块信息整合保存
        /// </summary>
        static string cacheFilePath = "data/BlockDetails/user_TotalBlockDetails.dat";//本地缓存的文件路径
        /// <summary>
        /// In-memory copy of the cache. Add, lookup and delete each replace it with a fresh read of
        /// the file, so the file is what counts.
        /// </summary>
        private static Dictionary<string, DataTable> blockDetails = new Dictionary<string, DataTable>();
        private static readonly object blockDetailsLock = new object();
        public static bool IsOptionalSecuritySaved
        {
            get
            {
                return isOptionalSecuritySaved;
            }
            set
            {
                lock (blockDetailsLock)
                {
                    isOptionalSecuritySaved = value;
                }
            }
        }

        /// <summary>
        /// 从本地读取Block信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, DataTable> ToReadBlockDetails()
        {
            // Stays null, and null is returned, when the file is missing, unreadable or not valid
            // XML; a lookup then finds nothing, and an add or delete leaves the file unwritten.
            Dictionary<string, DataTable> blockDetails = null;
            string fileName = cacheFilePath;
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // With DTDs prohibited and no resolver, reading the file cannot pull in
                    // external entities or documents.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    DataSet ds = new DataSet();
                    using (XmlReader reader = XmlReader.Create(fs, settings))
                    {
                        // ReadSchema rebuilds each table's columns and types from the schema that
                        // ToSaveBlockDetails writes with WriteSchema.
                        ds.ReadXml(reader, XmlReadMode.ReadSchema);
                    }
                    blockDetails = new Dictionary<string, DataTable>();
                    foreach (DataTable table in ds.Tables)
                    {
                        // The table name is the sector ID. The copy gives a table that belongs to
                        // no DataSet.
                        blockDetails[table.TableName] = table.Copy();
                    }
                    fs.Close();

                }
            }
            catch (Exception ex)
            {
                return null;
            }

            return blockDetails;
        }

        /// <summary>
        /// 保存Block信息到本地
        /// </summary>
        /// <param name="blockDetails"></param>
        public static void ToSaveBlockDetails(Dictionary<string, DataTable> blockDetails)
        {
            lock (blockDetails)
            {
                string fileName = cacheFilePath;
                try
                {
                    // FileMode.Create truncates any existing file, so every save rewrites the
                    // whole cache.
                    using (FileStream fs = new FileStream(fileName, FileMode.Create))
                    {
                        DataSet ds = new DataSet();
                        foreach (KeyValuePair<string, DataTable> item in blockDetails)
                        {
                            // A DataTable can belong to only one DataSet, so each entry is copied
                            // before it is added. A null entry is saved as an empty table so its
                            // key still survives a reload.
                            DataTable table = item.Value != null ? item.Value.Copy() : new DataTable();
                            // The key becomes the table name, which ToReadBlockDetails uses as the
                            // key on load.
                            table.TableName = item.Key;
                            ds.Tables.Add(table);
                        }
                        ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                        fs.Close();
                        IsOptionalSecuritySaved = true;
                    }
                }
                catch (Exception ex)
                {
                    IsOptionalSecuritySaved = false;
                    return;
                }
            }
        }

        /// <summary>
        /// 向本地缓存写入section信息
        /// </summary>
        /// <param name="sectorID"></param>
        /// <param name="dataTable"></param>
        public static void AddSectorToLocal(string sectorID, DataTable dataTable)
        {
            lock (blockDetailsLock)
            {
                if (OptionalSecurityFileHelper.IsExistFile(cacheFilePath))
                {
                    // The file is reloaded before merging so sectors already on disk are kept. If
                    // it cannot be read, it is left as it is and the add is reported as not saved.
                    blockDetails = ToReadBlockDetails();
                    if (blockDetails == null)
                    {
                        blockDetails = new Dictionary<string, DataTable>();
                        IsOptionalSecuritySaved = false;
                        return;
                    }
                    // Adding an existing sector ID replaces its table.
                    if (!blockDetails.ContainsKey(sectorID))
                    {
                        blockDetails.Add(sectorID, dataTable);
                    }
                    else
                    {
                        blockDetails[sectorID] = dataTable;
                    }
                }
                else
                {
                    blockDetails = new Dictionary<string, DataTable>();
                    blockDetails.Add(sectorID, dataTable);
                }
                ToSaveBlockDetails(blockDetails);
            }
        }
        /// <summary>
        /// add 2014/04/14 从本地缓存读取sector9信息
        /// </summary>
        /// <param name="sectorID"></param>
        /// <returns></returns>
        public static DataTable GetSectorSecurity(string sectorID)
        {
            DataTable dt = null;
            lock (blockDetailsLock)
            {
                if (OptionalSecurityFileHelper.IsExistFile(cacheFilePath))
                {
                    blockDetails = ToReadBlockDetails();
                    if (blockDetails == null)
                    {
                        blockDetails = new Dictionary<string, DataTable>();
                    }
                    if (blockDetails.ContainsKey(sectorID))
                    {
                        // The table comes from a fresh read of the file. Changes to it reach disk
                        // only through AddSectorToLocal.
                        dt = blockDetails[sectorID];
                    }
                }
            }
            // Null when the file is missing or unreadable, or the sector is not in it.
            return dt;
        }
        /// <summary>
        /// add 2014/04/14 删除本地sector信息
        /// </summary>
        /// <param name="sectorId"></param>
        public static void DeleteSector(string sectorId)
        {
            lock (blockDetailsLock)
            {
                if (OptionalSecurityFileHelper.IsExistFile(cacheFilePath))
                {
                    blockDetails = ToReadBlockDetails();
                    if (blockDetails == null)
                    {
                        // An unreadable file is left as it is rather than saved without its sectors.
                        blockDetails = new Dictionary<string, DataTable>();
                        IsOptionalSecuritySaved = false;
                        return;
                    }
                    if (blockDetails.ContainsKey(sectorId))
                    {
                        blockDetails.Remove(sectorId);
                    }
                }
                // The save also runs when the file does not exist; it then writes whatever
                // blockDetails already holds in memory.
                OptionalSecurityOperation.ToSaveBlockDetails(blockDetails);
            }
        }


    }
}
