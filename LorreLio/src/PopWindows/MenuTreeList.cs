/*
 * Tree control that lists the favorite folders (FavMenu) and lets the user rename them in place.
 * On Load, MappingEntity2Tree sets the base options and adds one hidden column per BindingType
 * property, showing only Name. Menus then come from FavCMD.GetLatestMenuWithRoot and are bound as
 * a flat list that ID and ParentID turn into a hierarchy. Closing the editor sends a rename
 * through FavCMD and, on success, rebuilds the tree from Commons.DicMenuList. Expanding and
 * collapsing swap folder icons, and focus changes are passed on through TreeNodeChange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using LorreLio.BLL;
using LorreLio.DAL;
using LorreLio.Models;
using TorroVan.BlockTreeList;
using LanraVel;
using DevExpress.Utils;

namespace LorreLio.PopWindows
{
    public class MenuTreeList : TreeListBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// In-place text editor attached to the Name column in MappingEntity2Tree.
        /// </summary>
        RepositoryItemTextEdit riTxt = new RepositoryItemTextEdit();
       

        /// <summary>
        /// Image index 0 is the collapsed folder and index 1 the expanded one, matching the indexes
        /// set in the expand and collapse handlers.
        /// </summary>
        ImageCollection _imageList = new ImageCollection(); 

		/// <summary>
		/// Raised from treeList_FocusedNodeChanged, only when the new focused node is non-null.
		/// </summary>
		public event DevExpress.XtraTreeList.FocusedNodeChangedEventHandler TreeNodeChange;

        public MenuTreeList()
        {
            InitializeComponent();
            //设置图标
            _imageList.AddImage(Constant.CollapsedFolderImg);

            _imageList.AddImage(Constant.ExpanedFolder);

            this.treeList.SelectImageList = _imageList;


            this.treeList.RepositoryItems.Add(riTxt);
            // Binding is deferred to the control's Load event so that columns and data are set up
            // only once the control is loading.
            this.Load += new EventHandler(treeList_Load);
            this.treeList.HiddenEditor += new EventHandler(treeList_HiddenEditor);
            this.treeList.ShowingEditor += new CancelEventHandler(treeList_ShowingEditor);
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(treeList_FocusedNodeChanged);

            this.treeList.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(treeList_AfterExpand);
            this.treeList.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(treeList_AfterCollapse);

        }

        void treeList_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            e.Node.SelectImageIndex = 1;
        }

        void treeList_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            e.Node.SelectImageIndex = 0;
        }




        /// <summary>
        /// When editing ends, reads the focused node's displayed Name as the new name. This runs
        /// even if the name did not change, so a rename request is still sent. Nodes without a
        /// FavMenu in their Entity cell are skipped.
        /// </summary>
        void treeList_HiddenEditor(object sender, EventArgs e)
        {
            var focusNode = treeList.FocusedNode;
            if (focusNode != null)
            {
                var node = focusNode["Entity"] as FavMenu;
                if (node != null)
                {
                    var newName = focusNode.GetDisplayText("Name");
                    FavMenu ret;
                    // The tree is rebuilt only when the rename succeeds. On failure the edited
                    // text stays on screen.
                    if (FavCMD.TryRenameMenu(node.id, newName, out ret))
                    {
                        ReBindTree(Commons.DicMenuList);
                    }
                }
            }
        }

        void treeList_ShowingEditor(object sender, CancelEventArgs e)
        {
            var focusNode = treeList.FocusedNode;
            // Editing is refused for the nodes whose internal tree Id is 0 or 1.
            if (focusNode.Id == 0 || focusNode.Id == 1)
            {
                e.Cancel = true;
            }
        }

        void treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            try
            {

                // Re-enables editing on each focus change.
                treeList.OptionsBehavior.Editable = true;
                if (this.TreeNodeChange != null && e.Node != null)
                {
                    this.TreeNodeChange(sender, e);
                }
            }
            catch (Exception ex)
            {
                Commons.Show(ex.Message);
            }
        }
        /// <summary>
        /// Returns null when nothing is focused or the focused node carries no FavMenu entity.
        /// </summary>
        public FavMenu GetSelectMenu()
        {
            FavMenu selectMenu = null;
            if (this.treeList.FocusedNode != null && this.treeList.FocusedNode["Entity"] != null)
            {
                var menu = this.treeList.FocusedNode["Entity"] as FavMenu;
                selectMenu = menu;
            }
            return selectMenu;
        }

        private void treeList_Load(object sender, EventArgs e)
        {
            try
            {
                
                // Columns must exist before DirectBindTree assigns the data. Any error in these
                // steps is shown in a message instead of being thrown.
                MappingEntity2Tree();
                //如果是第一次使用收藏夹，则自动创建根收藏夹
                var menus = FavCMD.GetLatestMenuWithRoot();
                DirectBindTree(menus);
                this.treeList.ExpandAll();
            }
            catch (Exception ex)
            {
                Commons.Show(ex.Message);
            }
        }
        /// <summary>
        /// 映射树
        /// </summary>
        public void MappingEntity2Tree()
        {
            InitProperty();
            InitEvents();
            InitControl();
            base.EmKeyFieldName = "ID";
            base.EmDataMember = "Name";
            base.EmColumnCaption = "收藏夹管理";
            base.EmParentFieldName = "ParentID";
            base.EmKeyFieldCategory = "Category";
            this.InitFilterData();
            // Adds one hidden, non-editable column per public property of BindingType. BindingType
            // must have a Name property, since the lines below look that column up and make it the
            // only visible, editable one.
            var defType = typeof(BindingType);
            var propertys = defType.GetProperties();
            foreach (var propertyInfo in propertys)
            {
                TreeListColumn col1 = treeList.Columns.Add();
                col1.Name = propertyInfo.Name;
                col1.FieldName = propertyInfo.Name;
                col1.Caption = "收藏夹管理";
                col1.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Object;
                col1.Visible = false;
                col1.OptionsColumn.FixedWidth = true;
                col1.OptionsColumn.AllowEdit = false;
                col1.OptionsColumn.AllowMove = false;
                col1.OptionsColumn.AllowSort = false;
                col1.OptionsColumn.AllowSize = false;
                col1.OptionsColumn.AllowFocus = true;

            }
            this.treeList.Columns["Name"].Width = 320;
            this.treeList.Columns["Name"].OptionsColumn.ReadOnly = false;
            this.treeList.Columns["Name"].Visible = true;
            this.treeList.Columns["Name"].ColumnEdit = riTxt;

            // The ID and ParentID values of each BindingType item are what nest the flat list into
            // folders.
            this.treeList.KeyFieldName = "ID";
            this.treeList.ParentFieldName = "ParentID";
            this.treeList.OptionsBehavior.Editable = true;
            this.treeList.OptionsView.ShowColumns = false;
            base.EmIsShowFilterBar = false;
            base.EmIsShowCheckedBox = false;


        }
        public void DirectBindTree(List<BindingType> data)
        {
            try
            {
                this.treeList.BeginUpdate();
                // Clearing the source first forces a full rebind, even when the same list instance
                // is passed again.
                this.treeList.DataSource = null;

                this.treeList.DataSource = data;
                this.treeList.EndUpdate();
                // Focuses the last visible node, which raises FocusedNodeChanged and so
                // TreeNodeChange.
                this.treeList.MoveLastVisible();
            }
            catch (Exception ex)
            {
                Commons.Show(ex.Message);
            }
        }
        internal void ReBindTree(Dictionary<string, string> sortedList)
        {
            // Always builds the tree data from Commons.DicMenuList, rebinds it and expands every
            // node, so renamed folders show in their new state.
            var data = FavCMD.Transform2TreeData(Commons.DicMenuList);
            DirectBindTree(data);
            this.treeList.ExpandAll();
        }




        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MenuTreeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "MenuTreeList";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
