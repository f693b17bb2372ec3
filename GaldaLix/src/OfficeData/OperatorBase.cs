/*
 * Base for classes that read XML files. Read deserializes a file into T and stores the result in
 * DomainCache under a key built from the file path, so later reads of that path get the cached
 * object until ClearCache removes it. DeepCopy clones an object graph by binary serialization to
 * memory and back.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using GalraNix.Globals;
using GalraNix.Helper;
using System.Data;

using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;



namespace GaldaLix.OfficeData
{
    public abstract class OperatorBase
    {
 #region 序列化方式克隆 
        
        /// <summary>
        /// Every object in the graph must be serializable or Serialize throws; the result is cast
        /// to T, so a T unrelated to the object's type throws InvalidCastException.
        /// </summary>
        public T DeepCopy<T>(object o)
        {
            using (MemoryStream stream = new MemoryStream(1000))
            {
                BinaryFormatter formatter = new BinaryFormatter(null,
                    new StreamingContext(StreamingContextStates.Clone));
                formatter.Serialize(stream, o);
                stream.Seek(0, SeekOrigin.Begin);
                object obj = formatter.Deserialize(stream);
                stream.Close();
                return (T)obj;
            }
        }

        #endregion

        #region Read方法 加载Xml文件
        /// <summary>
        /// Static, so one lock covers every path and every derived class: loads of different files
        /// also wait for each other.
        /// </summary>
        private static readonly object privateObjectLock = new object();
        /// <summary>
        /// 扩展对象Key格式
        /// </summary>
        private const string XmlStreamCacheKey = "4BAF3A65-F601-434F-9C20-94575A2E867B-{0}";
        /// <summary>
        /// 读取XML文件流对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlFilePath"></param>
        /// <returns></returns>
        protected T Read<T>(string xmlFilePath) where T : class,new()
        {
            string cacheKey = string.Format(XmlStreamCacheKey, xmlFilePath);
            T streamObject;
            if (!DomainCache.Contains(cacheKey))
            {
                lock (privateObjectLock)
                {
                    try
                    {
                        var formatter = new XmlSerializer(typeof(T));
                        using (var reader = new StreamReader(xmlFilePath))
                        {
                            // A null deserialization result is replaced by a new T, so a
                            // successful load never caches null.
                            streamObject = (T)formatter.Deserialize(reader) ?? new T();
                        }
                        DomainCache.SetData(cacheKey, streamObject);
                    }
                    catch (Exception ex)
                    {
                        // On any failure the error is logged, null is returned and nothing is
                        // cached, so the next call for that path tries the file again.
                        LogHelper.Error(ex);
                        return null;
                    }
                }
            }
            else
            {
                streamObject = DomainCache.GetData<T>(cacheKey);
            }
            return streamObject;
        }

        #endregion

        #region ClearCache 清空缓存数据
        /// <summary>
        /// 清除系统镜像
        /// </summary>
        protected void ClearCache(string xmlFilePath)
        {
            // Builds the key the same way Read does, so the next Read of this path loads the file
            // anew.
            string cacheKey = string.Format(XmlStreamCacheKey, xmlFilePath);
            DomainCache.Clear(cacheKey);
        }
        #endregion
    }
}
