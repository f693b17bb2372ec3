/*
 * Holds a board category record made of an ID, a name and a description, all plain settable
 * strings. The Serializable attribute lets the runtime's binary serialization copy or persist
 * instances.
 */
namespace LanraVel.Block
{
    using System;

    /// <summary>
    /// 板块类别
    /// </summary>
    [Serializable] //很重要，这里定义为可序列化
    public class BlockType
    {
        /// <summary>
        /// All three backing fields start as null, so a reader must handle a missing ID, name or
        /// description.
        /// </summary>
        private string _id = null;
        private string _blockName = null;
        private string _blockDescription = null;

        /// <summary>
        /// 主键
        /// </summary>
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// 板块名称
        /// </summary>
        public string BlockName
        {
            get
            {
                return _blockName;
            }
            set
            {
                _blockName = value;
            }
        }

        /// <summary>
        /// 板块描述
        /// </summary>
        public string BlockDescription
        {
            get
            {
                return _blockDescription;
            }
            set
            {
                _blockDescription = value;
            }
        }
    }
}
