namespace LanraVel
{
    /// <summary>
    /// 表字段类。
    /// </summary>
    public class TableColumn
    {
        /// <summary>
        /// 初始化<see cref="TableColumn"/>类的新实例。
        /// </summary>
        public TableColumn()
        {
            // A column allows null unless the three-argument constructor says otherwise. The
            // parameterless and two-argument constructors both use this default.
            _allowNull = true;
        }

        /// <summary>
        /// 初始化<see cref="TableColumn"/>类的新实例。
        /// </summary>
        /// <param name="fieldName">字段名。</param>
        /// <param name="fieldType">字段类型。</param>
        public TableColumn(string fieldName, string fieldType)
        {
            // The name and type are stored as given, with no check for null or empty.
            _fieldName = fieldName;
            _fieldType = fieldType;
            _allowNull = true;
        }

        /// <summary>
        /// 初始化<see cref="TableColumn"/>类的新实例。
        /// </summary>
        /// <param name="fieldName">字段名。</param>
        /// <param name="fieldType">字段类型。</param>
        /// <param name="allowNull">是否允许Null。</param>
        public TableColumn(string fieldName, string fieldType, bool allowNull)
        {
            _fieldName = fieldName;
            _fieldType = fieldType;
            _allowNull = allowNull;
        }

        private string _fieldName;
        /// <summary>
        /// 获取或设置字段名。
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        /// <summary>
        /// FieldType is free text, and nothing in this class limits it to known type names.
        /// </summary>
        private string _fieldType;
        /// <summary>
        /// 获取或设置字段类型。
        /// </summary>
        public string FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        private bool _allowNull;
        /// <summary>
        /// 获取或设置是否允许为null。
        /// </summary>
        public bool AllowNull
        {
            get { return _allowNull; }
            set { _allowNull = value; }
        }
    }
}
