using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using QuateMex.Control;
using QuateMex.DataService;
using QuateMex.Entity;
using QuateMex.Util;

namespace QuateMex
{
    /// <summary>
    /// 数据浏览器（股票、债券、基金）：左侧为该类的指标树，双击指标即把它加为右侧表格的一列，
    /// 表格按证券代码列出全部证券的指标值。Parameters["modType"] 为 StockBrowser、BondBrowser 或 FundBrowser，
    /// 在 OnLoadIn 时读取。
    /// </summary>
    public class IndexBrowsersView : ControlBase, IndexDataCallBack
    {
        private string modType;
        private EnumIndicatorCategory indexType = EnumIndicatorCategory.STOCK;
        private readonly List<Indicator> indicators = new List<Indicator>();
        private DataTable indexData = new DataTable();
        private readonly object dataLock = new object();
        private readonly List<Indicator> waitingForRows = new List<Indicator>();

        public IndexBrowsersView()
        {
            InitializeComponent();
            this.indexTreeList.OnTreeListDoubleClick += new TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle(indexTreeList_OnTreeListDoubleClick);
            this.btnClear.Click += new EventHandler(btnClear_Click);
        }

        /// <summary>
        /// 当前浏览器的指标系统
        /// </summary>
        public EnumIndicatorCategory IndexType
        {
            get { return indexType; }
        }

        /// <summary>
        /// 表格的数据（证券代码 + 每个指标一列，列名为指标的NO）
        /// </summary>
        public DataTable IndexData
        {
            get { lock (dataLock) { return indexData; } }
        }

        /// <summary>
        /// 已加入表格的指标
        /// </summary>
        public List<Indicator> Indicators
        {
            get { return indicators; }
        }

        /// <summary>
        /// 按 Parameters["modType"] 选指标系统并加载指标树（类型改变时清空表格）
        /// </summary>
        public override void OnLoadIn(object sender, EventArgs e)
        {
            string type = Parameters != null && Parameters["modType"] != null ? Parameters["modType"].ToString() : "StockBrowser";
            if (type != modType)
            {
                modType = type;
                switch (type)
                {
                    case "BondBrowser":
                        indexType = EnumIndicatorCategory.BOND;
                        break;
                    case "FundBrowser":
                        indexType = EnumIndicatorCategory.FUND;
                        break;
                    default:
                        indexType = EnumIndicatorCategory.STOCK;
                        break;
                }
                ClearIndicators();
                this.indexTreeList.ShowMyIndicator = true;
                this.indexTreeList.BindToTreeList(indexType);
            }
            base.OnLoadIn(sender, e);
        }

        private void indexTreeList_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            AddIndicator(rows);
        }

        /// <summary>
        /// 把树中的指标（或“我的指标”中的自定义指标）加为表格的一列并取数；分类节点不加
        /// </summary>
        public void AddIndicator(BindingType rows)
        {
            Indicator indicator = null;
            if (rows.Entity is Indicator)
            {
                indicator = (Indicator)((Indicator)rows.Entity).Clone();
            }
            else if (rows.Entity is DefineIndicator)
            {
                indicator = new Indicator();
                indicator.CopyFromDefine((DefineIndicator)rows.Entity);
            }
            if (indicator == null)
            {
                return;
            }
            indicator.NO = StringContainsKey.Analyticalexpression(indicator.IndicatorName, GetColumnNames());
            if (indicator.FieldName == null)
            {
                indicator.FieldName = indicator.NO;    //自定义指标的计算结果放在以NO为名的列
            }
            indicators.Add(indicator);
            List<DataTransPara> paras = new List<DataTransPara>();
            lock (dataLock)
            {
                if (indicator.DefineIndicator != null && indexData.Rows.Count == 0)
                {
                    //自定义指标按表格已有的证券行计算：表格还没有行时先取它引用的指标（只用来列出证券），行到了再计算
                    waitingForRows.Add(indicator);
                    foreach (Indicator sub in indicator.DefineIndicator.IdList)
                    {
                        paras.Add(ParaOf(sub));
                    }
                }
                else
                {
                    paras.Add(ParaOf(indicator));
                }
            }
            List<int> requests = new List<int>();
            IndexDataService.GetIndexData(paras, this, indexType, true, ref requests);
        }

        private static DataTransPara ParaOf(Indicator indicator)
        {
            DataTransPara para = new DataTransPara();
            para.DataSourceEngName = indicator.DataSourceEngName;
            para.IndicatorList.Add(indicator);
            return para;
        }

        private string GetColumnNames()
        {
            List<string> names = new List<string>();
            foreach (Indicator ix in indicators)
            {
                names.Add("{" + ix.NO + "}");
            }
            return string.Join("+", names.ToArray());
        }

        private void ClearIndicators()
        {
            indicators.Clear();
            lock (dataLock)
            {
                waitingForRows.Clear();
                indexData = new DataTable("IndexBrowser");
                indexData.Columns.Add(KeyField, typeof(string));
                indexData.PrimaryKey = new DataColumn[] { indexData.Columns[KeyField] };
            }
            ShowData();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearIndicators();
        }

        private string KeyField
        {
            get { return indexType == EnumIndicatorCategory.BOND ? "BONDCODE" : "SECURITYCODE"; }
        }

        #region IndexDataCallBack
        /// <summary>
        /// 取回的数据并入表格：按证券代码合并，值放在指标NO的列
        /// </summary>
        public void GetIndexDataCompleted(GridBindingData gbd)
        {
            if (gbd == null || gbd.GridBindingDataSet == null)
            {
                return;
            }
            List<Indicator> waiting = new List<Indicator>();
            lock (dataLock)
            {
                DataTable merged = indexData.Copy();
                foreach (DataTable table in gbd.GridBindingDataSet.Tables)
                {
                    if (!table.Columns.Contains(KeyField))
                    {
                        continue;
                    }
                    foreach (GridColumnUnit unit in ColumnsOf(gbd, table))
                    {
                        if (unit.ColumnNO == KeyField || !table.Columns.Contains(unit.FieldName ?? string.Empty))
                        {
                            continue;
                        }
                        bool shown = indicators.Exists(ix => ix.NO == unit.ColumnNO);    //否则是自定义指标引用的指标，只取证券行
                        if (shown && !merged.Columns.Contains(unit.ColumnNO))
                        {
                            merged.Columns.Add(unit.ColumnNO, table.Columns[unit.FieldName].DataType);
                        }
                        foreach (DataRow source in table.Rows)
                        {
                            string code = Convert.ToString(source[KeyField]);
                            DataRow target = merged.Rows.Find(code);
                            if (target == null)
                            {
                                target = merged.NewRow();
                                target[KeyField] = code;
                                merged.Rows.Add(target);
                            }
                            if (shown)
                            {
                                target[unit.ColumnNO] = source[unit.FieldName];
                            }
                        }
                    }
                }
                indexData = merged;
                if (merged.Rows.Count > 0)
                {
                    waiting = new List<Indicator>(waitingForRows);
                    waitingForRows.Clear();
                }
            }
            ShowData();
            foreach (Indicator indicator in waiting)
            {
                List<int> requests = new List<int>();
                IndexDataService.GetIndexData(new List<DataTransPara> { ParaOf(indicator) }, this, indexType, true, ref requests);
            }
        }

        private static List<GridColumnUnit> ColumnsOf(GridBindingData gbd, DataTable table)
        {
            List<GridColumnUnit> units = new List<GridColumnUnit>();
            if (gbd.GridBindingHashList != null)
            {
                foreach (GridBindingHash hash in gbd.GridBindingHashList)
                {
                    if ((hash.DataTableName == table.TableName || gbd.GridBindingDataSet.Tables.Count == 1) && hash.GridColumnUnitList != null)
                    {
                        units.AddRange(hash.GridColumnUnitList);
                    }
                }
            }
            return units;
        }

        public void AfterReceiveIndexData(int requestID)
        {
        }

        public void ShowIndexDataError(string msg, int requestID)
        {
            LogWriter.Write("数据浏览器", msg, LogScope.Error);
        }
        #endregion

        private void ShowData()
        {
            if (this.InvokeRequired)
            {
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke(new MethodInvoker(ShowData));
                }
                return;
            }
            DataTable data = IndexData;
            this.gridView.Columns.Clear();
            this.gridControl.DataSource = data;
            this.lblCount.Text = string.Format("共 {0} 条", data.Rows.Count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer;
        private QuateMex.Control.IndexTreeList indexTreeList;
        private System.Windows.Forms.Panel panelTop;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.LabelControl lblCount;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.indexTreeList = new QuateMex.Control.IndexTreeList();
            this.panelTop = new System.Windows.Forms.Panel();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.lblCount = new DevExpress.XtraEditors.LabelControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.indexTreeList);
            this.splitContainer.Panel2.Controls.Add(this.gridControl);
            this.splitContainer.Panel2.Controls.Add(this.panelTop);
            this.splitContainer.Size = new System.Drawing.Size(900, 600);
            this.splitContainer.SplitterDistance = 240;
            // 
            // indexTreeList
            // 
            this.indexTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexTreeList.Name = "indexTreeList";
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lblCount);
            this.panelTop.Controls.Add(this.btnClear);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(650, 32);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(6, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(80, 24);
            this.btnClear.Text = "清空指标";
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(100, 9);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(120, 14);
            this.lblCount.Text = "双击左侧指标加入表格";
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView });
            // 
            // gridView
            // 
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.Editable = false;
            // 
            // IndexBrowsersView
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = "IndexBrowsersView";
            this.Size = new System.Drawing.Size(900, 600);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
