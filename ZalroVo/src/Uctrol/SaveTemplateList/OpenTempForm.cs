/*
 * A dialog for opening saved templates, with a drop-down folder tree at the top and a file tree
 * filling the rest. The caller sets TreeType and then UserTemplateObject, a flat list of folders
 * and files. The setter puts a named root entry at the front of that list. On Load, entries whose
 * Category is "0" are bound to the folder tree. Each time the focused folder changes, the entries
 * whose ParentID equals that folder's ID are bound to the file tree. Double-clicking a file-tree
 * entry without an Entity focuses the matching folder. One with an Entity is passed to
 * GetIndicators, and then the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using CyriTo;
using TorroVan.BlockTreeList;
using LanraVel;
using DraviNix;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.CustomUserControl;
using ZalroVo.Utility;
using ZalroVo.Entity;
using ZalroVo.Model.Entity;
using DevExpress.XtraTreeList.Nodes;

namespace ZalroVo.Uctrol.SaveTemplateList
{
    public class OpenTempForm : CyriTo.EMBaseForm
    {
        /// <summary>
        /// This one list feeds both trees, and each tree shows a filtered part of it.
        /// </summary>
        private List<LanraVel.BindingType> userTemplateObject;

        /// <summary>
        /// Called with the double-clicked file node, not its record. It may be left null.
        /// </summary>
        public GetTemptesFileIndicators GetIndicators;

        private System.ComponentModel.IContainer components;
        private TreeCombox treeCatalogueList;
        private DevExpress.XtraEditors.PanelControl panel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private TorroVan.BlockTreeList.TreeListBase fileTreeList;
        private DevExpress.XtraEditors.SimpleButton btnGetBackToRoot;
        private DevExpress.XtraEditors.SimpleButton btnGetBackToParent;

        public List<LanraVel.BindingType> UserTemplateObject
        {
            get
            {
                return userTemplateObject;
            }
            set
            {
                // A null assignment is ignored and the previous list is kept.
                if (value != null)
                {
                    //给最外层添加一个"我的模板"
                    BindingType bt = new BindingType("0",
                        MongoDBConstant.DictMoudleTempleteName[this.TreeType], null, "0", null, null);
                    // The root is inserted into the caller's own list. Each assignment adds
                    // another root, so assigning the same list twice gives two roots. The root's
                    // name is looked up with TreeType, so TreeType must be set first.
                    value.Insert(0, bt);
                    userTemplateObject = value;
                }
            }
        }

        private MacroDataType treeType;

        public MacroDataType TreeType
        {
            get { return treeType; }
            set { treeType = value; }
        }

        /// <summary>
        /// 打开宏观经济模板界面的构造函数
        /// </summary>
        public OpenTempForm()
        {
            // InitializeComponent must run first, because the following lines attach handlers to
            // controls it creates.
            InitializeComponent();
            SetTreeImagesList();
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(OpenTempForm_Load);
            (this.Shell as Form).Closed += Shell_Closed;
            treeCatalogueList.Tree.treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(treeList_FocusedNodeChanged);
            treeCatalogueList.Tree.treeList.MouseDown += new MouseEventHandler(treeCatalogueList_MouseDown);
            this.fileTreeList.treeList.MouseDoubleClick +=new MouseEventHandler(fileTreeList_MouseDoubleClick);
        }

        private void Shell_Closed(object sender, EventArgs e)
        {
            CsmDefineFloder.OpenFileName = null;
            // This clears the caller's list as well, since the property holds that same reference.
            this.UserTemplateObject.Clear();
            this.Close();
        }


        void fileTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListNode node = this.fileTreeList.treeList.FocusedNode;
            BindingType bindingType = this.fileTreeList.treeList.GetDataRecordByNode(node) as BindingType;
            if (bindingType != null)
            {
                // An entry with no Entity is treated as a folder. Focusing its node in the folder
                // tree raises FocusedNodeChanged, which rebinds the file tree to that folder's
                // contents.
                if (bindingType.Entity == null)
                {
                    foreach (TreeListNode fileNode in GetNodes(treeCatalogueList.Tree.treeList))
                    {
                        var type = this.treeCatalogueList.Tree.treeList.GetDataRecordByNode(fileNode) as BindingType;
                        // Matches records with ==. The loop keeps going after a match, so the last
                        // matching node ends up focused.
                        if (type == bindingType)
                        {
                            treeCatalogueList.Tree.treeList.FocusedNode = fileNode;
                        }

                    }
                }
                else
                {
                    if (GetIndicators != null)
                        GetIndicators(node);
                    // The dialog closes whether or not a handler was attached.
                    this.Close();
                }
            }
        }

        /// <summary>
        /// 点击目录树，右侧文件树进行相应的变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Returning here avoids indexing Nodes[0] on an empty tree.
            if (treeCatalogueList.Tree.treeList.Nodes.Count == 0)
            {
                return;
            }
            // Both navigation buttons are off only while the first top-level folder is focused.
            if (treeCatalogueList.Tree.treeList.FocusedNode == treeCatalogueList.Tree.treeList.Nodes[0])
            {
                this.btnGetBackToRoot.Enabled = false;
                this.btnGetBackToParent.Enabled = false;
            }
            else
            {
                this.btnGetBackToRoot.Enabled = true;
                this.btnGetBackToParent.Enabled = true;
            }
            BindingType b = treeCatalogueList.Tree.treeList.GetDataRecordByNode(treeCatalogueList.Tree.treeList.FocusedNode) as BindingType;
            List<BindingType> leftBindingTypeList = new List<BindingType>();
            // If no record is focused, the file tree keeps whatever it showed before.
            if (b != null)
            {
                foreach (BindingType bindingType in this.UserTemplateObject)
                {
                    // Only direct children are listed. An entry of any Category whose ParentID
                    // matches is included, folders as well as files.
                    if (bindingType.ParentID == b.ID)
                    {
                        leftBindingTypeList.Add(bindingType);
                    }
                }
                //刷新右侧文件列表；
                BindToFileTree(leftBindingTypeList);
                treeCatalogueList.cbInfo.EditValue = treeCatalogueList.Tree.treeList.FocusedNode.GetValue("Name").ToString();
            }
        }

        //当窗体加载时，目录列表显示绑定
        private void OpenTempForm_Load(object sender, EventArgs e)
        {
            // Only folder entries (Category "0") go into the folder tree. Files appear only in the
            // file tree.
            List<BindingType> bts = new List<BindingType>();
            foreach (BindingType bindingType in this.UserTemplateObject)
            {
                if (bindingType.Category == "0")
                {
                    bts.Add(bindingType);
                }
            }
            try
            {
                // If binding produces no nodes, FocusedNode is null, the next line throws, and the
                // catch below logs it.
                BindToTree(bts);
                //左侧树菜单的赋值
                treeCatalogueList.cbInfo.EditValue = treeCatalogueList.Tree.treeList.FocusedNode.GetValue("Name").ToString();
                // Runs the focus handler directly once, so the file tree and the buttons match the
                // folder focused at start.
                treeList_FocusedNodeChanged(null, null);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the dialog still opens, possibly with empty
                // trees.
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// 绑定目录树列表
        /// </summary>
        /// <param name="bts"></param>
        private void BindToTree(List<BindingType> bts)
        {
            try
            {
                this.treeCatalogueList.Tree.treeList.BeginUnboundLoad();
                this.treeCatalogueList.Tree.treeList.Nodes.Clear();
                this.treeCatalogueList.Tree.treeList.Columns.Clear();

                // Adds one hidden column for each public BindingType property, so the fields named
                // below and GetValue("Name") or GetValue("Category") find columns. Only Name is
                // then made visible.
                Type type = typeof(BindingType);
                PropertyInfo[] prop = type.GetProperties();

                foreach (PropertyInfo p in prop)
                {
                    TreeListColumn column = this.treeCatalogueList.Tree.treeList.Columns.Add();
                    column.Name = p.Name;
                    column.FieldName = p.Name;
                    column.Caption = p.Name;
                    column.Visible = false;
                    column.OptionsColumn.AllowEdit = true;
                }

                this.treeCatalogueList.Tree.treeList.Columns["Name"].Visible = true;
                // With ID as the key and ParentID as the parent, the tree builds its hierarchy
                // from the flat list.
                this.treeCatalogueList.Tree.treeList.KeyFieldName = "ID";
                this.treeCatalogueList.Tree.treeList.ParentFieldName = "ParentID";
                // Clearing DataSource first makes the tree rebind even when the same list instance
                // is set again.
                this.treeCatalogueList.Tree.treeList.DataSource = null;
                this.treeCatalogueList.Tree.treeList.DataSource = bts;

                if (this.treeCatalogueList.Tree.treeList.Nodes.Count > 0)
                {
                    this.treeCatalogueList.Tree.treeList.FocusedNode = this.treeCatalogueList.Tree.treeList.Nodes[0];
                }

            }
            finally
            {
                // Being in finally, EndUnboundLoad runs even if binding throws.
                this.treeCatalogueList.Tree.treeList.EndUnboundLoad();
                this.treeCatalogueList.Tree.treeList.ExpandAll();
            }
        }

        /// <summary>
        /// 绑定右侧文件树列表；
        /// </summary>
        /// <param name="bts"></param>
        private void BindToFileTree(List<BindingType> bts)
        {
            try
            {
                this.fileTreeList.treeList.BeginUnboundLoad();
                this.fileTreeList.treeList.Nodes.Clear();
                this.fileTreeList.treeList.Columns.Clear();

                // Uses the same column scheme as BindToTree, so the file tree's hierarchy also
                // follows ID and ParentID.
                Type type = typeof(BindingType);
                PropertyInfo[] prop = type.GetProperties();

                foreach (PropertyInfo p in prop)
                {
                    TreeListColumn column = this.fileTreeList.treeList.Columns.Add();
                    column.Name = p.Name;
                    column.FieldName = p.Name;
                    column.Caption = p.Name;
                    column.Visible = false;
                    column.OptionsColumn.AllowEdit = true;
                }
                this.fileTreeList.treeList.Columns["Name"].Visible = true;
                this.fileTreeList.treeList.KeyFieldName = "ID";
                this.fileTreeList.treeList.ParentFieldName = "ParentID";
                this.fileTreeList.treeList.DataSource = null;
                this.fileTreeList.treeList.DataSource = bts;
                this.fileTreeList.treeList.ExpandAll();
                if (this.fileTreeList.treeList.Nodes.Count > 0)
                {
                    this.fileTreeList.treeList.FocusedNode = this.fileTreeList.treeList.Nodes[0];
                }

            }
            finally
            {
                this.fileTreeList.treeList.EndUnboundLoad();
            }
        }

        private void treeCatalogueList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.treeCatalogueList.Tree.treeList.Focus();
            // Only a left click on a node copies its text into the combo.
            if (e.Button != MouseButtons.Left) return;
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = this.treeCatalogueList.Tree.treeList.CalcHitInfo(e.Location);
            if (hitInfo.Node == null) return;
            // Reads column index 1, which is whichever BindingType property reflection returned
            // second when the columns were built.
            string name = hitInfo.Node.GetValue(1) as string;
            this.treeCatalogueList.cbInfo.Text = name;
            this.treeCatalogueList.cbInfo.ClosePopup();
        }

        private void SetTreeImagesList()
        {
            try
            {
                // Cuts four 16x16 slices from TreeState.png at x = 0, 16, 32 and 48. These give
                // state image indexes 0 to 3.
                ImageList list = new ImageList();
                list.ColorDepth = ColorDepth.Depth32Bit;
                list.ImageSize = new Size(16, 16);
                
                list.Images.Add(GetImage(0));
                list.Images.Add(GetImage(16));
                list.Images.Add(GetImage(32));
                list.Images.Add(GetImage(48));

                this.fileTreeList.treeList.GetStateImage += new GetStateImageEventHandler(treeList_GetStateImage);

                this.fileTreeList.treeList.StateImageList = list;
            }
            catch (Exception exception)
            {
                Logger.Write(exception);
                // After logging, the exception is rethrown, so a failure here makes the
                // constructor fail.
                throw;
            }
        }

        void treeList_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            // A Category "0" node shows image 0, or image 1 while expanded. Any other node shows
            // image 2.
            string category = e.Node.GetValue("Category") as string;
            if (category == "0")
            {
                e.NodeImageIndex = e.Node.Expanded ? 1 : 0;
            }
            else
            {
                e.NodeImageIndex = 2;
            }
        }

        private Image GetImage(int x)
        {
            // x is the horizontal offset into the strip. For example, GetImage(32) returns the
            // third 16-pixel slice.
            return ClientCallBack.GetInstance().UIService.GetImage("TreeState.png", new Point(x, 0), new Size(16, 16)) as Image;
        }

        /// <summary>  
        /// 获取所有节点(注:包含子节点) 先序遍历思想
        /// 
        /// </summary>  
        /// <param name="tree">树</param>  
        /// <returns>节点集合</returns>  
        public List<TreeListNode> GetNodes(TreeList tree)
        {
            // Collects the nodes in pre-order. For example, top-level A with child B (which has
            // child C) and top-level D gives A, B, C, D.
            List<TreeListNode> list = new List<TreeListNode>();
            foreach (TreeListNode node in tree.Nodes)
            {
                list.Add(node);
                if (node.Nodes.Count > 0)
                {
                    DoGetNodes(list, node);
                }
            }
            return list;
        }

        /// <summary>  
        /// 获取所有节点(注:包含子节点) 先序遍历思想获取节点
        /// 
        /// </summary>  
        /// <param name="list">list容器</param>  
        /// <param name="parentNode">父节点</param>  
        public void DoGetNodes(List<TreeListNode> list, TreeListNode parentNode)
        {
            foreach (TreeListNode node in parentNode.Nodes)
            {
                list.Add(node);
                if (node.Nodes.Count > 0)
                {
                    DoGetNodes(list, node);
                }
            }
        }

        private void btnGetBackToRoot_ItemClick(object sender, EventArgs e)
        {
            if (this.treeCatalogueList.Tree.treeList.Nodes.Count > 0)
            {
                // Focusing the first top-level node raises FocusedNodeChanged, which rebinds the
                // file tree and disables both buttons.
                this.treeCatalogueList.Tree.treeList.FocusedNode = this.treeCatalogueList.Tree.treeList.Nodes[0];
            }
        }

        private void btnGetBackToParent_ItemClick(object sender, EventArgs e)
        {
            TreeListNode node = this.treeCatalogueList.Tree.treeList.FocusedNode;
            if (node != null)
            {
                // Does nothing when the focused folder is already at the top level.
                if (node.ParentNode != null)
                {
                    this.treeCatalogueList.Tree.treeList.FocusedNode = node.ParentNode;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The child controls are disposed whether or not disposing is true. The components
            // container is disposed only when it is.
            if (this.panel != null)
            {
                this.panel.Dispose();
            }
            if (this.treeCatalogueList != null)
            {
                this.treeCatalogueList.Dispose();
            }
            if (this.labelControl1 != null)
            {
                this.labelControl1.Dispose();
            }
            if (this.fileTreeList != null)
            {
                this.fileTreeList.Dispose();
            }
            if (this.btnGetBackToRoot != null)
            {
                this.btnGetBackToRoot.Dispose();
            }
            if (this.btnGetBackToParent != null)
            {
                this.btnGetBackToParent.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a 500x25 panel docked at the top holds the label, the folder combo
        /// and two 65-pixel buttons, and the file tree fills the rest of a fixed-size 500x400
        /// window. The button Click handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new DevExpress.XtraEditors.PanelControl();
            this.treeCatalogueList = new TreeCombox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.fileTreeList = new TorroVan.BlockTreeList.TreeListBase();
            this.btnGetBackToRoot = new DevExpress.XtraEditors.SimpleButton();
            this.btnGetBackToParent = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // treeCatalogueList
            // 
            this.treeCatalogueList.EMName = null;
            this.treeCatalogueList.Location = new System.Drawing.Point(65, 2);
            this.treeCatalogueList.Name = "treeCatalogueList";
            this.treeCatalogueList.Size = new System.Drawing.Size(305, 22);
            this.treeCatalogueList.TabIndex = 0;
            this.treeCatalogueList.pop.Width = this.treeCatalogueList.Width;
            this.treeCatalogueList.pop.Height = 150;
            // 
            // btnGetBackToRoot
            // 
            this.btnGetBackToRoot.Text = "根目录";
            this.btnGetBackToRoot.Name = "btnGetBackToRoot";
            this.btnGetBackToRoot.Location = new System.Drawing.Point(370, 2);
            this.btnGetBackToRoot.Size = new System.Drawing.Size(65, 22);
            this.btnGetBackToRoot.Click += new System.EventHandler(this.btnGetBackToRoot_ItemClick);
            // 
            // btnGetBackToParent
            // 
            this.btnGetBackToParent.Text = "上一级";
            this.btnGetBackToParent.Name = "btnGetIndicatorsValue";
            this.btnGetBackToParent.Location = new System.Drawing.Point(435, 2);
            this.btnGetBackToParent.Size = new System.Drawing.Size(65, 22);
            this.btnGetBackToParent.Click += new System.EventHandler(this.btnGetBackToParent_ItemClick);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(52, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "查找目录:";
            // 
            // panel
            // 
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Size = new System.Drawing.Size(500, 25);
            this.panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel.Controls.Add(this.labelControl1);
            this.panel.Controls.Add(this.btnGetBackToRoot);
            this.panel.Controls.Add(this.btnGetBackToParent);
            this.panel.Controls.Add(this.treeCatalogueList);
            // 
            // fileTreeList
            // 
            this.fileTreeList.Location = new System.Drawing.Point(5, 25);
            this.fileTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileTreeList.Name = "fileTreeList";
            this.fileTreeList.TabIndex = 2;
            this.fileTreeList.treeList.OptionsView.ShowColumns = false;
            this.fileTreeList.treeList.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            this.fileTreeList.treeList.Appearance.SelectedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            this.fileTreeList.treeList.OptionsSelection.MultiSelect = true;
            this.fileTreeList.treeList.OptionsSelection.UseIndicatorForSelection = true;
            this.fileTreeList.treeList.OptionsMenu.EnableColumnMenu = false;
            this.fileTreeList.treeList.OptionsMenu.EnableFooterMenu = false;
            this.fileTreeList.treeList.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.fileTreeList.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.fileTreeList.treeList.OptionsBehavior.AutoMoveRowFocus = true;
            this.fileTreeList.treeList.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
            this.fileTreeList.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.fileTreeList.Size = new System.Drawing.Size(490, 345);
            // 
            // OpenTempForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.fileTreeList);
            this.Controls.Add(this.panel);
            this.Name = "OpenTempForm";
            this.ShowIcon = true;
            this.Text = "打开模板";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
