/*
 * Holds one sector record as a mutable set of properties. Each property is a plain get/set over
 * its own backing field, with no checks or links between them. It is marked [Serializable], so the
 * private fields are what binary serialization stores and restores.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 板块实体
    /// </summary>
   [Serializable]
   public  class BlockSectorEntity
    {
        #region 私有字段
       /// <summary>
       /// Id and IsUser start as null, while the other string fields start as empty strings, so
       /// code reading a fresh instance must handle these two differently.
       /// </summary>
       string _id;
       private string _publishCode = "";
       private string _publishName = "";
       private string _parentCode = "";
       private string _categoryCode = "";
       private string _categoryName = "";
       /// <summary>
       /// A new instance counts as enabled until IsEnable is set to false.
       /// </summary>
       private bool _isEnable = true;
       private string _isUser;
       /// <summary>
       /// OrderNum defaults to 0; nothing here sorts by it or keeps its values unique.
       /// </summary>
       private int _orderNum = 0;
       #endregion
       #region 公共属性
        /// <summary>
        ///分类ID
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        /// <summary>
        /// 分类代码
        /// </summary>
        public string PublishCode
        {
            get { return _publishCode; }
            set { _publishCode = value; }
        }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string PublishName
        {
            get { return _publishName; }
            set { _publishName = value; }
        }
        /// <summary>
        ///上级分类代码
        /// </summary>
        public string ParentCode
        {
            get { return _parentCode; }
            set { _parentCode = value; }
        }
        /// <summary>
        /// 分类代码
        /// </summary>
        public string CategoryCode
        {
            // CategoryCode and PublishCode are separate fields, and setting one never changes the
            // other.
            get { return _categoryCode; }
            set { _categoryCode = value; }
        }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            get { return _categoryName; }
            set { _categoryName = value; }
        }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }
        /// <summary>
        /// 排列顺序
        /// </summary>
        public int OrderNum
        {
            get { return _orderNum; }
            set { _orderNum = value; }
        }

        public string IsUser
        {
            get { return _isUser; }
            set { _isUser = value; }
        }
        #endregion
    }
}
