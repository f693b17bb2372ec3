/*
 * Holds two plain data types. NormItemCollection wraps a list of NormItem, and DataSourceItem
 * pairs an English name with a Chinese name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 格式化表格列的常量集合
    /// </summary>
    public class NormItemCollection
    {
        private List<NormItem> _normItems;

        /// <summary>
        /// 常量集合
        /// </summary>
        public List<NormItem> NormItems
        {
            get { return _normItems; }
            set { _normItems = value; }
        }
        public NormItemCollection()
        {
            // The list starts empty rather than null, so callers can add to it straight away. The
            // setter still allows it to be replaced with null.
            NormItems = new List<NormItem>();
        }
    }

    /// <summary>  
    /// 数据项  
    /// </summary>  
    public class DataSourceItem
    {
        private String _EnName;

        /// <summary>
        /// 英文名
        /// </summary>
        public String EnName
        {
            get { return _EnName; }
            set { _EnName = value; }
        }
        private String _CnName;

        /// <summary>
        /// 中文名
        /// </summary>
        public String CnName
        {
            get { return _CnName; }
            set { _CnName = value; }
        }
        /// <param name="enName">英文名</param>
        /// <param name="cnName">中文名</param>
        public DataSourceItem(String enName, String cnName)
        {
            EnName = enName;
            CnName = cnName;
        }

        /// <summary>  
        /// 返回对象的字符串表达  
        /// </summary>  
        /// <returns>字符串表达</returns> 
        public override string ToString()
        {
            // Any control that shows items through ToString displays the Chinese name. If CnName
            // is null, this returns null.
            return CnName;
        }
    }
    
}
