/*
 * Lets the user save the report held in the passed-in CommonContant's Mod as a favorite, under a
 * folder picked from a tree. The constructor connects the buttons, text box, combo and tree of the
 * embedded Add2Favorites control to handlers in this form. On load, the tree is filled from
 * FavoritesBussiness.BindingTypes without entries whose Category is "0", and the entry with ID
 * "100" is preselected. A left click in the tree replaces BtSelected with a BindingType read from
 * the clicked node's columns. Adding appends a new entry under BtSelected, replacing a matching
 * one if the user agrees, writes the whole list to FavoritesDir and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TalreRo.Entity;
using TalreRo.SpecialCommon;
using DevExpress.XtraTreeList.Nodes;
using LanraVel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes.Operations;
using System.Xml.Serialization;
using CyriTo;

namespace TalreRo.Controls.Items.Favorites
{
    public partial class CollectionReport : EMBaseForm
    {
        /// <summary>
        /// This instance field shares its name with the type. So "this.CommonContant" means the
        /// object passed to the constructor, whose Mod is the report being saved, and the fully
        /// qualified TalreRo.SpecialCommon.CommonContant means the static members.
        /// </summary>
        private CommonContant CommonContant;

        public CollectionReport(CommonContant commonContant)
        {
            this.InitializeComponent();
            // InitGetObject runs here and again in BtnAdd_Click right before the list is read.
            // CollectionReport_Load runs it only when the list is null or empty.
            TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.InitGetObject();
            this.CommonContant = commonContant;
            this.Shell.Closed += new EventHandler(Shell_Closed);
            this.Collections.button1.Click += new EventHandler(BtnCreateFolder_Click);
            this.Collections.button2.Click += new EventHandler(BtnAdd_Click);
            this.Collections.button3.Click += new EventHandler(BtnCancel_Click);
            Collections.textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            Collections.itemsCombobox1.Load += new EventHandler(CollectionReport_Load);
            // The handler named treeList_MouseDown is attached to MouseUp, so a folder is picked
            // when the button is released.
            Collections.itemsCombobox1.Tree.treeList.MouseUp += new MouseEventHandler(treeList_MouseDown);
            // Collapsing is vetoed so the tree stays as fully expanded as ExpandAll leaves it in
            // CollectionReport_Load.
            Collections.itemsCombobox1.Tree.treeList.BeforeCollapse+=new BeforeCollapseEventHandler(treeList_BeforeCollapse); 
        }

        void treeList_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            e.CanCollapse = false;
        }

        

        void Shell_Closed(object sender, EventArgs e)
        {
            // Clears the static CollectionReports when Shell closes; BtnCancel_Click clears it the
            // same way.
            TalreRo.SpecialCommon.CommonContant.CollectionReports = null;
        }

        /// <summary>
        /// This is the target folder. It stays an empty BindingType until load finds ID "100" or
        /// the user clicks a node. SetBtAddProperties builds new entries from it, its ID is matched
        /// against ParentID in the duplicate check, and it is handed to the folder dialog.
        /// </summary>
        public LanraVel.BindingType BtSelected = new LanraVel.BindingType();

        /// <summary>
        /// 新建文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnCreateFolder_Click(object sender, EventArgs e)
        {
            // One CreateNewFolder instance is cached in the static NewFolder and reused on later
            // clicks.
            if (TalreRo.SpecialCommon.CommonContant.NewFolder == null)
            {
                TalreRo.SpecialCommon.CommonContant.NewFolder = new CreateNewFolder();
            }
            TalreRo.SpecialCommon.CommonContant.NewFolder.TopLevel = true;
            TalreRo.SpecialCommon.CommonContant.NewFolder.TopMost = false;
            TalreRo.SpecialCommon.CommonContant.NewFolder.StartPosition = FormStartPosition.Manual;
            // X centres the folder dialog across this form's client width. Y is this form's Y plus
            // the dialog's height minus this client height. With the 419x142 client and a 300x200
            // dialog, the offsets are (419-300)/2 = 59 and 200-142 = 58.
            TalreRo.SpecialCommon.CommonContant.NewFolder.Location = new Point((this.Location.X + ((this.ClientSize.Width - TalreRo.SpecialCommon.CommonContant.NewFolder.Width) / 2)), (this.Location.Y + (TalreRo.SpecialCommon.CommonContant.NewFolder.Height - this.ClientSize.Height)));
            TalreRo.SpecialCommon.CommonContant.NewFolder.BtSelected = this.BtSelected;
            TalreRo.SpecialCommon.CommonContant.NewFolder.Text ="新建报表文件夹";
            // Only a hidden dialog is shown modally; one that is already visible is brought to the
            // front instead.
            if (TalreRo.SpecialCommon.CommonContant.NewFolder.Visible == false)
            {

                TalreRo.SpecialCommon.CommonContant.NewFolder.ShowIcon = false;
                TalreRo.SpecialCommon.CommonContant.NewFolder.ShowInTaskbar = false;
                
                CreateNewFolder createNewFolder = TalreRo.SpecialCommon.CommonContant.NewFolder;
                // ShowDialog blocks until the folder dialog closes, and then the instance is
                // disposed.
                createNewFolder.ShowDialog();
                createNewFolder.Dispose();
            }
            else
            {
                TalreRo.SpecialCommon.CommonContant.NewFolder.BringToFront();
            }

        }

        void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The add button is enabled only while the name box holds text.
            if (this.Collections.textBox1.Text == "")
            {
                this.Collections.button2.Enabled = false;
            }
            else
            {
                this.Collections.button2.Enabled = true;
            }
        }

        /// <summary>
        /// 添加收藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnAdd_Click(object sender, EventArgs e)
        {
            // Without a current report, the user gets a warning and nothing is saved.
            if (this.CommonContant.Mod == null)
            {
                MessageBox.Show("当前页无报表！", "添加收藏", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An empty name returns silently. The add button is normally disabled in this state
            // anyway.
            if (this.Collections.textBox1.Text == "")
            {
                return;
            }
            else
            {
                TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.InitGetObject();
                // list is the same object as BindingTypes. Removing from it inside the loop is
                // followed at once by a return, so the enumeration never moves past the change.
                List<LanraVel.BindingType> list = TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.BindingTypes;
                foreach (LanraVel.BindingType item in TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.BindingTypes)
                {
                    // An entry counts as a duplicate when it has the same parent folder and the
                    // same report code (QuotoTemplateType equal to Mod.SpecialTopicCode). The
                    // entered name plays no part in the match.
                    if (item.ParentID == BtSelected.ID && item.QuotoTemplateType == this.CommonContant.Mod.SpecialTopicCode)
                    {
                        MessageBoxButtons messButton = MessageBoxButtons.YesNo;
                        DialogResult dr = MessageBox.Show("此文件夹下已存在该报表,是否覆盖?", "添加收藏", messButton, MessageBoxIcon.Warning);
                        if (dr == DialogResult.Yes)
                        {
                            // On Yes, the old entry is removed and a new one is appended, so the
                            // replacement ends up last in the list rather than in the old entry's
                            // place.
                            list.Remove(item);
                            LanraVel.BindingType bt = new LanraVel.BindingType();
                            bt = TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.SetBtAddProperties(BtSelected);
                            ModSpecialtopic mod = new ModSpecialtopic();
                            // mod ends up being the Mod object itself, so setting CateGoryName
                            // changes the Mod held by the passed-in CommonContant.
                            mod = this.CommonContant.Mod;
                            mod.CateGoryName = BtSelected.Name;
                            bt.Name = this.Collections.textBox1.Text;
                            bt.QuotoTemplateType = mod.SpecialTopicCode;
                            list.Add(bt);
                            
                            TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.BindingTypes = list;
                            //序列化
                            string sContent = FavoritesBussiness.Serialize(list);
                            // The file at FavoritesDir is overwritten with the whole serialized
                            // list, not just the new entry.
                            System.IO.File.WriteAllText(TalreRo.SpecialCommon.CommonContant.FavoritesDir, sContent);
                            DraviNix.ClientCallBack.GetInstance().UserDataSync.IsUpdateResult = true;
                            this.Close();
                            return;
                        }
                        // On No, the method returns without changes and the dialog stays open.
                        return;
                    }
                }
                // No duplicate was found, so a new entry is appended. It is built, saved and
                // flagged exactly as in the overwrite branch.
                LanraVel.BindingType bindingType = new LanraVel.BindingType();
                bindingType = TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.SetBtAddProperties(BtSelected);
                ModSpecialtopic modThemeTemplate = new ModSpecialtopic();
                modThemeTemplate = this.CommonContant.Mod;
                modThemeTemplate.CateGoryName = BtSelected.Name;
                bindingType.Name = this.Collections.textBox1.Text;
                bindingType.QuotoTemplateType = modThemeTemplate.SpecialTopicCode;
                list.Add(bindingType);

                TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.BindingTypes = list;
                //序列化
                string sContentString = FavoritesBussiness.Serialize(list);
                System.IO.File.WriteAllText(TalreRo.SpecialCommon.CommonContant.FavoritesDir, sContentString);
                DraviNix.ClientCallBack.GetInstance().UserDataSync.IsUpdateResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// 取消收藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnCancel_Click(object sender, EventArgs e)
        {
            TalreRo.SpecialCommon.CommonContant.CollectionReports = null;
            this.Close();
        }

        /// <summary>
        /// 加载树形结构
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CollectionReport_Load(object sender, EventArgs e)
        {

            if (TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.BindingTypes == null || TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.BindingTypes.Count == 0)
            {
                TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.InitGetObject();
            }
            List<LanraVel.BindingType> bdTypeList = TalreRo.SpecialCommon.CommonContant.FavoritesBussiness.BindingTypes;
            List<LanraVel.BindingType> bdTypeNewList = new List<BindingType>();
            //根据有报表TH或有子节点的先去掉
            foreach (LanraVel.BindingType item in bdTypeList)
            {
                // Only entries whose Category is not "0" go into the tree. The preselection loop
                // below still searches the full list.
                if (item.Category != "0")
                    bdTypeNewList.Add(item);
            }

            //设置默认选中节点
            foreach (LanraVel.BindingType item in bdTypeList)
            {
                // If several entries have ID "100", the last one wins. If none does, BtSelected
                // stays the empty default and the combo text is left unchanged.
                if (item.ID == "100")
                {
                    this.Collections.itemsCombobox1.cbInfo.Text = item.Name;
                    this.BtSelected = item;
                }
            }

            try
            {
                this.Collections.itemsCombobox1.Tree.EmListDataSource = bdTypeNewList;
                this.Collections.itemsCombobox1.Tree.treeList.BeginUpdate();
                // BeginUpdate/EndUpdate wrap the bind and ExpandAll so the tree redraws once.
                // Failures are logged by message only, and the method goes on to focus a node.
                this.Collections.itemsCombobox1.Tree.IndexTreeListBind();
                this.Collections.itemsCombobox1.Tree.treeList.ExpandAll();
                this.Collections.itemsCombobox1.Tree.treeList.EndUpdate();
            }
            catch (Exception ex)
            {
                TalreRo.SpecialCommon.CommonService.Log(ex.Message);
            }

            List<TreeListNode> nodes = FavoritesBussiness.GetNodes(this.Collections.itemsCombobox1.Tree.treeList);
            foreach (TreeListNode item in nodes)
            {
                // Nodes are matched by the display text of column 1 against BtSelected.Name. If
                // two folders share that name, the last node found gets focus.
                if (item.GetDisplayText(1) == BtSelected.Name)
                {
                    Collections.itemsCombobox1.Tree.treeList.FocusedNode = item;
                }
            }
        }

        /// <summary>
        /// 选择树形结构数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeList_MouseDown(object sender, MouseEventArgs e)
        {
            // The tree takes focus on every button release, including the non-left ones that the
            // next check ignores.
            this.Collections.itemsCombobox1.Tree.treeList.Focus();

            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            TreeListHitInfo hInfo = this.Collections.itemsCombobox1.Tree.treeList.CalcHitInfo(e.Location);

            // A release over empty space returns early and keeps the previous selection.
            if (hInfo.Node == null)
                return;
            string sShowInfo = hInfo.Node.GetValue(1) as
                                string;
            // The selection is rebuilt from node columns 0, 1, 2, 3 and 5. Column 4 is not read,
            // and any cell that is not a string becomes null through "as".
            BtSelected = new LanraVel.BindingType();
            BtSelected.ID = hInfo.Node.GetValue(0) as string;
            BtSelected.Name = sShowInfo;
            BtSelected.ParentID = hInfo.Node.GetValue(2) as string;
            BtSelected.Category = hInfo.Node.GetValue(3) as string;
            BtSelected.CategoryCode = hInfo.Node.GetValue(5) as string;
            this.Collections.itemsCombobox1.cbInfo.Text = sShowInfo;
            // The combo shows the chosen name and its popup closes once a folder is picked.
            this.Collections.itemsCombobox1.cbInfo.ClosePopup();

        }
    }



}
