/*
 * Shows a small dialog that either adds one report to a favorites folder or moves a list of
 * reports to another folder. The mode is fixed by which constructor runs and is later read back
 * from lblRPT.Visible. On load, the folder names are fetched on a thread-pool thread and handed to
 * the UI thread, which fills the combo and preselects the folder the user last saved. The confirm
 * handler maps the combo's selected index to a folder through Commons.DicMenuList, calls FavCMD,
 * sets DialogResult to OK and stores that folder as the user's latest choice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LorreLio.Models;
using LorreLio.DAL;
using LorreLio.BLL;
using LorreLio.PopWindows;
using log4net;

namespace LorreLio.PopWindows
{
    /// <summary>
    /// 添加资讯收藏及用于变更资讯所属目录
    /// </summary>
    public class CollectReportForm : CyriTo.EMBaseForm
    {
        private const string FirstMenuItem = "我的资讯收藏";
        private const string AddFavFormTitle = "资讯收藏";
        private const string ChangeMenuFormTitle = "更改目录";
        private const string Lbl_Text_AddFav = "添加资讯收藏";
        private const string Lbl_Text_ChangeMenu = "请选择目标文件夹";

        /// <summary>
        /// 当前被收藏的报告标题
        /// </summary>
        private string _addedRptTitle;
        /// <summary>
        /// 当前被收藏的报告ID
        /// </summary>
        private string _addedRptId;
        /// <summary>
        /// 当前被收藏的报告infotype
        /// </summary>
        private string _addedRptType;
        /// <summary>
        /// 要更改位置的报告集
        /// </summary>
        private List<Rpt> _rptList;
        /// <summary>
        /// 原目录ID
        /// </summary>
        private string _oriMenuId;

        private System.ComponentModel.IContainer components;
        private Label lblCollectAim;
        private Label lblRPT;
        private Label label2;
        private DevExpress.XtraEditors.TextEdit txtPRTName;
        private DevExpress.XtraEditors.ComboBoxEdit ddlMenu;
        private DevExpress.XtraEditors.SimpleButton btnAddMenu;
        private DevExpress.XtraEditors.SimpleButton btnAddContents;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        /// <summary>
        /// 收藏报告窗口
        /// </summary>
        public CollectReportForm()
        {
            // Both mode constructors chain here first, so the designer defaults, including the
            // add-mode title, are in place before they adjust the controls.
            InitializeComponent();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="infoCode"></param>
        /// <param name="title"></param>
        public CollectReportForm(string infoCode, string title, string h)
            : this()
        {
            _addedRptTitle = title;
            _addedRptId = infoCode;
            _addedRptType = h;

            this.Text = AddFavFormTitle;
            lblCollectAim.Text = Lbl_Text_AddFav;
            // lblRPT stays visible in this mode, and btnAddContents_Click takes that as the sign
            // to add rather than move.
            lblRPT.Visible = true;
            txtPRTName.Visible = true;
            txtPRTName.Text = title;
            txtPRTName.Enabled = false;
        }

        /// <summary>
        /// 改动
        /// </summary>
        public CollectReportForm(string oriMenuId, List<Rpt> rpts)
            : this()
        {
            _oriMenuId = oriMenuId;
            _rptList = rpts;

            // Only the label changes here, so the window title keeps the add-mode text from
            // InitializeComponent; hiding lblRPT switches btnAddContents_Click to the move branch.
            lblCollectAim.Text = Lbl_Text_ChangeMenu;
            lblRPT.Visible = false;
            txtPRTName.Visible = false;
        }

        private void CollectReportForm_Load(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(SetTheMenuList);
            // Delegate BeginInvoke runs SetTheMenuList on a thread-pool thread so fetching folders
            // does not hold up the form; the call is not awaited or ended here.
            invoker.BeginInvoke(null, null);
        }

        /// <summary>
        /// Matches UpdateMenu's signature so the fetched list can be passed through
        /// Control.BeginInvoke.
        /// </summary>
        private delegate void BindMenu(List<LanraVel.BindingType> menus);

        private void UpdateMenu(List<LanraVel.BindingType> items)
        {
            ddlMenu.Properties.Items.Clear();
            foreach (var item in items)
            {
                ddlMenu.Properties.Items.Add(item.Name);
            }
            //获取用户最近所选择的文件夹位置
            FavMenu favMenu;
            string folderName;
            // The saved folder is used only if its id still exists in Commons.DicMenuList;
            // otherwise the first entry is selected.
            if (LocalDataRetriver.TryGetUserFavMenu(out favMenu) &&
                Commons.DicMenuList.TryGetValue(favMenu.id, out folderName))
            {
                // The index is the key's position in DicMenuList's enumeration order, and
                // btnAddContents_Click reads it back the same way, so the combo items must follow
                // that order. Example: keys a, b, c with saved id c give index 2.
                int index = 0;
                foreach (var item in Commons.DicMenuList)
                {
                    if (item.Key == favMenu.id)
                    {
                        break;
                    }
                    index++;
                }
                ddlMenu.SelectedIndex = index;
            }
            else
            {
                ddlMenu.SelectedIndex = 0;
            }
        }

        private void SetTheMenuList()
        {
            List<LanraVel.BindingType> items = FavCMD.GetLatestMenu();
            // This runs on the worker thread, so the combo is filled by BeginInvoke on the
            // control's UI thread.
            this.ddlMenu.BeginInvoke(new BindMenu(UpdateMenu), items);
        }

        private void btnAddMenu_Click(object sender, EventArgs e)
        {
            using (AddMenuForm form = new AddMenuForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    string name = form.NewFolderName;
                    FavMenu newMenu;
                    // The new name is appended and selected as the last item; btnAddContents_Click
                    // resolves that index through Commons.DicMenuList, so the folder is looked up
                    // at the same last position there.
                    if (FavCMD.TryAddMenu(name, out newMenu))//新增成功
                    {
                        this.ddlMenu.Properties.Items.Add(name);
                        this.ddlMenu.SelectedIndex = ddlMenu.Properties.Items.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// 增加收藏或变更位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddContents_Click(object sender, EventArgs e)
        {
            // Maps the index to a folder: with selected index 1, the second key/value pair of
            // DicMenuList supplies the id and name.
            var item = Commons.FindElementAt<string, string>(Commons.DicMenuList, ddlMenu.SelectedIndex);
            string menuId = item.Key;
            string menuName = item.Value;

            FavMenu chosenMenu = new FavMenu(menuId, menuName);
            string rtnMsg;

            // Visible only when the add-mode constructor ran.
            if (this.lblRPT.Visible)//新增资讯收藏
            {
                Rpt addedRpt = new Rpt(_addedRptId, _addedRptType.ToString());

                if (FavCMD.TryAddContent2Menu(addedRpt, chosenMenu, out rtnMsg))
                {
                    // On success, JumpForm is shown modally with the chosen folder's id before
                    // this dialog closes.
                    using (JumpForm som = new JumpForm(this, chosenMenu.id))
                    {
                        som.ShowDialog();
                    }
                }
                else
                {
                    Commons.Show(rtnMsg, "添加资讯提示：", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.ERROR);
                }
            }
            else//变更目录
            {
                // The returned flag is not checked; whatever message comes back is shown as
                // information.
                FavCMD.TryChangeContentMenu(_rptList, _oriMenuId, chosenMenu.id, out rtnMsg);

                Commons.Show(rtnMsg, "变更目录提示：", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.INFO);
            }

            // Reached after either branch; on a modal form this closes the dialog once the handler
            // returns, and the caller receives OK.
            DialogResult = DialogResult.OK;

            //保存用户选择的文件夹位置
            LocalDataRetriver.SaveUserFavMenu(new FavMenu(item.Key, item.Value));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult, so a ShowDialog caller receives Cancel.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the form starts with the add-mode title and label, a list-only folder
        /// combo, and the Load and button click handlers wired; the second Font assignment on
        /// lblCollectAim replaces the first.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCollectAim = new Label();
            this.lblRPT = new Label();
            this.label2 = new Label();
            this.txtPRTName = new DevExpress.XtraEditors.TextEdit();
            this.ddlMenu = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnAddMenu = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddContents = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtPRTName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlMenu.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCollectAim
            // 
            this.lblCollectAim.AutoSize = true;
            this.lblCollectAim.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCollectAim.Location = new System.Drawing.Point(16, 22);
            this.lblCollectAim.Name = "lblCollectAim";
            this.lblCollectAim.Size = new System.Drawing.Size(91, 14);
            this.lblCollectAim.TabIndex = 0;
            this.lblCollectAim.Text = Lbl_Text_AddFav;
            this.lblCollectAim.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            // 
            // lblRPT
            // 
            this.lblRPT.AutoSize = true;
            this.lblRPT.Location = new System.Drawing.Point(30, 52);
            this.lblRPT.Name = "lblRPT";
            this.lblRPT.Size = new System.Drawing.Size(59, 12);
            this.lblRPT.TabIndex = 1;
            this.lblRPT.Text = "资讯标题:";
            this.lblRPT.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "收藏目录:";
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            // 
            // txtPRTName
            // 
            this.txtPRTName.Location = new System.Drawing.Point(96, 43);
            this.txtPRTName.Name = "txtPRTName";
            this.txtPRTName.Size = new System.Drawing.Size(304, 21);
            this.txtPRTName.TabIndex = 3;
            this.txtPRTName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            // 
            // ddlMenu
            // 
            this.ddlMenu.Location = new System.Drawing.Point(96, 77);
            this.ddlMenu.Name = "ddlMenu";
            this.ddlMenu.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlMenu.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlMenu.Size = new System.Drawing.Size(191, 21);
            this.ddlMenu.TabIndex = 4;
            this.ddlMenu.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            // 
            // btnAddMenu
            // 
            this.btnAddMenu.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnAddMenu.Appearance.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.btnAddMenu.Appearance.Options.UseBackColor = true;
            this.btnAddMenu.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnAddMenu.Location = new System.Drawing.Point(308, 75);
            this.btnAddMenu.Name = "btnAddMenu";
            this.btnAddMenu.Size = new System.Drawing.Size(92, 25);
            this.btnAddMenu.TabIndex = 5;
            this.btnAddMenu.Text = "新建文件夹";
            this.btnAddMenu.Click += new EventHandler(this.btnAddMenu_Click);
            // 
            // btnAddContents
            // 
            this.btnAddContents.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnAddContents.Appearance.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.btnAddContents.Appearance.Options.UseBackColor = true;
            this.btnAddContents.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnAddContents.Location = new System.Drawing.Point(195, 110);
            this.btnAddContents.Name = "btnAddContents";
            this.btnAddContents.Size = new System.Drawing.Size(92, 25);
            this.btnAddContents.TabIndex = 6;
            this.btnAddContents.Text = "添加";
            this.btnAddContents.Click += new EventHandler(this.btnAddContents_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.Appearance.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.btnCancel.Appearance.Options.UseBackColor = true;
            this.btnCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnCancel.Location = new System.Drawing.Point(308, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(92, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // CollectReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.ClientSize = new System.Drawing.Size(412, 141);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddContents);
            this.Controls.Add(this.btnAddMenu);
            this.Controls.Add(this.ddlMenu);
            this.Controls.Add(this.txtPRTName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblRPT);
            this.Controls.Add(this.lblCollectAim);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CollectReportForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = AddFavFormTitle;
            this.Load += new EventHandler(this.CollectReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtPRTName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlMenu.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
