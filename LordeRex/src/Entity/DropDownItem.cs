namespace LordeRex.Entity
{
    /// <summary>
    /// 下拉框选项：Name 为显示文本，Value 为参数值
    /// </summary>
    public class DropDownItem
    {
        private string name;
        private string value;

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 参数值
        /// </summary>
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// 下拉框显示名称
        /// </summary>
        public override string ToString()
        {
            return name ?? string.Empty;
        }
    }
}
