/*
 * Navigation tree control built on TreeListBase. It turns AnalysisModuleModel entries into flat
 * BindingType rows (Name, ID taken from Path, and the module as Entity) and binds them to the
 * inner treeList, with ID and ParentID as its key and parent field names. Loading runs in two
 * steps: DoWorkEventGetTreeData, which has a BackgroundWorker DoWork signature, reads an XML file
 * into AnalysisModuleList, and then one of the Bind methods configures the base control, creates
 * the columns and binds the rows. BindSysTreeList keeps only modules matching the "modType" entry
 * of AnalysisUrlParameters, while BindSysTreeListForBlcok keeps all of them. Right single clicks
 * raise OnTreeListPopupMenu and double clicks on a cell raise OnTreeListDoubleClick, each passing
 * the matched row as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using TorroVan.BlockTreeList;
using LanraVel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using QuateMex.Entity;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel.Design;
using PelveNor.Comm;
using PelveNor.StartService;
namespace PelveNor.BaseControl
{
    /// <summary>
    /// 此控件为分析模块的导航树控件，专门用于导航使用。
    /// </summary>
    public class UserModuleTree : TreeListBase
    {
        #region 字段定义
        /// <summary>
        /// 分析下导航url的参数对
        /// </summary>
        private Hashtable analysisUrlParameters;
        /// <summary>
        /// 分析模块集合
        /// </summary>
        private List<AnalysisModuleModel> _analysisModuleList;
        /// <summary>
        /// 树双击
        /// </summary>
        private EventHandler _onTreeListDoubleClick;
        /// <summary>
        /// 右键单击菜单
        /// </summary>
        private EventHandler _onTreeListPopupMenu;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Property
        /// <summary>
        /// 分析下导航url的参数对
        /// </summary>
        [Bindable(false)]
        public Hashtable AnalysisUrlParameters
        {
            // Only the "modType" key is read. When the table is null or empty, TransformToList
            // replaces it with a new one holding "All".
            get { return analysisUrlParameters; }
            set { analysisUrlParameters = value; }
        }

        public List<AnalysisModuleModel> AnalysisModuleList
        {
            // Read by both Bind methods, and replaced by DoWorkEventGetTreeData when the XML file
            // exists. Setting it does not rebind the tree.
            get { return _analysisModuleList; }
            set { _analysisModuleList = value; }
        }
        #endregion

        #region Event
        /// <summary>
        /// 指标树双击事件
        /// </summary>
        [Category("自定义事件"), Description("指标树双击事件")]
        public event EventHandler OnTreeListDoubleClick
        {
            // Handlers are held in a private delegate field and raised only from
            // TreeListMouseDoubleClick, with the BindingType row as sender.
            add { _onTreeListDoubleClick += value; }
            remove { _onTreeListDoubleClick -= value; }
        }
        /// <summary>
        /// 指标树右键单击事件
        /// </summary>
        [Category("自定义事件"), Description("指标树右键单击事件")]
        public event EventHandler OnTreeListPopupMenu
        {
            // Raised only from treeList_MouseDown on a single right click.
            add { _onTreeListPopupMenu += value; }
            remove { _onTreeListPopupMenu -= value; }
        }
        #endregion

        #region 构造函数
        public UserModuleTree()
        {
            InitializeComponent();
            treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // The inner tree's mouse-down is handled here to raise the popup event and to forward
            // the click to this control.
            this.treeList.MouseDown += new MouseEventHandler(treeList_MouseDown);
        }
        #endregion

        #region 指标树控件初始化
        /// <summary>
        /// Holds the rows last produced by a Transform method. It is left unchanged when
        /// AnalysisModuleList is null, and it is shared by both Bind methods and
        /// RunWorkerCompletedEventInitTree.
        /// </summary>
        private List<BindingType> EmListDataSource = null;
        /// <summary>
        /// 控件初始化
        /// </summary>
        public override void InitControl()
        {
            //隐藏搜索条件
            base.EmIsShowFilterBar = false;
            // EmIsShowFilterBar is set before base.InitControl runs, so the base initialisation
            // sees the bar as hidden.
            base.InitControl();
            filterForm1.IsAllowInputChineseCharacter = false;
        }

        /// <summary>
        /// 事件初始化
        /// </summary>
        public override void InitEvents()
        {
            // Each Bind method calls this, and base events are released before being set up again.
            base.ReleaseEvents();
            base.InitEvents();
        }

        private void AnalysisTreeListBind()
        {
            // Columns are rebuilt only when all four field names are set. The Bind methods assign
            // them just before calling this.
            if (EmKeyFieldName == "") return;
            if (EmDataMember == "") return;
            if (EmParentFieldName == "") return;
            if (EmKeyFieldCategory == "")
            {
                return;
            }
            try
            {
                treeList.Nodes.Clear();
                treeList.Columns.Clear();

                Type type = typeof(BindingType);
                PropertyInfo[] properties = type.GetProperties();
                // Creates one hidden column per public property of BindingType, named after it,
                // with SwitchDataColumnType choosing the unbound type from the property type's
                // full name. Column order follows GetProperties.
                foreach (PropertyInfo property in properties)
                {
                    string strTypeName = property.PropertyType.FullName;
                    TreeListColumn tlc = treeList.Columns.Add();
                    tlc.Name = property.Name;
                    tlc.FieldName = property.Name;
                    tlc.Caption = property.Name;
                    tlc.UnboundType = SwitchDataColumnType(strTypeName);
                    tlc.Visible = false;
                }

                // Only the EmDataMember column ("Name" in both Bind methods) is shown. The key and
                // parent field names let the tree nest rows by ID and ParentID.
                treeList.Columns[EmDataMember].Visible = true;
                treeList.KeyFieldName = EmKeyFieldName;
                treeList.ParentFieldName = EmParentFieldName;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        /// <summary>
        /// 当鼠标按下指标树的时候
        /// 获取当前鼠标选中的节点数据实体
        /// </summary>
        /// <param name="e">鼠标信息</param>
        /// <returns>当前树选中的节点数据实体</returns>
        private BindingType GetSelectedRows(object sender, MouseEventArgs eventArgs)
        {
            // Returns null unless the click hit a cell with a non-right button and a key field is
            // set, so clicks on empty space or headers raise nothing.
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(eventArgs.Location);
            if (hitInfo.HitInfoType != HitInfoType.Cell) return null;
            if (eventArgs.Button == MouseButtons.Right) return null;
            if (EmKeyFieldName == "") return null;
            List<BindingType> tDataSource = null;
            if (treeList.DataSource != null) tDataSource = treeList.DataSource as List<BindingType>;

            // Value 0 is the node's first column, which comes from the first property
            // GetProperties returned. The first row whose ID equals it is returned, so duplicate
            // IDs resolve to the earliest row.
            List<BindingType> lstBindingType = tDataSource.FindAll(p => p.ID == hitInfo.Node.GetValue(0).ToString());
            if (lstBindingType.Count > 0)
                return lstBindingType[0];
            else
                return null;
        }

        /// <summary>
        /// 当鼠标悬停指标树的时候
        /// 获取当前鼠标选中的节点数据实体
        /// </summary>
        /// <param name="e">鼠标信息</param>
        /// <returns>当前树选中的节点数据实体</returns>
        private BindingType GetSelectedRowsRB(object sender, MouseEventArgs eventArgs)
        {
            // Returns null for left clicks or an empty selection. It uses the treeList's current
            // selection, not the point clicked.
            if (treeList.Selection.Count == 0) return null;
            if (eventArgs.Button == MouseButtons.Left) return null;
            if (EmKeyFieldName == "") return null;
            List<BindingType> tDataSource = null;
            if (treeList.DataSource != null) tDataSource = treeList.DataSource as List<BindingType>;
            // Matches on the root of the first selected node, so for a nested node the row
            // returned is that of its top-level ancestor.
            List<BindingType> lstBindingType = tDataSource.FindAll(p => p.ID == treeList.Selection[0].RootNode.GetValue(0).ToString());
            if (lstBindingType.Count > 0)
                return lstBindingType[0];
            else
                return null;
        }

        /// <summary>
        /// 将AnalysisModuleList转换成List
        /// </summary>
        /// <returns></returns>
        private List<BindingType> TransformToList(List<AnalysisModuleModel> analysisModuleList)
        {
            try
            {
                if (analysisModuleList == null) return null;
                List<BindingType> lbt = new List<BindingType>();

                // The default is written back to AnalysisUrlParameters, so later calls also see
                // "All".
                if (AnalysisUrlParameters == null || AnalysisUrlParameters.Count == 0)
                {
                    //默认指向所有
                    AnalysisUrlParameters = new Hashtable();
                    AnalysisUrlParameters["modType"] = "All";
                }
                if (AnalysisUrlParameters != null && AnalysisUrlParameters.Count > 0)
                {
                    foreach (AnalysisModuleModel amm in analysisModuleList)
                    {
                        AnalysisModuleModel _amm = (AnalysisModuleModel)amm;
                        // GetIndexType maps the modType text to an indicator type, and only
                        // modules whose IndicatorType equals it become rows. It is called once per
                        // module.
                        if (_amm.IndicatorType == AnalysisStartService.GetIndexType(AnalysisUrlParameters["modType"].ToString()))
                        {
                            BindingType bt = new BindingType();
                            bt.Name = _amm.Name;
                            // Path serves as the row ID, which GetSelectedRows and
                            // GetSelectedRowsRB match against.
                            bt.ID = _amm.Path;
                            bt.Entity = _amm;
                            lbt.Add(bt);
                        }

                    }
                }
                return lbt;
            }
            catch (Exception ex)
            {
                // Any exception returns null, which the Bind methods treat like an empty list, so
                // they skip rebinding.
                return null;
            }
        }

        /// <summary>
        /// 将AnalysisModuleList转换成List
        /// </summary>
        /// <returns></returns>
        private List<BindingType> TransformToListForBlcok(List<AnalysisModuleModel> analysisModuleList)
        {
            try
            {
                if (analysisModuleList == null) return null;
                List<BindingType> lbt = new List<BindingType>();


                // Unlike TransformToList, every module becomes a row, with no modType filter, and
                // AnalysisUrlParameters is not touched.
                foreach (AnalysisModuleModel amm in analysisModuleList)
                {
                    BindingType bt = new BindingType();
                    bt.Name = amm.Name;
                    bt.Entity = amm;
                    bt.ID = amm.Path;
                    lbt.Add(bt);
                }

                return lbt;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 绑定分析树
        /// 添加子对象到分析树绑定集合
        /// </summary>
        public void BindSysTreeList()
        {
            try
            {
                // The Em* setters run before InitProperty, InitEvents and InitControl. The field
                // names are set before AnalysisTreeListBind, which returns early without them.
                EmFilterFormNoticeText = "输入指标名称:";
                EmIsShowFilterBar = true;
                EmIsShowCheckedBox = false;
                //初始化 事件
                InitProperty();
                InitEvents();
                InitControl();

                EmKeyFieldName = "ID";
                EmDataMember = "Name";        //子结点内容
                EmColumnCaption = "指标树";   //数据浏览器
                EmParentFieldName = "ParentID";  //父结点名称
                EmKeyFieldCategory = "Category";        //这里是唯一关键字段
                AnalysisTreeListBind();
                InitFilterData();

                if (AnalysisModuleList != null)
                {
                    // When AnalysisModuleList is null, EmListDataSource keeps whatever an earlier
                    // call produced.
                    EmListDataSource = TransformToList(AnalysisModuleList);
                }

                if (EmListDataSource != null && EmListDataSource.Count > 0)
                {

                    // Binding happens only for a non-empty list. DataSource is cleared and
                    // reassigned between BeginUpdate and EndUpdate, so the tree repaints once.
                    treeList.BeginUpdate();
                    treeList.DataSource = null;
                    if (EmListDataSource != null)
                        treeList.DataSource = EmListDataSource;
                    treeList.EndUpdate();

                }


            }
            catch (Exception ex)
            {
                // Failures are logged with the message and stack trace and are not rethrown to the
                // caller.
                LanraVel.LogWriter.Write("数据浏览器：", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.错误);
            }
        }

        /// <summary>
        /// 绑定分析树
        /// 添加子对象到分析树绑定集合
        /// </summary>
        public void BindSysTreeListForBlcok()
        {
            try
            {
                // Takes the same steps as BindSysTreeList, with its own notice text and caption.
                // Rows come from TransformToListForBlcok, so no modType filter applies.
                EmFilterFormNoticeText = "输入模板名称:";
                EmIsShowFilterBar = true;
                EmIsShowCheckedBox = false;
                //初始化 事件
                InitProperty();
                InitEvents();
                InitControl();

                EmKeyFieldName = "ID";
                EmDataMember = "Name";        //子结点内容
                EmColumnCaption = "用户模板树树";   //数据浏览器
                EmParentFieldName = "ParentID";  //父结点名称
                EmKeyFieldCategory = "Category";        //这里是唯一关键字段
                AnalysisTreeListBind();
                InitFilterData();


                if (AnalysisModuleList != null)
                {
                    EmListDataSource = TransformToListForBlcok(AnalysisModuleList);
                }

                if (EmListDataSource != null && EmListDataSource.Count > 0)
                {

                    treeList.BeginUpdate();
                    treeList.DataSource =  null;
                    if (EmListDataSource != null)
                        treeList.DataSource = EmListDataSource;
                    treeList.EndUpdate();

                }


            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.错误);
            }
        }


        /// <summary>
        /// 异步获取树的数据
        /// </summary>
        public void DoWorkEventGetTreeData(object sender, DoWorkEventArgs e)
        {
            // Creates the AnalysisModule folder under DataDir when it is missing. The list is
            // loaded only if EMAnalysisModules.xml exists; otherwise AnalysisModuleList is left
            // unchanged.
            string strGetAnalysisModulesPath = Path.Combine(AppGetter.Instance.AppComponent.DataDir, "AnalysisModule");
            if (!Directory.Exists(strGetAnalysisModulesPath)) Directory.CreateDirectory(strGetAnalysisModulesPath);
            string analysisPath = Path.Combine(strGetAnalysisModulesPath, "EMAnalysisModules.xml");
            if (File.Exists(analysisPath))
            {
                // No control is touched here. The tree is bound only later, by a Bind method or by
                // RunWorkerCompletedEventInitTree.
                AnalysisModuleList = AnalysisModuleXmlHandle.GetFromXml(analysisPath);
            }
        }

        /// <summary>
        /// 异步初始化树
        /// </summary>
        public void RunWorkerCompletedEventInitTree(object sender, RunWorkerCompletedEventArgs e)
        {
            // Rebinds whatever EmListDataSource already holds; this handler does not convert
            // AnalysisModuleList itself.
            if (EmListDataSource != null && EmListDataSource.Count > 0)
            {
                treeList.BeginUpdate();
                treeList.DataSource = null;
                if (EmListDataSource != null)
                    treeList.DataSource = EmListDataSource;
                treeList.EndUpdate();

            }
        }

        private void treeList_MouseDown(object sender, MouseEventArgs e)
        {
            // Only single right clicks raise the popup event, and only when a row matched. The
            // row, not the tree, is passed as sender.
            if (e.Button == MouseButtons.Right && e.Clicks == 1)
            {
                BindingType bt = GetSelectedRowsRB(sender, e);
                //如果有我验证通过的树形结构
                if (_onTreeListPopupMenu != null && bt != null) _onTreeListPopupMenu(bt, e);

            }

            // Forwards the inner tree's mouse-down to this control's own MouseDown event, with
            // coordinates still relative to the tree.
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 树单击方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeList_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 树双击单击方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Delegates to the public TreeListMouseDoubleClick, which other code can also call
            // with mouse arguments.
            TreeListMouseDoubleClick(sender, e);
        }

        public void TreeListMouseDoubleClick(object sender, MouseEventArgs e)
        {
            BindingType bt = GetSelectedRows(sender, e);

            //如果有我验证通过的树形结构
            if (_onTreeListDoubleClick != null && bt != null) _onTreeListDoubleClick(bt, e);

        }

        /// <summary>
        /// 返回
        /// </summary>
        /// <returns></returns>
        public override List<TreeListBindData> filterForm1_OnTreeListDataSearched()
        {
            // Returns an empty list rather than null when the tree has no List<BindingType> data
            // source.
            List<TreeListBindData> treeListBindData = new List<TreeListBindData>();
            List<BindingType> tDataSource = null;
            if (treeList.DataSource != null) tDataSource = treeList.DataSource as List<BindingType>;
            if (tDataSource == null) return treeListBindData;
            foreach (BindingType bt in tDataSource)
            {
                TreeListBindData bindData = new TreeListBindData();
                bindData.Id = bt.ID;
                // Only rows whose Entity is an Indicator become search entries, keyed by
                // IndicatorPYName; other rows are skipped.
                Indicator indicatorEntity = bt.Entity as Indicator;
                if (indicatorEntity != null)
                {
                    bindData.Key = indicatorEntity.IndicatorPYName;
                    bindData.Name = bt.Name;
                    treeListBindData.Add(bindData);
                }
            }

            return treeListBindData;
        }
        #region TreeListItemAfterSelected说明
        /// <summary>
        /// 节点选择后改变事件
        /// 获取节点LevelID设置当前编辑条件
        /// </summary>
        /// <param name="treeList"></param>
        /// <param name="node"></param>
        public override void TreeListItemAfterSelected(TreeList treeList, TreeListNode node)
        {

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AnalysisTree
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "AnalysisTree";
            this.Size = new System.Drawing.Size(224, 362);
            this.ResumeLayout(false);
        }
    }
}
