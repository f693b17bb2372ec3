/*
 * Gives derived configuration readers a cached way to load XML files. Read deserializes a file
 * into T once, stores the object in DomainCache under a key built from the file path, and serves
 * later calls from the cache until ClearCache removes that key. Because the key is the path text
 * inserted into a fixed template, the same file reached through differently spelled paths is
 * cached separately.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using GalraNix.Entity;
using GalraNix.Helper;
using GalraNix.Globals;

namespace GalraNix.XmlConfigData
{
    public abstract class OperatorBase
    {
        private static readonly object privateObjectLock = new object();
        private const string XmlStreamCacheKey = "4BAF3A65-F601-434F-9C20-94575A2E867B-{0}";

        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <typeparam name="T">配置文件对应对象</typeparam>
        /// <param name="xmlFilePath">配置文件完整路径</param>
        /// <returns></returns>
        protected T Read<T>(string xmlFilePath) where T : class, new()
        {
            string cacheKey = string.Format(XmlStreamCacheKey, xmlFilePath);
            if (!DomainCache.Contains(cacheKey))
            {
                lock (privateObjectLock)
                {
                    try
                    {
                        XmlSerializer er = new XmlSerializer(typeof(T));
                        using (StreamReader sr = new StreamReader(xmlFilePath))
                        {
                            T t = er.Deserialize(sr) as T;
                            // A null result from the as-cast is replaced by a new T, so a
                            // successful read never caches null.
                            if (t == null)
                            {
                                t = Activator.CreateInstance<T>();
                            }
                            DomainCache.SetData(cacheKey, t);
                            return t;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Nothing is cached on failure, so the next call tries the file again;
                        // default(T) is null because T is a class.
                        LogHelper.Error(ex);
                        return default(T);
                    }
                }
            }
            // Reached only when the key was already present before this call.
            return DomainCache.GetData<T>(cacheKey);
        }

        /// <summary>
        /// 清除指定名称的配置缓存
        /// </summary>
        /// <param name="xmlFilePath"></param>
        protected void ClearCache(string xmlFilePath)
        {
            string cacheKey = string.Format(XmlStreamCacheKey, xmlFilePath);
            DomainCache.Clear(cacheKey);
        }
    }
}
