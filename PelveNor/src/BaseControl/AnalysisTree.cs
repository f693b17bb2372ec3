/*
 * Shows the indicator tree for one module type. BindSysTreeList builds columns from the
 * BindingType properties and puts the user's own indicators under a "我的指标" root. It then loads
 * system indicators on a background thread and binds the combined list on the UI thread. A change
 * notice from the client UI service repeats that rebind with the stored module and fund sub-type.
 * Left clicks and double clicks raise OnTreeListOnceClick and OnTreeListDoubleClick with the
 * clicked BindingType as sender. A right click on a system indicator shows its description, and
 * the filter bar searches the bound Indicator items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;

using TorroVan;
using TorroVan.BlockTreeList;
using LanraVel;
using LordeRex;
using LordeRex.DataParamToolTipFrm;
using QuateMex.Data;
using QuateMex.DataService;
using QuateMex.Entity;
using QuateMex.Util;
using QuateMex;
using ZenraBex;
using DraviNix;
using PelveNor;
using PelveNor.StartService;
using PelveNor.AnalysisEntity;
using PriroVel;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 指标浏览器树
    /// </summary>
    public partial class AnalysisTree : TreeListBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the list of the most recent load; BindDataSource compares its own list with this
        /// one by reference to decide whether its result is still current.
        /// </summary>
        private List<LanraVel.BindingType> EmListDataSource = null;

        /// <summary>
        /// Set by BindSysTreeList, with "StockBrowser" for a null or empty value, and reused by
        /// every rebind, including those started by the UI service.
        /// </summary>
        private string modType = "";

        /// <summary>
        /// The fund sub-type from the last BindSysTreeList; an empty string maps to
        /// FundSubType.None.
        /// </summary>
        private string fundSubType = "";
        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The tip timer is disposed inside try, so a failure there is only logged and the
            // container and base disposal below still run.
            try
            {
                if (tmrTip != null)
                {
                    tmrTip.Dispose();
                    tmrTip = null;
                }
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Run);
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private DateTime lastMouseMoveTime = DateTime.Now;

        private string readyShowToolTip = string.Empty;
        private Point lastMousePoint = new Point();
        private bool mouseIsMove = false;
        private int tick_dely = 2500000;

        /// <summary>
        /// Created inside the components container by InitializeComponent and started by
        /// StartShowTip.
        /// </summary>
        private System.Windows.Forms.Timer tmrTip;

        private bool isHide = true;

        private Hashtable analysisUrlParameters;

        #region 属性


        /// <summary>
        /// 财务纵比url参数
        /// </summary>
        [Bindable(false)]
        public Hashtable AnalysisUrlParameters
        {
            get { return analysisUrlParameters; }
            set { analysisUrlParameters = value; }
        }

        private bool canShowToolTip = true;

        /// <summary>
        /// 是否可显示ToolTip
        /// </summary>
        public bool CanShowToolTip
        {
            get { return canShowToolTip; }
            set { canShowToolTip = value; }
        }

        #endregion

        #region 组建设置器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrTip = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // AnalysisTree
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "AnalysisTree";
            this.Size = new System.Drawing.Size(224, 362);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 自定义事件
        /// </summary>
        #region 自定义事件

        /// <summary>
        ///单击指标树的委托
        /// </summary>
        [Category("自定义事件"), Description("指标树单击事件")]
        public event EventHandler OnTreeListOnceClick
        {
            // Handlers are kept in _onTreeListOnceClick, which treeList_MouseClick invokes
            // directly with the clicked entity as sender.
            add
            {
                _onTreeListOnceClick += value;
            }

            remove
            {
                _onTreeListOnceClick -= value;
            }
        }

        /// <summary>
        ///双击指标树的委托
        /// </summary>
        [Category("自定义事件"), Description("指标树双击事件")]
        public event EventHandler OnTreeListDoubleClick
        {
            add
            {
                _onTreeListDoubleClick += value;
            }

            remove
            {
                _onTreeListDoubleClick -= value;
            }
        }

        /// <summary>
        ///单击树的委托
        /// </summary>
        private EventHandler _onTreeListOnceClick;
        /// <summary>
        ///双击树的委托
        /// </summary>
        private EventHandler _onTreeListDoubleClick;

        #endregion

        /// <summary>
        /// 初始化控件
        /// </summary>
        public override void InitControl()
        {
            treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            base.InitControl();
            this.filterForm1.IsAllowInputChineseCharacter = false;
        }

        /// <summary>
        /// InitEvents
        /// </summary>
        public override void InitEvents()
        {
            base.ReleaseEvents();
            base.InitEvents();
        }

        /// <summary>
        /// AnalysisTreeListBind
        /// </summary>
        public void AnalysisTreeListBind()
        {
            // All four field names must be set first; if any is empty, the tree is left as it was.
            if (EmKeyFieldName == "")
                return;
            if (EmDataMember == "")
                return;
            if (EmParentFieldName == "")
                return;
            if (EmKeyFieldCategory == "")
                return;
            try
            {
                treeList.Nodes.Clear();
                treeList.Columns.Clear();
                // Every public property of BindingType becomes a hidden column named and captioned
                // after the property. SwitchDataColumnType picks the column's unbound type from
                // the property type's full name.
                System.Type t1 = typeof(LanraVel.BindingType);
                System.Reflection.PropertyInfo[] pis = t1.GetProperties();
                foreach (System.Reflection.PropertyInfo pi in pis)
                {
                    string fieldTypeName = pi.PropertyType.FullName; //字段全名
                    DevExpress.XtraTreeList.Columns.TreeListColumn column = treeList.Columns.Add();
                    //设置列名
                    column.Name = pi.Name;
                    column.FieldName = pi.Name;
                    column.Caption = pi.Name;
                    column.UnboundType = SwitchDataColumnType(fieldTypeName);
                    column.Visible = false;
                }
                // Only the EmDataMember column is then shown, and the tree links nodes by
                // EmKeyFieldName and EmParentFieldName. Any exception is logged twice, message
                // then stack trace, and not rethrown, leaving whatever columns were already added.
                treeList.Columns[EmDataMember].Visible = true;
                treeList.KeyFieldName = EmKeyFieldName;
                treeList.ParentFieldName = EmParentFieldName;

            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器", ex.Message, LogScope.SystemError);
                LanraVel.LogWriter.Write("数据浏览器", ex.StackTrace, LogScope.SystemError);

            }
        }

        /// <summary>
        /// 获取鼠标当前所在treeList工作区的节点
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="eventArgs">MouseEvenetArgs</param>
        /// <returns>单击的节点</returns>
        private BindingType GetSelectedRows(object sender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo
                       = treeList.CalcHitInfo(eventArgs.Location);
            if (hitInfo.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell) return null;     //鼠标位置在非列区域
            if (eventArgs.Button == MouseButtons.Right)  return null;   							//鼠标为右键，不选择
            if (EmKeyFieldName == "") return null;	                                                //未设置关键字段，无法定位节点

            System.Collections.Generic.List<BindingType> DataList;
            DataList = null;
            if (treeList.DataSource != null)
                DataList = treeList.DataSource as System.Collections.Generic.List<LanraVel.BindingType>;

            // The node's value in column 0, as text, is compared with each item's ID in the bound
            // list, which must be a List<BindingType>. The first match, or null, is returned.
            System.Collections.Generic.List<BindingType> RowFind = DataList.FindAll(delegate(BindingType p)
            {
                return p.ID == hitInfo.Node.GetValue(0).ToString();
            });
            if (RowFind.Count > 0)
                return RowFind[0];
            else
                return null;
        }

        /// <summary>
        /// 获取鼠标当前所在treeList工作区的节点
        /// </summary>
        /// <returns>单击的节点</returns>
        private BindingType GetSelectedRow()
        {
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo;
            // Unlike GetSelectedRows, this uses the current mouse position converted to this
            // control's coordinates and does not check the button, so treeList_MouseClick can use
            // it for right clicks.
            hitInfo = treeList.CalcHitInfo(this.PointToClient(Control.MousePosition));
            if (hitInfo.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell) return null;     //鼠标位置在非列区域
            if (EmKeyFieldName == "") return null;	                                                //未设置关键字段，无法定位节点

            System.Collections.Generic.List<BindingType> DataList;
            DataList = null;
            if (treeList.DataSource != null)
                DataList = treeList.DataSource as System.Collections.Generic.List<LanraVel.BindingType>;

            System.Collections.Generic.List<BindingType> RowFind = DataList.FindAll(delegate(BindingType p)
            {
                return p.ID == hitInfo.Node.GetValue(0).ToString();
            });
            if (RowFind.Count > 0)
                return RowFind[0];
            else
                return null;
        }

        /// <summary>
        /// 始显示ToolTip
        /// </summary>
        public void StartShowTip()
        {
            tmrTip.Start();
        }


        private void UIService_IndexTreeIsChange(bool isRefresh)
        {
            if (isRefresh)
            {
                // Control.BeginInvoke needs a window handle, so without one the notice is ignored.
                // With one, the two-argument BindSysTreeList runs later on the UI thread with the
                // stored modType and fundSubType.
                if (IsHandleCreated)
                    BeginInvoke(new RefreshAnalysisTreeDelegate(this.BindSysTreeList), modType, fundSubType);
            }
        }

        /// <summary>
        /// 在绑定数据
        /// </summary>
        private void BindData()
        {

            #region 绑定数据

            // The root is always added first, so the list later handed to
            // RunWorkerCompletedEventInitTree has at least one item.
            List<LanraVel.BindingType> DataSource = new List<LanraVel.BindingType>();
            Dictionary<string, int> dicIds = new Dictionary<string, int>();
            LanraVel.BindingType record = new LanraVel.BindingType();
            record.ID = "001";
            record.Name = "我的指标";
            record.Category = "1";	//自定义指标分类
            record.ParentID = "0";
            DataSource.Add(record);
            dicIds[record.ID] = 1;

            //根据模块类型查询自定义指标
            List<LanraVel.BindingType> userViews = LoadGenerIndxDefineData.LoadListToTreeList(StartService.AnalysisStartService.GetIndexType(modType));
            if (userViews != null)
            {
                DefineIndicator tmpDef;
                foreach (LanraVel.BindingType bindType in userViews)
                {
                    // Each user view's Entity is parsed as JSON into a DefineIndicator. It is kept
                    // only if it is not already in the list, parses to a non-null object and has
                    // the current module's IndexType; it is then moved under the root through its
                    // ParentID.
                    tmpDef = JSONHelper.DeserializeObject<DefineIndicator>(bindType.Entity.ToString());
                    if (!DataSource.Contains(bindType) && tmpDef != null && tmpDef.IndexType == (int)StartService.AnalysisStartService.GetIndexType(modType))
                    {
                        bindType.ParentID = record.ID;
                        DataSource.Add(bindType);
                        dicIds[bindType.ID] = 1;
                    }
                }
            }
            // Each load takes a new list rather than clearing the one the tree is bound to, so a
            // rebind while an earlier load still runs neither loses nor doubles its items.
            List<LanraVel.BindingType> loading = new List<LanraVel.BindingType>(DataSource);
            EmListDataSource = loading;
            // System indicators are loaded on a background thread and appended to that list.
            // The tree is rebound only on the UI thread after the loading finishes, and only to
            // the list of the latest load.
            System.Threading.Thread thread = new System.Threading.Thread(delegate() { this.BindDataSource(loading); });
            thread.IsBackground = true;
            thread.Start();
            #endregion
        }

        /// <summary>
        /// 在后台绑定数据
        /// </summary>
        private void BindDataSource(List<LanraVel.BindingType> loading)
        {
            // Runs on the background thread started by BindData and appends the system indicators
            // for the module's category and fund sub-type to the list it was given, which the tree
            // is not yet bound to.
            List<LanraVel.BindingType> indicators = IndexStartService.GetIndexByModeType(StartService.AnalysisStartService.GetIndexType(modType),
                StartService.AnalysisStartService.GetFundSubType(fundSubType));
            if (indicators != null)
                loading.AddRange(indicators);

            // If the control has no handle or is disposed, the loaded items are dropped. If
            // BindSysTreeList runs for mode A and then mode B, A's thread may finish after B's
            // list has replaced EmListDataSource; A's reference check then fails, and only B's
            // list is bound.
            if (IsHandleCreated && !this.IsDisposed)
            {
                BeginInvoke(new RunWorkerCompletedEventInitTreeDelegate(delegate() { if (loading == EmListDataSource) RunWorkerCompletedEventInitTree(); }));
            }

        }

        /// <summary>
        /// 系统初始化树结点
        /// </summary>
        /// <param name="modType">模块类型</param>
        public void BindSysTreeList(string modType)
        {
            // An empty sub-type reaches GetFundSubType as "" and so gives FundSubType.None.
            BindSysTreeList(modType, "");
        }

        /// <summary>
        /// 系统初始化树结点
        /// </summary>
        /// <param name="modType">模块类型</param>
        /// <param name="subType">基金细分类型</param>
        public void BindSysTreeList(string modType, string subType)
        {
            this.modType = modType;
            this.fundSubType = subType;
            // Without this default, GetIndexType would return the enum's default category for the
            // empty name.
            if (this.modType == null || this.modType.Length == 0)
            {
                this.modType = "StockBrowser";
            }

            //左边的元素赋值，赋值过滤器
            this.EmFilterFormNoticeText = "输入指标名称:";
            //是否显示过滤器
            this.EmIsShowFilterBar = true;
            //是否显示复选框树
            this.EmIsShowCheckedBox = false;

            // Initialization runs on every call, before the field names are set;
            // AnalysisTreeListBind does nothing unless all four names are set before it.
            InitProperty();
            InitEvents();
            InitControl();

            #region 绑定实体的PropertyGrid数据源
            EmKeyFieldName = "ID";
            EmDataMember = "Name";
            EmColumnCaption = "指标树";

            EmParentFieldName = "ParentID";
            EmKeyFieldCategory = "Category";
            AnalysisTreeListBind();	// 建立左侧的分析树
            #endregion
            //过滤器绑定
            InitFilterData();

            // BindData returns as soon as the background load is started; the tree is rebound
            // later on the UI thread.
            BindData();
        }


        /// <summary>
        /// 定位到指模型
        /// </summary>
        /// <param name="locatedIndicateCode">指标编码</param>
        internal void LocatedToIndicate(string locatedIndicateCode)
        {
            // When no node has the key, the focus stays where it was.
            TreeListNode node = treeList.FindNodeByKeyID(locatedIndicateCode);
            if (node != null)
            {
                treeList.SetFocusedNode(node);
                treeList.Focus();
            }
        }

        /// <summary>
        /// 刷新treeList
        /// </summary>
        public void RunWorkerCompletedEventInitTree()
        {
            if (EmListDataSource != null && EmListDataSource.Count > 0)
            {
                // The update runs between BeginUpdate and EndUpdate. In that span the tree is
                // unbound, bound to the latest list, collapsed, and then only its first root is
                // expanded and focused.
                treeList.BeginUpdate();
                treeList.DataSource = null;
                treeList.DataSource = EmListDataSource;
                treeList.CollapseAll();
                if (treeList != null && treeList.Nodes.Count > 0)
                {
                    treeList.FocusedNode = treeList.Nodes[0];
                    treeList.Nodes[0].Expanded = true;
                }
                treeList.EndUpdate();
            }
            // Relocation runs after binding so the node can be found, and it runs even when the
            // list was empty.
            if (!string.IsNullOrEmpty(locatedNodeId))
                LocatedToIndicate(locatedNodeId);
        }

        private string locatedNodeId;
        /// <summary>
        /// 定位到原来选中的指标结点
        /// </summary>
        public string LocatedNodeId
        {
            get { return locatedNodeId; }
            set { locatedNodeId = value; }
        }

        /// <summary>
        /// 单击树节点
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">MouseEvenetArgs</param>
        public override void treeList_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click raises OnTreeListOnceClick only when a row was found under a cell and a
            // handler is attached.
            if (e.Button == MouseButtons.Left)
            {
                LanraVel.BindingType entity = GetSelectedRows(sender, e);

                if (_onTreeListOnceClick != null && entity != null)
                    _onTreeListOnceClick(entity, e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                BindingType when = GetSelectedRow();
                if (when != null)
                {
                    // Category "1" nodes, such as the "我的指标" root, open no dialog.
                    if (when.Category == "1")//查找自定义的节点则不用弹出释义
                    { }
                    else
                    {
                        Indicator indicator = when.Entity as Indicator;
                        if (indicator != null && indicator.IndexDescription != null && indicator.IndexDescription.Length > 0)
                        {
                            // A description equal to the bare template, with its four headings and
                            // nothing under them, counts as empty. Any other text opens a modal
                            // dialog with the name and description, centered on its parent.
                            if (indicator.IndexDescription != "【释义】\r\n\r\n【算法】\r\n\r\n【参数】\r\n\r\n【来源】")
                            {
                                DataParamToolTipFrm dataPa = new DataParamToolTipFrm();
                                dataPa.InitParamFrmSetting(indicator.IndicatorName, indicator.IndexDescription);
                                dataPa.StartPosition = FormStartPosition.CenterParent;

                                dataPa.ShowDialog();
                            }
                        }
                    }
                }
                else { }

            }
        }

        /// <summary>
        /// 双击树节点
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">MouseEvenetArgs</param>
        public override void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListMouseDoubleClick(sender, e);
        }

        /// <summary>
        /// 双击树节点
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">MouseEvenetArgs</param>
        public void TreeListMouseDoubleClick(object sender, MouseEventArgs e)
        {
            LanraVel.BindingType entity = GetSelectedRows(sender, e);

            if (_onTreeListDoubleClick != null && entity != null)
                _onTreeListDoubleClick(entity, e);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AnalysisTree()
        {
            InitializeComponent();

            // The tree's own tooltips are turned off and a separate ToolTipController is
            // installed; HideToolTip hides hints through it.
            treeList.OptionsBehavior.ShowToolTips = false;
            treeList.ToolTipController = new DevExpress.Utils.ToolTipController();
            treeList.MouseMove += new MouseEventHandler(treeList_MouseMove);

            // Subscribes to the client UI service's IndexsIsChange, so a change of indicators with
            // isRefresh set rebinds this tree.
            DraviNix.ClientCallBack.GetInstance().UIService.IndexsIsChange += new ClientUIService.IndexsHandler(UIService_IndexTreeIsChange);
        }

        //绑定鼠标位置用于判断鼠标是否移动  
        void treeList_MouseMove(object sender, MouseEventArgs e)
        {
            this.lastMouseMoveTime = System.DateTime.Now;

            // The move flag is set only for a step of more than one pixel on either axis: from
            // (10,10), a move to (11,11) leaves it unchanged, while (12,10) sets it. The last
            // point is updated on every event either way.
            if(Math.Abs(this.lastMousePoint.X - e.Location.X) > 1 || Math.Abs(this.lastMousePoint.Y - e.Location.Y) > 1)
            {
                mouseIsMove = true;
            }
            this.lastMousePoint = e.Location;
        }

        /// <summary>
        /// 隐藏提示窗口
        /// </summary>
        public void HideToolTip()
        {
            this.treeList.ToolTipController.HideHint();
        }
        /// <summary>
        /// 绑定过滤器的列表
        /// </summary>
        /// <returns>绑定数据</returns>
        public override System.Collections.Generic.List<LanraVel.TreeListBindData> filterForm1_OnTreeListDataSearched()
        {
            System.Collections.Generic.List<LanraVel.TreeListBindData> listDatas = new System.Collections.Generic.List<LanraVel.TreeListBindData>();

            System.Collections.Generic.List<LanraVel.BindingType> DataList = null;
            if (treeList.DataSource != null)
                DataList = treeList.DataSource as System.Collections.Generic.List<LanraVel.BindingType>;
            // The tree is bound on a background thread; until then there is nothing to filter.
            if (DataList == null)
                return listDatas;

            // Only items whose Entity is an Indicator are offered, so the "我的指标" root is skipped.
            // Each entry keeps the item's ID, its IndicatorPYName as the search key and its tree
            // name.
            foreach (LanraVel.BindingType bindType in DataList)
            {
                LanraVel.TreeListBindData tmpData = new LanraVel.TreeListBindData();
                tmpData.Id = bindType.ID;
                Indicator indic = bindType.Entity as Indicator;
                if (indic != null)
                {
                    tmpData.Key = indic.IndicatorPYName;
                    tmpData.Name = bindType.Name;
                    listDatas.Add(tmpData);
                }

            }
            return listDatas;
        }

        /// <summary>
        /// 在加入Choice模板和Choice系统模板时，选择树，组成 模板树内容
        /// </summary>
        /// <param name="treeList"></param>
        /// <param name="node"></param>
        public override void TreeListItemAfterSelected(DevExpress.XtraTreeList.TreeList treeList, DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {

        }
        #region 子类方法

        /// <summary>
        /// 刷新treeList
        /// </summary>
        private delegate void RunWorkerCompletedEventInitTreeDelegate();

        /// <summary>
        /// 刷新指标树
        /// </summary>
        /// <param name="modType">模块类型</param>
        /// <param name="subFundType">基金细分类型</param>
        private delegate void RefreshAnalysisTreeDelegate(string modType, string subFundType);
        #endregion
    }
}
