/*
 * Plain holder for one indicator tree node: ID and ParentID place it in the hierarchy and Name is
 * its display text. Entity holds any attached object, while Indicator holds an Indicator entity in
 * a typed property. IsFun and Functioin record whether the indicator contains a function and that
 * function's name.
 */
namespace PelveNor
{
    /// <summary>
    /// 绑定指标树的实体
    /// </summary>
    public class BindingIndexType
    {
        private object _entity;
        /// <summary>
        /// 实体对象
        /// </summary>
        public object Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        private string _id;
        /// <summary>
        /// 主键ID
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _parentID;
        /// <summary>
        /// 分类ID，此处为指标的父ID
        /// </summary>
        public string ParentID
        {
            get { return _parentID; }
            set { _parentID = value; }
        }

        private bool _isFun;
        /// <summary>
        /// 判断是否含有函数 0：不含有 1：含有
        /// </summary>
        public bool IsFun
        {
            get { return _isFun; }
            set { _isFun = value; }
        }

        private string _functioin_name;
        /// <summary>
        /// 指标内的函数名
        /// </summary>
        public string Functioin
        {
            get { return _functioin_name; }
            set { _functioin_name = value; }
        }

        /// <summary>
        /// Kept apart from Entity, which is typed as object, so callers can read the indicator
        /// without a cast.
        /// </summary>
        private QuateMex.Entity.Indicator _indicator;
        /// <summary>
        /// 指标实体
        /// </summary>
        public QuateMex.Entity.Indicator Indicator
        {
            get { return _indicator; }
            set { _indicator = value; }
        }
    }
}
