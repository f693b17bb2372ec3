/*
 * Hosts an index-analysis screen: a left analysis tree picks one of the analysis views, an index
 * tree below it picks indexes, and the right panel shows the analysis control linked to the chosen
 * view. Focusing a node in the analysis tree swaps in the matching right-side control, changes the
 * index tree between check-box multi-select and single-select, and updates the export buttons. The
 * toolbar's extract button reads the chosen indexes into the current right control and then
 * fetches parent data on a worker thread, handing the result back to the UI thread. Export buttons
 * save the grids or charts of whichever control is current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using TorroVan.BlockTreeList;
using LanraVel;
using EmGraph.myChartSelect;
using DraviNix;
using ZentaTix.Custom.CustomControls;
using ZentaTix.Models;
using ZentaTix.Utility;
using System.Diagnostics;

namespace ZentaTix
{
    public partial class IndexAnalysisMain : ControlBase
    {
        #region 字段

        /// <summary>
        /// Holds the last value read by CurrAnalysisIndex; btnExportExcel_ItemClick reads this
        /// field directly rather than the property.
        /// </summary>
        int _currAnalysisIndex=-1;
        /// <summary>
        /// Progress-dialog handle set by TaskHelper.StartProgress in AsyncBindParentGrid; Dispose
        /// also passes it to CloseProgress, so it must be reset to -1 when no progress is open.
        /// </summary>
        private int pID = -1;
        /// <summary>
        /// Whichever control FillRightPartPanel last placed in the right panel; the button handlers
        /// dereference it without a null check, so a right control must be filled before they run.
        /// </summary>
        public RightPartControlBase CurrRightControl = null;//设定右侧当前绑定的RightControl

        /// <summary>
        /// All right-side controls are built once here and reused, so going back to an analysis
        /// shows the same instance with whatever data it still holds.
        /// </summary>
        private RightPartControlBase control1 = new TradeChatacterForTimePoint();//(1)市场特征(时点)
        private RightPartControlBase control2 = new FinanceChatacterForTimePoint();//(2)财务特征(时点)
        private RightPartControlBase control3 = new IncomeChatacterForTimePoint();//(3)收益(时点)
        private RightPartControlBase control4 = new RiskChatacterForTimePoint();//(4)风险(时点)
        private RightPartControlBase control5 = new RiskRewardRatioChatacterForTimePoint();//(5)风险收益比(时点)
        private RightPartControlBase control6 = new IndexComponentsForTimePoint();//(6)指数成分股对比(时点)
        private RightPartControlBase control8 = new TradeChatacterForTimeSeq();//(8)市场特征(时间序列)
        private RightPartControlBase control9 = new FinanceChatacterForTimeSeq();//(9)财务特征(时间序列)
        private RightPartControlBase control10 = new RiskRewardRatioChatacterForTimeSeq();//(10)风险收益比(时间序列)

        #endregion


        #region 属性相关

        /// <summary>
        /// 分析类型
        /// </summary>
        public AnalysisType CurrAnalysisType { get; set; }

        /// <summary>
        /// 当前分析类型下标
        /// </summary>
        public int CurrAnalysisIndex
        {
            // Reads the "Entity" value of the focused analysis node and parses it as an integer.
            // If parsing fails, int.TryParse writes 0 into the field, and that 0 is what gets
            // returned.
            get
            {

                //(1)市场特征(时点):0;(2)财务特征(时点):1;(3)收益(时点):2;(4)风险(时点):3;(5)风险收益比(时点):4;
                //(6)指数成分股对比(时点):5;(7)指标趋势图:6;(8)市场特征(时间序列):7;(9)财务特征(时间序列):8;(10)风险收益比(时间序列):9;
                if (int.TryParse(tlAnalysis.treeList.FocusedNode["Entity"].ToString(), out _currAnalysisIndex))
                    return _currAnalysisIndex;
                else
                    return _currAnalysisIndex;
            }
        }

        /// <summary>
        /// 获取指数树绑定的数据实体
        /// </summary>
        public List<BindingType> IndexDataView
        {
            get
            {
                // Yields null when the index tree has no data source or its source is not a
                // List<BindingType>.
                return blockTreeList1.treeList.DataSource as List<BindingType>;
            }
        }

        /// <summary>
        /// 右侧底部容器高度（控件高度的一半）
        /// </summary>
        public int TheBottomContainerHeight
        {
            get
            {
                // Half of the control height, integer-divided; for example a height of 588 gives
                // 294, which FillRightPartPanel passes on as the right control's PanelHeight.
                return base.Height / 2;
            }
        }

        #endregion


        public IndexAnalysisMain()
        {
            // The handlers are attached after InitializeComponent, so the designer's setup fires
            // none of them.
            InitializeComponent();          
            tlAnalysis.treeList.BeforeCollapse += tlAnalysis_BeforeCollapse;
            tlAnalysis.treeList.FocusedNodeChanged += tlAnalysis_FocusedNodeChanged;
        }


        #region 初始化

        void tlAnalysis_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // Refusing every collapse keeps the tree fully expanded, so the visible-index
            // positions used in the Load handler and the node Ids checked in UpdateIndexBlockTree
            // stay fixed.
            e.CanCollapse = false;
        }

        /// <summary>
        /// 主树绑定数据
        /// </summary>
        /// <param name="data">绑定数据（树）</param>
        public void DirectBindTree(List<BindingType> data)
        {
            try
            {
                tlAnalysis.treeList.BeginUpdate();

                // Clearing the source first forces a complete rebind, even when the same list
                // instance is passed again.
                tlAnalysis.treeList.DataSource = null;
                tlAnalysis.treeList.DataSource = data;

                tlAnalysis.treeList.EndUpdate();
                // Moves focus to the next visible node once the data is bound, which can raise
                // FocusedNodeChanged; any failure is logged and swallowed, leaving the tree as it
                // was.
                tlAnalysis.treeList.MoveNextVisible();
            }
            catch (Exception ex)
            {            
                ModuleLoggerHelper.WriteClientErrorLog(ex);
            }
        }

        /// <summary>
        /// 实体映射到Tree上
        /// </summary>
        public void MappingEntity2Tree()
        {
            // The wrapper's Init calls run before the Em* field names are set, and InitFilterData
            // runs after them, so it already sees the key, parent and category names.
            tlAnalysis.InitProperty();
            tlAnalysis.InitEvents();
            tlAnalysis.InitControl();

            tlAnalysis.EmKeyFieldName = "ID";
            tlAnalysis.EmDataMember = "Name";
            tlAnalysis.EmColumnCaption = "指标树";
            tlAnalysis.EmParentFieldName = "ParentID";
            tlAnalysis.EmKeyFieldCategory = "Category";
            tlAnalysis.InitFilterData();

            Type type = typeof(BindingType);
            // Adds one hidden, read-only, fixed-width column per public property of BindingType,
            // so each property's value can be read through node[name].
            PropertyInfo[] properArray = type.GetProperties();
            foreach (PropertyInfo info in properArray)
            {
                TreeListColumn col = tlAnalysis.treeList.Columns.Add();
                col.Name = info.Name;            // Node["Name"]
                col.FieldName = info.Name;       // TreeListNode.Node.SetValue("ColName" , "Value")     
                col.Caption = "分析类型";       // 列头字段名   

                col.UnboundType = UnboundColumnType.String;
                col.Visible = false;
                col.OptionsColumn.FixedWidth = true;
                col.OptionsColumn.AllowEdit = false;
                col.OptionsColumn.AllowMove = false;
                col.OptionsColumn.AllowSort = false;
                col.OptionsColumn.AllowSize = false;
                col.OptionsColumn.AllowFocus = true;
            }

            // Only the Name column is shown; this indexer relies on BindingType having a Name
            // property, since the columns above are named after its properties.
            tlAnalysis.treeList.Columns["Name"].Width = 320;
            tlAnalysis.treeList.Columns["Name"].Visible = true;
            // ID and ParentID turn the flat list into a hierarchy: a row whose ParentID matches
            // another row's ID becomes that row's child.
            tlAnalysis.treeList.KeyFieldName = "ID"; 
            tlAnalysis.treeList.ParentFieldName = "ParentID";
            tlAnalysis.EmIsShowFilterBar = false;
            tlAnalysis.EmIsShowCheckedBox = false;
        }

        /// <summary>
        /// 加载组件
        /// </summary>
        private void IndexAnalysisMain_Load(object sender, EventArgs e)
        {
            try
            {
                //改变分析项标题栏的字型
                groupControl1.AppearanceCaption.ForeColor = Color.FromArgb(93, 92, 109);
                // Keeps the caption's current font family and size but makes it bold.
                groupControl1.AppearanceCaption.Font = new Font(groupControl1.AppearanceCaption.Font.FontFamily, groupControl1.AppearanceCaption.Font.Size, FontStyle.Bold);
       
                //(1)初始化指数树
                blockTreeList1.Dock = DockStyle.Fill;
                // The index tree must be in its panel before SetIndexTreeView(true) starts it in
                // multi-select mode, which matches the check-box analyses at the top of the tree.
                panelControlIndex.Controls.Add(blockTreeList1); //   指数树属性表面板
                SetIndexTreeView(true);   // 设置指数树默认构造
 
                //(2)初始化分析树
                InitMenuImage(); //初始化菜单图片
                // The columns must exist before DirectBindTree binds data to them.
                MappingEntity2Tree();
                DirectBindTree(ConstValues.AnalysisTreeData);
                StyleHelper.SetTreeList(tlAnalysis.treeList);
                // Expanding the whole tree comes first because GetNodeByVisibleIndex counts only
                // visible nodes. Setting FocusedNode then raises FocusedNodeChanged, which fills
                // the right panel for the default analysis.
                tlAnalysis.treeList.ExpandAll(); // 全部展开
                tlAnalysis.treeList.FocusedNode = tlAnalysis.treeList.GetNodeByVisibleIndex(1); // 设置默认选中的节点

                //(3)更新左右侧的样式
                tlAnalysis.Dock = DockStyle.Top;
                // The analysis tree is docked to the top of the left panel, above the splitter and
                // the index panel.
                panelControlLeftPart.Controls.Add(tlAnalysis);
                // Copies the shared App.TreeWidth so this left column lines up with the top-level
                // tree.
                groupControl1.Width = App.TreeWidth; // 设置左侧宽度:与顶级树的宽度一致

                //(4)LOAD
                AppRender.AddToRender(this, true); // 加载UI
            }
            catch (Exception ex)
            {
                // Passes any load failure on to the caller instead of logging it.
                throw ex;
            }
        }

        /// <summary>
        /// 指标树、数据服务测试函数
        /// </summary>
        private void TestBondServiceRPT ()
        {
            // Queries three fund report types, plus a fourth with an extra argument, for fixed
            // dates and a fixed code, collecting the tables in a local list.
            List<DataTable> dataLst = new List<DataTable>();
            List<CustomQueryHelper.ReportType> rptTypeLst = new List<CustomQueryHelper.ReportType>() { 
            CustomQueryHelper.ReportType.FundRisk,CustomQueryHelper.ReportType.FundAbility,CustomQueryHelper.ReportType.FundCorps
            };
            foreach (var rptType in rptTypeLst )
            {
                var dataTmp = CustomQueryHelper.QueryReport(rptType, new DateTime(2012, 1, 30), new DateTime(2012, 11, 1), "000001", CircleType.Report);
                dataLst.Add(dataTmp);
            }

            var dataTmp2 = CustomQueryHelper.QueryReport(CustomQueryHelper.ReportType.FundCorpOwnFunds, new DateTime(2012, 1, 30), new DateTime(2012, 10, 30), "000001", CircleType.Report, new string[] { "80000225" });
            dataLst.Add(dataTmp2);
        }

        /// <summary>
        /// 数据服务函数功能测试
        /// </summary>
        private void TestBondServiceFunc()
        {
            // Splits a fixed code string into six-character codes and runs a MaxDrawdown risk
            // query on them, keeping the result in a local.
            string splitedString = "000001";
            string[] partStrArr = GetCodesArr(splitedString, 6);
            CalIndexArgument arg = new CalIndexArgument(IndexType.MaxDrawdown, partStrArr, new DateTime(2012, 5, 30), new DateTime(2012, 8, 24), CircleType.Monthly, CalType.Monthly, BlockType.Industry, "000001", 0.0325);
            var data = CustomQueryHelper.QueryRisk(arg);
        }

        /// <summary>
        /// 将传入的字符串进行分割得到数组
        /// </summary>
        /// <param name="splitedString"></param>
        /// <param name="eachLength"></param>
        /// <returns></returns>
        private string[] GetCodesArr (string splitedString, int eachLength)
        {
            // Reads fixed-width codes separated by one character. For "000001,600000" with
            // eachLength 6, partLength is 7, so reads start at offsets 0 and 7 and return "000001"
            // and "600000". A trailing fragment shorter than eachLength is returned as it is.
            List<string> codesLst = new List<string> ();
            int partLength = eachLength + 1;
            int totalLength = splitedString.Length;
            char[] charArr = splitedString.ToCharArray();
            int loopCount = 0;
            while (partLength * loopCount < totalLength )
            {
                string newStr = new string (charArr.Skip(partLength * loopCount).Take(eachLength).ToArray());
                codesLst.Add(newStr);
                loopCount++;
            }
            return codesLst.ToArray();
        }

        /// <summary>
        /// 将传入的字符串进行分割得到数组
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] GetArrByCopy (string str)
        {
            // Appending a comma makes the input a whole number of 7-character blocks. For
            // "000001,600000", the length grows from 13 to 14, 14/7 gives 2, and the 6-character
            // copies at offsets 0 and 7 give the two codes. Any leftover characters beyond the
            // last full block are dropped.
            StringBuilder sb = new StringBuilder(str);
            sb.Append(",");
            int totalLen = sb.Length / 7;
            string[] arr = new string[totalLen];
            for (int i = 0; i < totalLen; i++)
            {
                char[] tmpArr = new char[6];
                sb.CopyTo( i * 7, tmpArr, 0, 6);
                arr[i] = new string(tmpArr);
            }
            return arr;
        }

        /// <summary>
        /// 初始化菜单图片
        /// </summary>
        private void InitMenuImage()
        {
            // Buttons and points are paired by position, so both arrays must keep the same length
            // and order.
            BarItem[] btnArr = new BarItem[] { btnExportData, btnExportExcel, btnExportImg, btnDesc };
            int imgLength = btnArr.Length;
            Point[] pointArr = new Point[] { new Point(16 * 1, 0 * ConstValues.ImgSize.Width)
                                            , new Point(0 * 1, 0 * ConstValues.ImgSize.Width)
                                            , new Point(304 * 1, 0 * ConstValues.ImgSize.Width)
                                            , new Point(16 * 3, 0 * ConstValues.ImgSize.Width)};
            for (int i = 0; i < imgLength; i++)
            {
                // Each glyph is cut from icon2.png at the paired point, using the shared ImgSize.
                btnArr[i].Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", pointArr[i], ConstValues.ImgSize);
            }
        }

        /// <summary>
        /// (3)设置右侧指数块——切换分析项触发
        /// </summary>
        private void FillRightPartPanel(int analysisType)
        {
            // analysisType comes from CurrAnalysisIndex and is used directly as a position in the
            // nine-element array below; a value of 9 or more would fall outside it.
            CurrAnalysisType = (AnalysisType)analysisType;

            RightPartControlBase[] arr = new RightPartControlBase[]
            {
                control1
                ,control2
                ,control3
                ,control4
                ,control5
                ,control6
                ,control8
                ,control9
                ,control10
            };

            //(1)0.开始填充
            panelRightControlContainer.SuspendLayout();
            RightPartControlBase ctrl = arr[analysisType];
            ctrl.Dock = DockStyle.Fill;
            // The right control gets half of this control's height at the moment the analysis is
            // switched.
            ctrl.PanelHeight = TheBottomContainerHeight;

            //(2)1.更新右侧Panel
            panelRightControlContainer.Controls.Clear(); //清空所有控件
            panelRightControlContainer.Controls.Add(ctrl);//将当前控件进行添加
            panelRightControlContainer.ResumeLayout(true);

            CurrRightControl = ctrl;
        }

        /// <summary>
        /// 分析树切换触发事件
        /// </summary>
        private void tlAnalysis_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Switching analysis always enables extraction again, even if an earlier request left
            // the button disabled.
            btnExportData.Enabled = true;

            //（1）指数选择树更新（七个节点）
            int nodeIndex = e.Node.Id;
            //(2)设置右侧指数块——切换分析项触发
            int analysisIndex = CurrAnalysisIndex;
            // A value of -1 leaves the current right panel as it is.
            if (analysisIndex != -1)
            {
                FillRightPartPanel(analysisIndex);
            }
            //(3) 清空之前的数据
            if (e.OldNode == null) return;
            // The first focus has no previous node, so it returns before the index-tree mode and
            // the image-export button are updated.
            int oldNodexIndex = e.OldNode.Id;
            UpdateIndexBlockTree(oldNodexIndex, nodeIndex);

            //(4)设置导出图片可用性
            SetImgExportButState(CurrAnalysisIndex);
        }

        /// <summary>
        /// 设置导出图片可用性
        /// </summary>
        private void SetImgExportButState(int typeIndex)
        {
            // Indexes 0 to 3 and 5 disable chart export, while 4 and anything above 5 enable it;
            // -1 leaves the button as it is.
            if (typeIndex == -1)
                return;
            if (typeIndex < 4 || typeIndex == 5)
                btnExportImg.Enabled = false;
            else if (typeIndex == 4 || typeIndex > 5)
                btnExportImg.Enabled = true;
        }

        /// <summary>
        /// 更新指数块状态
        /// </summary>
        private void UpdateIndexBlockTree(int oldNodexIndex, int nodeIndex)
        {
            //(1)针对非指标树节点做过滤（节点0与节点7）
            if (nodeIndex == 0 || nodeIndex == 7) return;

            //下面是为了点击存在的四种状态——避免重复绘制
            var b1 = (oldNodexIndex < 7 && nodeIndex < 7) || (oldNodexIndex > 7 && nodeIndex > 7);
            // Nodes are divided at Id 7: below it the index tree is multi-select, above it
            // single-select. Moving between nodes on the same side keeps the current mode. For
            // example, from 3 to 8 switches to single-select, and from 8 to 2 switches back. An
            // old Id of 0 or 7 matches neither side, so the mode is always set again.
            if (b1) return;

            bool multiSelect = nodeIndex < 7 ? true : false;
            SetIndexTreeView(multiSelect);
        }

        /// <summary>
        /// 设置指数树视图
        /// </summary>
        /// <param name="enableMuti">是否支持多选</param> 
        void SetIndexTreeView(bool enableMuti)
        {
            // Check boxes and multi-selection are turned on or off together;
            // btnExportData_ItemClick then reads check state in one mode and Selection in the
            // other.
            this.blockTreeList1.treeList.OptionsSelection.MultiSelect = enableMuti;
            this.blockTreeList1.treeList.OptionsView.ShowCheckBoxes = enableMuti;
        }

        private void splitterControl2_Click(object sender, EventArgs e)
        {
            // Clicking the splitter above the index panel hides or shows the analysis tree.
            tlAnalysis.Visible = !tlAnalysis.Visible;
        }

        private void splitterControl1_Click(object sender, EventArgs e)
        {
            // Toggles the whole left part on each click.
            panelControlLeftPart.Visible = !panelControlLeftPart.Visible;
        }
        #endregion


        #region 菜单按钮功能实现（提取数据、导出数据、导出图象）

        /// <summary>
        /// 查询按钮
        /// 步骤：
        /// （0）设置子表数据源、父表查询条件
        /// （1）异步调用（监控开始  监控结束）
        /// </summary>
        private void btnExportData_ItemClick(object sender, ItemClickEventArgs e)
        {
            //设置子表数据源，清空之前查询的数据
            CurrRightControl.SubDataSet.Clear();

            // Indexes below 6 count as chosen when any top-level node of the index tree is checked
            // or partly checked; other analyses count a non-empty selection instead.
            bool isSelected = false;
            int analysisIndex = CurrAnalysisIndex;

            if (analysisIndex < 0)
            {
                ConstValues.App.ShowMessageBox("东财指数分析-提示", "请选择分析类型！", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return;
            }

            if (analysisIndex < 6) // 选择树的其他节点
            {
                foreach (TreeListNode node in blockTreeList1.treeList.Nodes)
                {
                    if (node.CheckState != CheckState.Unchecked)
                    {
                        isSelected = true;
                        break;
                    }
                }
            }
            else // 选择树的第七个节点
            {
                isSelected = blockTreeList1.treeList.Selection.Count > 0;
            }

            if (!isSelected)
            {
                ConstValues.App.ShowMessageBox("东财指数分析-提示", "请勾选需要查询的指数！", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return;
            }

            //父表查询条件设置

            CurrRightControl.DicCurrentIndex2ComponentBlock = GetDicCode2Block();

            CurrRightControl.ParenFields = ConstValues.DicParentGridFields[this.CurrAnalysisType];
            btnExportData.Enabled = false;
            btnExportImg.Enabled = false;
            // Both buttons stay disabled until the finally block in AsyncBindParentGrid turns them
            // back on. Invoking the delegate asynchronously runs the fetch on a thread-pool
            // thread, so that method must route all UI work through BeginInvoke.
            new MethodInvoker(AsyncBindParentGrid).BeginInvoke(null, null);
        }

        /// <summary>
        /// 异步绑定单指数额数据到父表
        /// </summary>
        void AsyncBindParentGrid()
        {
            // Starts at -1 so that, for trend comparison, which opens no progress dialog,
            // CloseProgress receives -1.
            pID = -1;
           
            if (CurrAnalysisType.ToString() != "TrendComparison") // 指标趋势对比不需要显示进度条
            {
                TaskHelper.StartProgress(ref pID);
            }
            try
            {


                DataTable data = BLL.GetParentData(CurrRightControl); // 获取数据
                // An empty result leaves ParentData unchanged, but the finally block still closes
                // the progress dialog and re-enables the buttons.
                if (data == null || data.Rows.Count == 0)
                    return;

                if (base.InvokeRequired)
                {
                    Action action = delegate
                    {
                        CurrRightControl.ParentData = data;
                    };

                    // ParentData is assigned on the UI thread because this method runs on a worker
                    // thread.
                    base.BeginInvoke(action);
                }
                else
                {
                    CurrRightControl.ParentData = data;
                }

            }
            catch (Exception e)
            {
                ModuleLoggerHelper.WriteClientErrorLog(e);
            }
            finally
            {
                TaskHelper.CloseProgress(pID);
                Action restore = delegate
                {
                    btnExportData.Enabled = true;

                    // Chart export is turned on again only when the current control holds a
                    // time-point or time-series chart.
                    if (CurrRightControl.TimeSeriesChart != null || CurrRightControl.TimePointChart != null)
                        btnExportImg.Enabled = true;
                };
                if (base.InvokeRequired)
                    base.BeginInvoke(restore);
                else
                    restore();
            }
        }
 
        /// <summary>
        /// 异步绑定多个指数额数据到子表
        /// </summary>
        void AsyncBindSubGrid()
        {
            // Fetches sub-grid data on the calling thread and assigns SubData on the UI thread;
            // unlike the parent fetch, it has no exception handling or progress dialog.
            DataTable data = BLL.GetSubData(CurrRightControl);

            if (base.InvokeRequired)
                base.BeginInvoke(new Action(delegate
                                                {
                                                    CurrRightControl.SubData = data;
                                                }));
            else
            {
                CurrRightControl.SubData = data;
            }
        }

        /// <summary>
        /// 获取当前分析编码与GroupType的映射
        /// </summary>
        /// <returns>映射关系</returns>
        public Dictionary<string, BlockType> GetDicCode2Block()
        {
            // Removes duplicates by IndexCode first, because ToDictionary throws when the same key
            // appears twice; when several selections share a code, the block type of the one kept
            // wins.
            var indexDic = blockTreeList1.SelectIndexs.Distinct((x, y) => x.IndexCode == y.IndexCode);           
                
            var KVIndex = indexDic.Select(x => new KeyValuePair <string, BlockType>(x.IndexCode , x.VarietyBlock));
            return KVIndex.ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// 导出为EXCEL
        /// </summary>
        private void btnExportExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The sub grid is exported only while it has focus; in every other case the parent
            // grid is exported.
            if (CurrRightControl.GCSub != null && CurrRightControl.GCSub.Focused)
                ConstValues.ExportFile(CurrRightControl.GCSub, _currAnalysisIndex);
            else
                ConstValues.ExportFile(CurrRightControl.GCParent, _currAnalysisIndex);
        }

        #endregion


        #region 导出图片功能实现

        /// <summary>
        /// 导出图片
        /// </summary>
        private void btnImg2Img_ItemClick(object sender, ItemClickEventArgs e)
        {
            EmGraph.EMChart.EMChart chart;
            // Time-point controls export their time-point chart, others their time-series chart;
            // the chosen chart container itself must not be null.
            if (CurrRightControl.ShowPointChart) //判断是否是时点分析
                chart = CurrRightControl.TimePointChart.CurrChart;
            else
                chart = CurrRightControl.TimeSeriesChart.CurrChart;

            if (chart == null)
                return;

            // Does nothing if the chart has not been created yet.
            chart.Export.ExportToImage(chart);

        }

        /// <summary>
        /// 导出到Excel
        /// </summary>
        private void btnImg2Word_ItemClick(object sender, ItemClickEventArgs e)
        {
            EmGraph.EMChart.EMChart chart;
            if (CurrRightControl.ShowPointChart) //判断是否是时点分析
                chart = CurrRightControl.TimePointChart.CurrChart;
            else
                chart = CurrRightControl.TimeSeriesChart.CurrChart;

            if (chart == null)
                return;

            // Sends the same chosen chart to Excel export.
            chart.Export.ExportToExcel(chart);

        }

        /// <summary>
        /// 导出到剪贴板
        /// </summary>
        private void btnImg2Post_ItemClick(object sender, ItemClickEventArgs e)
        {
            EmGraph.EMChart.EMChart chart;
            if (CurrRightControl.ShowPointChart) //判断是否是时点分析
                chart = CurrRightControl.TimePointChart.CurrChart;
            else
                chart = CurrRightControl.TimeSeriesChart.CurrChart;

            if (chart == null)
                return;

            // Copies the chosen chart to the clipboard.
            chart.Export.ExportToClipBoard(chart);
        }
        #endregion

        #region 查看算法说明
        private void btnDesc_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the description file at the configured path with the program the operating
            // system associates with that file type.
            Process.Start(ConstValues.FdfFilePath);
        }
        #endregion
 
	}
}
