namespace TalreRo.Utrol
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.ComponentModel;
    using System.Windows.Forms;

    using LanraVel;

    using TalreRo.SpecialCommon;

    /// <summary>
    ///      专题列表
    /// </summary>
    public class SpecialTreeList : SpecialTreeListBase
    {
        #region 内部变量

        /// <summary>
        ///     控件集
        /// </summary>
        private IContainer components;

        /// <summary>
        ///     是否仅仅显示用户模块
        /// </summary>
        private bool _emOnlyShowUserBlock = false;

        /// <summary>
        ///     列表源数据
        /// </summary>
        private List<BindingType> _emListDataSource;

        #endregion

        #region 事件处理

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///      内部变量初始
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        ///     构造函数
        /// </summary>
        public SpecialTreeList()
            : base()
        {
            this.InitializeComponent();
        }

        #endregion

        #region 事件处理函数

        /// <summary>
        ///     是否仅仅显示用户模块属性
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool EmOnlyShowUserBlock
        {
            get
            {
                return this._emOnlyShowUserBlock;
            }
            set
            {
                this._emOnlyShowUserBlock = value;
            }
        }

        /// <summary>
        ///     列表源数据属性
        /// </summary>
        public List<BindingType> EmListDataSource
        {
            get
            {
                return this._emListDataSource;
            }
            set
            {
                this._emListDataSource = value;
            }
        }

        /// <summary>
        ///     初始化属性
        /// </summary>
        public override void InitProperty()
        {
            this.EmFilterFormNoticeText = "请输入查找的专题名称:";
            this.EmIsShowFilterBar = false;
            this.EmIsShowCheckedBox = false;
            this.EmOnlyShowUserBlock = false;
        }

        /// <summary>
        ///     初始化控件
        /// </summary>
        public override void InitControl()
        {
            base.InitControl();
        }

        #endregion

        #region 自定义事件处理

        /// <summary>
        ///     列表双击事件
        /// </summary>
        public event TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle OnTreeListDoubleClick;

        /// <summary>
        ///     列表鼠标抬起事件
        /// </summary>
        public event TorroVan.Event.TreeListCustomEvent.TreeListMouseUpEventHandle OnTreeListMouseUp;

        /// <summary>
        ///     列表单击事件
        /// </summary>
        public event TorroVan.Event.TreeListCustomEvent.TreeListOnceClickEventHandle OnTreeListOnceClick;

        #endregion

        #region 自定义事件绑定

        /// <summary>
        ///      初始化自定义事件绑定
        /// </summary>
        public override void InitEvents()
        {
            base.InitEvents();
        }

        #endregion

        #region 数据绑定

        /// <summary>
        ///     通过IndexTree的DataSource进行列表数据绑定操作
        /// </summary>
        public int IndexTreeBind()
        {
            if (this.EmDataSource == null)
            {
                return 0;
            }

            if (this.EmKeyFieldName == "")
            {
                return 0;
            }

            if (this.EmDataMember == "")
            {
                return 0;
            }

            if (this.EmParentFieldName == "")
            {
                return 0;
            }

            if (this.EmKeyFieldCategory == "")
            {
                return 0;
            }

            try
            {
                this.treeList.Nodes.Clear();
                this.treeList.Columns.Clear();

                for (int j = 0; j < this.EmDataSource.Columns.Count; j++)
                {
                    string type = this.EmDataSource.Columns[j].DataType.FullName;

                    DevExpress.XtraTreeList.Columns.TreeListColumn column = this.treeList.Columns.Add();
                    column.Name = this.EmDataSource.Columns[j].ColumnName;
                    column.FieldName = this.EmDataSource.Columns[j].ColumnName;
                    column.Caption = this.EmDataSource.Columns[j].Caption;
                    column.UnboundType = SwitchDataColumnType(type);
                    column.Visible = false;
                }

                this.treeList.Columns[this.EmDataMember].Visible = true;
                this.treeList.KeyFieldName = this.EmKeyFieldName;
                this.treeList.ParentFieldName = this.EmParentFieldName;
                this.treeList.DataSource = this.EmDataSource;
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }

            return 1;
        }

        /// <summary>
        ///     通过EmListDataSource进行列表数据绑定操作
        /// </summary>
        public int IndexTreeListBind()
        {
            if (this.EmListDataSource == null)
            {
                return 0;
            }

            if (this.EmKeyFieldName == "")
            {
                return 0;
            }

            if (this.EmDataMember == "")
            {
                return 0;
            }

            if (this.EmParentFieldName == "")
            {
                return 0;
            }

            if (this.EmKeyFieldCategory == "")
            {
                return 0;
            }

            try
            {
                this.treeList.Nodes.Clear();
                this.treeList.Columns.Clear();

                Type ts = typeof(BindingType);
                PropertyInfo[] pts = ts.GetProperties();

                foreach (PropertyInfo propertyInfo in pts)
                {
                    string type = propertyInfo.PropertyType.FullName;

                    DevExpress.XtraTreeList.Columns.TreeListColumn column = this.treeList.Columns.Add();
                    column.Name = propertyInfo.Name;
                    column.FieldName = propertyInfo.Name;
                    column.Caption = propertyInfo.Name;
                    column.UnboundType = SwitchDataColumnType(type);
                    column.Visible = false;
                }

                this.treeList.Columns[this.EmDataMember].Visible = true;
                this.treeList.KeyFieldName = this.EmKeyFieldName;
                this.treeList.ParentFieldName = this.EmParentFieldName;
                this.treeList.DataSource = this.EmListDataSource;
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }

            return 1;
        }

        /// <summary>
        ///     获取点击的行对应的数据
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="eventArgs">事件参数</param>              
        private BindingType GetSelectedRows(object sender, MouseEventArgs eventArgs)
        {
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = this.treeList.CalcHitInfo(eventArgs.Location);

            if (hitInfo.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell)
            {
                return null;
            }

            if (eventArgs.Button == System.Windows.Forms.MouseButtons.Right)
            {
                return null;
            }

            if (this.EmKeyFieldName == "")
            {
                return null;
            }

            if (this.EmListDataSource == null)
            {
                return null;
            }

            //设定查找条件
            Predicate<BindingType> per =
                (p =>
                {
                    if (p == null)
                    {
                        return false;                      
                    }

                   return p.ID == hitInfo.Node.GetValue("ID").ToString();
                });

            //搜索数据集中的值
            List<BindingType> resultList = this.EmListDataSource.FindAll(per);
                       
            //判断搜索到数据
            if (resultList.Count > 0)
            {
                return resultList[0];
            }

            return null;
        }

        /// <summary>
        ///     节点双击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>      
        public override void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.treeList_MouseDoubleClick(sender, e);

            BindingType data = GetSelectedRows(sender, e);

            //发布自定义消息
            if (this.OnTreeListDoubleClick != null
                && data != null)
            {
                this.OnTreeListDoubleClick(sender, e, data);
            }
        }

        /// <summary>
        ///     节点鼠标抬起事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param> 
        public override void treeList_MouseUp(object sender, MouseEventArgs e)
        {
            base.treeList_MouseUp(sender, e);

            //发布自定义消息
            if (this.OnTreeListMouseUp != null)
            {
                this.OnTreeListMouseUp(sender, e);
            }
        }

        /// <summary>
        ///     节点单击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param> 
        public override void treeList_MouseClick(object sender, MouseEventArgs e)
        {
            base.treeList_MouseClick(sender, e);

            BindingType data = GetSelectedRows(sender, e);

            //发布自定义消息
            if (this.OnTreeListOnceClick != null
                && data != null)
            {
                this.OnTreeListOnceClick(sender, e, data);
            }
        }

        #endregion
    }
}
