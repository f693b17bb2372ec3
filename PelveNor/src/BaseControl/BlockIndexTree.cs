/*
 * Shows a flat list of BindingType records as a tree in which each row nests under the row whose
 * ID equals its ParentID, with only the Name column visible. BindIndexTreeList is the entry point:
 * it sets filter and display options, runs the base Init methods, fixes the field names, rebuilds
 * the columns and then binds the list. Double-clicking a leaf raises OnTreeListDoubleClick with
 * the matching record. The search handler builds its entries from the same bound list, so both
 * depend on DataSource being a List<BindingType>.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using TorroVan.BlockTreeList;
using QuateMex.Entity;
using LanraVel;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 统计分析-指标信息管理
    /// </summary>
    public partial class BlockIndexTree : TreeListBase
    {
        #region 定义变量
        /// <summary>
        /// Backing delegate for OnTreeListDoubleClick; it stays null until something subscribes, so
        /// the double-click handler checks it before invoking.
        /// </summary>
        private EventHandler _onTreeListDoubleClick;
        #endregion

        public BlockIndexTree()
        {
            InitializeComponent();
        }

        #region 自定义事件
        [Description("指标树双击事件")]
        [Category("自定义事件")]
        public event EventHandler OnTreeListDoubleClick
        {
            add { _onTreeListDoubleClick += value; }
            remove { _onTreeListDoubleClick -= value; }
        }
        #endregion

        #region 数据树自定义单元格颜色、字体
        /// <summary>
        /// Parent nodes are drawn bold and leaves regular, both in the same gray (90, 90, 90); each
        /// new Font keeps the current font's name and size.
        /// </summary>
        public override void TreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Node == null)  return;
            if (e.Node.HasChildren)
            {
                e.Appearance.Font = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, System.Drawing.FontStyle.Bold);
                e.Appearance.ForeColor = Color.FromArgb(90, 90, 90);
            }
            else
            {
                e.Appearance.Font = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, System.Drawing.FontStyle.Regular);
                e.Appearance.ForeColor = Color.FromArgb(90, 90, 90);
            }
        }
        #endregion

        #region 根据传入的字段分析列信息及树的绑定哪些属性的数值
        /// <summary>
        /// 根据传入的字段分析列信息及树的绑定哪些属性的数值
        /// </summary>
        private void AnalysisTreeListBind()
        {
            // If any of the three field names is empty the method returns before clearing
            // anything, so existing nodes and columns stay as they were.
            if (base.EmKeyFieldName == "") return;
            if (base.EmDataMember == "") return;
            if (base.EmParentFieldName == "") return;
            try
            {
                // Clearing columns before the reflection loop keeps repeated binds from adding the
                // same columns twice.
                this.treeList.Nodes.Clear();//清空节点
                this.treeList.Columns.Clear();//清空列

                Type type = typeof(BindingType);
                // One column is added for each public property of BindingType, named after the
                // property, with its unbound type chosen by SwitchDataColumnType from the
                // property's full type name; every column starts hidden.
                foreach (System.Reflection.PropertyInfo p in type.GetProperties())
                {
                    string propertyType = p.PropertyType.FullName;//获得属性的类型
                    //set treeList column info
                    TreeListColumn column = this.treeList.Columns.Add();
                    column.Name = p.Name;
                    column.FieldName = p.Name;
                    column.Caption = p.Name;
                    column.UnboundType = SwitchDataColumnType(propertyType);
                    column.Visible = false;//设置列为隐藏状态
                }
                //设置显示列
                this.treeList.Columns[base.EmDataMember].Visible = true;//设置树第一列显示
                // These two names link rows into a hierarchy: a row with ParentID "A" becomes a
                // child of the row with ID "A".
                this.treeList.KeyFieldName = EmKeyFieldName;//设置树的ID属性名称
                this.treeList.ParentFieldName = EmParentFieldName;//设置数的父ID属性名称
            }
            catch (Exception)
            {
            }
            return;
        }
        #endregion

        #region 初始化树
        /// <summary>
        /// 初始化树
        /// </summary>
        public void BindIndexTreeList(List<BindingType> datas)
        {
            // The field names are assigned after the Init calls but before AnalysisTreeListBind,
            // which returns early if any of them is still empty.
            this.EmFilterFormNoticeText = "输入指标名称:";
            this.EmIsShowFilterBar = true;  //默认显示过滤条
            this.EmIsShowCheckedBox = false;//是否显示checkBox
            this.InitProperty();
            this.InitEvents();
            this.InitControl();
            this.EmKeyFieldName = "ID";
            this.EmDataMember = "Name";
            this.EmColumnCaption = "指标树";
            this.EmParentFieldName = "ParentID";
            this.EmKeyFieldCategory = "Category";
            this.AnalysisTreeListBind();
            this.InitFilterData();
            //对树进行绑定
            this.treeList.BeginUpdate();
            // Setting DataSource to null first makes the tree rebind even when the same list
            // object is passed again; BeginUpdate and EndUpdate batch the redraw.
            this.treeList.DataSource = null;
            this.treeList.DataSource = datas;
            this.treeList.CollapseAll();

            // After collapsing everything, focus goes to the first child of the first root; if
            // that root has no children, nothing is focused here.
            if (treeList.Nodes.Count > 0)
            {
                TreeListNode node = treeList.Nodes[0];
                if (node.HasChildren)
                {
                    treeList.SetFocusedNode(node.Nodes[0]);
                }
            }
            this.treeList.EndUpdate();
        }
        #endregion

        /// <summary>
        /// treeList树的MouseDoubleClick事件，用来处理TreeList的鼠标双击的业务逻辑
        /// </summary>
        /// <param name="sender">引发了该事件的对象</param>
        /// <param name="e">传入了业务逻辑引发该操作的相当数据</param>
        public override void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(e.Location);
            //排除点击结点以外的地方时
            if (hitInfo == null)
                return;
            // Only leaf nodes get past this check, so double-clicking a category node raises no
            // event.
            if (hitInfo.Node == null || hitInfo.Node.HasChildren)
                return;
            // The record is passed as the event's sender in place of the control.
            BindingType dataRow = GetSelectedRows(sender, e);
            if (_onTreeListDoubleClick != null && dataRow != null)
                _onTreeListDoubleClick(dataRow, e);
        }
        /// <summary>
        /// 获取树上选择的当前行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        private BindingType GetSelectedRows(object sender, MouseEventArgs eventArgs)
        {
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(eventArgs.Location);
            // Returns null for a click that does not hit a cell, for the right button, or when no
            // key field is set.
            if (hitInfo.HitInfoType != HitInfoType.Cell) return null;
            if (eventArgs.Button == MouseButtons.Right) return null;
            if (EmKeyFieldName == "") return null;
            List<BindingType> list = null;
            if (treeList.DataSource != null) list = treeList.DataSource as List<BindingType>;
            // Matches on the node's value in column 0, the first column AnalysisTreeListBind
            // added, and returns the first record whose ID equals its string form.
            List<BindingType> findList = list.FindAll(p => p.ID == hitInfo.Node.GetValue(0).ToString());
            if (findList.Count > 0) return findList[0];
            return null;
        }

        /// <summary>
        /// Builds search entries only from records whose Entity is an Indicator, using the record's
        /// ID and Name and the indicator's IndicatorPYName as the key.
        /// </summary>
        public override List<TreeListBindData> filterForm1_OnTreeListDataSearched()
        {
            List<TreeListBindData> findList = new List<TreeListBindData>();
            List<BindingType> list = null;
            if (treeList.DataSource != null) list = treeList.DataSource as List<BindingType>;
            foreach (var item in list)
            {
                TreeListBindData temp = new TreeListBindData();
                temp.Id = item.ID;
                // The as cast gives null for any other entity type, so those records are left out
                // of the results.
                Indicator gru = item.Entity as Indicator;
                if (gru != null)
                {
                    temp.Key = gru.IndicatorPYName;
                    temp.Name = item.Name;
                    findList.Add(temp);
                }
            }
            return findList;
        }
    }
}
