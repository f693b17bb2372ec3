using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor.BillMarket
{
    /// <summary>
    /// 票据筛选面板的共同部分：一排下拉框（首项“全部”）与历史页的起止日期；
    /// 选择改变时把原始数据表筛选后写入所属报价页的表格。
    /// </summary>
    public abstract class UCFilterComboxBase : FlowLayoutPanel, BillQuotationMainControl.IComboxFilterPanel
    {
        private readonly DateTimePicker dtStart, dtEnd;
        private readonly Label lblDate;
        private bool _showDate;
        private bool _filling;

        public int Option { get; set; }
        public BillQuotationMainControl BillQuotationMainControl { get; set; }
        public DataTable DataTable { get; set; }

        public DateTime StartDate { get { return dtStart.Value.Date; } }
        public DateTime EndDate { get { return dtEnd.Value.Date; } }

        public bool BlnShowDateControl
        {
            get { return _showDate; }
            set { _showDate = value; lblDate.Visible = dtStart.Visible = dtEnd.Visible = value; }
        }

        protected UCFilterComboxBase()
        {
            this.Dock = DockStyle.Fill;
            this.WrapContents = false;
            lblDate = new Label { Text = "日期", AutoSize = true, Margin = new Padding(3, 8, 0, 0), Visible = false };
            dtStart = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100, Value = DateTime.Today.AddMonths(-1), Visible = false };
            dtEnd = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100, Value = DateTime.Today, Visible = false };
            this.Controls.AddRange(new Control[] { lblDate, dtStart, dtEnd });
        }

        protected ComboBox AddCombox(string caption)
        {
            this.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(8, 8, 0, 0) });
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
            combo.Items.Add(BillMarketHelper.TextQuanBu);
            combo.SelectedIndex = 0;
            combo.SelectedIndexChanged += delegate { if (!_filling) FilterDataTable(); };
            this.Controls.Add(combo);
            return combo;
        }

        /// <summary>下拉框的选项：“全部”与该列的不同取值，保留当前选择。</summary>
        protected void FillDistinct(ComboBox combo, DataTable dt, string column)
        {
            if (!dt.Columns.Contains(column)) return;
            object selected = combo.SelectedItem;
            combo.Items.Clear();
            combo.Items.Add(BillMarketHelper.TextQuanBu);
            foreach (DataRow row in dt.Rows)
            {
                string value = row[column].ToString();
                if (value.Length > 0 && !combo.Items.Contains(value)) combo.Items.Add(value);
            }
            combo.SelectedIndex = selected != null && combo.Items.Contains(selected) ? combo.Items.IndexOf(selected) : 0;
        }

        /// <summary>选了“全部”以外的值时只留该列等于它的行。</summary>
        protected static void KeepValue(DataTable dt, string column, ComboBox combo)
        {
            if (combo.SelectedIndex > 0 && dt.Columns.Contains(column))
            {
                BillMarketHelper.FilterDataTable(column, dt, new string[] { combo.SelectedItem.ToString() });
                dt.AcceptChanges();
            }
        }

        /// <summary>历史页的列从 Column1 起（Column0 为成交时间）。</summary>
        protected string Col(int index)
        {
            return "Column" + (BlnShowDateControl ? index + 1 : index);
        }

        protected abstract void FillChoices(DataTable dt);

        protected abstract void ApplyFilter(DataTable dt);

        public void FilterDataTable()
        {
            if (BillQuotationMainControl == null) return;
            if (DataTable == null)
            {
                // 无数据（查询失败或区间内没有报价）：表格清空，不留上次的报价。
                BillQuotationMainControl.GridTableView.GridRefreshDataSource(null);
                return;
            }
            _filling = true;
            try { FillChoices(DataTable); }
            finally { _filling = false; }
            DataTable copy = DataTable.Copy();
            ApplyFilter(copy);
            BillQuotationMainControl.GridTableView.GridRefreshDataSource(copy);
        }
    }
}
