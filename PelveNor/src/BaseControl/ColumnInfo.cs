using System;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 列信息类(需要存储到配置文件中)
    /// </summary>
    [Serializable]
    public class ColumnInfo
    {
        /// <summary>
        /// Serializable so it can be saved to the configuration file; renaming these fields may
        /// break reading saved data.
        /// </summary>
        private string column;
        private string caption;
        /// <summary>
        /// Kept next to caption so the plain caption and the caption with parameters are stored
        /// together.
        /// </summary>
        private string captionHasParam; 

        /// <summary>
        /// Arguments are stored as given, with no null or empty checks.
        /// </summary>
        public ColumnInfo(string column, string caption, string captionHasParam)
        {
            this.column = column;
            this.caption = caption;
            this.captionHasParam = captionHasParam;
        }

        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>The column.</value>
        public string Column
        {
            get { return column; }
            set { column = value; }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>
        /// Gets or sets the caption has param.
        /// </summary>
        /// <value>The caption has param.</value>
        public string CaptionHasParam
        {
            get { return captionHasParam; }
            set { captionHasParam = value; }
        }

    }
}
