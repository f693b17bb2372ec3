/*
 * Shows the indicator tree for one security category in a DevExpress TreeList built on
 * TreeListBase. Each bind method follows the same order: set the mode and flags, run InitProperty,
 * InitEvents and InitControl, set the key, parent and display field names, rebuild the columns
 * with IndexTreeListBind, then call InitFilterData. After that it supplies a List<BindingType> as
 * the data source. BindToTreeList loads that list on a background thread and hands it back to the
 * UI thread with BeginInvoke, while the other two bind methods do all their work on the calling
 * thread. Mouse clicks map the node under the cursor back to its BindingType by ID and raise this
 * class's own events. The control adds itself to IndexTreeControlList once its handle exists and
 * removes itself when it is disposed.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;


using LanraVel;
using QuateMex.Data;
using QuateMex.Entity;
using static TorroVan.Event.TreeListCustomEvent;
using CyriTo;
using QuateMex.Util;
using QuateMex.App;

namespace QuateMex.Control
{
    /// <summary>
    /// 指标树形控件
    /// </summary>
    public class IndexTreeList : TorroVan.BlockTreeList.TreeListBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 绑定的树形结构的类型 为1为普通的绑定 为2则为加入我的指标的绑定(有些是只绑定我的指标的操作类型)
        /// </summary>
        private int _bindTypeIndex;

        /// <summary>
        /// 绑定类型的索引
        /// </summary>
        public int BindTypeIndex
        {
            get { return _bindTypeIndex; }
            set { _bindTypeIndex = value; }
        }

        /// <summary>
        /// Within this class only BindDefinTreeList assigns this list; the tree reads its rows from
        /// treeList.DataSource, not from here.
        /// </summary>
        private List<LanraVel.BindingType> emListDataSource;

        /// <summary>
        /// 绑定的数据源
        /// </summary>
        public List<LanraVel.BindingType> EmListDataSource
        {
            get { return emListDataSource; }
            set { emListDataSource = value; }
        }

        /// <summary>
        /// true为绑定我的指标文件 
        /// false则为普通的绑定树
        /// </summary>
        public bool ShowMyIndicator=false;

        /// <summary>
        /// 绑定的指标类型
        /// </summary>
        public QuateMex.Util.EnumIndicatorCategory IndexType
        {
            get { return indexType; }
            set { indexType = value; }
        }
        /// <summary>
        /// 绑定树形数据的类型
        /// </summary>
        private QuateMex.Util.EnumIndicatorCategory indexType = QuateMex.Util.EnumIndicatorCategory.STOCK;

        /// <summary>
        /// 绑定数据的线程
        /// </summary>
        private Thread bindTreeListThread;

        /// <summary>
        /// 设计器支持所需的构造函数
        /// </summary>
        public IndexTreeList()
        {
            // InitializeComponent must run before any handler is attached, because it creates the
            // components container that Dispose releases.
            InitializeComponent();
            // Makes sure the shared AppGetter slot holds an IApp before this control uses it.
            InitIAppHandler(); 

            // Registration in IndexTreeControlList is tied to handle creation rather than
            // construction, so a control that never gets a window is never listed.
            this.TreeListBaseHandleCreated += new EventHandler(IndexTreeList_TreeListBaseHandleCreated);
            this.Disposed += new EventHandler(IndexTreeList_Disposed);
        }

        /// <summary>
        /// 初始化客户端的通讯对象
        /// </summary>
        public void InitIAppHandler()
        {
            // Only the first instance finds the slot empty and fills it from the service locator;
            // later instances leave the existing value alone.
            if (AppGetter.Instance.AppComponent == null)
            {
                AppGetter.Instance.AppComponent = ServiceHelper.GetService<IApp>();
            }
        }

        /// <summary>
        /// 释放所有的资源
        /// </summary>
        public override void ReleaseEvents()
        {
            // Removing with a fresh delegate instance still detaches the handler, because C#
            // delegate removal matches on target and method, not on object identity.
            this.TreeListBaseHandleCreated -= new EventHandler(IndexTreeList_TreeListBaseHandleCreated);
            this.Disposed -= new EventHandler(IndexTreeList_Disposed);
        }

        private void IndexTreeList_TreeListBaseHandleCreated(object sender, EventArgs e)
        {
            IndexTreeControlList.AddedControlToList(this);
        }
        private void IndexTreeList_Disposed(object sender, EventArgs e)
        {
            IndexTreeControlList.RemoveControlToList(this);
        }


        /// <summary>
        /// 针对该控键自己的资源 销毁对事件的引用及对象的销毁
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Deregistration and event release run inside an empty catch, so any exception there
            // is dropped and the container and base disposal below still run.
            try
            {
                IndexTreeControlList.RemoveControlToList(this);
                this.ReleaseEvents();
            }
            catch { }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.filterForm1.DefaultNullText = "输入拼音查找指标：";
            this.filterForm1.FilterText = "输入拼音查找指标：";
        }

        #endregion


        /// <summary>
        /// 初始化控件属性
        /// </summary>
        public override void InitProperty()
        {
            // The bind methods call this after their own flag settings, so the prompt, the visible
            // filter bar and the hidden check boxes set here are the values that win.
            EmFilterFormNoticeText = "请输入查找的指标名称:";

            EmIsShowFilterBar = true;
            EmIsShowCheckedBox = false;
        }

        /// <summary>
        /// 初始化控建
        /// </summary>
        public override void InitControl()
        {
            // Chinese input is turned off in the filter box, which fits filtering by the pinyin
            // keys that filterForm1_OnTreeListDataSearched supplies.
            treeList.BorderStyle = BorderStyles.NoBorder;
            filterForm1.IsAllowInputChineseCharacter = false;
            base.InitControl();
        }


        /// <summary>
        /// TreeList Double Click Event.
        /// </summary>
        public new event  TreeListDoubleClickEventHandle OnTreeListDoubleClick;

        /// <summary>
        /// Declared with new, so it hides the base event of the same name; treeList_MouseUp raises
        /// this one for every mouse-up.
        /// </summary>
        public new event TreeListMouseUpEventHandle OnTreeListMouseUp;

        /// <summary>
        /// TreeList 单击事件
        /// </summary>
        public new event TreeListOnceClickEventHandle OnTreeListOnceClick;

        /// <summary>
        /// 初始化控件事件
        /// </summary>
        public override void InitEvents()
        {
            // Base handlers are released before they are attached again, because every bind method
            // calls InitEvents each time it runs.
            base.ReleaseEvents();
            base.InitEvents();
        }

        /// <summary>
        /// 绑定树形
        /// </summary>
        /// <param name="indexType">绑定指标种类</param>
        public void BindToTreeList(EnumIndicatorCategory indexType)
        {
            // _bindTypeIndex records the bind mode: 1 here for the full tree, 2 in
            // BindMyIndicatorTreeList, 3 in BindDefinTreeList.
            _bindTypeIndex = 1;
            this.indexType = indexType;
            EmFilterFormNoticeText = "";
            EmIsShowFilterBar = true;
            EmIsShowCheckedBox = false;

            // InitProperty runs after the assignments above and replaces the empty notice text
            // with its own prompt.
            InitProperty();

            InitEvents();

            InitControl();

            // These names must match BindingType properties: IndexTreeListBind uses ID as the key
            // and ParentID as the parent link, and Name is the only visible column.
            EmKeyFieldName = "ID";
            EmDataMember = "Name";
            EmColumnCaption = "指标树";
            EmParentFieldName = "ParentID";
            EmKeyFieldCategory = "Category";

            // Columns are rebuilt before any data exists; the rows arrive later, when BindTree
            // runs on the UI thread.
            IndexTreeListBind();
            InitFilterData();

            //绑定指标树
            StopBindThread();
            Thread temp = new Thread(BindTreeListData);
            // A background thread does not keep the process alive if the application exits while
            // indicators are still loading.
            temp.IsBackground = true;
            // The reference is kept so that the next StopBindThread call can find and stop this
            // thread.
            bindTreeListThread = temp;
            temp.Start();
            temp = null;
        }

        /// <summary>
        /// 只绑定我指标
        /// </summary>
        /// <param name="indexType"></param>
        public void BindMyIndicatorTreeList(EnumIndicatorCategory indexType)
        {
            _bindTypeIndex = 2;
            this.indexType = indexType;
            EmFilterFormNoticeText = "";
            EmIsShowFilterBar = true;
            EmIsShowCheckedBox = false;

            InitProperty();

            InitEvents();

            InitControl();

            EmKeyFieldName = "ID";
            EmDataMember = "Name";
            EmColumnCaption = "指标树";
            EmParentFieldName = "ParentID";
            EmKeyFieldCategory = "Category";

            IndexTreeListBind();
            InitFilterData();

            //绑定指标树
            StopBindThread();
            // Runs on the caller's thread, unlike BindToTreeList; the StopBindThread call above
            // ends any full-tree load still running.
            BindMyIndicatorTreeListData();
        }

        /// <summary>
        /// Binds the user-defined list as returned, with no synthetic root and no category
        /// filtering, and does not update this.indexType.
        /// </summary>
        public void BindDefinTreeList(EnumIndicatorCategory indexType)
        {
            _bindTypeIndex = 3;

            InitProperty();

            InitEvents();

            InitControl();
            List<BindingType> lsttemp = LoadGenerIndxDefineData.LoadListToTreeList(indexType);

            this.EmListDataSource = lsttemp;

            EmKeyFieldName = "ID";
            EmDataMember = "Name";
            EmColumnCaption = "多选树";
            EmParentFieldName = "ParentID";
            EmKeyFieldCategory = "Category";

            IndexTreeListBind();
            InitFilterData();

            // The data source is cleared and then reassigned between BeginUpdate and EndUpdate, so
            // the tree redraws once with the new list.
            treeList.BeginUpdate();
            treeList.DataSource = null;
            treeList.DataSource = lsttemp;
            treeList.EndUpdate();

        }
        /// <summary>
        /// 加载指标数据并绑定到树形
        /// </summary>
        private void BindTreeListData()
        {
            // Runs on the worker thread: it only builds lstResult and touches treeList solely
            // through the BeginInvoke at the end.
            List<BindingType> lsttemp = null;

            lsttemp = LoadGenerIndxDefineData.LoadIndex(indexType);

            List<BindingType> lstResult = new List<BindingType>();
            // dicKeys holds every ID already placed in lstResult, so a later entry with the same
            // ID can be skipped.
            Dictionary<string, int> dicKeys = new Dictionary<string, int>();
            // When ShowMyIndicator is set, a synthetic root (ID 001, ParentID 0) comes first, and
            // each user-defined entry whose DefineIndicator has the current category is
            // re-parented under it.
            if (ShowMyIndicator)
            {
                BindingType oBindingType = new BindingType();
                oBindingType.ID = "001";
                oBindingType.Name = "我的指标";
                oBindingType.Category = "1";
                oBindingType.ParentID = "0";
                lstResult.Add(oBindingType);
                dicKeys[oBindingType.ID] = 1;
                List<BindingType> lstTemp = LoadGenerIndxDefineData.LoadListToTreeList(indexType);

                if (lstTemp != null)
                {
                    foreach (BindingType oBind in lstTemp)
                    {
                        // Entity holds JSON text at this point; it is deserialized and replaced
                        // below by the DefineIndicator object.
                        DefineIndicator oIndicator = JSONHelper.DeserializeObject<DefineIndicator>(oBind.Entity.ToString());
                        if (lstResult.Contains(oBind) == false && oIndicator != null && oIndicator.IndexType == (int)indexType)
                        {
                            oBind.Entity = oIndicator;
                            oBind.ParentID = oBindingType.ID;
                            lstResult.Add(oBind);
                            dicKeys[oBind.ID] = 1;
                        }
                    }
                }

            }

            string paramID = string.Empty;
            // Each of the four known categories maps to a fixed parent ID; any other category
            // leaves paramID empty.
            if (indexType == EnumIndicatorCategory.STOCK)
            {
                paramID = "101";
            }
            else if (indexType == EnumIndicatorCategory.FUND)
            {
                paramID = "102";
            }
            else if (indexType == EnumIndicatorCategory.BOND)
            {
                paramID = "103";
            }
            else if (indexType == EnumIndicatorCategory.FUTURE)
            {
                paramID = "104";
            }
            if (lsttemp != null)
            {
                if (!String.IsNullOrEmpty(paramID))
                {
                    foreach (BindingType oBind in lsttemp)
                    {
                        if (!dicKeys.ContainsKey(oBind.ID))
                        {
                            lstResult.Add(oBind);
                            dicKeys[oBind.ID] = 1;
                        }
                    }
                }
                else
                {
                    foreach (BindingType oBind in lsttemp)
                    {
                        if (GetAllBindingTypeFromParamID(lsttemp, oBind, paramID) && lstResult.Contains(oBind) == false)
                            lstResult.Add(oBind);
                    }
                }
            }
            var app = ServiceHelper.GetService<IApp>();
            // BeginInvoke throws when there is no window handle, so a load that finishes after the
            // control is closed, or before it is shown, is dropped.
            if (IsHandleCreated == true && IsDisposed == false)
            {
                BeginInvoke(new BindTreeDelegate(BindTree), new object[] { lstResult });
            }
        }
        /// <summary>
        /// 只绑定我指标
        /// </summary>
        private void BindMyIndicatorTreeListData()
        {
            // Builds the same root and children as the ShowMyIndicator branch of BindTreeListData,
            // but each entry keeps its original Entity value.
            List<BindingType> lstResult = new List<BindingType>();
            Dictionary<string, int> dicKeys = new Dictionary<string, int>();
            BindingType oBindingType = new BindingType();
            oBindingType.ID = "001";
            oBindingType.Name = "我的指标";
            oBindingType.Category = "1";
            oBindingType.ParentID = "0";
            lstResult.Add(oBindingType);
            dicKeys[oBindingType.ID] = 1;

            List<BindingType> lstTemp = LoadGenerIndxDefineData.LoadListToTreeList(indexType);

            if (lstTemp != null)
            {
                foreach (BindingType oBind in lstTemp)
                {
                    DefineIndicator oIndicator = JSONHelper.DeserializeObject<DefineIndicator>(oBind.Entity.ToString());
                    if (lstResult.Contains(oBind) == false && oIndicator != null && oIndicator.IndexType == (int)indexType)
                    {
                        oBind.ParentID = oBindingType.ID;
                        lstResult.Add(oBind);
                        dicKeys[oBind.ID] = 1;
                    }
                }
            }

            // Called directly rather than through BeginInvoke, because this method already runs on
            // the caller's thread.
            BindTree(lstResult);
        }



        /// <summary>
        /// Must run on the UI thread. It collapses every node, then focuses and expands only the
        /// first root, which is the 我的指标 root whenever that root was added first.
        /// </summary>
        public void BindTree(List<BindingType> lstTemp)
        {
            treeList.BeginUpdate();
            treeList.DataSource = lstTemp;
            treeList.CollapseAll();
            if (treeList != null && treeList.Nodes.Count > 0)
            {
                treeList.FocusedNode = treeList.Nodes[0];
                treeList.Nodes[0].Expanded = true;
            }
            treeList.EndUpdate();
        }

        /// <summary>
        /// 判断节点是否位于指定父节点之下
        /// </summary>
        /// <param name="lstSource"></param>
        /// <param name="oBindingType"></param>
        /// <param name="sID"></param>
        /// <returns></returns>
        private bool GetAllBindingTypeFromParamID(List<BindingType> lstSource, BindingType oBindingType, string sID)
        {
            // Walks up the ParentID chain and returns true once some ancestor's ParentID equals
            // sID, or false when a parent ID has no matching entry. Example: A has ParentID P and
            // B has A's ID as its ParentID; a query for B with P finds A and returns true. If
            // several entries share one ID, the last one in the list is followed.
            if (oBindingType.ParentID == sID)
            {
                return true;
            }
            else
            {
                BindingType oTemp = null;
                for (int i = 0; i < lstSource.Count; i++)
                {
                    if (lstSource[i].ID == oBindingType.ParentID)
                    {
                        oTemp = lstSource[i];
                    }
                }
                if (oTemp != null)
                {
                    return GetAllBindingTypeFromParamID(lstSource, oTemp, sID);
                }
            }
            return false;
        }

        private delegate void BindTreeDelegate(List<BindingType> lstTemp);
        private delegate void UI();

        /// <summary>
        /// Join waits until the aborted loader has actually ended, and only then is the field
        /// cleared.
        /// </summary>
        private void StopBindThread()
        {
            if (bindTreeListThread != null && bindTreeListThread.IsAlive)
            {
                bindTreeListThread.Abort();
                bindTreeListThread.Join();
            }
            bindTreeListThread = null;
        }

        /// <summary>
        /// 绑定相关的指标树
        /// </summary>
        /// <returns></returns>
        public int IndexTreeListBind()
        {
            // Returns 0 without touching the tree if any of the four field names is empty or if
            // the column build throws; it returns 1 once the columns are in place.
            if (EmKeyFieldName == "")
            {
                return 0;
            }
            if (EmDataMember == "")
            {
                return 0;
            }
            if (EmParentFieldName == "")
            {
                return 0;
            }

            if (EmKeyFieldCategory == "")
            {
                return 0;
            }

            try
            {
                // Nodes and columns are cleared first, so each call replaces the whole column set
                // instead of adding to it.
                treeList.Nodes.Clear();
                treeList.Columns.Clear();

                Type TreeListDataColumns = typeof(LanraVel.BindingType);

                // One hidden column is made for each public BindingType property, named after that
                // property and typed by SwitchDataColumnType from the property type's full name.
                PropertyInfo[] Properties = TreeListDataColumns.GetProperties();
                foreach (PropertyInfo property in Properties)
                {

                    string temp = property.PropertyType.FullName;//从property.PropertyType.FullName获得的类型就完整

                    TreeListColumn dataColumn = treeList.Columns.Add();
                    dataColumn.Name = property.Name;
                    dataColumn.FieldName = property.Name;
                    dataColumn.Caption = property.Name;
                    dataColumn.UnboundType = SwitchDataColumnType(temp);
                    dataColumn.Visible = false;
                }

                // Only the EmDataMember column is shown; if no column has that name, the resulting
                // exception is caught and the method returns 0.
                treeList.Columns[EmDataMember].Visible = true;
                //主键字段
                treeList.KeyFieldName = EmKeyFieldName;
                treeList.ParentFieldName = EmParentFieldName;
            }
            catch (Exception)
            {
                return 0;
            }
            return 1;
        }

        private BindingType GetSelectedRows(object sender, MouseEventArgs eventArgs)
        {
            // Returns an item only for a non-right-button hit on a cell while a key field name is
            // set; otherwise it returns null.
            TreeListHitInfo info = treeList.CalcHitInfo(eventArgs.Location);
            if (info.HitInfoType != HitInfoType.Cell)
            {
                return null;
            }
            if (eventArgs.Button == MouseButtons.Right)
            {
                return null;
            }

            if (EmKeyFieldName == "")
            {
                return null;
            }

            List<BindingType> result = null;

            if (treeList.DataSource != null)
                result = treeList.DataSource as List<BindingType>;

            // The hit node's ID value is matched against the bound list, and the first item with
            // that ID is returned.
            var selected = result.FindAll(p => p.ID == info.Node.GetValue("ID").ToString());

            if (selected.Count > 0)
                return selected[0];

            return null;

        }

        public override void treeList_MouseDoubleClick(Object sender, MouseEventArgs e)
        {
            BindingType result = GetSelectedRows(sender, e);

            // The event is raised only when there is a subscriber and the hit resolved to a bound
            // item.
            if (null != OnTreeListDoubleClick && result != null)
            {
                OnTreeListDoubleClick(sender, e, result);
            }

        }

        public override void treeList_MouseUp(Object sender, MouseEventArgs e)
        {
            // Forwarded for every mouse-up, with no hit test and no item lookup, unlike the click
            // and double-click handlers.
            if (null != OnTreeListMouseUp)
            {
                OnTreeListMouseUp(sender, e);
            }
        }

        /// <summary>
        /// 重写树形TreeList单击事件，返回绑定选中项实体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeList_MouseClick(Object sender, MouseEventArgs e)
        {
            // Uses the same lookup as the double-click handler, so right clicks and clicks outside
            // a cell never raise OnTreeListOnceClick.
            BindingType result = GetSelectedRows(sender, e);

            if (null != OnTreeListOnceClick && result != null)
            {
                OnTreeListOnceClick(sender, e, result);
            }

        }
        #region IBlockMag 成员

        /// <summary>
        /// 加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BlockSelectedTreeListLoad(object sender, EventArgs e)
        {
            #region 初始化 关键信息...

            // Runs the same initialization order as the bind methods but assigns no data source.
            InitProperty();
            InitEvents();
            InitControl();

            #endregion
        }
        #endregion

        /// <summary>
        /// 过滤文本框控件过滤事件
        /// </summary>
        /// <returns></returns>
        public override List<TreeListBindData> filterForm1_OnTreeListDataSearched()
        {
            // Builds the filter box's search list from the current data source; only items whose
            // Entity is an Indicator are included, keyed by that indicator's pinyin name.
            List<TreeListBindData> lstResult = new List<TreeListBindData>();
            List<BindingType> lstBind = null;
            if (treeList.DataSource != null)
                lstBind = treeList.DataSource as List<BindingType>;

            // A missing data source, or one that is not a List<BindingType>, gives an empty result
            // rather than an exception.
            if (lstBind == null)
                lstBind = new List<BindingType>();

            TreeListBindData oTreeListBindData = null;
            foreach (BindingType oBindType in lstBind)
            {
                oTreeListBindData = new TreeListBindData();
                oTreeListBindData.Id = oBindType.ID;

                Indicator oIndicator = oBindType.Entity as Indicator;
                if (oIndicator != null)
                {
                    oTreeListBindData.Key = oIndicator.IndicatorPYName;
                    oTreeListBindData.Name = oBindType.Name;
                    lstResult.Add(oTreeListBindData);
                }
            }
            return lstResult;
        }

        /// <summary>
        /// 树形控件节点选中事件
        /// </summary>
        /// <param name="treeList"></param>
        /// <param name="node"></param>
        public override void TreeListItemAfterSelected(TreeList treeList, TreeListNode node)
        {
        }
    }
}
