/*
 * Shows a modal grid that compares a set of indicators across blocks. Each indicator is one row,
 * with a fixed left band for the indicator caption and the blocks picked in a tree, and one band
 * per base block holding an indicator-value column and a deviation column. On grid load the view
 * columns are built first, the DataTable is derived from them, and a worker thread requests
 * base-block data. Each completed request is merged into a copy of the table, swapped in under
 * dataLock and redrawn on the UI thread. Picking new base blocks rebuilds bands and data columns
 * on the UI thread, then requests data again, while a static map shared by all instances tracks
 * outstanding requests so their progress indicators can be closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CyriTo;
using QuateMex.DataService;
using QuateMex.Entity;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.Utils;
using QuateMex.Util;
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using LanraVel;
using DraviNix;

namespace PelveNor
{
    /// <summary>
    /// 板块对比：按板块对比指标值及偏离度。
    /// </summary>
    public class BlockComparison : EMBaseForm, IndexDataCallBack
    {
        private DevExpress.XtraBars.BarManager barManager1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraBars.BarButtonItem barcompare;
        private DevExpress.XtraBars.BarButtonItem barExport;
        private WellaNia.XtraEditors.EMSimpleButton btnClose;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridView1;

        /// <summary>
        /// 表格数据源
        /// </summary>
        private DataTable dtSource;
        private string secucode;

        /// <summary>
        /// 全部数据接收处理
        /// </summary>
        private AcceptIndexHandle allDataAcceptIndexHandle;

        /// <summary>
        /// 容器组件
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 声明任务锁
        /// </summary>
        private static Dictionary<int, int> requests = new Dictionary<int, int>();

        /// <summary>
        /// 指标参数服务
        /// </summary>
        private IndexParaService indexParaService = new IndexParaService();

        /// <summary>
        /// 多选板块列表树
        /// </summary>
        private TreeListMultiSelection muttiSelection = null;

        /// <summary>
        /// 布局列
        /// </summary>
        private GridBand bandedGridColumn = null;

        /// <summary>
        /// 表示全部
        /// </summary>
        private string ALLACODE = "001004";

        /// <summary>
        /// 沪深300的编码
        /// </summary>
        private string HS300CODE = "009006195";
        /// <summary>
        /// Caption of the value sub-column in each base-block band.
        /// </summary>
        string sPLZ = "指标值";
        /// <summary>
        /// Caption of the deviation sub-column in each base-block band.
        /// </summary>
        string sPLD = "偏离度(%)";
        /// <summary>
        /// Set to true by the completion, error and all-data callbacks.
        /// </summary>
        private bool isDefaultGetDate = true;

        /// <summary>
        /// Counts how often each block id has been added as a band; the count is appended to field
        /// names, so a block removed and re-added gets new column names, e.g.
        /// "001004_indicatorvalue1" then "001004_indicatorvalue2".
        /// </summary>
        private Dictionary<string, int> dicIdList = null;
        /// <summary>
        /// Maps an indicator caption, as built in SetData, to its numeric format string;
        /// RefrshDataForControl looks each row up by the text in its first cell, so indicators with
        /// the same caption share the last format stored.
        /// </summary>
        private Dictionary<String, String> dicFormat = new Dictionary<String, String>();
        /// <summary>
        /// Indicators to compare; enumeration order sets the row order in SetData and the order of
        /// request parameters in GetDate.
        /// </summary>
        Dictionary<string, Indicator> _selectecIndicator = new Dictionary<string, Indicator>();
        /// <summary>
        /// Application service used to reach the main form that owns and shows this dialog.
        /// </summary>
        IApp _app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Codes of the base blocks currently shown as bands; joined with commas it is the code
        /// list sent with each data request, and OperatorDelete keeps it in step with the bands and
        /// data columns.
        /// </summary>
        List<string> selectedIdList = new List<string>();

        /// <summary>
        /// Used with BeginInvoke so ShowForm runs on the main form's UI thread.
        /// </summary>
        public delegate void ShowDetailFormDelegate();

        /// <summary>
        /// 构造器
        /// </summary>
        public BlockComparison()
        {
            InitializeComponent();
            this.MinimizeBox = false;

            // The all-data handler receives results whose GetAll flag is set; its event only
            // updates isDefaultGetDate here.
            allDataAcceptIndexHandle = new AcceptIndexHandle();
            allDataAcceptIndexHandle.AcceptCallBackEvent += AcceptAllIndexHandle_AcceptCallBackEvent;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mSelection">板块多选集合</param>
        /// <param name="indicators">指标列表</param>
        public BlockComparison(TreeListMultiSelection mSelection, Dictionary<string, Indicator> indicators)
            : this()
        {
            // Both must be set before the grid loads: InitGridView adds one column per selected
            // node and SetData reads values from the first selected node; the parameterless
            // constructor leaves the selection null and the indicator map empty.
            muttiSelection = mSelection;
            this._selectecIndicator = indicators;
        }


        /// <summary>
        /// 功能:表格加载时构造表格并获取数据。
        /// </summary>
        /// <param name="sender">该方法所在的对象</param>
        /// <param name="e">该方法的参数</param>
        private void gridControl1_Load(object sender, EventArgs e)
        {
            // Order matters: InitGridView creates the view columns, SetData builds the DataTable
            // columns from them, and GetDate sends selectedIdList, which InitGridView seeds with
            // the two default base blocks.
            AddIcon();
            InitGridView();
            SetData();// 构造表
            // The shared static IndexDataService map is reset for this form; it is cleared again
            // once the static request map becomes empty.
            if (IndexDataService.dicTalbeNameIndicatorNo == null)
                IndexDataService.dicTalbeNameIndicatorNo = new Dictionary<string, string>();
            IndexDataService.dicTalbeNameIndicatorNo.Clear();
            // The request runs on a worker thread so the dialog stays responsive; results come
            // back through GetIndexDataCompleted.
            System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ThreadStart(GetDate));
            thr.Start();
        }

        /// <summary>
        /// 显示板块对比
        /// </summary>
        private void ShowForm()
        {
            // Modal and owned by the main form; ShowBlockComparisonForm calls this on the main
            // form's thread.
            this.ShowDialog(_app.MainForm);
        }

        /// <summary>
        /// 添加图标
        /// </summary>
        private void AddIcon()
        {
            barcompare.Glyph = StartService.AnalysisStartService.GetIcon("barcompare", new Point(352, 16), new Size(16, 16));
            barExport.Glyph = StartService.AnalysisStartService.GetIcon("barExport", new Point(16, 0), new Size(16, 16));

        }
        /// <summary>
        /// 初始化GridView
        /// </summary>
        private void InitGridView()
        {
            // The first band is fixed to the left and holds the indicator-name column plus one
            // column per selected tree node, whose field name is the node's ID and caption its
            // NAME; these columns get an empty Tag, so OperatorDelete never matches them.
            bandedGridColumn = new GridBand();
            bandedGridView1.Bands.Add(bandedGridColumn);
            bandedGridView1.OptionsView.ColumnAutoWidth = false;
            //指标名称
            BandedGridColumn column = CreateBandedGridColumn("IndexName", "指标名称", "");
            column.Width = 100;
            bandedGridColumn.Columns.Add(column);
            if (muttiSelection != null)
            {
                //板块名称
                foreach (TreeListNode item in muttiSelection)
                {
                    column = CreateBandedGridColumn(item.GetValue("ID").ToString(), item.GetValue("NAME").ToString(), "");
                    column.Width = 100;
                    bandedGridColumn.Columns.Add(column);
                }
            }
            bandedGridColumn.Width = 200;
            bandedGridColumn.Fixed = FixedStyle.Left;//固定表格
            // View column order is therefore: indicator name, the selected blocks, then two
            // columns per base block; SetData and OperatorDelete depend on this order.
            AddBandGridColumn(this.ALLACODE, "全部A股", true);
            AddBandGridColumn(this.HS300CODE, "沪深300", true);
            // Appended, so the two defaults lead the code list requested by GetDate.
            selectedIdList.Add(ALLACODE);
            selectedIdList.Add(HS300CODE);
        }
        /// <summary>
        /// 添加列
        /// </summary>
        /// <param name="id">ID编码</param>
        /// <param name="caption">标题</param>
        /// <param name="isBase">是否是基础板块</param>
        private void AddBandGridColumn(string id, string caption, bool isBase)
        {
            // The first add of an id stores 1; each later add of the same id bumps the stored
            // count, e.g. a second add gives 2 and field names ending in "2".
            int count = 1;
            if (dicIdList == null)
            {
                dicIdList = new Dictionary<string, int>();
            }
            if (dicIdList.ContainsKey(id))
            {
                count = dicIdList[id] + 1;
                dicIdList[id] = count;

            }
            else
            {
                dicIdList.Add(id, count);
            }
            // The band's Tag holds the block id so OperatorDelete can find and remove it; with
            // isBase false the band gets a caption and Tag but no columns.
            GridBand bandColumn = bandedGridView1.Bands.Add();
            bandColumn.Caption = caption;
            bandColumn.Tag = id;
            if (isBase)
            {
                bandColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                //指标值
                BandedGridColumn column = CreateBandedGridColumn(id + "_indicatorvalue" + count, sPLZ, id);
                column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                column.DisplayFormat.FormatString = "#,##0.00";
                bandColumn.Columns.Add(column);
                //偏离度
                BandedGridColumn column_plz2 = CreateBandedGridColumn(id + "_pianlidu" + count, sPLD, id);
                bandColumn.Columns.Add(column_plz2);

            }
        }
        /// <summary>
        /// 创建列
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="caption">显示名称</param>
        /// <param name="id">板块ID</param>
        /// <returns>列</returns>
        private BandedGridColumn CreateBandedGridColumn(string fieldName, string caption, string id)
        {
            BandedGridColumn column = new BandedGridColumn();
            column.FieldName = fieldName;
            column.Caption = caption;
            column.Visible = true;
            column.AppearanceHeader.Options.UseTextOptions = true;
            // Only the indicator-name column keeps text formatting; every other column shows
            // numbers with "#,##0.00", e.g. 1234.5 as "1,234.50".
            if (fieldName == "IndexName")
            {
                column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;//标题名称居中

            }
            else
            {
                //设置数据类型
                column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                column.DisplayFormat.FormatString = "#,##0.00";
                //标题名称右对齐
                bandedGridColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            }
            // Tag is the block id for base-block columns and empty for the fixed band's columns.
            column.Tag = id;
            return column;
        }
        /// <summary>
        /// 功能:构造表格数据。
        /// </summary>
        private void SetData()
        {
            //初始化构造表
            dtSource = new DataTable();
            // One DataTable column per view column, named by its field name: index 0 (indicator
            // name) is a string and the rest are doubles, so data columns mirror the view order.
            for (int i = 0; i < bandedGridView1.Columns.Count; i++)
            {
                if (i == 0)
                {
                    dtSource.Columns.Add(bandedGridView1.Columns[i].FieldName, typeof(string));
                }
                else
                {
                    dtSource.Columns.Add(bandedGridView1.Columns[i].FieldName, typeof(double));
                }
            }
            // The static maps from indicator NO to row index and to format string are rebuilt
            // here; Dictionary.Add throws if two indicators share a NO.
            if (IndexDataService.dicIndicatorRowNo == null)
                IndexDataService.dicIndicatorRowNo = new Dictionary<string, int>();
            IndexDataService.dicIndicatorRowNo.Clear();
            IndexDataService.dicIndicaotorFormatType.Clear();
            // Starts at -1 so the first indicator maps to row 0, the second to row 1, matching the
            // order rows are added below.
            int indCount = -1;
            DataRow dr;
            foreach (Indicator item in this._selectecIndicator.Values)
            {
                dr = dtSource.NewRow();
                indCount++;
                IndexDataService.dicIndicatorRowNo.Add(item.NO, indCount);
                // 新增格式化显示
                string formatType = "N2";

                if (!String.IsNullOrEmpty(item.ShowFormat))
                {
                    LanraVel.FormatType ft = LanraVel.JSONHelper.DeserializeObject<LanraVel.FormatType>(item.ShowFormat);
                    if (ft != null)
                    {
                        formatType = ft.Type;
                    }
                }
                IndexDataService.dicIndicaotorFormatType.Add(item.NO, formatType);
                // The caption joins parameter text with line breaks and is also the row's first
                // cell, which RefrshDataForControl uses as the key into dicFormat.
                string indexName = indexParaService.GetParaCaption(item, "\r\n");
                if (!dicFormat.ContainsKey(indexName))
                {
                    dicFormat.Add(indexName, formatType);
                }
                else
                {
                    dicFormat[indexName] = formatType;
                }

                dr["IndexName"] = indexName;
                double x = 0;
                // Column 1 is the first selected block; its value is read from that tree node's
                // column named by the indicator NO, and a DBNull value leaves the cell empty.
                if (muttiSelection[0].GetValue(item.NO) != System.DBNull.Value)
                {
                    x = Convert.ToDouble(muttiSelection[0].GetValue(item.NO));
                    dr[1] = x.ToString(formatType);
                }
                dtSource.Rows.Add(dr);
            }
            // Wrapping the rebind in BeginUpdate/EndUpdate makes the grid redraw once.
            this.gridControl1.BeginUpdate();
            this.gridControl1.DataSource = dtSource;
            this.gridControl1.EndUpdate();
        }
        /// <summary>
        /// 显示指标详细窗体
        /// </summary>
        public void ShowBlockComparisonForm()
        {
            // Without a main form nothing is shown; BeginInvoke returns at once and ShowForm runs
            // later on the main form's thread.
            if (_app.MainForm != null)
            {
                _app.MainForm.BeginInvoke(new ShowDetailFormDelegate(ShowForm));
            }
        }

        /// <summary>
        /// 对行号列绘制行头(设置行头前缀)
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">绘制事件参数</param>
        private void bandedGridView1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Numbers data rows from 1, e.g. row handle 0 shows "1"; negative handles keep their
            // default text.
            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                }
            }
        }

        /// <summary>
        /// 选择基础板块
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void barcompare_ItemClick(object sender, ItemClickEventArgs e)
        {
            //执行多选基础板块

            //选择基础板块
            BaseBlock baseBlock = new BaseBlock(selectedIdList);
            // The dialog receives the current base-block codes; on OK its checked nodes become the
            // new full selection, and cancel changes nothing.
            if (baseBlock.ShowDialog() == DialogResult.OK)
            {
                Dictionary<string, TreeListNode> dicNodeList = baseBlock.CheckedNodeList;
                baseBlock = null;
                AddBaseBlock(dicNodeList);

            }
        }

        /// <summary>
        /// 导出到Excel
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void barExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Works on a copy so renaming the table does not touch the bound source.
            DataTable dtSrc = this.gridControl1.DataSource as DataTable;
            DataTable dt = dtSrc.Copy();
            // The header HTML has two rows: every band caption in a cell spanning two columns,
            // whatever the band's column count, then one cell per view column caption.
            string spanFormat = "<td colspan='2'>{0}</td>";
            StringBuilder sb = new StringBuilder();
            sb.Append("<table><tr>");
            for (int index = 0; index < bandedGridView1.Bands.Count; index++)
            {
                sb.Append(string.Format(spanFormat, bandedGridView1.Bands[index].Caption));
            }
            sb.Append("</tr><tr>");
            string columnFormat = "<td colspan='1'>{0}</td>";
            for (int index = 0; index < bandedGridView1.Columns.Count; index++)
            {
                sb.Append(string.Format(columnFormat, bandedGridView1.Columns[index].Caption));
            }
            sb.Append("</tr></table>");
            dt.TableName = "板块对比";
            ClientCallBack.GetInstance().ExportService.ExportDataViewToExcel(dt.DefaultView, sb.ToString(), "板块对比");
        }


        /// <summary>
        /// 委托：删除block
        /// </summary>
        private delegate void DeleteBlock(Dictionary<string, TreeListNode> dicNodeList);

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 选择基础板块
        /// </summary>
        /// <param name="dicNodeList">本次选择的基础板块集合</param>
        private void AddBaseBlock(Dictionary<string, TreeListNode> dicNodeList)
        {
            // 解决添加板块卡顿问题
            // 修改将删除列和清空数据放在View中
            if (dicNodeList == null || dicNodeList.Count == 0 || bandedGridColumn == null)
                return;

            // Reached only with a non-empty selection after InitGridView has created the fixed
            // band. OperatorDelete edits view columns and the table, so it runs through Invoke on
            // the form's thread; Invoke waits, so the new request below starts only after bands
            // and data columns match the selection.
            this.Invoke(new DeleteBlock(OperatorDelete), new object[] { dicNodeList });


            //线程处理
            System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ThreadStart(GetDate));

            // GetDate re-requests every code in selectedIdList, not just new ones, so all
            // base-block bands are refilled.
            thr.Start();
        }

        /// <summary>
        /// Brings bands, view columns, data columns and selectedIdList in line with the new
        /// selection. Example: list [A, H, X] and new selection {A, Y}: H and X lose their columns,
        /// bands and "H_"/"X_" data columns and leave the list; Y is then added with fields
        /// "Y_indicatorvalue1" and "Y_pianlidu1", giving [A, Y].
        /// </summary>
        private void OperatorDelete(Dictionary<string, TreeListNode> dicNodeList)
        {
            // Held so a result merge in GetIndexDataCompleted cannot swap dtSource while columns
            // are being removed or added.
            lock (dataLock)
            {
            // Maps each checked node's ID to its Name, read by the column names "ID" and "Name".
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (TreeListNode node in dicNodeList.Values)
            {
                dic.Add(node.GetValue("ID").ToString(), node.GetValue("Name").ToString());
            }

            //基础板块集合
            List<string> lst = new List<string>();//清空基础板块集合(除了base 300之外);
            // Any previously selected code missing from the new selection is dropped, the two
            // defaults included.
            for (int i = 0; i < selectedIdList.Count; i++)
            {
                if (!dic.ContainsKey(selectedIdList[i]))
                {
                    // j starts at 2, past the indicator-name and first-block columns, and steps
                    // back after each RemoveAt so the column shifted into that slot is checked
                    // too.
                    for (int j = 2; j < bandedGridView1.Columns.Count; j++)
                    {
                        if (bandedGridView1.Columns[j].Tag != null && selectedIdList[i] == bandedGridView1.Columns[j].Tag.ToString())
                        {
                            lst.Add(selectedIdList[i]);
                            bandedGridView1.Columns.RemoveAt(j--);
                        }
                    }
                    // Band 0 is the fixed left band and is never removed.
                    for (int j = 1; j < bandedGridView1.Bands.Count; j++)
                    {
                        if (bandedGridView1.Bands[j].Tag != null && selectedIdList[i] == bandedGridView1.Bands[j].Tag.ToString())
                        {
                            bandedGridView1.Bands.RemoveAt(j--);
                        }
                    }


                    // Data columns are matched by the "id_" prefix, which catches every counter
                    // suffix of that block.
                    for (int j = 2; j < dtSource.Columns.Count; j++)
                    {
                        if (dtSource.Columns[j].ColumnName.StartsWith(selectedIdList[i] + "_"))
                        {
                            dtSource.Columns.RemoveAt(j--);
                        }
                    }
                    // i steps back so the code that moves into this slot is not skipped.
                    selectedIdList.Remove(selectedIdList[i--]);
                }

            }
            //添加新选择的板块
            foreach (string id in dic.Keys)
            {
                // Codes already shown keep their bands and data; only new ones get a band, with
                // field names using the next count from dicIdList.
                if (!selectedIdList.Contains(id))
                {
                    AddBandGridColumn(id, dic[id], true);
                    selectedIdList.Add(id);
                }
            }

            // 刷新ColumnView时， 新columns有可能无新列，此处避免数据没有列。
            if ((bandedGridView1.Columns.Count > dtSource.Columns.Count))
            {
                // Adds, as doubles, the data columns for view columns appended beyond the current
                // table width; the Contains check avoids adding a name twice.
                for (int i = dtSource.Columns.Count; i < bandedGridView1.Columns.Count; i++)
                {
                    if (!dtSource.Columns.Contains(bandedGridView1.Columns[i].FieldName))
                        dtSource.Columns.Add(bandedGridView1.Columns[i].FieldName, typeof(double));
                }
            }
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        private void GetDate()
        {
            // Exceptions are logged and swallowed; in that case no progress indicator is started.
            try
            {
                List<int> missionIDArray = new List<int>();
                var lstpara = new List<DataTransPara>();
                DataTransPara param;
                // One parameter set per indicator, each carrying its data source name, parameters
                // and that single indicator.
                foreach (Indicator item in _selectecIndicator.Values)
                {
                    param = new DataTransPara();
                    param.DataSourceEngName = item.DataSourceEngName;
                    param.IndicatorParameters = item.ParaMeters;
                    param.IndicatorList.Add(item);
                    lstpara.Add(param);
                }
                EnumIndicatorCategory type = EnumIndicatorCategory.BLOCK;
                // E.g. with only the defaults selected this sends "001004,009006195".
                string sGetSecucode = string.Join(",", selectedIdList.ToArray());
                // Fills missionIDArray with the request ids it started; results arrive later
                // through this form's IndexDataCallBack methods.
                IndexDataService.GetIndexData(lstpara, this, type, false, ref missionIDArray, sGetSecucode);

                // requests is static, so it is locked against the callbacks and other instances;
                // each request id is mapped to a new progress-indicator id so the callbacks can
                // close it.
                lock (requests)
                {
                    if (missionIDArray.Count > 0)
                    {
                        for (int i = 0; i < missionIDArray.Count; i++)
                        {
                            int id = -1;
                            TaskHelper.StartProgress(ref id);
                            requests[missionIDArray[i]] = id;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogWriter.Write("板块数据浏览器获取数据：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Special);
            }

        }
        /// <summary>
        /// 回调委托：刷新列表
        /// </summary>
        private delegate void RefreshData();
        /// <summary>
        /// 刷新grid数据
        /// </summary>
        private void RefrshDataForControl()
        {
            // Runs on the UI thread through Invoke from GetIndexDataCompleted.
            string indexName;
            lock (dataLock)
            {

            // For each row, takes the format stored for its caption in dicFormat and writes each
            // non-null, non-DBNull cell after column 0 back as that formatted value; rows whose
            // caption has no format are left unchanged.
            foreach (DataRow dr in dtSource.Rows)
            {
                indexName = dr.ItemArray[0].ToString();
                for (int j = 1; j < dr.ItemArray.Length; j++)
                {
                    if (dr.ItemArray[j] != null)
                    {
                        if (dr.ItemArray[j] == System.DBNull.Value)
                            continue;
                        double value = Convert.ToDouble(dr.ItemArray[j]);
                        if (dicFormat.ContainsKey(indexName))
                        {
                            dr[j] = value.ToString(dicFormat[indexName]);
                        }

                    }

                }
            }
            // Rebinding is needed because GetIndexDataCompleted replaces dtSource with a different
            // table object.
            this.gridControl1.BeginUpdate();
            this.gridControl1.DataSource = dtSource;
            this.gridControl1.EndUpdate();
            }
        }
        /// <summary>
        /// The received table is not used; while the form is alive and has a handle this only sets
        /// isDefaultGetDate.
        /// </summary>
        void AcceptAllIndexHandle_AcceptCallBackEvent(DataTable accept)
        {
            if (base.IsDisposed)
            {

                return;
            }
            if (!base.IsDisposed && base.IsHandleCreated)
            {
                isDefaultGetDate = true;
            }
        }

        #region IndexDataCallBack 成员

        /// <summary>
        /// Empty; results are handled in GetIndexDataCompleted.
        /// </summary>
        public void AfterReceiveIndexData(int requestID)
        {

        }


        /// <summary>
        /// Called per completed request. Results flagged GetAll go to the all-data handler; others
        /// are merged into a copy of dtSource that then replaces it, and the grid is rebound
        /// through Invoke. Either way the request's progress indicator is then closed and its entry
        /// removed.
        /// </summary>
        public void GetIndexDataCompleted(GridBindingData gbd)
        {
            if (base.IsDisposed)
            {

                return;
            }
            if (gbd.GetAll)
            {
                this.allDataAcceptIndexHandle.InsertIndexData(gbd);
            }
            else
            {
                // dataLock stops two results, or a result and OperatorDelete, from working on
                // dtSource at once; each merge starts from the table left by the previous one.
                lock (dataLock)
                {
                    DataTable oldData = null;
                    List<string> columnNoList = new List<string>();


                    lock (dtSource)
                    {
                        // The merge works on a copy; the bound table is replaced only once the
                        // merge is done.
                        oldData = dtSource.Copy();
                    }
                    // Gathers column numbers of returned units other than the two code fields; if
                    // reading them throws, the error is logged and the method returns at once, so
                    // neither the merge nor the progress cleanup below runs for this result.
                    if (gbd != null && gbd.GridBindingDataSet.Tables.Count > 0)
                    {
                        // 板块对比   新增的基础板块覆盖原有的板块值数据
                        try
                        {
                            List<GridColumnUnit> GridColumnUnitList;
                            foreach (GridBindingHash GridBindingHashList in gbd.GridBindingHashList)
                            {
                                GridColumnUnitList = GridBindingHashList.GridColumnUnitList;
                                for (int index = 0; index < GridColumnUnitList.Count; index++)
                                {
                                    GridColumnUnit columnUnit = GridColumnUnitList[index];
                                    if (columnUnit.FieldName != "BONDCODE" && columnUnit.FieldName != "SECURITYCODE")
                                    {
                                        lock (columnNoList)
                                        {
                                            columnNoList.Add(columnUnit.ColumnNO);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write("板块对比：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Special);
                            return;
                        }
                    }

                    // Merges the new block values into the copy of the table as it stood before
                    // this result.
                    IndexDataService.MergeIndexDataForBlockDuiBi(gbd, oldData, EnumIndicatorCategory.BLOCK);
                    lock (dtSource)
                    {
                        // The replaced table is disposed and the merged copy becomes dtSource.
                        if (dtSource != null)
                            dtSource.Dispose();
                        dtSource = oldData;
                    }
                }
                // This sits outside the dataLock block: RefrshDataForControl takes the same lock
                // on the UI thread and Invoke waits for it, so calling it while still holding the
                // lock would block both threads.
                if (!base.IsDisposed && base.IsHandleCreated)
                {
                    base.Invoke(new RefreshData(this.RefrshDataForControl));
                    isDefaultGetDate = true;
                }
            }

            // Closes this request's progress indicator; once no request from any instance is
            // outstanding, the shared indicator-to-table map is cleared.
            lock (requests)
            {
                if (requests.ContainsKey(gbd.RequestID))
                {
                    TaskHelper.CloseProgress(requests[gbd.RequestID]);
                    requests.Remove(gbd.RequestID);
                }
                if (requests.Count == 0)
                {
                    IndexDataService.dicTalbeNameIndicatorNo.Clear();
                }
            }
        }

        public DataTable IndexData
        {
            // Returns a new empty table on each call.
            get { return new DataTable(); }
        }

        public QuateMex.Util.EnumIndicatorCategory IndexType
        {
            // Marks this receiver as a block-category consumer.
            get { return EnumIndicatorCategory.BLOCK; }
        }

        /// <summary>
        /// Tells the all-data handler to drop this request, then closes its progress indicator,
        /// shows the message with the request id and forgets the request.
        /// </summary>
        public void ShowIndexDataError(string msg, int requestID)
        {
            this.allDataAcceptIndexHandle.IgnoreIndexData(requestID);
            lock (requests)
            {
                if (requests.ContainsKey(requestID))
                {
                    TaskHelper.CloseProgress(requests[requestID]);
                    TaskHelper.ShowWaste("板块对比：" + requestID.ToString() + "发生错误" + "\r\n" + msg, requests[requestID]);
                    requests.Remove(requestID);

                }
                isDefaultGetDate = true;
            }
        }

        #endregion
        #region  释放空间

        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components before the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barcompare = new DevExpress.XtraBars.BarButtonItem();
            this.barExport = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.btnClose = new WellaNia.XtraEditors.EMSimpleButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barcompare,
            this.barExport});
            this.barManager1.MaxItemId = 2;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barcompare),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExport)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.Hidden = true;
            this.bar1.OptionsBar.RotateWhenVertical = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // barcompare
            // 
            this.barcompare.Caption = "选择基准板块";
            this.barcompare.Id = 0;
            this.barcompare.Name = "barcompare";
            this.barcompare.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barcompare.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barcompare_ItemClick);
            // 
            // barExport
            // 
            this.barExport.Caption = "导出到Excel";
            this.barExport.Id = 1;
            this.barExport.Name = "barExport";
            this.barExport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barExport_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(920, 29);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 483);
            this.barDockControlBottom.Size = new System.Drawing.Size(920, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 29);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 454);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(920, 29);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 454);
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 29);
            this.gridControl1.MainView = this.bandedGridView1;
            this.gridControl1.MenuManager = this.barManager1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(920, 454);
            this.gridControl1.TabIndex = 4;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bandedGridView1});
            this.gridControl1.Load += new System.EventHandler(this.gridControl1_Load);
            // 
            // bandedGridView1
            // 
            this.bandedGridView1.GridControl = this.gridControl1;
            this.bandedGridView1.IndicatorWidth = 40;
            this.bandedGridView1.Name = "bandedGridView1";
            this.bandedGridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.bandedGridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.bandedGridView1.OptionsBehavior.Editable = false;
            this.bandedGridView1.OptionsCustomization.AllowColumnMoving = false;
            this.bandedGridView1.OptionsCustomization.AllowFilter = false;
            this.bandedGridView1.OptionsCustomization.AllowGroup = false;
            this.bandedGridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.bandedGridView1.OptionsCustomization.AllowSort = false;
            this.bandedGridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.bandedGridView1.OptionsFilter.AllowFilterEditor = false;
            this.bandedGridView1.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.bandedGridView1.OptionsMenu.EnableColumnMenu = false;
            this.bandedGridView1.OptionsMenu.EnableFooterMenu = false;
            this.bandedGridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.bandedGridView1.OptionsView.ShowGroupPanel = false;
            this.bandedGridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.bandedGridView1_CustomDrawRowIndicator);
            this.bandedGridView1.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            this.bandedGridView1.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            this.bandedGridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.bandedGridView1.Appearance.FocusedRow.Options.UseForeColor = true;
            this.bandedGridView1.Appearance.SelectedRow.Options.UseBackColor = true;
            this.bandedGridView1.Appearance.SelectedRow.Options.UseForeColor = true;
            this.bandedGridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.bandedGridView1.Appearance.SelectedRow.BackColor = EMColor.TableSelectedRowBackColor;
            this.bandedGridView1.Appearance.SelectedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            this.bandedGridView1.Appearance.HideSelectionRow.BackColor = EMColor.TableHideSelectionRowBackColor;
            this.bandedGridView1.Appearance.HideSelectionRow.ForeColor = EMColor.TableHideSelectionRowForeColor;
            this.bandedGridView1.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.bandedGridView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.bandedGridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.bandedGridView1.OptionsView.EnableAppearanceOddRow = true;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.EMName = null;
            this.btnClose.Location = new System.Drawing.Point(60, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 28);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel2MinSize = 32;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnClose);
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridControl1);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.SplitterDistance = 670;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // BlockComparison
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(920, 483);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "BlockComparison";
            this.Text = "板块对比";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
        /*处理同时返回多个requestid的数据*/
        private object dataLock = new object();//数据合并加锁
    }
}
