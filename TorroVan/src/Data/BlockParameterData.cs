/*
 * A serializable holder of plain string and integer values for block management. Each string
 * defaults to empty and Index defaults to -1. Every property reads and writes its field directly
 * with no checks.
 */
using System;
namespace TorroVan.Data
{
    /// <summary>
    /// 自选股传给板块管理的数据
    /// </summary>
    [Serializable]
    public class BlockParameterData
    {
        #region 字段
        private string _guid = "";
        private string _blockId = "";
        private string _securityCode = "";
        private string _blockElements = "";
        private string _addBlockId = "";
        private string _addBlockElements = "";
        /// <summary>
        /// 当前股票在列表中的索引
        /// </summary>
        private int index=-1;
        #endregion

        #region 属性定义

        /// <summary>
        /// Stored as a plain string, not System.Guid, and nothing here checks its format.
        /// </summary>
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// 板块ID
        /// </summary>
        public string BlockId
        {
            get { return _blockId; }
            set { _blockId = value; }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string SecurityCode
        {
            get { return _securityCode; }
            set { _securityCode = value; }
        }

        /// <summary>
        /// 板块中证券代码和价格
        /// </summary>
        public string BlockElements
        {
            get { return _blockElements; }
            set { _blockElements = value; }
        }
        /// <summary>
        /// 添加到的板块ID　只有自定义板块则生效
        /// </summary>
        public string AddBlockId
        {
            // The class itself does not enforce the custom-block condition; any value is stored.
            get { return _addBlockId; }
            set { _addBlockId = value; }
        }
        /// <summary>
        /// 添加到的板块中的证券　只有自定义板块则生效
        /// </summary>
        public string AddBlockElements
        {
            get { return _addBlockElements; }
            set { _addBlockElements = value; }
        }
        /// <summary>
        /// Index stays at -1 until a caller assigns a position. The setter accepts any value,
        /// including other negatives.
        /// </summary>
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        #endregion
    }
}
