using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor.BillMarket
{
    /// <summary>
    /// 票据市场的一个报价页：上方筛选面板（IComboxFilterPanel），下方报价表格。
    /// 历史页经 AddIcon 加上“查询”按钮，按筛选面板的起止日期触发 QueryDataEvent。
    /// </summary>
    public class BillQuotationMainControl : UserControl
    {
        /// <summary>
        /// 筛选面板：保存原始数据表，按当前选择筛选后写入所属报价页的表格。
        /// </summary>
        public interface IComboxFilterPanel
        {
            bool BlnShowDateControl { get; set; }
            int Option { get; set; }
            DateTime StartDate { get; }
            DateTime EndDate { get; }
            BillQuotationMainControl BillQuotationMainControl { get; set; }
            DataTable DataTable { get; set; }
            void FilterDataTable();
        }

        public delegate void QueryData(BillQuotationMainControl control, DateTime startDate, DateTime endDate);

        public event QueryData QueryDataEvent;

        private Panel panelFilter;
        private UCGridTableView gridTableView;

        /// <summary>数据类型：33 转贴现，34 回购，-1 Shibor。</summary>
        public int Option { get; set; }

        /// <summary>是否显示日期查询（历史页）。</summary>
        public bool VisibleDataPanel { get; set; }

        /// <summary>表格是否建带表头（band）的视图。</summary>
        public bool VisibleDateBand { get; set; }

        /// <summary>表格是否已建立（首次选中页时建立）。</summary>
        public bool IsInitComp { get; set; }

        public IComboxFilterPanel ComboxFilterPanel { get; set; }

        public Panel PanelFilter
        {
            get { return panelFilter; }
        }

        public UCGridTableView GridTableView
        {
            get { return gridTableView; }
        }

        public BillQuotationMainControl()
        {
            this.gridTableView = new UCGridTableView();
            this.panelFilter = new Panel();
            this.SuspendLayout();
            this.gridTableView.Dock = DockStyle.Fill;
            this.panelFilter.Dock = DockStyle.Top;
            this.panelFilter.Height = 32;
            this.Controls.Add(this.gridTableView);
            this.Controls.Add(this.panelFilter);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 在筛选面板右侧加“查询”按钮：按筛选面板的起止日期重新查询。
        /// </summary>
        public void AddIcon()
        {
            Button button = new Button();
            button.Text = "查询";
            button.Size = new Size(60, 24);
            button.Dock = DockStyle.Right;
            button.Click += delegate
            {
                if (QueryDataEvent != null && ComboxFilterPanel != null)
                {
                    QueryDataEvent(this, ComboxFilterPanel.StartDate, ComboxFilterPanel.EndDate);
                }
            };
            panelFilter.Controls.Add(button);
        }
    }
}
