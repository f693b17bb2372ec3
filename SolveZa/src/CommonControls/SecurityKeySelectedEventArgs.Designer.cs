using System;
using System.Windows.Forms;
using LorreNor;
using SolveZa.CommonControls;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// 品种选择器的结果事件参数, 当选中品种时发生.
    /// </summary>
    public class SecurityKeySelectedEventArgs : EventArgs
    {
        private int _code;
        private string _name;
        private string _stockCode;

        /// <summary>
        /// 证券品种代码.
        /// </summary>
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// 证券品种名称.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 证券品种股票代码.
        /// </summary>
        public string StockCode
        {
            get { return _stockCode; }
            set { _stockCode = value; }
        }
    }
}
