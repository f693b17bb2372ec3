using DevExpress.Utils;

namespace RenmeDor
{
    /// <summary>
    /// 表格某一列（按序号）的显示格式。
    /// </summary>
    public class GridDisplayFormat
    {
        public int ColumnIndex;
        public FormatType FormatType;
        public string FormatString;

        public GridDisplayFormat(int columnIndex, FormatType formatType, string formatString)
        {
            ColumnIndex = columnIndex;
            FormatType = formatType;
            FormatString = formatString;
        }
    }
}
