/*
 * Keeps one lazily created instance that writes an object graph with BinaryFormatter to a fixed
 * relative path, and records in isSaved whether the last write finished. The Instance getter
 * builds the object under a lock on first access. The setter replaces it without that lock, and
 * assigning null makes the next get build a fresh instance.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CyriTo
{
    /// <summary>
    /// BindingList类型操作帮助类
    /// </summary>
    public class OptionalSecurityTypeHelper
    {
        private static readonly object obj = new object();//锁对象
        private static OptionalSecurityTypeHelper _createDataLocal = null;
        private bool isSaved=false;

        /// <summary>
        /// 单例模式，只维持一个对象
        /// </summary>
        public static OptionalSecurityTypeHelper Instance
        {
            get
            {
                lock (obj)
                {
                    if (_createDataLocal == null)
                    {
                        _createDataLocal = new OptionalSecurityTypeHelper();
                    }
                }
                return _createDataLocal;
            }
            set
            {
                _createDataLocal = value;
            }
        }

        /// <summary>
        /// 标记该类是否已经被保存
        /// </summary>
        public bool IsSaved
        {
            get { return isSaved; }
            // SaveListToLocal overwrites this flag on every call, whatever a caller set here.
            set { isSaved = value; }
        }

        /// <summary>
        /// This path resolves against the process's current directory. If the directory is missing,
        /// FileStream throws and isSaved becomes false.
        /// </summary>
        string userBlockFile = "data/BlockDetails/UserBlock.dat";//绑定的块用户信息列表
        
        /// <summary>
        /// 保存userBindingTypeList
        /// </summary>
        /// <param name="userBindingTypeList"></param>
        public void SaveListToLocal(object userBindingTypeList)
        {
            try
            {
                // The file is truncated before serializing, so a failure partway leaves a partial
                // file while isSaved is false.
                using (FileStream fs = new FileStream(userBlockFile, FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // BinaryFormatter needs every object in the graph to be serializable.
                    // Otherwise Serialize throws and the catch sets isSaved to false.
                    bf.Serialize(fs, userBindingTypeList);
                    fs.Close();
                    isSaved = true;
                }
            }
            catch (Exception ex)
            {
                isSaved = false;
                return;
            }
        }
        
        
    }
}
