/*
 * A modal dialog for editing a comment: text passed to the constructor is shown in a memo editor,
 * Save copies the edited text into UserComment and sets DialogResult.OK, and Cancel sets
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using CyriTo;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 用户注释窗口
    /// </summary>
    public class UserCommentWindows : EMDialogForm
    {
        private string userComment;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private WellaNia.XtraEditors.EMMemoEdit memoContentEdit;

        /// <summary>
        /// Not bound to the editor: setting it does not change the text shown in the window.
        /// </summary>
        public string UserComment
        {
            get { return userComment; }
            set { userComment = value; }
        }

        public UserCommentWindows()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the editor only. UserComment stays null until Save is clicked, so callers should
        /// read it only after DialogResult.OK.
        /// </summary>
        public UserCommentWindows(string userComment)
            : this()
        {
            // The editor only exists after this() has run InitializeComponent, so the chained
            // constructor must come first.
            memoContentEdit.Text = userComment;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // value to the caller.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Only Save copies the text back. Cancelling leaves UserComment unchanged.
            userComment = memoContentEdit.Text;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The child controls are released before base.Dispose, and components only when disposing
        /// is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (btnConfirm != null)
            {
                btnConfirm.Dispose();
            }
            if (btnCancel != null)
            {
                btnCancel.Dispose();
            }
            if (memoContentEdit != null)
            {
                memoContentEdit.Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The memo is docked to the top with a height of 173 in a client area 208 high, so the
        /// buttons at y=178 sit just below it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserCommentWindows));
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.memoContentEdit = new WellaNia.XtraEditors.EMMemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.memoContentEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnConfirm.Location = new System.Drawing.Point(54, 178);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(75, 3, 3, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(91, 20);
            this.btnConfirm.TabIndex = 15;
            this.btnConfirm.Text = "保存(O)";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.Location = new System.Drawing.Point(161, 178);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 20);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // memoContentEdit
            // 
            this.memoContentEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.memoContentEdit.EMName = null;
            this.memoContentEdit.Location = new System.Drawing.Point(0, 0);
            this.memoContentEdit.Name = "memoContentEdit";
            this.memoContentEdit.Size = new System.Drawing.Size(307, 173);
            this.memoContentEdit.TabIndex = 17;
            // 
            // UserCommentWindows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 208);
            this.Controls.Add(this.memoContentEdit);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserCommentWindows";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户注释";
            ((System.ComponentModel.ISupportInitialize)(this.memoContentEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
