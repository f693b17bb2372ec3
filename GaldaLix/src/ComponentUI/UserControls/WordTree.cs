/*
 * Loads office-component categories and components through OfficeComponentBLL, merges both tables
 * into one flat list of BindingType items linked by ID and ParentID, and binds that list to the
 * inherited tree as a hierarchy. BindSysTreeList is the entry point: it sets filter-bar options,
 * runs the base init calls, converts the tables, names the key, parent and display fields, then
 * calls WordTreeListBind. Tree columns are built by reflection from BindingType's public
 * properties. Clicks on cells are mapped back to their BindingType and passed to subscribers
 * through the custom events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using GaldaLix.ComponentUI.Event;
using GaldaLix.OfficeComponent;
using GalraNix.Entity;
using BrisaTia.Entity.Word;
using System.ComponentModel;
using System.Reflection;


namespace GaldaLix.ComponentUI.UserControls
{
    public partial class WordTree : WordListBase
    {
        /// <summary>
        /// 输入树控件的数据源
        /// </summary>
        [Bindable(false)]
        public List<BindingType> emListDataSource;

        /// <summary>
        /// 组件信息配置文档
        /// </summary>
        [Bindable(false)]
        public Hashtable analysisUrlParameters;

        /// <summary>
        /// The base constructor runs first and builds the tree and filter bar; this call sets up
        /// only this class's own container and text.
        /// </summary>
        public WordTree()
        {
            InitializeComponent();
        }

        #region 属性

        /// <summary>
        /// 输入树控件的数据源
        /// </summary>
        public List<BindingType> EmListDataSource
        {
            get{return emListDataSource;}
            set{emListDataSource = value;}
        }
        /// <summary>
        /// 组件信息配置文档
        /// </summary>
        public Hashtable AnalysisUrlParameters
        {
            get{return analysisUrlParameters;}
            set{analysisUrlParameters = value;}
        }

        #endregion


        /// <summary>
        /// 初始化控件
        /// </summary>
        public override void InitControl()
        {
            base.InitControl();
        }

        #region 自定义事件
        /// <summary>
        /// 在控件上双击鼠标左键触发事件
        /// </summary>
        public event TreeListCustomEvent.TreeListDoubleClickEventHandle OnTreeListDoubleClick;

        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        public event TreeListCustomEvent.TreeListMouseUpEventHandle OnTreeListMouseUp;

        /// <summary>
        /// 树控件的鼠标单击事件
        /// </summary>
        public event TreeListCustomEvent.TreeListOnceClickEventHandle OnTreeListOnceClick;

        #endregion

        #region 初始化并绑定树控件

        /// <summary>
        /// 初始化并绑定树控件
        /// </summary>
        public override void InitEvents()
        {
            
            base.InitEvents();
        }

        /// <summary>
        /// 绑定树控件，包含检查已输入数据源的合法性
        /// </summary>
        public void WordTreeListBind()
        {
            if (EmListDataSource == null) return;
            // These checks stop only on an empty string; a null name passes them and can fail
            // later inside the try block.
            if (EmKeyFieldName == "") return;
            if (EmDataMember == "") return;
            if (EmParentFieldName == "") return;
            if (EmKeyFieldCategory == "") return;
            try
            {
                // Clearing nodes and columns first keeps repeated binding from adding a second set
                // of columns.
                this.treeList.Nodes.Clear();
                this.treeList.Columns.Clear();
                //给树添加实体列
                Type t = typeof(BindingType);
                PropertyInfo[] pis = t.GetProperties();
                foreach (PropertyInfo pi in pis)
                {
                    string dataColumnType = pi.PropertyType.FullName;
                    TreeListColumn treeListColumn = this.treeList.Columns.Add();
                    treeListColumn.Name = pi.Name;
                    treeListColumn.FieldName = pi.Name;
                    treeListColumn.Caption = pi.Name;
                    // Maps the property's full type name, e.g. System.String becomes a String
                    // column.
                    treeListColumn.UnboundType = this.SwitchDataColumnType(dataColumnType);
                    treeListColumn.Visible = false;
                }
                // Only the display column is shown; if no property has that name the lookup throws
                // and the exception is swallowed below.
                this.treeList.Columns[EmDataMember].Visible = true;
                this.treeList.KeyFieldName = EmKeyFieldName;
                this.treeList.ParentFieldName = EmParentFieldName;
                this.treeList.DataSource = EmListDataSource;
                // Every level is expanded once binding completes.
                this.treeList.ExpandAll();
            }
            catch (Exception)
            {
            }

        }
        #endregion

        #region 获取选中的行

        /// <summary>
        /// 获取鼠标松开时点击的行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs">鼠标事件参数</param>
        /// <returns></returns>
        private BindingType GetSelectedRows(object sender, MouseEventArgs eventArgs)
        {
            //取得点击节点的坐标点
            TreeListHitInfo hitInfo = this.treeList.CalcHitInfo(eventArgs.Location);
            // Only clicks on a cell count; clicks on empty space, expand buttons or checkboxes
            // return null.
            if(hitInfo.HitInfoType != HitInfoType.Cell) return null;   //如果不是点击表格里面返回
            if (eventArgs.Button == MouseButtons.Right) return null; //右键返回
            if (EmKeyFieldName == "") return null;  //如果KeyFieldName为空，则返回
            //寻找鼠标点击树节点的实体类
            List<BindingType> selectedRows = EmListDataSource.FindAll(p => p.ID == hitInfo.Node.GetValue(0).ToString());
            if (selectedRows.Count > 0)
                return selectedRows[0];    //如果找到匹配节点，返回实体类
            return null;                  //否则返回空
        }
        #endregion

        #region DataTable转List
        /// <summary>
        /// 将DataTable1【类型，ID，PID，Name】、DataTable2【文档组件表】转成List<BindingType>
        /// </summary>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <returns></returns>
        private List<BindingType> TransformToList(DataTable dt1,DataTable dt2)
        {
            // A null result makes WordTreeListBind return without binding.
            if (dt1 == null || dt2 == null) return null;
            List<BindingType> ListBindingType = new List<BindingType>();
            foreach (DataRow row in dt1.Rows)
            {
                BindingType data = new BindingType();
                IndicatorCategory ic = new IndicatorCategory();
                // A category row's ID serves as both its key and code, and PID becomes ParentID,
                // so components point at categories through their PID.
                ic.ID = row["ID"].ToString();
                ic.CategoryCode = row["ID"].ToString();
                ic.PCategoryCode = row["PID"].ToString();
                ic.CategoryName = row["CNAME"].ToString();
                data.ID = ic.ID;
                data.ParentID = ic.PCategoryCode;
                data.Name = ic.CategoryName;
                // Category "1" marks group rows, which the base class draws bold and without a
                // checkbox.
                data.Category = "1";
                data.Entity = ic;
                ListBindingType.Add(data);
            }
            foreach (DataRow row in dt2.Rows)
            {
                BindingType data = new BindingType();
                WordComponentEntity indicator = new WordComponentEntity();
                indicator.ID = row["ID"].ToString();
                indicator.IndicatorCode = row["ID"].ToString();
                indicator.IndicatorName = row["CNAME"].ToString();
                indicator.CategoryCode = row["PID"].ToString();
                // Each dt2 row must have ID, CNAME, PID, PARAMETERS, NOTES and CONFIGXML columns;
                // a missing column throws.
                indicator.Parameters = row["PARAMETERS"].ToString();
                indicator.IndexDescription = row["NOTES"].ToString();
                indicator.ConfigXml = row["CONFIGXML"].ToString();
                data.ID = indicator.IndicatorCode;
                data.ParentID = indicator.CategoryCode;
                data.Name = indicator.IndicatorName;
                // Category "0" marks component rows, drawn in regular style with a checkbox.
                data.Category = "0";
                data.Entity = indicator;
                ListBindingType.Add(data);
            }
            return ListBindingType;
        }
        #endregion

        public void BindSysTreeList()
        {
            DataTable dt1 = OfficeComponentBLL.GetOfficeType();
            DataTable dt2 = OfficeComponentBLL.GetOfficeInformation();
            // Set before InitControl because that call copies these values into the filter bar and
            // tree.
            EmFilterFormNoticeText = "输入业务组件名称:";
            EmIsShowFilterBar = true;
            EmIsShowCheckedBox = false;

            InitProperty();
            InitEvents();
            InitControl();
            //树控件数据源
            this.EmListDataSource = this.TransformToList(dt1, dt2);
            // Field names are set after conversion, just before WordTreeListBind, which refuses to
            // bind while any of them is empty.
            EmKeyFieldName = "ID";
            EmDataMember = "Name";
            EmColumnCaption = "业务组件树";
            EmParentFieldName = "ParentID";
            EmKeyFieldCategory = "Category";
            WordTreeListBind();
        }

        #region 树响应事件
        public override void TreeListMouseDoubleClick(object sender, MouseEventArgs e)
        {
            BindingType type = GetSelectedRows(sender, e);
            // Subscribers are called only when the double click hit a cell that maps to a list
            // item.
            if (OnTreeListDoubleClick != null && type != null)
                OnTreeListDoubleClick(sender, e, type);
        }
        public override void TreeListMouseUp(object sender, MouseEventArgs e)
        {
            // Raised on every mouse release, with no hit test or item lookup.
            if (OnTreeListMouseUp != null)
                OnTreeListMouseUp(sender, e);
        }
        public override void TreeListMouseClick(object sender, MouseEventArgs e)
        {
            // Uses the same hit test as the double click, so right clicks and clicks outside cells
            // raise nothing.
            BindingType type = GetSelectedRows(sender, e);
            if (OnTreeListOnceClick != null && type != null)
                OnTreeListOnceClick(sender, e, type);
        }
        #endregion
    }
}
