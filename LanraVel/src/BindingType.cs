/*
 * A serializable record of descriptive values: an identifier, a name, a parent identifier, a
 * category, an arbitrary entity object and a comma-separated category code, plus a template type
 * string and an order number. It has no behaviour beyond get/set properties, which store whatever
 * they are given. The parameterless constructor keeps the field defaults, while the six-argument
 * constructor assigns through the properties and leaves QuotoTemplateType and OrderNum untouched.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 绑定类型
    /// </summary>
    [Serializable]
    public class BindingType
    {
        #region 全局字段

        /// <summary>
        /// Every string field here starts as an empty string, so a parameterless instance returns
        /// "" rather than null from ID, Name, ParentID, Category and CategoryCode.
        /// </summary>
        private string _iD = "";
        private string _name = "";
        private string _parentId = "";
        private string _category = "";
        /// <summary>
        /// Entity can hold an object of any type and stays null until assigned.
        /// </summary>
        private object _entity = null;
        private DateTime _updDate = DateTime.MinValue;
        private string _categoryCode = "";
        #endregion

        #region 构造函数，传入标识号、名字、分类、实体构造

        /// <summary>
        /// 标识号、名字、分类、实体参数、为了维持兼容性、这里就不修改了
        /// </summary>
        public BindingType()
        { }

        /// <summary>
        /// 初始化绑定类型
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="parentID"></param>
        /// <param name="category"></param>
        /// <param name="entity"></param>
        public BindingType(string id, string name, string parentID, string category, object entity, string categoryCode)
        {
            // Assigns through the property setters, which do no checking, so a null argument
            // replaces the empty-string default with null.
            ID = id;
            Name = name;
            ParentID = parentID;
            Category = category;
            Entity = entity;
            CategoryCode = categoryCode;
        }
        #endregion

        #region 属性

        /// <summary>
        /// 标识号
        /// </summary>
        public string ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        /// <summary>
        /// 名字
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 父级ID
        /// </summary>
        public string ParentID
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        /// <summary>
        /// 分类
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// 实体
        /// </summary>
        public object Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        /// <summary>
        /// 分类编码，使用,分割
        /// </summary>
        public string CategoryCode { get => _categoryCode; set => _categoryCode = value; }

        /// <summary>
        /// The backing field for this property has no initializer, so it is null until set, unlike
        /// the other strings, and neither constructor sets it.
        /// </summary>
        public string QuotoTemplateType { get => _quotoTemplateType; set => _quotoTemplateType = value; }

        /// <summary>
        /// Defaults to 0, because neither constructor assigns it.
        /// </summary>
        public int OrderNum { get => _orderNum; set => _orderNum = value; }

        private string _quotoTemplateType;

        private int _orderNum;

        #endregion
    }
}
