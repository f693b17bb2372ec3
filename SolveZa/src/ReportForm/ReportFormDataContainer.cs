/*
 * A report grid container; both constructors enable _ShowBackChange after the base setup. ShowData
 * runs the ordering steps, binds the grid to a freshly built data source, sets the selected row
 * when codes exist, and forces a redraw.
 */
using LorreNor;
using EmQTCP;
using SolveZa.Base;
using System.Windows.Forms;
using SolveZa.Service;


using DalsaVexDataCore;

namespace SolveZa.ReportForm
{
    public class ReportFormDataContainer : ReportFormContainer
    {
        #region  构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="marketType">市场id</param>
        /// <param name="reportType">报表类型</param>
        /// <param name="vScrollEnable">垂直滚动条是否可用</param>
        /// <param name="hScrollEnable">水平滚动条是否可用</param>
        public ReportFormDataContainer(MarketType marketType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, reportType, vScrollEnable, hScrollEnable) 
        {
            // Both constructors set this flag only after the base constructor has run.
            _ShowBackChange = true;
        }

        /// <summary>
        ///  构造函数
        /// </summary>
        /// <param name="marketType">市场id</param>
        /// <param name="sectorType">板块类型</param>
        /// <param name="reportType">报表类型</param>
        /// <param name="vScrollEnable">垂直滚动条是否可用</param>
        /// <param name="hScrollEnable">水平滚动条是否可用</param>
        public ReportFormDataContainer(MarketType marketType, string sectorType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, sectorType, reportType, vScrollEnable, hScrollEnable) 
        {
            _ShowBackChange = true;
        }
        #endregion

        #region 显示数据
        public void ShowData()
        {
            DoOrder();
            OnGetTheFirstDataPacketAndAfterDoOrder();
            // Built only after DoOrder and OnGetTheFirstDataPacketAndAfterDoOrder, so the data
            // source reflects whatever state those two calls leave.
            this._Grid.DataSource = this.BuildDataSource();
            if (this._Codes.Count > 0)
            {
                // SetRowSelectedIndex is run on the parent control's UI thread through Invoke;
                // with an empty _Codes list it is skipped.
                QuoteControlBase.SafeDraw safeSetSelectRow = new QuoteControlBase.SafeDraw(this.SetRowSelectedIndex);
                this.ParentControl.Invoke(safeSetSelectRow);
            }
            DoDraw(true);
        }
        #endregion
    }
}
