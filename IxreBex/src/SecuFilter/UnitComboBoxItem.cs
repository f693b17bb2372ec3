namespace IxreBex.SecuFilter
{
    /// <summary>
    /// 单位下拉项：显示单位名，值为“量纲组代码:基本单位名:单位名”
    /// </summary>
    public class UnitComboBoxItem
    {
        public UnitComboBoxItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
