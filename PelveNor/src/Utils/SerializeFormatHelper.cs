using System;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LanraVel;
using PelveNor.Comm;
using System.Data;


namespace PelveNor.Utils
{
    public class SerializeFormatHelper
    {
        /// <summary>
        /// 序列化指标台账保存
        /// </summary>
        /// <param name="userInfo">数据</param>
        /// <param name="cacheFilePath">文件路径</param>
        public static void ToSaveUserModule(AnalysisModuleUserInfo userInfo, string cacheFilePath)
        {
            string filePath = string.Empty;
            if(AppGetter.Instance.AppComponent != null)
                filePath = Path.Combine(AppGetter.Instance.AppComponent.AppDir, cacheFilePath);
            else
                filePath = cacheFilePath;
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    // Construct a BinaryFormatter and use it 
                    // to serialize the data to the stream.
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(fs, userInfo);
                    fs.Close();
                }
            }
            catch (Exception e)
            {  
            }
            

        }
        /// <summary>
        ///  序列化指标台账读取
        /// </summary>
        /// <param name="cacheFilePath">文件路径</param>
        public static AnalysisModuleUserInfo ToReadUserModule(string cacheFilePath)
        {
            AnalysisModuleUserInfo hashTable = null;
            string filePath = string.Empty;
            if (AppGetter.Instance.AppComponent != null)
                filePath = Path.Combine(AppGetter.Instance.AppComponent.AppDir, cacheFilePath);
            else
                filePath = cacheFilePath;
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    // Construct a BinaryFormatter and use it 
                    // to deserialize the data from the stream.
                    BinaryFormatter formatter = new BinaryFormatter();
                    hashTable = formatter.Deserialize(fs) as AnalysisModuleUserInfo;
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return hashTable;
        }
        
        /// <summary>
        /// 序列化用户保存
        /// </summary>
        /// <param name="dt">数据</param>
        /// <param name="filePath">文件路径</param>
        public static void ToSaveUserData(DataTable dt,string filePath)
        {
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    // Write the table and its schema to the stream as XML.
                    DataTable table = dt.Copy();
                    if (string.IsNullOrEmpty(table.TableName))
                        table.TableName = "UserData";
                    table.WriteXml(fs, XmlWriteMode.WriteSchema);
                    fs.Close();
                }
            }
            catch
            {
            }
           
        }
     /// <summary>
        ///  序列化设置读取
     /// </summary>
     /// <param name="filePath">文件路径</param>
        public static DataTable ToReadUserData(string filePath)
        {
            DataTable dt = new DataTable();
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    // Read the table and its schema from the XML stream.
                    dt.ReadXml(fs);
                    fs.Close();
                }
            }
            catch
            {
                return new DataTable();
            }
            return dt;
        }
    }
}
