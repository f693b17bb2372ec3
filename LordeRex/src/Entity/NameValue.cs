using System.Collections.Generic;

namespace LordeRex.Entity
{
    /// <summary>
    /// 多选下拉参数的一项（参数默认值以其JSON数组保存），NameValues 为下一级选项
    /// </summary>
    public class NameValue
    {
        private string name;
        private string value;
        private bool selected;
        private List<NameValue> nameValues;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// 下级选项
        /// </summary>
        public List<NameValue> NameValues
        {
            get { return nameValues; }
            set { nameValues = value; }
        }
    }
}
