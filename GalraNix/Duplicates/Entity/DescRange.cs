/*
 * Holds one block of display text with its style, merged column and row counts and row
 * bookkeeping; it stores values only and checks nothing.
 */
namespace GalraNix.Entity
{
    /// <summary>
    /// 描述数据
    /// </summary>
    public class DescRange
    {
        /// <summary>
        /// Zero initializers equal the int defaults, so a new instance reports no merge and no
        /// rows; newlines also starts at 0 without one, and Style and Text start null.
        /// </summary>
        private int colspan = 0;
        private int rowspan = 0;
        //样式的字符串
        private string style;
        //文本的字符串
        private string text;
        private int rowNum = 0;
        private int newlines;

        /// <summary>
        /// 合并列数
        /// </summary>
        public int Colspan
        {
            get { return colspan; }
            set { colspan = value; }
        }

        /// <summary>
        /// 合并行数
        /// </summary>
        public int Rowspan
        {
            get { return rowspan; }
            set { rowspan = value; }
        }

        /// <summary>
        /// 样式信息
        /// </summary>
        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        /// <summary>
        /// 显示的内容
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 记录占用的行数
        /// </summary>
        public int RowNum
        {
            get { return rowNum; }
            set { rowNum = value; }
        }
        /// <summary>
        /// 新的行
        /// </summary>
        public int Newlines
        {
            get { return newlines; }
            set { newlines = value; }
        }
    }
}
