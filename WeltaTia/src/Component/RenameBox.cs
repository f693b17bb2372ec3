/*
 * Asks for a name in a modal dialog. The constructor fills the text box in advance, and each
 * button sets DialogResult and closes the form. The caller shows the form, checks for OK, then
 * reads textEdit_Name.Text. It must read it before disposing the form, because Dispose sets that
 * field to null.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CyriTo;
using LanraVel;

namespace WeltaTia.Component
{
    /// <summary>
    /// Modal name prompt that reports the outcome through DialogResult. The edited name stays in
    /// the public textEdit_Name.
    /// </summary>
    public class RenameBox : EMBaseForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Name;
        public DevExpress.XtraEditors.TextEdit textEdit_Name;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Cancel;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Sure;

        /// <summary>
        /// Used only to show the empty-name warning.
        /// </summary>
        IApp App;
        public RenameBox(string name,IApp app)
        {
            InitializeComponent();

            // Because the box starts with the old name, pressing OK without editing returns that
            // name unchanged.
            this.textEdit_Name.Text = name;
            this.App = app;
        }

        /// <summary>
        /// Child teardown errors are logged and not rethrown, so base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (textEdit_Name != null)
                {
                    textEdit_Name.Dispose();
                    textEdit_Name = null;
                }
                if (simpleButton_Cancel != null)
                {
                    simpleButton_Cancel.Dispose();
                    simpleButton_Cancel = null;
                }
                if (simpleButton_Sure != null)
                {
                    simpleButton_Sure.Dispose();
                    simpleButton_Sure = null;
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
            // InitializeComponent never assigns components, so it stays null and this branch is
            // skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box properties are set between BeginInit and EndInit, so the editor applies
        /// them as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Name = new System.Windows.Forms.Label();
            this.textEdit_Name = new DevExpress.XtraEditors.TextEdit();
            this.simpleButton_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Sure = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Name.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Name
            // 
            this.label_Name.Text = "页签名称";
            this.label_Name.AutoSize = true;
            this.label_Name.Location = new System.Drawing.Point(10, 17);
            this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // textEdit_Name
            // 
            this.textEdit_Name.Location = new System.Drawing.Point(64, 12);
            this.textEdit_Name.Name = "textEdit_Name";
            this.textEdit_Name.Size = new System.Drawing.Size(289, 20);
            this.textEdit_Name.TabIndex = 4;
            // 
            // simpleButton_Cancel
            // 
            this.simpleButton_Cancel.Location = new System.Drawing.Point(318, 36);
            this.simpleButton_Cancel.Name = "simpleButton_Cancel";
            this.simpleButton_Cancel.Size = new System.Drawing.Size(35, 22);
            this.simpleButton_Cancel.TabIndex = 6;
            this.simpleButton_Cancel.Text = "取消";
            this.simpleButton_Cancel.Click += new System.EventHandler(this.simpleButton_Cancel_Click);
            // 
            // simpleButton_Sure
            // 
            this.simpleButton_Sure.Location = new System.Drawing.Point(279, 36);
            this.simpleButton_Sure.Name = "simpleButton_Sure";
            this.simpleButton_Sure.Size = new System.Drawing.Size(35, 22);
            this.simpleButton_Sure.TabIndex = 5;
            this.simpleButton_Sure.Text = "确定";
            this.simpleButton_Sure.Click += new System.EventHandler(this.simpleButton_Sure_Click);
            // 
            // RenameBox
            // 
            this.ClientSize = new System.Drawing.Size(365, 73);
            this.Controls.Add(this.label_Name);
            this.Controls.Add(this.textEdit_Name);
            this.Controls.Add(this.simpleButton_Sure);
            this.Controls.Add(this.simpleButton_Cancel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(381, 111);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(381, 111);
            this.Name = "RenameBox";
            this.Text = "重命名";
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Name.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only the exact empty string is refused, so whitespace-only names pass. The dialog stays
        /// open after the warning.
        /// </summary>
        private void simpleButton_Sure_Click(object sender, EventArgs e)
        {
            if (this.textEdit_Name.Text == string.Empty)
            {
                App.ShowMessageBox("重命名", "名称不能为空！", MessageBoxButtonType.OK, MessageBoxFormType.WarningInformation);   
                return;                
            }
            // Setting DialogResult is what makes ShowDialog return OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void simpleButton_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves whatever was typed in textEdit_Name, so the caller must go by the
            // result, not the text.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

 
    }
}
