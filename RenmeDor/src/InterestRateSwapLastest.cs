/*
 * A user control that shows the latest interest rate swap quotes in a banded grid and lets the
 * user filter rows by reference rate and by term through two popup selectors. On load it fills a
 * fixed map from each reference rate to its terms, builds both selector tables from that map,
 * creates the grid and requests data, then registers itself as ImmediatelyServer.CurrentQuery so
 * later refreshes come in through QueryData. Each result arrives through Requestor's callback and
 * is marshalled to the UI thread with Invoke. UpdateData then rebinds the grid, keeps the focused
 * row by its rate and term, and reapplies the selector filters. Closing the rate selector narrows
 * the term selector to the chosen rates' terms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using ZenraBex;
using LanraVel;

namespace RenmeDor
{
    public partial class InterestRateSwapLastest : ThreadQueryClass
    {
        /// <summary>
        /// 最新行情列头
        /// </summary>
        const string lastestHearder = "^Column0|参考利率,Column1|期限,Column2|前收盘固定利率,Column3|前加权平均固定利率,Column4|开盘固定利率,Column5|最新固定利率,Column6|最高固定利率,Column7|最低固定利率,Column8|加权平均固定利率,";

        /// <summary>
        /// 需要居中对齐的列的表头
        /// </summary>
        const string setHAlignmentString = "Column3|前收盘固定利率,Column4|前加权平均固定利率,Column45|开盘固定利率,Column6|最新固定利率,Column7|最高固定利率,Column8|最低固定利率,Column9|加权平均固定利率,";

        /// <summary>
        /// 利率及期限的对应关系
        /// </summary>
        private Dictionary<string, string[]> lilvAndQixian = new Dictionary<string, string[]>();
        /// <summary>
        /// 实例化参考利率与期限
        /// </summary>
        public InterestRateSwapLastest()
        {
            // Only the designer controls are built here; the map, selector tables, grid and event
            // wiring wait for Load.
            InitializeComponent();
        }

        /// <summary>
        /// 初始化参考利率和期限，绑定参考利率下拉框数据、更新自动刷新，刷新数据
        /// </summary>
        private void InterestRateSwapLastest_Load(object sender, EventArgs e)
        {
            Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Visible = true;
            this.panelControl1.Appearance.BackColor = Color.FromArgb((int)235,(int)236,(int)239);
            // The map must be filled before BindQinxianAndLilv reads it; Dictionary.Add throws on
            // a repeated key, so this step can run only once per instance.
            InitControls();
            this.InitlilvAndQixian();
            //构造参考利率及期限数据表
            DataTable qixianTbale;
            DataTable lilvTbale;
            this.BindQinxianAndLilv(out qixianTbale, out lilvTbale);

            //构造最新行情表格
            this.pcQiXian_Lastest.SetData(qixianTbale);
            this.pcLiLv_Lastest.SetData(lilvTbale);

            // The header lists "ColumnN|caption," pairs after the caret, with today's date after
            // the last comma; UpdateData later sets the first band's caption to the time carried
            // in the data.
            string newHeader = lastestHearder + DateTime.Now.ToString("yyyy-MM-dd");
            this.ucGridTableView_Lastest.GridAllowSort = true;
            this.ucGridTableView_Lastest.GridColumnAutoWidth = true;
            this.ucGridTableView_Lastest.GridShowIndicator = true;
            this.ucGridTableView_Lastest.NeedSetHAlignmentString = setHAlignmentString;
            // GridView is null until CreateGridControl runs, so the CustomDrawCell handler can
            // only be attached after this call.
            this.ucGridTableView_Lastest.CreateGridControl(GridShowStyle.BandGridView, newHeader, null);
            this.ucGridTableView_Lastest.GridView.CustomDrawCell += GridView_CustomDrawCell;

            // First fetch; later ones come from QueryData.
            GetData();

            //实现刷新接口类
            ImmediatelyServer.CurrentQuery = this;
        }

        /// <summary>
        /// 实现抽象基类实现的页面刷新接口
        /// </summary>
        public override void QueryData()
        {
            // Invoke blocks the calling thread until GetData has run on the control's UI thread.
            Invoke(new QueryDataDelegate(GetData));
        }

        /// <summary>
        /// 初始化参考利率和期限
        /// </summary>
        private void InitlilvAndQixian()
        {
            // Several rates share terms (6M, 1Y and others appear under more than one key); the
            // table builders remove the duplicates.
            this.lilvAndQixian.Add("Shibor_3M", new string[] { "6M", "9M", "1Y", "2Y", "3Y", "4Y", "5Y" });
            this.lilvAndQixian.Add("FR007", new string[] { "1M", "3M", "6M", "9M", "1Y", "2Y", "3Y", "4Y", "5Y" });
            this.lilvAndQixian.Add("Shibor_O/N", new string[] { "7D" });
            this.lilvAndQixian.Add("一年定存利率", new string[] { "2Y", "3Y", "5Y" });
        }

        /// <summary>
        /// 初始化控件事件
        /// </summary>
        private void InitControls()
        {
            this.pcQiXian_Lastest.PopupClosed += new PopupControl.PopupCloseddelegate(pcQiXian_LastestPopupClosed);
            this.pcLiLv_Lastest.PopupClosed += new PopupControl.PopupCloseddelegate(pcLiLv_LastestPopupClosed);            
        }

        /// <summary>
        /// 构造参考利率及期限数据表
        /// </summary>
        private void BindQinxianAndLilv(out DataTable qixianTbale, out DataTable lilvTbale)
        {
            // Both selector tables share this schema. EMCODE is the primary key, so Rows.Find
            // looks a row up by its code. The root row has ID "0" and PID "-1", and every other
            // row has PID "0", so it hangs under that root.
            qixianTbale = new DataTable();
            qixianTbale.Columns.Add("ID");
            qixianTbale.Columns.Add("PID");
            qixianTbale.Columns.Add("EMCODE");
            qixianTbale.PrimaryKey = new DataColumn[] { qixianTbale.Columns["EMCODE"] };

            DataRow qixianRow = qixianTbale.NewRow();
            qixianRow["ID"] = "0";
            qixianRow["PID"] = "-1";
            qixianRow["EMCODE"] = "全部";
            qixianTbale.Rows.Add(qixianRow);

            // Copy takes both schema and data, so the rate table starts with the same root row as
            // the term table.
            lilvTbale = qixianTbale.Copy();

            foreach (string lilv in lilvAndQixian.Keys)
            {
                // Adding a row whose EMCODE already exists would break the primary key; the Find
                // check skips it.
                if (lilvTbale.Rows.Find(lilv) == null)
                {
                    DataRow lilvRow = lilvTbale.NewRow();
                    lilvRow["ID"] = lilv;
                    lilvRow["PID"] = "0";
                    lilvRow["EMCODE"] = lilv;
                    lilvTbale.Rows.Add(lilvRow);
                }

                // For the four rates this yields ten distinct terms under the root: "6M" is added
                // once for Shibor_3M and skipped when FR007 lists it again.
                for (int i = 0; i < lilvAndQixian[lilv].Length; i++)
                {
                    string qixian = lilvAndQixian[lilv][i];
                    if (qixianTbale.Rows.Find(qixian) == null)
                    {
                        DataRow rowQixian = qixianTbale.NewRow();
                        rowQixian["ID"] = qixian;
                        rowQixian["PID"] = "0";
                        rowQixian["EMCODE"] = qixian;
                        qixianTbale.Rows.Add(rowQixian);
                    }
                }
            }
        }

        /// <summary>
        /// 期限下拉框勾选关闭
        /// </summary>
        void pcQiXian_LastestPopupClosed()
        {
            // With nothing ticked the box shows DefaultText; the filter is still reapplied, so the
            // grid follows the cleared choice.
            if (this.pcQiXian_Lastest.SelectNodes.Count == 0)
            {
                this.pcQiXian_Lastest.Text = this.pcQiXian_Lastest.DefaultText;
            }
            this.FilterSourceForLastest();
        }

        /// <summary>
        /// 参考利率下拉框勾选关闭
        /// </summary>
        void pcLiLv_LastestPopupClosed()
        {
            if (this.pcLiLv_Lastest.SelectNodes.Count == 0)
            {
                // With no rate chosen, the term selector loses all its nodes, so no term can be
                // picked.
                this.pcLiLv_Lastest.Text = this.pcLiLv_Lastest.DefaultText;
                //无参考利率，期限也应不可选
                this.pcQiXian_Lastest.ClearAllNodes();
                this.pcQiXian_Lastest.Text = this.pcQiXian_Lastest.DefaultText;                
            }
            else
            {
                //构造期限的数据源即部分参考利率下拉框的数据源
                DataTable qixianTbale = new DataTable();
                qixianTbale.Columns.Add("ID");
                qixianTbale.Columns.Add("PID");
                qixianTbale.Columns.Add("EMCODE");
                qixianTbale.PrimaryKey = new DataColumn[] { qixianTbale.Columns["EMCODE"] };

                DataRow qixianRow = qixianTbale.NewRow();
                qixianRow["ID"] = "0";
                qixianRow["PID"] = "-1";
                qixianRow["EMCODE"] = "全部";
                qixianTbale.Rows.Add(qixianRow);
                //遍历选择的利率
                foreach (TreeListNode tln in this.pcLiLv_Lastest.SelectNodes)
                {
                    // Codes not in the map, such as the "全部" root if it is among the selected
                    // nodes, add no terms.
                    string lilv = tln.GetValue("EMCODE").ToString();
                    //遍历选择利率下对应的期限
                    if (this.lilvAndQixian.ContainsKey(lilv))
                    {
                        for(int i=0;i<this.lilvAndQixian[lilv].Length;i++)
                        {
                            string qixian = this.lilvAndQixian[lilv][i];
                            //避免重复
                            if (qixianTbale.Rows.Find(qixian) == null)
                            {
                                DataRow rowQixian = qixianTbale.NewRow();
                                rowQixian["ID"] = qixian;
                                rowQixian["PID"] = "0";
                                rowQixian["EMCODE"] = qixian;
                                qixianTbale.Rows.Add(rowQixian);
                            }
                        }
                    }
                }
                this.pcQiXian_Lastest.SetData(qixianTbale);
            }
            this.FilterSourceForLastest();
        }

        /// <summary>
        /// 筛选参考利率最新行情
        /// </summary>
        private void FilterSourceForLastest()
        {
            // "全部" means no restriction. Any other value is placed between the parentheses of an
            // "in" expression as is, so it must already be in the list form that expression
            // expects.
            string lilv = this.pcLiLv_Lastest.ValueString;//参考利率选择gird
            string qinxian = this.pcQiXian_Lastest.ValueString;//期限选择gird

            if (lilv != "全部")
            {
                string strFilter = "[Column0] in (" + lilv + ")";
                // Column0 holds the reference rate and Column1 the term, matching the first two
                // header pairs; the None filter type clears a filter set earlier.
                this.ucGridTableView_Lastest.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, strFilter);
            }
            else
            {
                this.ucGridTableView_Lastest.GridGetColumns()[0].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(DevExpress.XtraGrid.Columns.ColumnFilterType.None, string.Empty);
            }

            if (qinxian != "全部")
            {
                string strFilter = "[Column1] in (" + qinxian + ")";
                this.ucGridTableView_Lastest.GridGetColumns()[1].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, strFilter);
            }
            else
            {
                this.ucGridTableView_Lastest.GridGetColumns()[1].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(DevExpress.XtraGrid.Columns.ColumnFilterType.None, string.Empty);
            }
        }

        /// <summary>
        /// 获取最新行情数据
        /// </summary>
        private void GetData()
        {
            // The result comes back through BindZuiXinHangqing, which uses Invoke because the
            // callback may run off the UI thread.
            string strAs = "rpt name=Swap";
            Requestor.AsyncBindDataSource<DataTable>(strAs, BindZuiXinHangqing, "Bond", null, null, null);
        }

        /// <summary>
        /// 回调
        /// </summary>
        private void BindZuiXinHangqing(DataTable dtSource)
        {
            // Marshals the table to the UI thread; Invoke waits until UpdateData has finished.
            Invoke(new UpdateDataSource(UpdateData), new object[] { dtSource });
        }

        /// <summary>
        /// 实现页面刷新接口
        /// </summary>
        /// <param name="dtSource"></param>
        private void UpdateData(DataTable dtSource)
        {
            // An empty or missing result leaves the current grid and caption untouched.
            if (dtSource == null || dtSource.Rows.Count == 0 || dtSource.Columns.Count == 0)
                return;
            // The time is read from the first cell of the last row, and that row is removed before
            // the comparison and binding so it is never shown or compared as a quote.
            string time = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();//最后一行是时间行
            dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);

            DataTable pre = this.ucGridTableView_Lastest.GridControl.DataSource as  DataTable;
            // A refresh is skipped when the new table holds the same values as the bound one;
            // only the time caption is updated then.
            if (pre != null && CommonHelper.SameValues(pre, dtSource))
            {
                BandedGridView sameView = this.ucGridTableView_Lastest.GridView as BandedGridView;
                if (sameView != null && sameView.Bands.Count > 0)
                    sameView.Bands[0].Caption = time;
                return;
            }

            string newHeader = lastestHearder;
            newHeader += time;
            // The view was created as a BandGridView in Load, so this cast is expected to succeed.
            BandedGridView bandView = this.ucGridTableView_Lastest.GridView as BandedGridView;
            if (bandView.Bands.Count > 0)
            {
                bandView.Bands[0].Caption = time;
            }
            string key1 = "Column0";
            string key2 = "Column1";
            // Rebinding resets the focus, so the focused row's rate and term are saved as a
            // composite key and looked up again afterwards. For example, if FR007/1Y moves from
            // row 3 to row 5 in the new data, focus moves to row 5.
            DataRow focusRow = this.ucGridTableView_Lastest.GridView.GetDataRow(this.ucGridTableView_Lastest.GridView.FocusedRowHandle);
            if (focusRow != null)
            {
                string value1 = focusRow[key1].ToString();
                string value2 = focusRow[key2].ToString();
                this.ucGridTableView_Lastest.GridControl.DataSource = dtSource;
                this.ucGridTableView_Lastest.GridControl.RefreshDataSource();
                for (int i = 0; i < this.ucGridTableView_Lastest.GridView.RowCount; i++)
                {
                    DataRow row = this.ucGridTableView_Lastest.GridView.GetDataRow(i);
                    if (row[key1].ToString() == value1 && row[key2].ToString() == value2)
                    {
                        this.ucGridTableView_Lastest.GridView.FocusedRowHandle = i;
                        break;
                    }
                }
            }
            else
            {
                this.ucGridTableView_Lastest.GridControl.DataSource = dtSource;
                this.ucGridTableView_Lastest.GridControl.RefreshDataSource();
            }
            // Reapplied after each rebind so the grid keeps showing only the selected rates and
            // terms.
            this.FilterSourceForLastest();
        }

        /// <summary>
        /// 格式化单元格显示
        /// </summary>
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Columns whose caption contains "(手)" keep the grid's default text.
            if (e.Column.Caption.Contains("(手)"))
            {
                return;
            }

            // Numeric cells are shown with four decimals, e.g. 2.5 becomes "2.5000"; the N format
            // also adds group separators and follows the current culture.
            float result = 0f;
            if (float.TryParse(e.CellValue.ToString(), out result))
            {
                e.DisplayText = result.ToString("N4");
            }
            // These checks run after formatting so that a cell holding the MaxValue marker shows
            // "--" even though it also parses as a number. The match is on the string form of
            // float.MaxValue and double.MaxValue.
            if (e.CellValue.ToString() == float.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            if (e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //停止更新线程
            this.isThreadContinueWork = false;
            // Any exception during disposal, including from base.Dispose, is passed to
            // LogWriter.Write instead of being rethrown.
            try
            {
                if (lilvAndQixian != null)
                {
                    lilvAndQixian = null;
                }

                // Each child control is disposed here whether or not disposing is true.
                if (this.panelControl1 != null)
                {
                    this.panelControl1.Dispose();
                }
                if (this.pcLiLv_Lastest != null)
                {
                    this.pcLiLv_Lastest.Dispose();
                }
                if (this.pcQiXian_Lastest != null)
                {
                    this.pcQiXian_Lastest.Dispose();
                }
                if (this.labelControl2 != null)
                {
                    this.labelControl2.Dispose();
                }
                if (this.labelControl1 != null)
                {
                    this.labelControl1.Dispose();
                }
                if (this.ucGridTableView_Lastest != null)
                {
                    this.ucGridTableView_Lastest.Dispose();
                }

                // The designer container is released only on an explicit Dispose call, not from a
                // finalizer.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券","初始化错误："+ex.Message +"\r\n"+ex.StackTrace,LogScope.查询错误);
            }

        }
    }
}
