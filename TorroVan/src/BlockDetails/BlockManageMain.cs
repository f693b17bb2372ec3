using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using LanraVel;
using TorroVan.Comm;
using TorroVan.Event;
using TorroVan.Service;
using WellaNia.XtraEditors;
using WellaNia.XtraGrid;

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// 板块管理：左边自定义板块树(分类和板块)，右边所选板块的成分；新建板块/分类、更名、删除板块，导入和删除成分。
    /// 由BlockManageMainForm(EM://BlockManager)和EditBlockForm承载。
    /// </summary>
    public class BlockManageMain : UserControl
    {
        private IContainer components = null;
        private EMLabelControl lblBlocks;
        private EMLabelControl lblElements;
        private BlockTreeList.BlockTreeList blockTreeList;
        private EMGridControl gcElements;
        private GridView gvElements;
        private GridColumn colCode;
        private GridColumn colName;
        private EMSimpleButton btnAddBlock;
        private EMSimpleButton btnAddCategory;
        private EMSimpleButton btnRename;
        private EMSimpleButton btnDelete;
        private EMSimpleButton btnImport;
        private EMSimpleButton btnDeleteElements;
        private EMSimpleButton btnClose;

        private IBlockService _blockService = ServiceHelper.GetService<IBlockService>();
        private List<BindingType> _list = new List<BindingType>();
        private DataTable _elements = Utility.FormatDataTable();
        private BindingType _currentBlock;

        public BlockManageMain()
        {
            InitializeComponent();
        }

        #region 属性

        /// <summary>自定义板块树的节点(首个为根节点"自定义板块")</summary>
        public List<BindingType> Blocks
        {
            get { return _list; }
        }

        /// <summary>当前板块</summary>
        public BindingType CurrentBlock
        {
            get { return _currentBlock; }
        }

        /// <summary>当前板块的成分(列见Utility.FormatDataTable)</summary>
        public DataTable Elements
        {
            get { return _elements; }
        }

        #endregion

        #region 板块树

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                LoadBlocks("0.U");
            }
        }

        /// <summary>
        /// 重新取自定义板块树并定位到focusId(没有时定位到第一个板块)
        /// </summary>
        public void LoadBlocks(string focusId)
        {
            _list = new List<BindingType>();
            _list.Add(UserRoot());
            if (_blockService != null)
            {
                _list.AddRange(_blockService.SynLoadUserListToTreeList(Utils.GUIDHelper.Instance.GetGuid().ToString()));
            }
            blockTreeList.EmKeyFieldName = "ID";
            blockTreeList.EmDataMember = "Name";
            blockTreeList.EmColumnCaption = "自定义板块";
            blockTreeList.EmParentFieldName = "ParentID";
            blockTreeList.EmKeyFieldCategory = "Category";
            blockTreeList.BlockTreeListBind();
            blockTreeList.BindSysTree(_list);
            blockTreeList.treeList.ExpandAll();

            BindingType focus = _list.Find(b => b.ID == focusId) ?? _list.Find(b => b.Category == "0");
            TreeListNode node = focus == null ? null : blockTreeList.SearchSpecifyTreeListNode(focus.ID);
            if (node != null)
            {
                blockTreeList.treeList.SetFocusedNode(node);
            }
            ShowBlock(focus);
        }

        /// <summary>根节点：自定义板块(分类节点)</summary>
        private static BindingType UserRoot()
        {
            BlockSectorEntity entity = new BlockSectorEntity();
            entity.Id = BlockService.USER_ROOT_ID;
            entity.PublishCode = BlockService.USER_ROOT_ID;
            entity.PublishName = BlockService.USER_ROOT_NAME;
            entity.IsUser = "1";
            return new BindingType(BlockService.USER_ROOT_ID, BlockService.USER_ROOT_NAME, "", "1", entity, "");
        }

        private BindingType FocusedBlock()
        {
            TreeListNode node = blockTreeList.treeList.FocusedNode;
            if (node == null)
            {
                return null;
            }
            string id = Convert.ToString(node.GetValue("ID"));
            return _list.Find(b => b.ID == id);
        }

        private void treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            BindingType block = FocusedBlock();
            if (block != _currentBlock)
            {
                ShowBlock(block);
            }
        }

        /// <summary>显示板块的成分(分类节点没有成分)</summary>
        private void ShowBlock(BindingType block)
        {
            _currentBlock = block;
            if (block == null || block.Category != "0" || _blockService == null)
            {
                SetElements(Utility.FormatDataTable());
                return;
            }
            SetElements(_blockService.SynGetBlockElementsByBindingType(block));
        }

        private void SetElements(DataTable elements)
        {
            _elements = elements ?? Utility.FormatDataTable();
            gcElements.BeginUpdate();
            gcElements.DataSource = null;
            gcElements.DataSource = _elements;
            gcElements.EndUpdate();
            lblElements.Text = _currentBlock == null || _currentBlock.Category != "0"
                ? "板块成分"
                : string.Format("板块成分：{0}（{1}只）", _currentBlock.Name, _elements.Rows.Count);
        }

        #endregion

        #region 板块操作

        /// <summary>新建自定义板块</summary>
        public void AddBlock()
        {
            using (AddBlockForm form = new AddBlockForm())
            {
                string newId = null;
                form.OnAddBlockEvent += delegate (string parentId, BindingType block) { newId = block.ID; };
                form.ShowDialog(this.FindForm());
                if (newId != null)
                {
                    LoadBlocks(newId);
                }
            }
        }

        /// <summary>新建板块分类(挂在所选分类下)</summary>
        public void AddCategory()
        {
            using (AddBlockCategoryForm form = new AddBlockCategoryForm())
            {
                form.List = new List<BindingType>(_list);
                // 上级分类先取所选的分类(所选是板块时取它所在的分类)；对话框里另选的为准
                TreeListNode category = blockTreeList.treeList.FocusedNode;
                form.SelectedTreeNode = category != null && Convert.ToString(category.GetValue("Category")) != "1" ? category.ParentNode : category;
                BindingType added = null;
                form.OnLeftTreeFlash += delegate (List<BindingType> list) { added = list[list.Count - 1]; };
                form.ShowDialog(this.FindForm());
                if (added != null && _blockService.AddUserBlockTreeData(added))
                {
                    LoadBlocks(added.ID);
                }
            }
        }

        /// <summary>更名所选板块或分类</summary>
        public void RenameBlock()
        {
            TreeListNode node = blockTreeList.treeList.FocusedNode;
            BindingType block = FocusedBlock();
            if (node == null || block == null || block.ID == BlockService.USER_ROOT_ID)
            {
                ShowMessage("请先选择要更名的板块。", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return;
            }
            using (Rename form = new Rename(node))
            {
                form.List = _list;
                string renamed = null;
                form.OnRenameBlockEvent += delegate (BindingType bt) { renamed = bt.ID; };
                form.ShowDialog(this.FindForm());
                if (renamed != null)
                {
                    Data.BlockTreeControlList.BlockInfo = block;
                    Data.BlockTreeControlList.RefreshType = Data.RefreshType.MODIFY;
                    Data.BlockTreeControlList.RefreshAllBlockTreeData();
                    LoadBlocks(renamed);
                }
            }
        }

        /// <summary>删除所选板块或分类(连同下级和成分)；默认板块和根节点不能删</summary>
        public void DeleteBlock()
        {
            BindingType block = FocusedBlock();
            if (block == null || block.ID == BlockService.USER_ROOT_ID || block.ID == "0.U")
            {
                ShowMessage("请选择要删除的自定义板块(默认板块不能删除)。", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return;
            }
            if (ShowMessage(string.Format("确认删除板块“{0}”及其成分？", block.Name), MessageBoxButtonType.OKCancel, MessageBoxFormType.ConfirDel) != DialogResult.OK)
            {
                return;
            }
            BlockService service = _blockService as BlockService;
            if (service == null || !service.DeleteUserBlockTreeData(block.ID))
            {
                ShowMessage("删除板块失败。", MessageBoxButtonType.OK, MessageBoxFormType.Error);
                return;
            }
            Data.BlockTreeControlList.ParentId = block.ParentID;
            Data.BlockTreeControlList.BlockInfo = block;
            Data.BlockTreeControlList.RefreshType = Data.RefreshType.DELETE;
            Data.BlockTreeControlList.RefreshAllBlockTreeData();
            LoadBlocks("0.U");
        }

        #endregion

        #region 成分操作

        /// <summary>从粘贴的文字或文本文件导入成分，匹配到的证券加入所选板块</summary>
        public void ImportElements()
        {
            BindingType block = _currentBlock;
            if (block == null || block.Category != "0")
            {
                ShowMessage("请先选择要导入成分的板块。", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return;
            }
            using (InputBlockComponentForm form = new InputBlockComponentForm())
            {
                form.BlockID = block.CategoryCode;
                form.FormTitle = "导入板块成分 -> [" + block.Name + "]";
                form.ShowDialog(this.FindForm());
                DataTable imported = form.CurrentSectorDataTable;
                if (imported == null || imported.Rows.Count == 0)
                {
                    return;
                }
                DataTable merged = _elements.Copy();
                foreach (DataRow row in imported.Rows)
                {
                    if (merged.Select("SECURITYCODE = '" + Convert.ToString(row["SECURITYCODE"]).Replace("'", "''") + "'").Length == 0)
                    {
                        merged.ImportRow(row);
                    }
                }
                SaveElements(block, merged);
            }
        }

        /// <summary>从所选板块删除选中的成分</summary>
        public void DeleteSelectedElements()
        {
            int[] rows = gvElements.GetSelectedRows();
            if (_currentBlock == null || _currentBlock.Category != "0" || rows.Length == 0)
            {
                return;
            }
            if (ShowMessage(string.Format("确认从“{0}”删除选中的{1}只证券？", _currentBlock.Name, rows.Length), MessageBoxButtonType.OKCancel, MessageBoxFormType.ConfirDel) != DialogResult.OK)
            {
                return;
            }
            DataTable left = _elements.Copy();
            Array.Sort(rows);
            for (int i = rows.Length - 1; i >= 0; i--)
            {
                DataRow row = gvElements.GetDataRow(rows[i]);
                if (row != null)
                {
                    left.Rows.RemoveAt(_elements.Rows.IndexOf(row));
                }
            }
            SaveElements(_currentBlock, left);
        }

        private void SaveElements(BindingType block, DataTable elements)
        {
            BlockService service = _blockService as BlockService;
            if (service == null || !service.UpdateUserBlockElements(block.ID, elements))
            {
                ShowMessage("保存板块成分失败。", MessageBoxButtonType.OK, MessageBoxFormType.Error);
                return;
            }
            ShowBlock(block);
        }

        #endregion

        private DialogResult ShowMessage(string text, MessageBoxButtonType buttons, MessageBoxFormType type)
        {
            IApp app = ServiceHelper.GetService<IApp>();
            if (app != null)
            {
                return app.ShowMessageBox("提示", text, buttons, type);
            }
            return EMMessageBoxForm.Show(this.FindForm(), "提示", text, buttons, type);
        }

        private void btnAddBlock_Click(object sender, EventArgs e) { AddBlock(); }
        private void btnAddCategory_Click(object sender, EventArgs e) { AddCategory(); }
        private void btnRename_Click(object sender, EventArgs e) { RenameBlock(); }
        private void btnDelete_Click(object sender, EventArgs e) { DeleteBlock(); }
        private void btnImport_Click(object sender, EventArgs e) { ImportElements(); }
        private void btnDeleteElements_Click(object sender, EventArgs e) { DeleteSelectedElements(); }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Form form = this.FindForm();
            if (form != null)
            {
                form.Close();
            }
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

        private void InitializeComponent()
        {
            this.lblBlocks = new WellaNia.XtraEditors.EMLabelControl();
            this.lblElements = new WellaNia.XtraEditors.EMLabelControl();
            this.blockTreeList = new TorroVan.BlockTreeList.BlockTreeList();
            this.gcElements = new WellaNia.XtraGrid.EMGridControl();
            this.gvElements = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnAddBlock = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnAddCategory = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnRename = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnDelete = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnImport = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnDeleteElements = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnClose = new WellaNia.XtraEditors.EMSimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcElements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvElements)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBlocks
            // 
            this.lblBlocks.EMName = null;
            this.lblBlocks.Location = new System.Drawing.Point(8, 8);
            this.lblBlocks.Name = "lblBlocks";
            this.lblBlocks.Size = new System.Drawing.Size(200, 14);
            this.lblBlocks.Text = "自定义板块";
            // 
            // lblElements
            // 
            this.lblElements.EMName = null;
            this.lblElements.Location = new System.Drawing.Point(216, 8);
            this.lblElements.Name = "lblElements";
            this.lblElements.Size = new System.Drawing.Size(280, 14);
            this.lblElements.Text = "板块成分";
            // 
            // blockTreeList
            // 
            this.blockTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.blockTreeList.EmOnlyShowUserBlock = true;
            this.blockTreeList.EmOnlyShowSysBlock = false;
            this.blockTreeList.EmShowUserBlockRoot = true;
            this.blockTreeList.Location = new System.Drawing.Point(8, 28);
            this.blockTreeList.Name = "blockTreeList";
            this.blockTreeList.Size = new System.Drawing.Size(200, 304);
            this.blockTreeList.TabIndex = 0;
            this.blockTreeList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.blockTreeList.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            // 
            // gcElements
            // 
            this.gcElements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gcElements.EMName = null;
            this.gcElements.Location = new System.Drawing.Point(216, 28);
            this.gcElements.MainView = this.gvElements;
            this.gcElements.Name = "gcElements";
            this.gcElements.Size = new System.Drawing.Size(280, 304);
            this.gcElements.TabIndex = 1;
            this.gcElements.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvElements});
            // 
            // gvElements
            // 
            this.gvElements.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCode,
            this.colName});
            this.gvElements.GridControl = this.gcElements;
            this.gvElements.Name = "gvElements";
            this.gvElements.OptionsBehavior.Editable = false;
            this.gvElements.OptionsBehavior.ReadOnly = true;
            this.gvElements.OptionsSelection.MultiSelect = true;
            this.gvElements.OptionsView.ShowGroupPanel = false;
            this.gvElements.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            this.gvElements.Appearance.FocusedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            this.gvElements.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvElements.Appearance.FocusedRow.Options.UseForeColor = true;
            // 
            // colCode
            // 
            this.colCode.Caption = "证券代码";
            this.colCode.FieldName = "SECURITYCODE";
            this.colCode.Name = "colCode";
            this.colCode.Visible = true;
            this.colCode.VisibleIndex = 0;
            this.colCode.Width = 100;
            // 
            // colName
            // 
            this.colName.Caption = "证券简称";
            this.colName.FieldName = "SECURITYSHORTNAME";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 140;
            // 
            // buttons
            // 
            this.SetButton(this.btnAddBlock, "新建板块", 28, 2, new System.EventHandler(this.btnAddBlock_Click));
            this.SetButton(this.btnAddCategory, "新建分类", 58, 3, new System.EventHandler(this.btnAddCategory_Click));
            this.SetButton(this.btnRename, "更名", 88, 4, new System.EventHandler(this.btnRename_Click));
            this.SetButton(this.btnDelete, "删除板块", 118, 5, new System.EventHandler(this.btnDelete_Click));
            this.SetButton(this.btnImport, "导入成分", 158, 6, new System.EventHandler(this.btnImport_Click));
            this.SetButton(this.btnDeleteElements, "删除成分", 188, 7, new System.EventHandler(this.btnDeleteElements_Click));
            this.SetButton(this.btnClose, "关闭", 307, 8, new System.EventHandler(this.btnClose_Click));
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // BlockManageMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblBlocks);
            this.Controls.Add(this.lblElements);
            this.Controls.Add(this.blockTreeList);
            this.Controls.Add(this.gcElements);
            this.Controls.Add(this.btnAddBlock);
            this.Controls.Add(this.btnAddCategory);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnDeleteElements);
            this.Controls.Add(this.btnClose);
            this.Name = "BlockManageMain";
            this.Size = new System.Drawing.Size(605, 340);
            ((System.ComponentModel.ISupportInitialize)(this.gcElements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvElements)).EndInit();
            this.ResumeLayout(false);
        }

        private void SetButton(EMSimpleButton button, string text, int top, int tabIndex, EventHandler click)
        {
            button.EMName = null;
            button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            button.Location = new System.Drawing.Point(504, top);
            button.Name = "btn" + tabIndex;
            button.Size = new System.Drawing.Size(92, 24);
            button.TabIndex = tabIndex;
            button.Text = text;
            button.Click += click;
        }

        #endregion
    }
}
