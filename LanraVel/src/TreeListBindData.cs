/*
 * Carries an Id, a Name and a Key string, with a parameterless constructor and plain get/set
 * properties.
 */
using System;

namespace LanraVel
{
    [Serializable]
    public class TreeListBindData
    {
        /// <summary>
        /// Unlike _id and _name, which start as empty strings, key has no initializer and stays
        /// null until Key is set.
        /// </summary>
        private string key;
        public TreeListBindData()
        { }
        private string _id = "";
        /// <summary>
        /// 主键
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _name = "";
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
       

        public string Key
        {
            get { return key; }
            set { key = value; }
        }
    }
}
