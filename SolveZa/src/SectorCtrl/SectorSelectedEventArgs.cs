using System;

namespace SolveZa.SectorCtrl
{
    /// <summary>
    /// 选择属性传递类
    /// </summary>
    public class SectorSelectedEventArgs : EventArgs
    {
        /// <summary>
        ///返回或设置 板块代码
        /// </summary>
        private String _sectorID;
        /// <summary>
        ///返回或设置 板块名称
        /// </summary>
        private String _sectorName;

        /// <summary>
        /// 返回或设置 板块代码
        /// </summary>
        public String SectorID
        {
            get { return _sectorID; }
            // Setter stores the value with no validation; null is allowed.
            set { _sectorID = value; }
        }
        /// <summary>
        /// 返回或设置 板块名称
        /// </summary>
        public String SectorName
        {
            get { return _sectorName; }
            // Setter stores the value with no validation; null is allowed.
            set { _sectorName = value; }
        }
    }
}
