/*
 * A tree-list control that shows the analysis modules of one category as flat, top-level nodes,
 * with filter-bar search over them. BindSysTreeList is the entry point: it sets display flags,
 * runs the base initialisers, names the key, parent and display fields, and builds one hidden
 * column per BindingType property. It then binds a list made from EMAnalysisModuleHandle.EmModules
 * for the current IndexType. Double-clicking a cell looks up the node's BindingType by ID and
 * raises OnTreeListDoubleClick with that entity as sender.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;

using TorroVan;
using TorroVan.BlockTreeList;
using LanraVel;
using LordeRex;
using LordeRex.DataParamToolTipFrm;
using QuateMex.DataService;
using QuateMex.Entity;
using QuateMex.Util;
using QuateMex;
using DraviNix;
using PelveNor.StartService;



namespace PelveNor.BaseControl
{
    /// <summary>
    /// 指标浏览器树
    /// </summary>
    public class EMAnalysisModuleTree : TreeListBase
    {
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 当前类型
        /// </summary>
        private EnumIndicatorCategory indexType = EnumIndicatorCategory.STOCK;

        /// <summary>
        ///双击指标树的委托
        /// </summary>
        [Category("自定义事件"), Description("指标树双击事件")]
        public new event EventHandler OnTreeListDoubleClick
        {
            // Handlers added through this type go to _onTreeListDoubleClick rather than to the
            // base event hidden by new. Only treeList_MouseDoubleClick raises them.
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
        /// Invoked with the clicked BindingType as sender, not with this control.
        /// </summary>
        private EventHandler _onTreeListDoubleClick;

        /// <summary>
        /// 绑定指标树
        /// </summary>
        private List<LanraVel.BindingType> EmListDataSource = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public EMAnalysisModuleTree()
        {
            // The filter bar flag set here is overwritten later: BindSysTreeList sets it to true,
            // then InitControl sets it to false.
            InitializeComponent();       
            this.EmIsShowFilterBar = true;
            treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }
        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 属性

        /// <summary>
        /// 当前类型
        /// </summary>
        public EnumIndicatorCategory IndexType
        {
            // TransformToList reads this value only inside BindSysTreeList. Changing it afterwards
            // does not rebuild the nodes until BindSysTreeList runs again.
            set 
            {
                indexType = value;
            }
            get
            {
                return indexType;
            }
        }

        #endregion

        #region 组建设置器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// 自定义事件
        /// </summary>
        #region 自定义事件

        /// <summary>
        /// 建立指标树的列
        /// </summary>
        private void AnalysisTreeListBind()
        {
            // All four field names must be non-empty; otherwise the existing nodes and columns are
            // left as they are.
            if (EmKeyFieldName == "")
                return;
            if (EmDataMember == "")
                return;
            if (EmParentFieldName == "")
                return;
            if (EmKeyFieldCategory == "")
                return;
            // Any exception during column setup is swallowed. The tree may then be left with
            // cleared or partial columns and no error shown.
            try
            {
                // 清空
                treeList.Nodes.Clear();
                treeList.Columns.Clear();

                // Each public property of BindingType becomes a hidden column whose name, field
                // name and caption equal the property name. Its full type name is passed to
                // SwitchDataColumnType to pick the unbound type.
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
                // Only the display column is shown. KeyFieldName and ParentFieldName let the
                // control build the hierarchy from the ID and ParentID values.
                treeList.Columns[EmDataMember].Visible = true;
                treeList.KeyFieldName = EmKeyFieldName;
                treeList.ParentFieldName = EmParentFieldName;

            }
            catch (Exception )
            {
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
            // The lookup only goes ahead for a cell hit, a button other than right, and a set key
            // field name; anything else returns null.
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo
                       = treeList.CalcHitInfo(eventArgs.Location);
            if (hitInfo.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell) return null;     //鼠标位置在非列区域
            if (eventArgs.Button == MouseButtons.Right)  return null;   							//鼠标为右键，不选择
            if (EmKeyFieldName == "") return null;	                                                //未设置关键字段，无法定位节点

            System.Collections.Generic.List<BindingType> DataList;
            DataList = null;
            if (treeList.DataSource != null)
                DataList = treeList.DataSource as System.Collections.Generic.List<LanraVel.BindingType>;

            // The node's value in column index 0 is compared as a string with each item's ID, and
            // the first match wins.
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
        /// 获取当前选中节点的根节点
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="eventArgs">MouseEvenetArgs</param>
        /// <returns>单击的节点</returns>
        private BindingType GetSelectedRowsRB(object sender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // Unlike GetSelectedRows, this works from the first selected node's root node rather
            // than the mouse position, and it returns null for the left button.
            if (treeList.Selection.Count == 0) return null;     //没有选中的节点
            if (eventArgs.Button == MouseButtons.Left) return null;   							//鼠标为左键，不选择
            if (EmKeyFieldName == "") return null;	                                                //未设置关键字段，无法定位节点

            System.Collections.Generic.List<BindingType> DataList;
            DataList = null;
            if (treeList.DataSource != null)
                DataList = treeList.DataSource as System.Collections.Generic.List<LanraVel.BindingType>;

            System.Collections.Generic.List<BindingType> RowFind = DataList.FindAll(delegate(BindingType p)
            {
                return p.ID == treeList.Selection[0].RootNode.GetValue(0).ToString();
            });
            if (RowFind.Count > 0)
                return RowFind[0];
            else
                return null;
        }

        /// <summary>
        /// 双击树节点
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">MouseEvenetArgs</param>
        public override void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // No event is raised when the double-click did not land on a cell that maps to a
            // BindingType.
            LanraVel.BindingType entity = GetSelectedRows(sender, e);

            if (_onTreeListDoubleClick != null && entity != null)
                _onTreeListDoubleClick(entity, e);
        }

        #endregion

        #region 绑定数据

        /// <summary>
        /// TransformToList
        /// 将当前类型的每一个模块生成结点
        /// </summary>
        /// <returns></returns>
        private List<LanraVel.BindingType> TransformToList()
        {
            List<LanraVel.BindingType> allType = new List<LanraVel.BindingType>();

            // Each module becomes one node in list order. With three modules, the IDs are "1", "2"
            // and "3", every ParentID is "0" and Category is "0", so all nodes sit at the top
            // level. Entity keeps the module object for double-click handlers.
            List<AnalysisModuleModel> analysList = EMAnalysisModuleHandle.EmModules[indexType];
            for (int i = 0; i < analysList.Count; i++)
            {
                //绑定结点的数据设置
                LanraVel.BindingType record = new LanraVel.BindingType();
                record.ID = (i + 1).ToString();//结点ID
                record.ParentID = "0";
                record.Name = analysList[i].Name;//结点显示名字
                record.Category = "0";
                record.Entity = analysList[i];//绑定结点实体
                allType.Add(record);//加到集合里边
            }

            return allType;
        }
        #endregion

    
        /// <summary>
        /// 初始化控件，不显示过滤栏并允许输入中文
        /// </summary>
        public override void InitControl()
        {
            // The filter bar flag is cleared before base.InitControl runs; Chinese input is
            // enabled only after it.
            this.EmIsShowFilterBar = false;

            base.InitControl();
            this.filterForm1.IsAllowInputChineseCharacter = true;
        }

        /// <summary>
        /// 系统初始化树结点
        /// </summary>
        public void BindSysTreeList()
        {

            this.EmFilterFormNoticeText = "输入模板名称:";
            //是否显示过滤器
            this.EmIsShowFilterBar = true;
            //是否显示复选框树
            this.EmIsShowCheckedBox = false;
            //允许输入中文
            this.filterForm1.IsAllowInputChineseCharacter = true;

            // These base initialisers run before the field names are set. AnalysisTreeListBind
            // needs all four names, so it comes after them.
            InitProperty();
            InitEvents();
            InitControl();

            #region 绑定实体的PropertyGrid数据源
            EmKeyFieldName = "ID";
            EmDataMember = "Name";
            EmColumnCaption = "Choice模板树";
            EmParentFieldName = "ParentID";
            EmKeyFieldCategory = "Category";
            AnalysisTreeListBind();	// 建立左侧的添加Choice模板的树
            #endregion
            //过滤器绑定
            InitFilterData();
            // The node list is rebuilt from the module table each time this method is called.
            EmListDataSource = TransformToList();
            // With no modules for the category, DataSource is not reassigned.
            if (EmListDataSource != null && EmListDataSource.Count > 0)
            {
                // BeginUpdate and EndUpdate bracket the rebinding, so the control updates once
                // after DataSource is cleared and set to the new list.
                treeList.BeginUpdate();
                treeList.DataSource = null;
                if (EmListDataSource != null)
                    treeList.DataSource = EmListDataSource;
                treeList.EndUpdate();
            }
        }
        /// <summary>
        /// 绑定过滤器的列表
        /// </summary>
        /// <returns>绑定数据</returns>
        public override System.Collections.Generic.List<LanraVel.TreeListBindData> filterForm1_OnTreeListDataSearched()
        {
            // Builds one search entry per bound item for the filter form. Id and Name come from
            // the item. Key is the indicator's IndicatorPYName when Entity is an Indicator, and
            // the item's Name otherwise. So nodes made by TransformToList are searched by Name
            // unless the module object is also an Indicator.
            System.Collections.Generic.List<LanraVel.TreeListBindData> listDatas = new System.Collections.Generic.List<LanraVel.TreeListBindData>();

            System.Collections.Generic.List<LanraVel.BindingType> DataList = null;
            if (treeList.DataSource != null)
                DataList = treeList.DataSource as System.Collections.Generic.List<LanraVel.BindingType>;

            foreach (LanraVel.BindingType bindType in DataList)
            {
                LanraVel.TreeListBindData tmpData = new LanraVel.TreeListBindData();
                tmpData.Id = bindType.ID;
                Indicator tmpIndic = bindType.Entity as Indicator;
                if (tmpIndic != null)
                    tmpData.Key = tmpIndic.IndicatorPYName;
                else
                    tmpData.Key = bindType.Name;
                tmpData.Name = bindType.Name;

                listDatas.Add(tmpData);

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

    }
}
