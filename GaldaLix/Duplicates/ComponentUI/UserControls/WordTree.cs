/*
 * Shows a tree of categories and the components under them, loaded as two DataTables through
 * OfficeComponentBLL. BindSysTreeList sets the filter bar options, runs the base init steps,
 * merges both tables into one flat BindingType list and sets the key, parent and display field
 * names. It then calls WordTreeListBind, which builds one hidden column per BindingType property
 * and lets the TreeList nest rows by ID and ParentID. The click and double-click overrides map the
 * hit cell back to its BindingType through EmListDataSource and raise this control's own events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using GaldaLix.ComponentUI.Event.TreeListCustomEvent;
using GaldaLix.OfficeComponent;
using GalraNix.Entity;
using BrisaTia.Entity.Word;

namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// Word区域自定义树部件
    /// </summary>
    public class WordTree : WordListBase
    {
        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 可展开树列绑定数据源
        /// </summary>
        [Bindable(false)]
        public List<BindingType> emListDataSource;

        [Bindable(false)]
        public Hashtable analysisUrlParameters;

        protected override void Dispose(bool disposing)
        {
            // The container is only released on an explicit Dispose, not from a finalizer; the
            // base cleanup runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "WordTree";
        }

        public WordTree()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 可展开树列绑定数据源
        /// </summary>
        public List<BindingType> EmListDataSource
        {
            get { return emListDataSource; }
            set { emListDataSource = value; }
        }

        public Hashtable AnalysisUrlParameters
        {
            get { return analysisUrlParameters; }
            set { analysisUrlParameters = value; }
        }

        /// <summary>
        /// 初始化树部件
        /// </summary>
        public override void InitControl()
        {
            base.InitControl();
        }

        /// <summary>
        /// 树部件上双击事件
        /// </summary>
        public event TreeListDoubleClickEventHandle OnTreeListDoubleClick;

        /// <summary>
        /// 树部件上鼠标弹起事件
        /// </summary>
        public event TreeListMouseUpEventHandle OnTreeListMouseUp;

        /// <summary>
        /// 树部件上鼠标单击事件
        /// </summary>
        public event TreeListOnceClickEventHandle OnTreeListOnceClick;

        /// <summary>
        /// 初始化树部件事件
        /// </summary>
        public override void InitEvents()
        {
            base.InitEvents();
        }

        /// <summary>
        /// 树列控件绑定
        /// </summary>
        public void WordTreeListBind()
        {
            // Binding needs the data source and all four field names. If any of them is an empty
            // string, the method returns before clearing, so the tree keeps its previous content.
            if (EmListDataSource == null)
            {
                return;
            }

            if (EmKeyFieldName == "")
            {
                return;
            }

            if (EmDataMember == "")
            {
                return;
            }

            if (EmParentFieldName == "")
            {
                return;
            }

            if (EmKeyFieldCategory == "")
            {
                return;
            }

            try
            {
                // Clearing the columns first keeps a second bind from adding a duplicate set of
                // columns.
                treeList.Nodes.Clear();
                treeList.Columns.Clear();

                Type entityType = typeof (BindingType);

                //第一件事，绑定列
                foreach (PropertyInfo property in entityType.GetProperties())
                {
                    string propertyType = property.PropertyType.FullName;
                    // Columns are named after BindingType properties, so the field names set by
                    // callers must match those properties, such as "ID", "ParentID" and "Name".
                    TreeListColumn newTreeListColumn = treeList.Columns.Add();
                    newTreeListColumn.Name = property.Name;
                    newTreeListColumn.FieldName = property.Name;
                    newTreeListColumn.Caption = property.Name;
                    newTreeListColumn.UnboundType = SwitchDataColumnType(propertyType);
                    newTreeListColumn.Visible = false;
                }

                // Only the display column is shown. Any exception from here to ExpandAll is
                // swallowed by the empty catch, so a failed bind leaves a cleared tree.
                treeList.Columns[EmDataMember].Visible = true;
                // The TreeList nests the flat list itself. For example, a category with ID "10"
                // becomes the parent of a component whose ParentID is "10".
                treeList.KeyFieldName = EmKeyFieldName;
                treeList.ParentFieldName = EmParentFieldName;
                treeList.DataSource = EmListDataSource;
                treeList.ExpandAll();
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// 获取选中的行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        private BindingType GetSelectedRows(Object sender, MouseEventArgs eventArgs)
        {
            TreeListHitInfo info = treeList.CalcHitInfo(eventArgs.Location);

            // Hits outside a cell return null, as do right-button clicks, so no event is raised
            // for them.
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

            // Reads the node's value in column index 0 and compares it with each item's ID. If IDs
            // repeat, the first matching list entry is returned.
            List<BindingType> findTypes = EmListDataSource.FindAll(
                p => p.ID == info.Node.GetValue(0).ToString());

            if (findTypes.Count > 0)
            {
                return findTypes[0];
            }

            return null;
        }

        /// <summary>
        ///  2个DataTable数据合并形成一个BindTree的List
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        private List<BindingType> TransformToList(DataTable t1, DataTable t2)
        {
            // A null list makes WordTreeListBind return early, leaving the tree unbound.
            if (t1 == null || t2 == null)
            {
                return null;
            }

            List<BindingType> bl = new List<BindingType>();
            // Each t1 row becomes a category with Category "1". Its ID also serves as its
            // CategoryCode, and PID becomes its parent.
            foreach (DataRow drCat in t1.Rows)
            {
                BindingType bd = new BindingType();
                IndicatorCategory cat = new IndicatorCategory();
                cat.ID = drCat["ID"].ToString();
                cat.CategoryCode = drCat["ID"].ToString();
                cat.PCategoryCode = drCat["PID"].ToString();
                cat.CategoryName = drCat["CNAME"].ToString();
                bd.ID = cat.ID;
                bd.ParentID = cat.PCategoryCode;
                bd.Name = cat.CategoryName;
                bd.Category = "1";
                bd.Entity = cat;
                bl.Add(bd);
            }

            // Each t2 row becomes a component with Category "0", placed under the category whose
            // ID equals its PID. Categories and components share one key space, so an ID used in
            // both tables makes the parent lookup ambiguous.
            foreach (DataRow drOffice in t2.Rows)
            {
                BindingType bd = new BindingType();
                WordComponentEntity office = new WordComponentEntity();
                office.ID = drOffice["ID"].ToString();
                office.IndicatorCode = drOffice["ID"].ToString();
                office.IndicatorName = drOffice["CNAME"].ToString();
                office.CategoryCode = drOffice["PID"].ToString();
                office.Parameters = drOffice["PARAMETERS"].ToString();
                office.IndexDescription = drOffice["NOTES"].ToString();
                office.ConfigXml = drOffice["CONFIGXML"].ToString();

                bd.ID = office.IndicatorCode;
                bd.ParentID = office.CategoryCode;
                bd.Name = office.IndicatorName;
                bd.Category = "0";
                bd.Entity = office;
                bl.Add(bd);
            }

            return bl;
        }

        /// <summary>
        /// 绑定系统树部件
        /// </summary>
        public void BindSysTreeList()
        {
            DataTable officeTypes = OfficeComponentBLL.GetOfficeType();
            DataTable officeInformation = OfficeComponentBLL.GetOfficeInformation();

            // The filter and checkbox options are set before the base init calls run.
            EmFilterFormNoticeText = "输入业务组件名称:";
            EmIsShowFilterBar = true;
            EmIsShowCheckedBox = false;

            InitProperty();
            InitEvents();
            InitControl();

            // The field names are assigned after the init calls, and WordTreeListBind runs last
            // because it returns early unless all of them are non-empty.
            EmListDataSource = TransformToList(officeTypes, officeInformation);
            EmKeyFieldName = "ID";
            EmDataMember = "Name";
            EmColumnCaption = "业务组件树";
            EmParentFieldName = "ParentID";
            // WordTreeListBind only checks that this value is non-empty.
            EmKeyFieldCategory = "Category";

            //绑定树部件
            WordTreeListBind();
        }
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TreeListMouseDoubleClick(Object sender, MouseEventArgs e)
        {
            BindingType selecedType = GetSelectedRows(sender, e);
            // The event is raised only when a listener is attached and the hit resolved to a list
            // item.
            if (OnTreeListDoubleClick != null && selecedType != null)
            {
                OnTreeListDoubleClick(sender, e, selecedType);
            }
        }

        /// <summary>
        /// 鼠标弹起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TreeListMouseUp(Object sender, MouseEventArgs e)
        {
            // Forwarded for every button and position, with no hit test, unlike the click
            // handlers.
            if (OnTreeListMouseUp != null)
            {
                OnTreeListMouseUp(sender, e);
            }
        }

        /// <summary>
        /// 单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TreeListMouseClick(object sender, MouseEventArgs e)
        {
            // Uses the same cell lookup as the double-click, so right-button clicks and clicks off
            // a cell raise no event.
            BindingType selecedType = GetSelectedRows(sender, e);
            if (OnTreeListOnceClick != null && selecedType != null)
            {
                OnTreeListOnceClick(sender, e, selecedType);
            }
        }
    }
}
