/*
 * Runs a small dialog that creates a favorites folder, with a hosted NewFolder panel offering a
 * drop-down tree of favorite categories and a name box. Loading fills the tree from
 * FavoritesBussiness.BindingTypes and focuses the node named after BtSelected, so BtSelected must
 * be set before the form loads. Clicking a tree node replaces BtSelected. Create rejects a name
 * already used by a sibling, appends the new BindingType, rewrites the favorites file, flags a
 * sync, rebinds the tree in CommonContant.CollectionReports and closes. Closing the shell or
 * cancelling clears CommonContant.NewFolder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using LanraVel;
using DraviNix;
using TalreRo.Entity;
using TalreRo.SpecialCommon;

namespace TalreRo.Controls.Items.Favorites
{
	public class CreateNewFolder : EMBaseForm
	{
        private IContainer components;
        /// <summary>
        /// Designer-created panel holding the tree combo box, the name text box and the Create and
        /// Cancel buttons; every handler in this form reaches its controls through it.
        /// </summary>
        public NewFolder newFolder;
        /// <summary>
        /// 新建文件夹选中的节点
        /// </summary>
        public BindingType BtSelected;
        /// <summary>
        /// Holds the favorites loaded in the constructor; its BindingTypes list is the one Create
        /// appends to and serializes.
        /// </summary>
        private FavoritesBussiness FavoritesBussiness;
		/// <summary>
		/// Wires the hosted controls' events and loads favorites data before the form is shown; the
		/// tree selection handler is attached to MouseUp.
		/// </summary>
		public CreateNewFolder()
		{
			InitializeComponent();
            this.Shell.Closed += Shell_Closed;
            this.newFolder.Load += newFolder_Load;
            this.newFolder.itemsCombobox1.Tree.treeList.MouseUp += treeList_MouseDown;
            this.newFolder.textBox1.TextChanged += textBox1_TextChanged;
            this.newFolder.button1.Click += BtnCreat_Click;
            this.newFolder.button2.Click += BtnCancel_Click;
            FavoritesBussiness = new FavoritesBussiness();
            FavoritesBussiness.InitGetObject();
		}

        /// <summary>
        /// Any exception raised while disposing is logged rather than rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (newFolder != null)
                    this.newFolder.Dispose();
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        private void InitializeComponent()
        {
            this.newFolder = new NewFolder();
            this.SuspendLayout();
            // 
            // newFolder
            // 
            this.newFolder.Dock = DockStyle.Fill;
            this.newFolder.Location = new Point(0, 0);
            this.newFolder.Margin = new Padding(3, 2, 3, 2);
            this.newFolder.Name = "newFolder";
            this.newFolder.Size = new Size(270, 126);
            this.newFolder.TabIndex = 0;
            // 
            // CreateNewFolder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 11F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(270, 126);
            this.Controls.Add(this.newFolder);
            this.Margin = new Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateNewFolder";
            this.Text = "新建文件夹";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Drops the shared reference to this dialog when the shell window closes.
        /// </summary>
        void Shell_Closed(object sender, EventArgs e)
        {
            CommonContant.NewFolder = null;
        }

        void newFolder_Load(object sender, EventArgs e)
        {
            // Entries with Category "0" are left out of the tree; all other entries are bound.
            List<BindingType> newbtlist = new List<BindingType>();
            foreach (BindingType bt in FavoritesBussiness.BindingTypes)
            {
                if (bt.Category != "0")
                {
                    newbtlist.Add(bt);
                }
            }
            try
            {
                newFolder.itemsCombobox1.cbInfo.Text = BtSelected.Name;
                newFolder.itemsCombobox1.Tree.EmListDataSource = newbtlist;
                // BeginUpdate and EndUpdate bracket the rebind and full expansion, so the tree
                // repaints once.
                newFolder.itemsCombobox1.Tree.treeList.BeginUpdate();
                newFolder.itemsCombobox1.Tree.IndexTreeListBind();
                newFolder.itemsCombobox1.Tree.treeList.ExpandAll();
                newFolder.itemsCombobox1.Tree.treeList.EndUpdate();
            }
            catch (Exception ex)
            {
                CommonService.Log(ex.Message);
            }
            // Compares the text of column 1 with the selected name; if several nodes share that
            // name, the last one in GetNodes order ends up focused.
            foreach (TreeListNode nd in FavoritesBussiness.GetNodes(newFolder.itemsCombobox1.Tree.treeList))
            {
                if (nd.GetDisplayText((object) 1) == BtSelected.Name)
                {
                    newFolder.itemsCombobox1.Tree.treeList.FocusedNode = nd;
                }
            }
            // Create starts disabled while the name box is empty; textBox1_TextChanged toggles it
            // afterwards.
            if (newFolder.textBox1.Text == "")
            {
                newFolder.button1.Enabled = false;
            }
        }

        /// <summary>
        /// A left click on a node rebuilds BtSelected from the node's columns 0 to 4 (ID, Name,
        /// ParentID, Category, Entity), shows the name in the combo and closes the popup; clicks on
        /// empty space or with other buttons change nothing.
        /// </summary>
        void treeList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            DevExpress.XtraTreeList.TreeListHitInfo hi = newFolder.itemsCombobox1.Tree.treeList.CalcHitInfo(e.Location);
            if (hi.Node == null)
                return;

            string selectedValue = hi.Node.GetValue(1) as string;
            BtSelected = new BindingType();
            BtSelected.ID = hi.Node.GetValue(0) as string;
            BtSelected.Name = selectedValue;
            BtSelected.ParentID = hi.Node.GetValue(2) as string;
            BtSelected.Category = hi.Node.GetValue(3) as string;
            // Entity becomes null when column 4 does not hold a ModSpecialtopic.
            BtSelected.Entity = (Object) (hi.Node.GetValue(4) as ModSpecialtopic);
            newFolder.itemsCombobox1.cbInfo.Text = selectedValue;
            newFolder.itemsCombobox1.cbInfo.ClosePopup();
        }

        void textBox1_TextChanged(object sender, EventArgs e)
        {
            newFolder.button1.Enabled = true;
            // Only the exact empty string disables Create, so a name made only of spaces still
            // enables it.
            if(newFolder.textBox1.Text == "")
            {
                newFolder.button1.Enabled = false;
            }
        }

        /// <summary>
        /// Builds the new folder from BtSelected, checks the typed name against that parent's
        /// direct children, then persists the whole list and refreshes the collection reports tree.
        /// </summary>
        void BtnCreat_Click(object sender, EventArgs e)
        {
            BindingType bt = new BindingType();
            int gen = FavoritesBussiness.GetGeneration(BtSelected);
            // When GetGeneration returns 4, the record of the focused node's parent becomes
            // BtSelected, so the folder is created beside the selection rather than under it.
            if(gen == 4)
            {
                BtSelected = newFolder.itemsCombobox1.Tree.treeList.GetDataRecordByNode(newFolder.itemsCombobox1.Tree.treeList.FocusedNode.ParentNode) as BindingType;
            }
            bt = FavoritesBussiness.SetBtAddFolderProperties(BtSelected);
            List<BindingType> newbtlist = new List<BindingType>();
            // Only direct children of BtSelected are gathered; the name test below is an exact,
            // case-sensitive string match, so "Docs" and "docs" can coexist.
            foreach (BindingType bindingtype in FavoritesBussiness.BindingTypes)
            {
                if (bindingtype.ParentID == BtSelected.ID)
                {
                    newbtlist.Add(bindingtype);
                }
            }
            foreach (BindingType bindingtype in newbtlist)
            {
                if (newFolder.textBox1.Text == bindingtype.Name)
                {
                    DialogResult dr = MessageBox.Show("文件夹已存在!","错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // After the user dismisses the error, the name box is cleared, which also
                    // disables Create, and nothing is saved.
                    if (dr == DialogResult.OK)
                    {
                        newFolder.textBox1.Text = "";
                        return;
                    }
                }
            }
            bt.Name = newFolder.textBox1.Text;
            FavoritesBussiness.BindingTypes.Add(bt);
            // The entire BindingTypes list, including the new folder, is serialized and overwrites
            // the favorites file.
            System.IO.File.WriteAllText(CommonContant.FavoritesDir, FavoritesBussiness.Serialize(FavoritesBussiness.BindingTypes));
            ClientCallBack.GetInstance().UserDataSync.IsUpdateResult = true; // 执行收藏夹上传
            List<BindingType> newbt = FavoritesBussiness.BindingTypes;
            {
                List<BindingType> newbtlist1 = new List<BindingType>();
                foreach (BindingType bindingtype in newbt)
                {
                    if (bindingtype.Category != "0")
                    {
                        newbtlist1.Add(bindingtype);
                    }
                    // The entry with ID "100" sets the combo text and BtSelected here, but the
                    // combo text is replaced further down with the new folder's name.
                    if(bindingtype.ID == "100")
                    {
                        CommonContant.CollectionReports.Collections.itemsCombobox1.cbInfo.Text = bindingtype.Name;
                        BtSelected = bindingtype;
                    }
                }
                try
                {
                    CommonContant.CollectionReports.Collections.itemsCombobox1.Tree.EmListDataSource = newbtlist1;
                    CommonContant.CollectionReports.Collections.itemsCombobox1.Tree.treeList.BeginUpdate();
                    CommonContant.CollectionReports.Collections.itemsCombobox1.Tree.IndexTreeListBind();
                    CommonContant.CollectionReports.Collections.itemsCombobox1.Tree.treeList.ExpandAll();
                    CommonContant.CollectionReports.Collections.itemsCombobox1.Tree.treeList.EndUpdate();
                }
                catch (Exception ex)
                {
                    CommonService.Log(ex.Message);
                }
                // Hands the new folder to the collection reports as its current selection.
                CommonContant.CollectionReports.Collections.itemsCombobox1.cbInfo.Text = bt.Name;
                CommonContant.CollectionReports.BtSelected = bt;
                this.Close();
            }
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            CommonContant.NewFolder = null;
            this.Close();
        }
	}
}
