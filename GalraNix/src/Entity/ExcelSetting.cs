/*
 * Holds the Excel add-in options for empty-data handling, column auto-width, auto refresh, RTD
 * interval and automatic task pane, with value equality over those five fields.
 */
using GalraNix.Globals;
using System;

namespace GalraNix.Entity
{
    /// <summary>
    /// EXCEL插件设置
    /// </summary>
    [Serializable]
    public class ExcelSetting : IEquatable<ExcelSetting>
    {
        private EmptyType emptyOption;
        /// <summary>
        /// These initializers equal the CLR defaults of false and 0; emptyOption gets the default
        /// value of EmptyType.
        /// </summary>
        private bool autoAdjustCellWidth = false;
        private bool autoRefresh = false;
        private int rTDInterval = 0;
        private bool isTaskPanel = false;

        /// <summary>
        /// 无数据处理方式
        /// </summary>
        public EmptyType EmptyOption
        {
            set { emptyOption = value; }
            get { return emptyOption; }
        }

        /// <summary>
        /// 是否自动调整列宽
        /// </summary>
        public bool AutoAdjustCellWidth
        {
            set { autoAdjustCellWidth = value; }
            get { return autoAdjustCellWidth; }
        }

        /// <summary>
        /// 是否自动刷新
        /// </summary>
        public bool AutoRefresh
        {
            set { autoRefresh = value; }
            get { return autoRefresh; }
        }

        /// <summary>
        /// RTD刷新间隔
        /// </summary>
        public int RTDInterval
        {
            set { rTDInterval = value; }
            get { return rTDInterval; }
        }

        /// <summary>
        /// 是否启用自动任务窗体
        /// </summary>
        public bool IsTaskPanel
        {
            set { isTaskPanel = value; }
            get { return isTaskPanel; }
        }

        /// <summary>
        /// Returns true only when all five properties match, and false for null. Only this typed
        /// overload is defined: Equals(object) and GetHashCode are inherited, so == and hash-based
        /// collections still compare by reference.
        /// </summary>
        public bool Equals(ExcelSetting other)
        {
            if (other == null)
                return false;
            return
              this.AutoRefresh.Equals(other.AutoRefresh)
              && this.AutoAdjustCellWidth.Equals(other.AutoAdjustCellWidth)
              && this.EmptyOption.Equals(other.EmptyOption)
              && this.RTDInterval.Equals(other.RTDInterval)
              && this.IsTaskPanel.Equals(other.IsTaskPanel);
        }
    }
}
