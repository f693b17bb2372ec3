namespace GalraNix.Entity
{
    /// <summary>
    /// 表格中的实体对象
    /// </summary>
    public class DescRange
    {
        /// <summary>
        /// 合并列数
        /// </summary>
        private int colspan;

        /// <summary>
        /// 合并行数
        /// </summary>
        private int rowspan;

        /// <summary>
        /// 样式名称
        /// </summary>
        private string style;

        /// <summary>
        /// 显示内容
        /// </summary>
        private string text;

        /// <summary>
        /// 行索引
        /// </summary>
        private int rowNum;

        /// <summary>
        /// 换行数
        /// </summary>
        private int newlines;

        /// <summary>
        /// 合并的列数
        /// </summary>
        public int Colspan
        {
            // Colspan and Rowspan default to 0 and are never validated, so a span of 0 or a
            // negative span is stored as given.
            get { return colspan; }
            set { colspan = value; }
        }

        /// <summary>
        /// 合并的行数
        /// </summary>
        public int Rowspan
        {
            get { return rowspan; }
            set { rowspan = value; }
        }

        /// <summary>
        /// 样式名称
        /// </summary>
        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        /// <summary>
        /// 显示内容
        /// </summary>
        public string Text
        {
            // Text and Style default to null when unset.
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 当前行
        /// Gets or sets the row num.
        /// </summary>
        public int RowNum
        {
            // RowNum is stored as given. No 0- or 1-based origin is enforced in this class.
            get { return rowNum; }
            set { rowNum = value; }
        }

        /// <summary>
        /// 换行
        /// </summary>
        public int Newlines
        {
            get { return newlines; }
            set { newlines = value; }
        }
    }
}
