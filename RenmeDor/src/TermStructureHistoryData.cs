/*
 * Runs a two-step wizard dialog that picks up to five leaf curves from the parent's tree, collects
 * a date range, statistics cycle, extraction mode, term range and step, then queries curve
 * statistics and exports them to an .xls file. In step one listBoxSelected is filled through the
 * move buttons or a double click. The Next button then copies that list into _curvesFetch
 * (SetCurves) and shows step two, after which the same button, relabelled "完成", builds one report
 * command per curve (GetCmd), fetches a DataSet and pivots each table by term and date
 * (TransferData). The stacked result goes to the export service. _curvesFetch is the state shared
 * between the steps, and its order must match the order of the returned tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using LanraVel;
using DraviNix;

namespace RenmeDor
{
    public partial class TermStructureHistoryData : EMBaseForm
    {
        /// <summary>
        /// App基础服务对象
        /// </summary>
        private IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// 基础路径
        /// </summary>
        public static readonly string BASE_PATH = ServiceHelper.GetService<IApp>().TempDir + "\\BondData\\";

        /// <summary>
        /// 指向父窗体的指针
        /// </summary>
        private readonly TermStructureMain _parent;

        /// <summary>
        /// 当前提取的曲线信息
        /// </summary>
        private System.Collections.Generic.List<CurveNode> _curvesFetch = new System.Collections.Generic.List<CurveNode>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        public TermStructureHistoryData(TermStructureMain parent)
        {
            // The designer call has to come first because listBoxSelected only exists after it,
            // and the ListChanged subscription below needs it.
            this.InitializeComponent();
            this._parent = parent;
            // From now on every add, remove or clear on the selection list re-evaluates whether
            // Next is enabled and refreshes lblCount.
            this.listBoxSelected.Items.ListChanged += Items_ListChanged;
        }

        /// <summary>
        /// Each designer control is released by an explicit null check and Dispose, then the
        /// component container, then the base form. An exception at any point is only logged, so
        /// closing the dialog never propagates it to the caller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_curvesFetch != null)
                {
                    // Drops the reference to the fetched curve list; it is not reused after the
                    // form is disposed.
                    _curvesFetch = null;
                }
                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                }

                if (buttonCancel != null)
                {
                    buttonCancel.Dispose();
                }

                if (buttonNext != null)
                {
                    buttonNext.Dispose();
                }

                if (buttonPrevious != null)
                {
                    buttonPrevious.Dispose();
                }

                if (buttonPreview != null)
                {
                    buttonPreview.Dispose();
                }

                if (xtraTabControl != null)
                {
                    xtraTabControl.Dispose();
                }

                if (xtraTabSecondStep != null)
                {
                    xtraTabSecondStep.Dispose();
                }

                if (groupControl7 != null)
                {
                    groupControl7.Dispose();
                }

                if (labelControl9 != null)
                {
                    labelControl9.Dispose();
                }

                if (comboBoxKYear != null)
                {
                    comboBoxKYear.Dispose();
                }

                if (labelControl5 != null)
                {
                    labelControl5.Dispose();
                }

                if (comboBoxNYear != null)
                {
                    comboBoxNYear.Dispose();
                }

                if (labelControl6 != null)
                {
                    labelControl6.Dispose();
                }

                if (groupControl6 != null)
                {
                    groupControl6.Dispose();
                }

                if (comboBoxEdit1 != null)
                {
                    comboBoxEdit1.Dispose();
                }

                if (labelControl8 != null)
                {
                    labelControl8.Dispose();
                }

                if (labelControl7 != null)
                {
                    labelControl7.Dispose();
                }

                if (spinEdit2 != null)
                {
                    spinEdit2.Dispose();
                }

                if (labelControl4 != null)
                {
                    labelControl4.Dispose();
                }

                if (spinEdit1 != null)
                {
                    spinEdit1.Dispose();
                }

                if (labelControl3 != null)
                {
                    labelControl3.Dispose();
                }

                if (groupControl5 != null)
                {
                    groupControl5.Dispose();
                }

                if (radioGroup2 != null)
                {
                    radioGroup2.Dispose();
                }

                if (groupControl4 != null)
                {
                    groupControl4.Dispose();
                }

                if (radioGroup1 != null)
                {
                    radioGroup1.Dispose();
                }

                if (groupControl3 != null)
                {
                    groupControl3.Dispose();
                }

                if (dateEdit2 != null)
                {
                    dateEdit2.Dispose();
                }

                if (labelControl2 != null)
                {
                    labelControl2.Dispose();
                }

                if (dateEdit1 != null)
                {
                    dateEdit1.Dispose();
                }

                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                }

                if (xtraTabPreview != null)
                {
                    xtraTabPreview.Dispose();
                }

                if (xtraTabFirstStep != null)
                {
                    xtraTabFirstStep.Dispose();
                }

                if (panelSelectCurve != null)
                {
                    panelSelectCurve.Dispose();
                }

                if (buttonMoveAllLeft != null)
                {
                    buttonMoveAllLeft.Dispose();
                }

                if (buttonMoveLeft != null)
                {
                    buttonMoveLeft.Dispose();
                }

                if (buttonMoveAllRight != null)
                {
                    buttonMoveAllRight.Dispose();
                }

                if (buttonMoveRight != null)
                {
                    buttonMoveRight.Dispose();
                }

                if (groupControl2 != null)
                {
                    groupControl2.Dispose();
                }

                if (labelSelectedTotal != null)
                {
                    labelSelectedTotal.Dispose();
                }

                if (listBoxSelected != null)
                {
                    listBoxSelected.Dispose();
                }

                if (groupControl1 != null)
                {
                    groupControl1.Dispose();
                }

                if (treeListCurves != null)
                {
                    treeListCurves.Dispose();
                }

                if (treeListColumn != null)
                {
                    treeListColumn.Dispose();
                }

                if (lblCount != null)
                {
                    lblCount.Dispose();
                }

                if (labelControl10 != null)
                {
                    labelControl10.Dispose();
                }
                // The designer component container is released only on the Dispose() path, not
                // from a finalizer.
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // Writes message and stack trace at error scope under the bond log category; the
                // exception is swallowed here.
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }

        }

        /// <summary>
        /// 将曲线添加到中间的选中项中
        /// </summary>
        /// <param name="curve"></param>
        private void AddCurvesToSelectedListBox(CurveNode curve)
        {
            // Duplicates are detected by comparing the Node property of each listed CurveNode with
            // the candidate's; on a match a notice is shown and the list stays unchanged.
            foreach (object item in listBoxSelected.Items)
            {
                CurveNode selectedCurve = item as CurveNode;
                if (selectedCurve.Node == curve.Node)
                {
                    app.ShowMessageBox("提示", "该曲线已经添加到选中项中!",
                        MessageBoxButtonType.OKCancel, MessageBoxFormType.Information);
                    return;
                }
            }
            // Count > 4 means five curves are already listed, so the cap is five: with four listed
            // the fifth is accepted, with five listed a sixth is refused with a notice.
            if (listBoxSelected.Items.Count > 4)
            {
                app.ShowMessageBox("提示", "一次最多只能提取5条曲线,请您删除一些后再添加!",
                    MessageBoxButtonType.OKCancel, MessageBoxFormType.Information);
                return;
            }
            // Adding raises ListChanged, which enables Next and updates lblCount; the red total
            // label is updated separately below.
            listBoxSelected.Items.Add(curve);
            labelSelectedTotal.Text = "总数[" + listBoxSelected.Items.Count.ToString() + "]";
        }

        /// <summary>
        /// 从选中项中移除曲线
        /// </summary>
        /// <param name="allSelected">是否移除全部</param>
        private void RemoveSelectedListBox(bool allSelected)
        {
            // true clears the whole selection; false removes only the item currently selected in
            // the list box.
            if (allSelected)
            {
                listBoxSelected.Items.Clear();
            }
            else
            {
                listBoxSelected.Items.Remove(listBoxSelected.SelectedItem);
            }
            // Keeps the red total label in step with the new count, whichever branch ran.
            labelSelectedTotal.Text = "总数[" + listBoxSelected.Items.Count.ToString() + "]";
        }

        /// <summary>
        /// 起始日期变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateEdit1_DateTimeChanged(object sender, EventArgs e)
        {
            // Keeps the range at most one year long and the start no later than the end. If the
            // start is thirteen months before the end, start plus one year is still a month before
            // the end, so the prompt appears; OK moves the start to exactly one year before the
            // end, while Cancel keeps the wider range.
            DateTime selectedDate = this.dateEdit1.DateTime;

            if (selectedDate.AddYears(1) < this.dateEdit2.DateTime)
            {
                if (app.ShowMessageBox("提示",
                    "您输入的起止日期范围超出了1年范围，将自动调整起始日期至1年!",
                    MessageBoxButtonType.OKCancel, MessageBoxFormType.Information) == DialogResult.OK)
                {
                    // Assigning DateTime raises this handler again; the new start plus one year
                    // equals the end, so the check is false and the re-entry stops.
                    dateEdit1.DateTime = dateEdit2.DateTime.AddYears(-1);
                }
            }
            // A start later than the end is pulled back to the end, which leaves a single-day
            // range.
            if (dateEdit1.DateTime > dateEdit2.DateTime)
            {
                dateEdit1.DateTime = dateEdit2.DateTime;
            }
        }

        /// <summary>
        /// 截止日期变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateEdit2_DateTimeChanged(object sender, EventArgs e)
        {
            // Triggered by the end date, but the one-year adjustment still moves the start, never
            // the end.
            DateTime selectedDate = this.dateEdit1.DateTime;

            if (selectedDate.AddYears(1) < this.dateEdit2.DateTime)
            {
                if (app.ShowMessageBox("提示",
                    "您输入的起止日期范围超出了1年范围，将自动调整起始日期至1年!",
                    MessageBoxButtonType.OKCancel, MessageBoxFormType.Information) == DialogResult.OK)
                {
                    dateEdit1.DateTime = dateEdit2.DateTime.AddYears(-1);
                }
            }
            if (dateEdit1.DateTime > dateEdit2.DateTime)
            {
                // An end earlier than the start is raised to the start; the re-entered handler
                // then sees equal dates and changes nothing more.
                dateEdit2.DateTime = dateEdit1.DateTime;
            }

        }

        /// <summary>
        /// 窗体初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TermStructureHistoryData_Load(object sender, EventArgs e)
        {
            // Both editors use yyyy-MM-dd for editing and, through UseMaskAsDisplayFormat, for
            // display as well.
            this.dateEdit1.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEdit1.Properties.EditFormat.FormatType = FormatType.DateTime;
            this.dateEdit1.Properties.Mask.EditMask = "yyyy-MM-dd";

            this.dateEdit2.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEdit2.Properties.EditFormat.FormatType = FormatType.DateTime;
            this.dateEdit2.Properties.Mask.EditMask = "yyyy-MM-dd";

            this.dateEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dateEdit2.Properties.Mask.UseMaskAsDisplayFormat = true;

            // Defaults to the seven days ending at the parent's DefaultDate. These assignments
            // happen before the DateTimeChanged handlers are attached, so they never trigger the
            // range prompts.
            this.dateEdit1.DateTime = this._parent.DefaultDate.AddDays(-7);
            this.dateEdit2.DateTime = this._parent.DefaultDate;

            // Enter moves focus away from the editor; see the KeyDown handlers.
            this.dateEdit1.KeyDown += new KeyEventHandler(dateEdit1_KeyDown);
            this.dateEdit2.KeyDown += new KeyEventHandler(dateEdit2_KeyDown);

            this.dateEdit1.DateTimeChanged += new EventHandler(dateEdit1_DateTimeChanged);
            this.dateEdit2.DateTimeChanged += new EventHandler(dateEdit2_DateTimeChanged);

            //第一步，配置树型控件
            this.treeListCurves.DataSource = this._parent.TreeSource;
            this.FilterTreeNodes(this.treeListCurves);
        }

        /// <summary>
        /// 截止时间Enter事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateEdit2_KeyDown(object sender, KeyEventArgs e)
        {
            // On Enter the focus moves to the editor's parent container, so the date editor loses
            // focus and leaves edit mode.
            if (e.KeyCode == Keys.Enter)
            {
                DateEdit dateEdit = sender as DateEdit;
                dateEdit.Parent.Focus();
            }
        }

        /// <summary>
        /// 起始时间的Enter事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateEdit1_KeyDown(object sender, KeyEventArgs e)
        {
            // Same Enter handling as for the end date editor.
            if (e.KeyCode == Keys.Enter)
            {
                DateEdit dateEdit = sender as DateEdit;
                dateEdit.Parent.Focus();
            }
        }
        /// <summary>
        /// 待选曲线树中双击时将曲线添加到中间ListBox中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListCurves_DoubleClick(object sender, EventArgs e)
        {
            // Only leaf nodes become curves; double-clicking a node that has children does nothing
            // here.
            if (!treeListCurves.FocusedNode.HasChildren)
            {
                this.AddCurvesToSelectedListBox(new CurveNode(treeListCurves.FocusedNode));
            }
        }

        /// <summary>
        /// 将当前选中的曲线添加到选中项中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonMoveRight_Click(object sender, EventArgs e)
        {
            // The single move follows the same leaf-only rule as the double click.
            if (!treeListCurves.FocusedNode.HasChildren)
            {
                this.AddCurvesToSelectedListBox(new CurveNode(treeListCurves.FocusedNode));
            }
        }

        /// <summary>
        /// 表示选中树中所有节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonMoveAllRight_Click(object sender, EventArgs e)
        {
            // On a group node every leaf beneath it is added recursively; on a leaf this behaves
            // like the single move button.
            if (treeListCurves.FocusedNode.HasChildren)
            {
                this.ForeachCurves(treeListCurves.FocusedNode);
            }
            else
            {
                this.AddCurvesToSelectedListBox(new CurveNode(treeListCurves.FocusedNode));
            }

        }

        /// <summary>
        /// 递归遍历树形节点将最上级中的所有曲线添加到中间的选中项中
        /// </summary>
        /// <param name="node"></param>
        private void ForeachCurves(TreeListNode node)
        {
            // Recursion stops as soon as five curves are listed, so a large group contributes only
            // its first leaves in tree order. This check comes before the add, so the five-curve
            // notice does not appear during a bulk move.
            if (this.listBoxSelected.Items.Count > 4)
            {
                return;
            }
            // Group nodes recurse into their children in Nodes order; only leaves are wrapped in a
            // CurveNode and added, and duplicates still raise their notice.
            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    this.ForeachCurves(childNode);
                }
                return;
            }
            this.AddCurvesToSelectedListBox(new CurveNode(node));
        }

        private void buttonMoveLeft_Click(object sender, EventArgs e)
        {
            // Removes just the item currently selected in the list box.
            this.RemoveSelectedListBox(false);
        }

        private void buttonMoveAllLeft_Click(object sender, EventArgs e)
        {
            // Clears the selection; the resulting ListChanged disables Next.
            this.RemoveSelectedListBox(true);
        }

        /// <summary>
        /// 下一步 、  完成 按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // The button caption is the wizard state. "完成" means step two is showing and a click
            // exports; any other caption means step one and a click advances.
            if (buttonNext.Text == "完成")
            {
                Stopwatch sw = new Stopwatch(); sw.Start();
                // GetDataSet returns null when _curvesFetch is empty; in that case nothing is
                // exported and the dialog stays open.
                DataSet ds = this.GetDataSet();
                sw.Stop();
                if (ds != null)
                {
                    // The file name is the current time as yyyyMMddHHmmss plus ".xls", passed
                    // through CommonHelper.ReName before export.
                    string fileName = DateTime.Now.ToString("yyyyMMddHHmmss");
                    sw.Reset();
                    sw.Start();
                    // Index 0 of the step combo is the "关键年期" entry; that choice is passed on as
                    // the key-year flag.
                    DataTable dt = this.TransferData(ds, this.comboBoxEdit1.SelectedIndex == 0);
                    dt.DefaultView.Sort = "";
                    sw.Stop(); sw.Reset(); sw.Start();

                    fileName = fileName + ".xls";
                    fileName = CommonHelper.ReName(fileName);
                    DraviNix.ClientCallBack.GetInstance().ExportService.ExportDataTableToExcel(dt, fileName);
                    sw.Stop();
                    // The dialog closes once the table has been handed to the export service.
                    this.Close();
                }
            }
            else
            {
                // Entering step two resets the dates to the default week, so dates picked on an
                // earlier visit are replaced. The change handlers are attached by now, but a
                // seven-day span never triggers the one-year prompt.
                this.InitConditions();

                // Snapshots the list box into _curvesFetch; GetDataSet and TransferData both index
                // by this list's order.
                this.SetCurves();

                this.buttonPrevious.Enabled = true;
                this.buttonNext.Enabled = true;
                this.buttonNext.Text = "完成";
                // Page index 1 is step two; tab headers are hidden, so the buttons are the only
                // way to move between pages.
                this.xtraTabControl.SelectedTabPageIndex = 1;
            }
        }

        /// <summary>
        /// Turns each raw table (column 0 a date serial, column 1 a term, column 2 a value) into a
        /// pivot whose rows are terms and whose columns are dates. It then stacks all pivots into
        /// one table, giving each curve a header row and a blank separator row. Table i of dataSet
        /// is paired with _curvesFetch[i], so the DataSet needs one table per captured curve, in
        /// the same order.
        /// </summary>
        private DataTable TransferData(DataSet dataSet, bool isKeyYear)
        {
            #region 获取每个子集数据
            DataSet ds = new DataSet();//装结果集

            for (int i = 0; i < dataSet.Tables.Count; i++)
            {
                DataTable pt = new DataTable();//主表

                string unitStr = string.Empty;
                string root = this._curvesFetch[i].Root;
                // These five root codes get a day-unit suffix and all others a year-unit suffix.
                // The title becomes Name, then "(Type)" when Type is set, then the suffix, e.g.
                // Name "A" with Type "B" gives "A(B) --单位: 年".
                if (root == "108" || root == "111" || root == "112" || root == "113" || root == "114") unitStr = " --单位: 天"; else unitStr = " --单位: 年";
                string type = string.IsNullOrEmpty(this._curvesFetch[i].Type) ? string.Empty : "(" + this._curvesFetch[i].Type + ")";
                type += unitStr;

                string cName = this._curvesFetch[i].Name + type;
                string remainDay = string.Empty, minOptionDay = string.Empty, putOptionDay = string.Empty;
                // GetColumns yields the distinct column-0 values; sorting then reversing orders
                // them descending as strings, which matches newest-first order while the serials
                // have equal digit counts. The curve title is then inserted as the first column.
                List<string> columns = this.GetColumns(dataSet.Tables[i]);
                columns.Sort();
                columns.Reverse();
                columns.Insert(0, cName);
                foreach (string column in columns)
                {
                    pt.Columns.Add(column);
                }
                // The title column holds the formatted term and is the primary key, so Rows.Find
                // merges every entry with the same term into one row.
                pt.PrimaryKey = new DataColumn[] { pt.Columns[0] };

                if (isKeyYear)
                {
                    //转换成关键年期
                    this._parent.GetBondBasic(this._curvesFetch[i].Node, out remainDay, out minOptionDay, out putOptionDay);
                }

                //过滤
                for (int j = 0; j < dataSet.Tables[i].Rows.Count; j++)
                {
                    // The term is parsed as float and reformatted with two decimals, so "1.5" and
                    // "1.50" both become "1.50" and share a row; an unparsable term becomes
                    // "0.00".
                    string key = dataSet.Tables[i].Rows[j][1].ToString();
                    float fd = 0;
                    float.TryParse(key, out fd);
                    key = fd.ToString("f2");

                    // Looks up the row for this term and creates it on first sight.
                    DataRow dr = pt.Rows.Find(key);
                    if (dr == null)
                    {
                        dr = pt.NewRow();
                        dr[0] = key; pt.Rows.Add(dr);
                    }
                    float col = 0;
                    // The value is written with four decimals ("2.5" becomes "2.5000", unparsable
                    // becomes "0.0000") into the column named by this row's date key. That column
                    // always exists because the columns were built from the same column-0 values.
                    float.TryParse(dataSet.Tables[i].Rows[j][2].ToString(), out col);
                    dr[dataSet.Tables[i].Rows[j][0].ToString()] = col.ToString("f4");
                }
                ds.Tables.Add(pt);
            }
            #endregion

            #region 将多个子集表格组合成一个dt，进行导出
            // The combined table is as wide as the widest pivot, with generic names Column0 …
            // Column(n-1).
            DataTable tempTable = new DataTable();
            int columnCount = 0;
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                columnCount = columnCount < ds.Tables[i].Columns.Count ? ds.Tables[i].Columns.Count : columnCount;
            }
            tempTable.Columns.Add("Column0");
            for (int i = 1; i < columnCount; i++)
            {
                tempTable.Columns.Add("Column" + i);
            }

            for (int i = 0; i < ds.Tables.Count; i++)
            {
                DataRow dr = tempTable.NewRow();
                for (int j = 0; j < ds.Tables[i].Columns.Count; j++)
                {
                    // The header row carries the curve title in the first cell and, in the other
                    // cells, each date column name read as an OLE Automation serial and shown as
                    // yyyy-MM-dd; a name that fails to parse becomes serial 0's date.
                    if (j == 0)
                    {
                        dr[j] = ds.Tables[i].Columns[j].ColumnName;
                    }
                    else
                    {
                        double odt = 0;
                        double.TryParse(ds.Tables[i].Columns[j].ColumnName, out odt);
                        dr[j] = DateTime.FromOADate(odt).ToString("yyyy-MM-dd");
                    }
                }
                tempTable.Rows.Add(dr);

                for (int j = 0; j < ds.Tables[i].Rows.Count; j++)
                {
                    DataRow tempdr = tempTable.NewRow();
                    // Copies the pivot row by position. When the pivot is narrower than the
                    // combined table, the remaining cells stay empty.
                    tempdr.ItemArray = ds.Tables[i].Rows[j].ItemArray;
                    tempTable.Rows.Add(tempdr);
                }
                //间隔行
                tempTable.Rows.Add(tempTable.NewRow());
            }

            // Rows run as header, term rows, blank, repeated for each curve in _curvesFetch order.
            return tempTable;

            #endregion
        }

        /// <summary>
        /// 微调器的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spinEdit2_EditValueChanging(Object sender, ChangingEventArgs e)
        {
            // The check runs only when the proposed value arrives as text. Thousands separators
            // are removed first, so typing "2,500" parses as 2500 and is refused against the 2000
            // maximum.
            string str = e.NewValue as string;
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Replace(",", "");
            }
            decimal newValue = 0.0M;
            if (decimal.TryParse(str, out newValue))
            {
                if (newValue > this.spinEdit2.Properties.MaxValue)
                {
                    MessageBox.Show("最大值不能超过2000");
                    // Cancelling keeps the editor's previous value.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 将DataView数据转换成二维数组
        /// </summary>
        /// <param name="dataView"></param>
        /// <returns></returns>
        public object[,] ConvertDataViewToArray(DataView dataView)
        {
            // 数据总量
            int result = dataView.Count;
            // 取出的数据字段个数
            object[,] arr = new object[result, dataView.Table.Columns.Count];
            // The array has one row per view entry, in the view's current sort and filter order,
            // and one column per table column; an empty view yields a zero-row array.
            for (int i = 0; i < dataView.Count; i++)
            {
                for (int j = 0; j < dataView.Table.Columns.Count; j++)
                {
                    arr[i, j] = dataView[i].Row[j];
                }
            }
            return arr;
        }

        /// <summary>
        /// 用于提取日期，排序后赋给时间数组
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private List<string> GetColumns(DataTable dt)
        {
            // Collects the distinct column-0 values as strings in first-seen order; a duplicate
            // value is kept only once.
            List<string> result = new List<string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                String temp = dt.Rows[i][0].ToString();
                if (!result.Contains(temp))
                {
                    result.Add(temp);
                }
            }
            return result;
        }

        /// <summary>
        /// 设定曲线的起止时间范围
        /// </summary>
        private void InitConditions()
        {
            // Uses the same default week as form load: seven days back from the parent's
            // DefaultDate, up to that date.
            this.dateEdit1.DateTime = this._parent.DefaultDate.AddDays(-7);
            this.dateEdit2.DateTime = this._parent.DefaultDate;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            // Returns to page 0 and restores the caption, so the next click runs SetCurves again
            // on the possibly edited selection.
            this.buttonPrevious.Enabled = false;
            this.buttonNext.Enabled = true;
            this.buttonNext.Text = "下一步";
            this.xtraTabControl.SelectedTabPageIndex = 0;
        }

        private void buttonPreview_Click(object sender, EventArgs e)
        {
            // GetData returns an empty table with no columns if the template file cannot be read;
            // the grid then shows nothing.
            DataTable ptable = this.GetData();
            EMBaseForm form = new EMBaseForm();
            form.ShowInTaskbar = false;
            form.Text = "导出历史数据";

            GridControl gridControl = new GridControl();
            GridView gridView = new GridView();

            gridView.OptionsView.ShowColumnHeaders = false;    // 是否显示列头
            gridView.OptionsView.ShowGroupPanel = false;       // 是否显示GroupPanel
            gridView.OptionsView.EnableAppearanceEvenRow = false; // 禁用O和E行颜色上色
            gridView.OptionsView.EnableAppearanceOddRow = true;

            gridView.OptionsCustomization.AllowColumnResizing = true;
            gridView.OptionsCustomization.AllowGroup = true;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsCustomization.AllowSort = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = true; //可以选中单元格
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsView.ShowIndicator = false;
            gridView.OptionsView.ColumnAutoWidth = true;
            gridView.OptionsBehavior.AutoExpandAllGroups = true;
            gridControl.MainView = gridView;
            // Creates one centered column per table column and widens the first to 250 pixels.
            if (ptable != null && ptable.Columns.Count > 0)
            {
                for (int i = 0; i < ptable.Columns.Count; i++)
                {
                    GridColumn column = new GridColumn();
                    column.FieldName = ptable.Columns[i].ColumnName;
                    gridView.Columns.Add(column);
                    column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
                    column.Visible = true;
                }
                gridView.Columns[0].Width = 250;
            }

            gridControl.Dock = DockStyle.Fill;
            gridControl.DataSource = ptable;
            gridControl.Update();

            form.Controls.Add(gridControl);
            form.StartPosition = FormStartPosition.CenterScreen;
            // Sizes the preview to half the primary screen's work area in width and two thirds in
            // height, e.g. 1920×1050 gives 960×700.
            form.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width / 2, Screen.PrimaryScreen.WorkingArea.Height * 2 / 3);

            // Shown modally with this form as owner and disposed once the user closes it.
            form.ShowDialog(this);
            form.Dispose();
        }

        private DataTable GetData()
        {
            DataTable dt = new DataTable();
            try
            {
                // Five fixed columns; any line fields past the fifth are dropped.
                dt.Columns.Add("column0");
                dt.Columns.Add("column1");
                dt.Columns.Add("column2");
                dt.Columns.Add("column3");
                dt.Columns.Add("column4");

                // Reads HisTemp.dat under DataDir\mdata\BondData, decoded as GB2312.
                string filePath = ServiceHelper.GetService<IApp>().DataDir + "\\mdata\\BondData\\" + "HisTemp.dat";
                StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding("gb2312"));
                // Peek returns -1 at end of stream, so the loop reads every line, including blank
                // ones, which become empty rows.
                while (sr.Peek() >= 0)
                {
                    DataRow dtRow = dt.NewRow();
                    string s = sr.ReadLine();
                    if (!string.IsNullOrEmpty(s))
                    {
                        // Splits on single spaces, so two adjacent spaces produce an empty field
                        // that still occupies a column position.
                        string[] sArray = s.Split(' ');

                        // The copy count is the field count when it is below five, otherwise five:
                        // "a b c" fills three cells and leaves two empty.
                        for (int i = sArray.Length < 5 ? sArray.Length : dt.Columns.Count, j = 0; j < i; j++)
                        {
                            dtRow[j] = sArray[j].Trim();
                        }
                    }
                    dt.Rows.Add(dtRow);
                }
                sr.Close();
                return dt;
            }
            catch (Exception)
            {
                // Any failure, such as a missing file, yields a new table with no columns.
                dt = new DataTable();
                return dt;
            }
        }

        private DataSet ExcelToDataSet(string opnFileName)
        {
            // Builds a Jet OLE DB 4.0 connection for a legacy-format Excel workbook: HDR=YES
            // treats the first row as headers and IMEX=1 reads mixed-type columns as text.
            System.Data.OleDb.OleDbConnectionStringBuilder builder = new System.Data.OleDb.OleDbConnectionStringBuilder();
            builder.Provider = "Microsoft.Jet.OLEDB.4.0";
            builder.DataSource = opnFileName;
            builder["Extended Properties"] = "Excel 8.0;HDR=YES;IMEX=1";
            string connString = builder.ConnectionString;
            System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connString);
            string connExcel = "";
            System.Data.OleDb.OleDbDataAdapter oda = null;
            DataSet ds = new DataSet();
            try
            {
                // Reads the whole sheet named sheet1 into a table called dtSource.
                connExcel = "select * from [sheet1$]";
                conn.Open();
                // The adapter receives the connection string and manages its own connection for
                // the Fill.
                oda = new System.Data.OleDb.OleDbDataAdapter(connExcel, connString);
                oda.Fill(ds, "dtSource");
                conn.Close();
            }
            catch
            {
                // On any failure a notice is shown and an empty DataSet is returned instead of
                // throwing.
                app.ShowMessageBox("提示", "源数据出错！", MessageBoxButtonType.OKCancel, MessageBoxFormType.Information);
                return new DataSet();
            }
            return ds;
        }

        private void comboBoxNYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // N and K exclude each other. Picking N's last item disables N and enables K; any
            // other N forces K to its last item and disables it. K's handler is detached around
            // that assignment so it cannot react and change N back.
            if (this.comboBoxNYear.SelectedIndex == this.comboBoxNYear.Properties.Items.Count - 1)
            {
                this.comboBoxNYear.Enabled = false;
                this.comboBoxKYear.Enabled = true;
            }
            else
            {
                this.comboBoxKYear.SelectedIndexChanged -= new EventHandler(this.comboBoxKYear_SelectedIndexChanged);
                this.comboBoxKYear.SelectedIndex = this.comboBoxKYear.Properties.Items.Count - 1;
                this.comboBoxKYear.SelectedIndexChanged += new EventHandler(this.comboBoxKYear_SelectedIndexChanged);
                this.comboBoxKYear.Enabled = false;
            }
        }
        private void comboBoxKYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The mirror of the N handler: K's last item hands control back to N, and any other K
            // forces N to its last item with N's handler detached.
            if (this.comboBoxKYear.SelectedIndex == this.comboBoxKYear.Properties.Items.Count - 1)
            {
                this.comboBoxNYear.Enabled = true;
                this.comboBoxKYear.Enabled = false;
            }
            else
            {
                this.comboBoxNYear.SelectedIndexChanged -= new EventHandler(this.comboBoxNYear_SelectedIndexChanged);
                this.comboBoxNYear.SelectedIndex = this.comboBoxNYear.Properties.Items.Count - 1;
                this.comboBoxNYear.SelectedIndexChanged += new EventHandler(this.comboBoxNYear_SelectedIndexChanged);
                this.comboBoxNYear.Enabled = false;
            }
        }

        /// <summary>
        /// 选中列表项数量发生变化时，触发，同时控制下一步按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The sender is the list's item collection; a null or empty collection disables Next
            // and any other count enables it.
            ListBoxItemCollection listBox = sender as ListBoxItemCollection;
            if (listBox == null || listBox.Count == 0)
            {
                buttonNext.Enabled = false;
            }
            else
            {
                buttonNext.Enabled = true;
            }

            if (listBox != null)
            {
                // The count label is refreshed only when the collection could be read.
                this.lblCount.Text = "[" + listBox.Count.ToString() + "]";
            }
        }

        /// <summary>
        /// 获取data集
        /// </summary>
        /// <returns></returns>
        private DataSet GetDataSet()
        {
            // Returns null when no curves were captured, so the caller exports nothing.
            if (this._curvesFetch.Count == 0)
            {
                return null;
            }
            if (this._curvesFetch.Count == 1)
            {
                // A single curve is queried with QueryDataSource and its table wrapped in a new
                // DataSet.
                DataSet dataSet = new DataSet();
                DataTable dataTable = DataHelper.QueryDataSource(this.GetCmd(this._curvesFetch[0]), null, null, "--");
                dataSet.Tables.Add(dataTable);
                return dataSet;
            }
            // Several curves are sent as one request, with the commands joined by '#': three
            // curves give "c1#c2#c3" once the leading '#' is trimmed. The returned tables are then
            // indexed in _curvesFetch order.
            string queryCmd = string.Empty;
            foreach (CurveNode node2 in this._curvesFetch)
            {
                queryCmd = queryCmd + "#" + this.GetCmd(node2);
            }
            queryCmd = queryCmd.TrimStart(new char[] { '#' });
            return DataHelper.QueryDataSet(queryCmd);
        }

        /// <summary>
        /// 获取cmd命令语句
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        private string GetCmd(CurveNode curve)
        {
            string sQLCommand = string.Empty;
            bool isForward;
            // RootCodes maps a root code to a forward flag. A root that is missing leaves
            // isForward false and takes the non-forward command.
            this._parent.RootCodes.TryGetValue(curve.Root, out isForward);
            // Forward curves get an extra year= argument from GetNKYear. In both branches, min and
            // max are the spin editors' display text (e.g. "0.0" and "50.0"). Step index 0 sends
            // "0.1", and cycle and type are the radio indexes plus one (日 1, 周 2, 月 3; last day 1,
            // average 2). An unselected group, index -1, sends 0.
            if (isForward)
            {
                //是远期的
                sQLCommand = string.Format("rpt name=CurveDataStats code={0} rootCode={1} from={2} to={3} year={4} min={5} max={6} step={7} cycle={8} type={9}", new object[] { 
                    curve.Node, curve.Root, this.dateEdit1.DateTime.ToString("yyyyMMdd"), this.dateEdit2.DateTime.ToString("yyyyMMdd"), 
                    this.GetNKYear(isForward, this.comboBoxNYear.SelectedItem.ToString(), this.comboBoxKYear.SelectedItem.ToString()), this.spinEdit1.Text, 
                    this.spinEdit2.Text, (this.comboBoxEdit1.SelectedIndex == 0) ? "0.1" : this.comboBoxEdit1.SelectedItem, (this.radioGroup1.SelectedIndex + 1).ToString(), 
                    (this.radioGroup2.SelectedIndex + 1).ToString()
                 });
            }
            else
            {
                sQLCommand = string.Format("rpt name=CurveDataStats code={0} rootCode={1} from={2} to={3} min={4} max={5} step={6} cycle={7} type={8}", new object[] { curve.Node, curve.Root, this.dateEdit1.DateTime.ToString("yyyyMMdd"), this.dateEdit2.DateTime.ToString("yyyyMMdd"), this.spinEdit1.Text, this.spinEdit2.Text, (this.comboBoxEdit1.SelectedIndex == 0) ? "0.1" : this.comboBoxEdit1.SelectedItem, this.radioGroup1.SelectedIndex + 1, this.radioGroup2.SelectedIndex + 1 });
            }
            return sQLCommand;
        }

        private string GetNKYear(bool isForward, string n, string k)
        {
            // Non-forward curves always get "0".
            if (!isForward)
            {
                return "0";
            }
            // A null or empty value falls back to its placeholder, "N" or "K".
            if (string.IsNullOrEmpty(n))
            {
                n = "N";
            }
            if (string.IsNullOrEmpty(k))
            {
                k = "K";
            }
            // A concrete N is returned as is ("3" gives "3"); otherwise a concrete K is returned
            // negated (N placeholder and "2" give "-2"); two placeholders give "1".
            if (n.ToUpper() != "N")
            {
                return n;
            }
            if (k.ToUpper() != "K")
            {
                return ("-" + k);
            }
            return "1";
        }

        private void SetCurves()
        {
            // Rebuilds _curvesFetch from the list box in list order and builds one CurveBasic
            // command per curve. The flag becomes true when any listed curve has root "103".
            this._curvesFetch.Clear();
            bool flag = false;
            string queryCmd = string.Empty;
            foreach (object obj in listBoxSelected.Items)
            {
                _curvesFetch.Add(obj as CurveNode);

                var selectedCurve = obj as CurveNode;
                if (selectedCurve.Root == "103") flag = true;

                string strsql = "#rpt name=CurveBasic code=" + selectedCurve.Node;
                queryCmd = queryCmd + strsql;
            }

            // Without such a curve both year combos are disabled and keep their current items.
            comboBoxKYear.Enabled = flag;
            comboBoxNYear.Enabled = flag;
            if (flag)
            {
                // The command string includes every listed curve, not only the flagged ones; the
                // '#' separators at both ends are trimmed.
                queryCmd = queryCmd.Trim(new char[] { '#' });
                DataSet dataSet = new DataSet();
                // Several curves are queried in one request; a single curve uses QueryDataSource
                // and its table is wrapped in the DataSet.
                if (listBoxSelected.Items.Count > 1)
                {
                    dataSet = DataHelper.QueryDataSet(queryCmd);
                }
                else
                {
                    DataTable dt = DataHelper.QueryDataSource(queryCmd);
                    dataSet.Tables.Add(dt);
                }
                List<string> k = new List<string>();
                List<string> n = new List<string>();
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    for (int i = 0; i < dataSet.Tables.Count; i++)
                    {
                        // Only tables that have rows and exactly three columns contribute. The
                        // comma-separated lists in the first row's columns 2 and 1 are merged into
                        // k and n, with each value kept once.
                        if (dataSet.Tables[i].Rows.Count > 0 && dataSet.Tables[i].Columns.Count == 3)
                        {
                            string[] ks = dataSet.Tables[i].Rows[0][2].ToString().Split(',');
                            for (int j = 0; j < ks.Length; j++)
                            {
                                if (!k.Contains(ks[j]))
                                {
                                    k.Add(ks[j]);
                                }
                            }

                            string[] ns = dataSet.Tables[i].Rows[0][1].ToString().Split(',');
                            for (int j = 0; j < ns.Length; j++)
                            {
                                if (!n.Contains(ns[j]))
                                {
                                    n.Add(ns[j]);
                                }
                            }
                        }
                    }
                }
                // Both lists are sorted as strings. The values from column 2 then fill
                // comboBoxNYear and those from column 1 fill comboBoxKYear.
                k.Sort(); n.Sort();
                this.comboBoxKYear.Properties.Items.Clear();
                this.comboBoxNYear.Properties.Items.Clear();
                this.comboBoxNYear.Properties.Items.AddRange(k);
                this.comboBoxKYear.Properties.Items.AddRange(n);
                // K starts on its last item and N on its first. The indexes are set before the
                // change handlers are attached, so these assignments do not trigger the N/K
                // exclusion logic.
                this.comboBoxKYear.SelectedIndex = this.comboBoxKYear.Properties.Items.Count - 1;
                this.comboBoxNYear.SelectedIndex = 0;
                this.comboBoxNYear.SelectedIndexChanged += new EventHandler(this.comboBoxNYear_SelectedIndexChanged);
                this.comboBoxKYear.SelectedIndexChanged += new EventHandler(this.comboBoxKYear_SelectedIndexChanged);
                // Both year combos end up enabled whenever a "103" curve was listed.
                this.comboBoxNYear.Enabled = true;
                this.comboBoxKYear.Enabled = true;
            }

        }


        /// <summary>
        /// 过滤成dictionary
        /// </summary>
        /// <param name="dataSet"></param>
        private Dictionary<string, Dictionary<float, Dictionary<string, float>>> FilterData(DataSet dataSet, bool isKeyYear)
        {
            // Builds curve title → term → date → value. Tables are read by the index of
            // _curvesFetch, so the DataSet has to hold one table per captured curve, in the same
            // order.
            Dictionary<String, Dictionary<float, Dictionary<string, float>>> dctSource = new Dictionary<string, Dictionary<float, Dictionary<string, float>>>();
            Dictionary<float, Dictionary<string, float>> remainDict;
            string name;
            float remainDay;
            string key;

            string remainDay2 = string.Empty;
            string minOptionDay;
            string putOptionDay;

            #region 将dataset中的table过滤成只有一条子线一个日期一个取值的内存结构
            for (int i = 0; i < this._curvesFetch.Count; i++)
            {
                if (dataSet.Tables[i] != null)
                {
                    string type = string.IsNullOrEmpty(this._curvesFetch[i].Type) ? string.Empty : "(" + this._curvesFetch[i].Type + ")";
                    name = this._curvesFetch[i].Name + type;
                    // Curves with the same Name and Type share one inner dictionary and merge
                    // their rows.
                    if (!dctSource.ContainsKey(name))
                    {
                        dctSource.Add(name, new Dictionary<float, Dictionary<string, float>>());
                    }
                    // With the key-year flag, GetBondBasic supplies a term list string. When that
                    // string is non-empty, only rows whose term text occurs inside it are kept:
                    // with "1,3,5", term 3 is kept and term 0.5 is dropped.
                    if (isKeyYear)
                    {
                        //转换成关键年期
                        this._parent.GetBondBasic(this._curvesFetch[i].Node, out remainDay2, out minOptionDay, out putOptionDay);
                    }

                    remainDict = dctSource[name];
                    foreach (DataRow dr in dataSet.Tables[i].Rows)
                    {
                        float.TryParse(dr[1].ToString(), out remainDay);
                        if (string.IsNullOrEmpty(remainDay2) || remainDay2.Contains(remainDay.ToString()))
                        {
                            if (!remainDict.ContainsKey(remainDay))
                            {
                                remainDict.Add(remainDay, new Dictionary<string, float>());
                            }
                            //获得日期
                            ushort oydays;
                            // The date serial is parsed as ushort, so only values in 0–65535
                            // parse; anything else becomes 0 before conversion to yyyy-MM-dd.
                            ushort.TryParse(dr[0].ToString(), out oydays);
                            key = DateTime.FromOADate(oydays).ToString("yyyy-MM-dd");

                            // The first value seen for a term and date is kept; later duplicates
                            // are ignored.
                            if (!remainDict[remainDay].ContainsKey(key))
                            {
                                float val; float.TryParse(dr[2].ToString(), out val);
                                remainDict[remainDay].Add(key, val);
                            }
                        }
                    }
                    // Orders terms and their dates before the next curve is processed.
                    this.DictionarySort(ref remainDict);
                }
            }
            #endregion

            return dctSource;
        }

        /// <summary>
        /// 根据Dictionary集合写csv文件
        /// </summary>
        /// <param name="source"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool WriteCsv(Dictionary<string, Dictionary<float, Dictionary<string, float>>> source, string file)
        {
            //判断是否存在文件夹 如果不存在则创建文件夹  
            if (!Directory.Exists(BASE_PATH))
            {
                // Ensures the temp BondData folder exists; the file path itself comes from the
                // caller.
                Directory.CreateDirectory(BASE_PATH);
            }

            Dictionary<float, Dictionary<string, float>> tempSource;
            string tempStr;
            bool isFirst;
            string remainDay;
            // UTF-8 output that overwrites any existing file.
            StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8);//设置为false不追加 覆盖原文件

            try
            {
                // Each curve writes its title line, a header "期限" followed by the dates of its
                // first term, then one line per term, e.g. term 1 with values 2.5 and 2.6 writes
                // "1年,2.5000,2.6000".
                foreach (string name in source.Keys)
                {
                    isFirst = true;
                    sw.WriteLine(name);

                    tempSource = source[name];
                    tempStr = "期限";//写关键期限
                    foreach (float key in tempSource.Keys)
                    {
                        remainDay = key + "年";
                        if (isFirst)
                        {
                            foreach (String k in tempSource[key].Keys)
                            {
                                tempStr = tempStr + "," + k;
                            }
                            sw.WriteLine(tempStr);
                            isFirst = false;
                        }
                        foreach (string k in tempSource[key].Keys)
                        {
                            float value = 1.23f;
                            float.TryParse(tempSource[key][k].ToString(), out value);
                            var val = value.ToString("f4");
                            remainDay = remainDay + "," + val;
                        }
                        sw.WriteLine(remainDay);
                    }
                }
                // Returns true after all curves are written and false on any exception; the writer
                // is disposed either way.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Dispose();
                }
            }
        }

        /// <summary>
        /// 按时间排序
        /// </summary>
        /// <param name="dict"></param>
        private void DictionarySort(ref Dictionary<float, Dictionary<string, float>> dict)
        {
            // Sorts terms ascending as floats, and each term's dates as yyyy-MM-dd strings, which
            // orders them chronologically. The same inner dictionaries are cleared and refilled in
            // sorted order rather than replaced.
            List<KeyValuePair<float, Dictionary<string, float>>> lst = new List<KeyValuePair<float, Dictionary<string, float>>>(dict);
            lst.Sort(delegate (KeyValuePair<float, Dictionary<string, float>> arg0, KeyValuePair<float, Dictionary<string, float>> arg1)
            {
                return arg0.Key.CompareTo(arg1.Key);
            });
            dict.Clear();

            //传入的dict集合为（float，（string，float））类型  期限-日期-值
            foreach (KeyValuePair<float, Dictionary<string, float>> kvp in lst)
            {
                List<KeyValuePair<string, float>> lst2 = new List<KeyValuePair<string, float>>(kvp.Value);
                lst2.Sort(delegate (KeyValuePair<string, float> arg0, KeyValuePair<string, float> arg1)
                {
                    return arg0.Key.CompareTo(arg1.Key);
                });
                kvp.Value.Clear();
                foreach (KeyValuePair<string, float> aa in lst2)
                {
                    kvp.Value.Add(aa.Key, aa.Value);
                }
                // Entries are re-added in sorted order, and the rebuilt dictionary's enumeration,
                // which WriteCsv uses to lay out rows and columns, follows that insertion order.
                dict.Add(kvp.Key, kvp.Value);
            }
        }

        private void FilterTreeNodes(TreeList treeList)
        {
        }
    }
}
