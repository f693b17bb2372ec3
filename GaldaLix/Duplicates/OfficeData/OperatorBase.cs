/*
 * Gives derived operators a deep copy by binary serialization and a cached reader for XML
 * configuration files. Read deserializes a file into T on the first request for a path and stores
 * the result in DomainCacheHelper under a key built from that path. Later calls with the same path
 * return the cached object without reading the file. ClearCache removes the entry, so the next
 * Read reloads the file. Failed loads are logged, return null and are not cached.
 */
using System;
using System.IO;
using GalraNix.Helper;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace GaldaLix.OfficeData
{
    public abstract class OperatorBase
    {
        /// <summary>
        /// Xml 流的缓存Key规则
        /// 样例：{GUID}-,a.xml 
        /// a.xml 为完整的带后缀的xml文 件名
        /// </summary> 
        private static readonly Object privateObjectLock = new Object();
        /// <summary>
        /// {0} receives xmlFilePath exactly as given, so two different spellings of the same file
        /// produce separate cache entries.
        /// </summary>
        private const string XmlStreamCacheKey = "4BAF3A65-F601-434F-9C20-94575A2E867B-{0}";

        /// <summary>
        /// 实现对象的深度克隆（原理是通过序列化和反序列化实现）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="o"></param>
        /// <returns></returns>
        public T DeepCopy<T>(object o)
        {
            // 1000 is only the starting capacity; the stream grows as needed.
            using (MemoryStream memoryStream = new MemoryStream(1000))
            {
                // The Clone context state tells serialization callbacks this is a copy; the whole
                // object graph must be serializable, or Serialize throws.
                BinaryFormatter binaryFormatter = new BinaryFormatter(null,
                    new System.Runtime.Serialization.StreamingContext(
                    System.Runtime.Serialization.StreamingContextStates.Clone));   
                binaryFormatter.Serialize(memoryStream, o);
                // Rewinding is required, because after Serialize the position is at the end and
                // Deserialize would have nothing to read.
                memoryStream.Seek(0, SeekOrigin.Begin);
                object obj =  binaryFormatter.Deserialize(memoryStream);
                memoryStream.Close();
                // Throws InvalidCastException when T does not match the runtime type of the copy.
                return (T)obj;
            }
        }

        /// <summary>
        /// 读取xml 配置文件
        /// </summary>
        /// <typeparam name="T">反序列化到的类型</typeparam>
        /// <param name="xmlFilePath">xml 配置文件路径</param>
        /// <returns></returns>
        protected T Read<T>(String xmlFilePath)
            where T : class,new()
        {
            T temp;
            //缓存key
            string cachKey = string.Format(XmlStreamCacheKey, xmlFilePath);

            //缓存中没有配置信息
            if (!DomainCacheHelper.Contains(cachKey))
            {
                // One static lock shared by all subclasses and all paths, so only one file is
                // deserialized at a time in this process.
                lock (privateObjectLock)
                {
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(T));
                        //将配置文件反序列化到一个实体对象
                        //禁止进行流读取的延迟加载，出现错误
                        using (StreamReader reader = new StreamReader(xmlFilePath))
                        using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        {
                            // The new() constraint lets a null result from the serializer be
                            // replaced by an empty T.
                            temp = (T)serializer.Deserialize(xmlReader) ?? new T();
                        }

                        //插入缓存
                        DomainCacheHelper.SetData(cachKey, temp);
                    }
                    catch (Exception e)
                    {
                        LogHelper.Error(e);
                        // A missing file or bad XML is logged and returns null; nothing is cached,
                        // so the next call tries again.
                        return (T)null;
                    }
                }
            }
            else
            {
                temp = DomainCacheHelper.GetData<T>(cachKey);
            }
            return temp;
        }

        /// <summary>
        /// 清理缓存
        /// </summary>
        /// <param name="xmlFilePath">缓存中的Xmlkey，通常是xml相对路径</param>
        protected void ClearCache(string xmlFilePath)
        {
            string cachKey = string.Format(XmlStreamCacheKey, xmlFilePath);
            // The key is built the same way as in Read, so the path must be the same string that
            // was used there.
            DomainCacheHelper.Clear(cachKey);
        }
    }
}
