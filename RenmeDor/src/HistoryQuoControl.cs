/*
 * Loads and shows historical daily or intraday rate quotes for lending or repo codes in a grid,
 * with the ControlType passed to the constructor choosing the label, column layout, request
 * template, code list, sort order and export file name. On Load the code popup is filled, the date
 * range is defaulted, the grid is built from Columns, the request template is chosen, and a first
 * query runs. QueryData sends an asynchronous request, and its callback is routed through Invoke
 * into UpdateData, which re-enables the inputs, sets the sort and binds the returned table.
 * Closing the code popup only filters rows already loaded; the get-data button disables the inputs
 * and queries again, and the export button writes the grid to an Excel file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CyriTo;
using LanraVel;
using DraviNix;
using ZenraBex;
using ButtonEdit=DevExpress.XtraEditors.ButtonEdit;
using Point = System.Drawing.Point;


namespace RenmeDor
{
    public partial class HistoryQuoControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Each comma-separated entry pairs a grid column name with its caption. The intraday
        /// layouts insert a time column at Column2 and shift the rest by one, so Column1 is the
        /// date in every layout. UpdateData sorts on Column1 and Column2, FilterData filters
        /// Column0, and GridView_CustomDrawCell picks date or time formatting by caption text.
        /// </summary>
        private const string _historyColumnsChaiJie = "Column0|拆借代码,Column1|日期,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|收盘利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率";
        private const string _historyIndayColumnsChaiJie = "Column0|拆借代码,Column1|日期,Column2|时间,Column3|开盘利率,Column4|最高利率,Column5|最低利率,Column6|最新利率,Column7|累计成交量(万元),Column8|加权平均利率,Column9|前收盘利率,Column10|前加权平均利率";
        private const string _historyColumnsHuiGou = "Column0|回购代码,Column1|日期,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|收盘利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率";
        private const string _historyIndayColumnsHuiGou = "Column0|回购代码,Column1|日期,Column2|时间,Column3|开盘利率,Column4|最高利率,Column5|最低利率,Column6|最新利率,Column7|累计成交量(万元),Column8|加权平均利率,Column9|前收盘利率,Column10|前加权平均利率";
        /// <summary>
        /// 与主程序交互的接口
        /// </summary>
        public IApp App
        {
            // The service is looked up again on every read rather than being stored in the
            // control.
            get { return ServiceHelper.GetService<IApp>(); }
        }
        /// <summary>
        /// CMD
        /// </summary>
        private string _cmd = string.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="controlType"></param>
        public HistoryQuoControl(ControlType controlType)
        {
            // InitializeComponent must run first, because labelControl1 and every other designer
            // field are still null until it does.
            InitializeComponent();
            // Stored before Load runs, because Columns, GetCMD, AddPopupData, UpdateData and the
            // export handler all switch on this value later.
            _controlType = controlType;
            // Only the two lending types keep the lending label; every other type, including both
            // repo families, gets the repo label.
            if (controlType == ControlType.LendingQuotations ||
                controlType == ControlType.LendingQuotationsInDay)
            {
                //拆借代码
                labelControl1.Text = "拆借代码";
            }
            else
            {
                //回购代码
                labelControl1.Text = "回购代码";
            }
        }

        /// <summary>
        /// Pledged and outright repo share one layout. A type not listed here yields an empty
        /// string, which is then passed to CreateGridControl.
        /// </summary>
        private string Columns
        {
            get
            {
                string columns = string.Empty;
                switch (_controlType)
                {
                    case ControlType.LendingQuotations:
                        {
                            columns = _historyColumnsChaiJie;
                            break;
                        }
                    case ControlType.PledgedRepo:
                    case ControlType.OutrightRepo:
                        {
                            columns = _historyColumnsHuiGou;
                            break;
                        }
                    case ControlType.LendingQuotationsInDay:
                        {
                            columns = _historyIndayColumnsChaiJie;
                            break;
                        }
                    case ControlType.PledgedRepoHistoryInDay:
                    case ControlType.OutrightRepoHistoryInDay:
                        {
                            columns = _historyIndayColumnsHuiGou;
                            break;
                        }
                }
                return columns;
            }
        }

        /// <summary>
        /// The order matters here: the grid must be created before its GridView is hooked, because
        /// the designer leaves GridView null. GetCMD must run before QueryData, or the request goes
        /// out with an empty template.
        /// </summary>
        private void HistoryQuoControl_Load(object sender, EventArgs e)
        {
            this.panelControl1.Appearance.BackColor = Color.FromArgb(235,236,239);
            AddIcon();
            AddPopupData();
            this.Dock = DockStyle.Fill;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.uCGridTableView_history.NeedSetHAlignmentString = "开盘利率，最高利率，最低利率，最新利率，成交量(万元),累计成交量(万元),加权平均利率，前收盘利率，前加权平均利率";

            this.uCGridTableView_history.Dock = DockStyle.Fill;

            pcEmCode.PopupClosed += new PopupControl.PopupCloseddelegate(FilterData);
            // On day D the default range is D-8 to D-1. Both values fire the date change handlers,
            // but neither clamps anything, because the start stays before the end and the end
            // stays before today.
            dateEdit_end1.DateTime = DateTime.Now.AddDays(-1);
            dateEdit_start1.DateTime = DateTime.Now.AddDays(-8);
            uCGridTableView_history.GridShowIndicator = true;
            uCGridTableView_history.GridAllowSort = true;
            uCGridTableView_history.GridShowIndicatorWidth = 60;
            // Builds the grid's columns from the layout that Columns chose for this control type.
            uCGridTableView_history.CreateGridControl(GridShowStyle.GridView, Columns, null);
            uCGridTableView_history.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            GetCMD();
            QueryData();
        }
        /// <summary>
        /// 设置控件
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetControlsEnable(bool isEnable)
        {
            // Toggles every child of the filter panel, which means the code popup, both date
            // editors and the labels, together with the two toolbar buttons.
            for (int i = 0; i < this.panelControl1.Controls.Count; i++)
            {
                this.panelControl1.Controls[i].Enabled = isEnable;
            }
            btn_GetData.Enabled = isEnable;
            btn_Export.Enabled = isEnable;
        }

        private void FilterData()
        {
            // "全部" is the popup's all-codes entry and clears the filter. Any other selection is
            // placed verbatim inside an "in (...)" filter on Column0, so ValueString must already
            // be a valid list for that expression. Filtering only hides loaded rows and sends no
            // new request.
            if (pcEmCode.ValueString == "全部")
            {
                uCGridTableView_history.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                uCGridTableView_history.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null,
                                                                                               "[Column0] in (" +
                                                                                               pcEmCode.ValueString + ")");
            }
        }

        private void AddIcon()
        {
            // Both glyphs are 16x16 cells cut from one image: the get-data icon at x=16 and the
            // export icon at x=0.
            btn_GetData.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(16, 0), new Size(16, 16));
            btn_Export.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0, 0), new Size(16, 16));
        }

        private void GetCMD()
        {
            switch (_controlType)
            {
                case ControlType.LendingQuotations:
                    {
                        // The placeholders {1} and {2} receive the start and end dates in
                        // QueryData. The type value is 1, 9 or 10 for lending, pledged repo and
                        // outright repo, and detail=1 marks the intraday variants. A type not
                        // listed leaves _cmd empty.
                        _cmd = "rpt name=IboRepoHistory type=1 startDate={1} endDate={2}";
                        break;
                    }
                case ControlType.PledgedRepo:
                    {
                        _cmd = "rpt name=IboRepoHistory type=9 startDate={1} endDate={2}";
                        break;
                    }
                case ControlType.OutrightRepo:
                    {
                        _cmd = "rpt name=IboRepoHistory type=10 startDate={1} endDate={2}";
                        break;
                    }
                case ControlType.LendingQuotationsInDay:
                    {
                        _cmd = "rpt name=IboRepoHistory type=1 detail=1 startDate={1} endDate={2}";
                        break;
                    }
                case ControlType.PledgedRepoHistoryInDay:
                    {
                        _cmd = "rpt name=IboRepoHistory type=9 detail=1 startDate={1} endDate={2}";
                        break;
                    }
                case ControlType.OutrightRepoHistoryInDay:
                    {
                        _cmd = "rpt name=IboRepoHistory type=10 detail=1 startDate={1} endDate={2}";
                        break;
                    }
            }
        }

        private ControlType _controlType;

        private void QueryData()
        {
            var query = _cmd;
            string emcode = pcEmCode.ValueString;
            // Any selection that contains the all-codes entry is reduced to that entry alone;
            // otherwise single quotes are stripped from the selected codes.
            if (emcode.Contains("全部"))
            {
                emcode = "全部";
            }
            else
            {
                emcode = emcode.Replace("'", string.Empty);
                query = query.Replace("全部", emcode);
            }
            // Both dates are formatted as eight zero-padded digits (year, month, day), and any
            // time of day held by the editors is dropped.
            query = string.Format(query, emcode, dateEdit_start1.DateTime.ToString("yyyyMMdd"),
                                      dateEdit_end1.DateTime.ToString("yyyyMMdd"));
            // The result arrives through BindDataCGridTableView_history and not on this call's
            // return, so the grid keeps its old rows until then.
            Requestor.AsyncBindDataSource<DataTable>(query, BindDataCGridTableView_history, "Bond");
        }

        private void BindDataCGridTableView_history(DataTable dtSource)
        {
            UpdateDataSource method = UpdateData;
            // Invoke runs UpdateData on the thread that owns the control and blocks the callback
            // until it finishes. Invoke throws if the control's handle does not exist, for example
            // after disposal.
            this.Invoke(method, new object[] { dtSource });
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="dtSource"></param>
        private void UpdateData(DataTable dtSource)
        {
            // Undoes the disabling done by btn_GetData_ItemClick. On the first query from Load,
            // nothing was disabled.
            SetControlsEnable(true);
            switch (_controlType)
            {
                case ControlType.LendingQuotations:
                case ControlType.PledgedRepo:
                case ControlType.OutrightRepo:
                    {
                        // The sort is cleared first so that repeated queries do not stack extra
                        // sort columns. Daily data is sorted newest date first; intraday data is
                        // sorted by date and then by time, both descending.
                        this.uCGridTableView_history.GridView.SortInfo.Clear();
                        this.uCGridTableView_history.GridView.SortInfo.Add(this.uCGridTableView_history.GridView.Columns["Column1"], ColumnSortOrder.Descending);
                        break;
                    }
                case ControlType.LendingQuotationsInDay:
                case ControlType.PledgedRepoHistoryInDay:
                case ControlType.OutrightRepoHistoryInDay:
                    {
                        this.uCGridTableView_history.GridView.SortInfo.Clear();
                        this.uCGridTableView_history.GridView.SortInfo.Add(this.uCGridTableView_history.GridView.Columns["Column1"], ColumnSortOrder.Descending);
                        this.uCGridTableView_history.GridView.SortInfo.Add(this.uCGridTableView_history.GridView.Columns["Column2"], ColumnSortOrder.Descending);
                        break;
                    }
            }
            // The whole table is replaced rather than merged, and the refresh forces the grid to
            // redraw the new rows.
            this.uCGridTableView_history.GridControl.DataSource = dtSource;
            this.uCGridTableView_history.GridControl.RefreshDataSource();
        }

        private void AddPopupData()
        {
            // Builds a two-level tree: a root "全部" row with ID 0 and PID -1, and one child per
            // code whose ID is the code and whose PID is 0. The lending and default cases give 12
            // rows, pledged repo gives 12, and outright repo gives 8.
            var dt = new DataTable();
            dt.Columns.Add("EMCODE", typeof(string));
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("PID", typeof(string));
            DataRow dr = dt.NewRow();
            dr["PID"] = "-1";
            dr["ID"] = "0";
            dr["EMCODE"] = "全部";
            dt.Rows.Add(dr);
            var lists = new List<string>();
            var chaiJieCodes = new[]{"IBO001",
                "IBO007",
                "IBO014",
                "IBO021",
                "IBO1M",
                "IBO2M",
                "IBO3M",
                "IBO4M",
                "IBO6M",
                "IBO9M","IBO1Y"};
            string[] huiGouCodes = new[] { "R001", "R007", "R014", "R021", "R1M", "R2M", "R3M", "R4M", "R6M", "R9M", "R1Y" };
            string[] gkHuiGouCodes = new[] { "OR001", "OR007", "OR014", "OR021", "OR1M", "OR2M", "OR3M" };
            switch (_controlType)
            {
                case ControlType.LendingQuotations:
                case ControlType.LendingQuotationsInDay:
                    {
                        lists.AddRange(chaiJieCodes);
                        break;
                    }
                case ControlType.PledgedRepo:
                case ControlType.PledgedRepoHistoryInDay:
                    {
                        lists.AddRange(huiGouCodes);
                        break;
                    }
                case ControlType.OutrightRepo:
                case ControlType.OutrightRepoHistoryInDay:
                    {
                        lists.AddRange(gkHuiGouCodes);
                        break;
                    }
                default: lists.AddRange(chaiJieCodes);
                         break;
            }
            for (int i = 0; i < lists.Count; i++)
            {
                DataRow datarow = dt.NewRow();
                // The int 0 is stored as text in this string column, so it matches the root row's
                // ID "0".
                datarow["PID"] = 0;
                datarow["ID"] = lists[i];
                datarow["EMCODE"] = lists[i];
                dt.Rows.Add(datarow);
            }
            pcEmCode.SetData(dt);
        }

        //提取数据
        private void btn_GetData_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The inputs stay disabled until UpdateData re-enables them, so the user cannot start
            // a second query while one is pending.
            SetControlsEnable(false);
            QueryData();
        }

        //导出数据
        private void btn_Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The three intraday types get the intraday file name, and every other type falls to
            // the daily name.
            string name = string.Empty;
            switch (_controlType)
            {
                case ControlType.LendingQuotationsInDay:
                case ControlType.PledgedRepoHistoryInDay:
                case ControlType.OutrightRepoHistoryInDay:
                    {
                        name = "历史日内行情";
                        break;
                    }
                default:
                    {
                        name = "历史行情";
                        break;
                    }
            }
            string filename = name + ".xls";
            // The renamed result is used both as the view's Name and as the export file name.
            filename = CommonHelper.ReName(filename);
            uCGridTableView_history.GridGetGridView.Name = filename;
            ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(uCGridTableView_history.GridGetGridView, filename);
        }

        /// <summary>
        /// 生成HTML表格头
        /// </summary>
        /// <returns></returns>
        private string GetHtml()
        {
            // Produces one header row of column captions inside a table tag and no data rows. For
            // example, captions A and B give "<table><tr><td>A</td><td>B</td></tr></table>".
            string vals = string.Empty;
            var sb = new System.Text.StringBuilder();
            sb.Append("<tr>");
            foreach (GridColumn column in this.uCGridTableView_history.GridGetColumns())
            {
                sb.Append("<td>");
                sb.Append(column.Caption);
                sb.Append("</td>");
            }
            sb.Append("</tr>");
            vals = "<table>" + sb.ToString() + "</table>";
            return vals;
        }

        private void dateEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // If the start is moved past the end, the start is pulled back to the end and the end
            // is then reassigned, which collapses the range to a single day. Reassigning the end
            // also runs dateEdit2_EditValueChanged, which applies its own clamp to the end.
            if (dateEdit_start1.DateTime > dateEdit_end1.DateTime)
            {
                dateEdit_start1.DateTime = this.dateEdit_end1.DateTime;
                this.dateEdit_end1.EditValue = dateEdit_start1.EditValue;
            }
        }

        private void dateEdit2_EditValueChanged(object sender, EventArgs e)
        {
            // First raises the end to the start if it fell before the start. Then an end on today
            // or later is set to the current time minus one day, so the default upper bound is
            // yesterday.
            if (dateEdit_start1.DateTime > dateEdit_end1.DateTime)
            {
                dateEdit_end1.DateTime = dateEdit_start1.DateTime;
            }
            if (this.dateEdit_end1.DateTime > DateTime.Now || (this.dateEdit_end1.DateTime.Year==DateTime.Now.Year&&this.dateEdit_end1.DateTime.Month==DateTime.Now.Date.Month&&this.dateEdit_end1.DateTime.Day==DateTime.Now.Day))//当天时间
            {
                dateEdit_end1.DateTime = DateTime.Now.AddDays(-1);//设置为上一个自然日
            }
        }

        private void dateEdit_end1_Leave(object sender, EventArgs e)
        {
            // Writes the editor's value back as a yyyy-MM-dd string, which drops the time of day.
            // This assignment fires EditValueChanged again.
            this.dateEdit_end1.EditValue = this.dateEdit_end1.DateTime.ToString("yyyy-MM-dd");
        }

        private void dateEdit_start1_Leave(object sender, EventArgs e)
        {
            this.dateEdit_start1.EditValue = this.dateEdit_start1.DateTime.ToString("yyyy-MM-dd");
        }

        void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Null or empty cells show "--". Numeric text is shown with four decimals, so 2.5
            // becomes "2.5000", and group separators follow the current culture. The single and
            // double MaxValue texts are shown as "--".
            if (e.CellValue == null||e.CellValue.ToString()==string.Empty)
            {
                e.DisplayText = "--";
                return;
            }

            double val = 0;
            if (double.TryParse(e.CellValue.ToString(), out val))
            {
                e.DisplayText = val.ToString("N4");
            }
            if (e.CellValue.ToString() == Single.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            if (e.CellValue.ToString() == Double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            // These caption checks run after the numeric step and override its text. A date column
            // whose value does not parse as a date keeps whatever the earlier steps set.
            if (e.Column.Caption.Contains("日期"))
            {
                DateTime date = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out date))
                {
                    // Dates in the year 2079 are shown as "--"; every other parsed date is shown
                    // as yyyy-MM-dd.
                    if (date.Year == 2079)
                    {
                        e.DisplayText = "--";
                    }
                    else
                    {
                        e.DisplayText = date.ToString("yyyy-MM-dd");
                    }
                }
                return;
            }
            // A caption containing the time word is shown as HH:mm:ss when the value parses as a
            // date-time; otherwise the earlier display text stays.
            if (e.Column.Caption.Contains("时间"))
            {
                DateTime date = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out date))
                {
                    e.DisplayText = date.ToString("HH:mm:ss");
                }
                return;
            }
        }
    }
}
