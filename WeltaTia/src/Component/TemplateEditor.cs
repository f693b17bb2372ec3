/*
 * A dialog that asks for a template name and returns OK only for a name made of word characters
 * and dots. The constructor wires the handlers, sets the starting text (which runs validation) and
 * then reads the existing template names from DataDir plus TemplatePath. Ensure checks the name
 * with its suffix against that list and asks before overwriting. After an OK result, callers read
 * TemplateName, TemplateFullName and NeedCover.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CyriTo;
using LanraVel;
using WeltaTia.Entity;
using WeltaTia.Tools;

namespace WeltaTia.Component
{
    public class TemplateEditor : EMBaseForm
    {
        private System.ComponentModel.IContainer components;
        private TextEdit emTextEdit_TemplateName;
        private TableLayoutPanel tableLayoutPanel1;
        private SimpleButton SBEnsure;
        private SimpleButton SBCancel;
        private LabelControl labelControl1;

        /// <summary>
        /// The trimmed editor text, written by the edit handler on every change, whether valid or
        /// not.
        /// </summary>
        public string TemplateName;

        /// <summary>
        /// Appends Const.suffixName to TemplateName; this combined form is what gets compared with
        /// the names on disk.
        /// </summary>
        public string TemplateFullName
        {
            get { return TemplateName + Const.suffixName; }
        }

        /// <summary>
        /// Joined to DataDir by plain string concatenation, not a path join.
        /// </summary>
        public string TemplatePath = Const.TemplatePath;

        /// <summary>
        /// True only after Ensure found a duplicate and the user did not cancel the overwrite
        /// prompt.
        /// </summary>
        public bool NeedCover;

        public string DataDir;

        private List<string> TemplateNames;

        /// <summary>
        /// Used only to show the overwrite prompt in SBEnsure_Click.
        /// </summary>
        private IApp App;

        public TemplateEditor(string fileName, string DataDir, IApp app)
        {
            InitializeComponent();
            SBEnsure.Click += SBEnsure_Click;
            SBCancel.Click += SBCancel_Click;
            emTextEdit_TemplateName.EditValueChanged += emTextEdit_TemplateName_EditValueChanged;

            this.DataDir = DataDir;
            App = app;
            // Subscribed above, so setting Text here raises EditValueChanged: TemplateName and the
            // Ensure button's state follow the initial name.
            this.emTextEdit_TemplateName.Text = fileName;
            // The name list is read once; templates saved after the dialog opens are not seen by
            // the duplicate check.
            TemplateNames = FilesHelper.GetAllTemplateName(this.DataDir + TemplatePath);
        }

        /// <summary>
        /// Each designer control is disposed and set to null in turn. The text edit is disposed
        /// only if its handle exists and it is not already disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (emTextEdit_TemplateName != null)
                {
                    if (emTextEdit_TemplateName.IsHandleCreated && !emTextEdit_TemplateName.IsDisposed)
                    {
                        emTextEdit_TemplateName.Dispose();
                    }
                    emTextEdit_TemplateName = null;
                }
                if (tableLayoutPanel1 != null)
                {
                    tableLayoutPanel1.Dispose();
                    tableLayoutPanel1 = null;
                }
                if (SBEnsure != null)
                {
                    SBEnsure.Dispose();
                    SBEnsure = null;
                }
                if (SBCancel != null)
                {
                    SBCancel.Dispose();
                    SBCancel = null;
                }
                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                    labelControl1 = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so components and the base form are still
                // disposed.
                LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
            // Container-owned components are released only on an explicit dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label and the name box share the first row, with the box spanning three columns.
        /// Ensure and Cancel sit in the two 60-pixel right columns of the second row.
        /// </summary>
        private void InitializeComponent()
        {
            this.emTextEdit_TemplateName = new TextEdit();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.SBEnsure = new SimpleButton();
            this.SBCancel = new SimpleButton();
            this.labelControl1 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.emTextEdit_TemplateName.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // emTextEdit_TemplateName
            // 
            this.emTextEdit_TemplateName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.emTextEdit_TemplateName, 3);
            this.emTextEdit_TemplateName.Location = new System.Drawing.Point(63, 5);
            this.emTextEdit_TemplateName.Name = "emTextEdit_TemplateName";
            this.emTextEdit_TemplateName.Size = new System.Drawing.Size(348, 21);
            this.emTextEdit_TemplateName.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel1.Controls.Add(this.emTextEdit_TemplateName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.SBEnsure, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.SBCancel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelControl1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(414, 58);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // SBEnsure
            // 
            this.SBEnsure.Location = new System.Drawing.Point(297, 33);
            this.SBEnsure.Name = "SBEnsure";
            this.SBEnsure.Size = new System.Drawing.Size(54, 23);
            this.SBEnsure.TabIndex = 5;
            this.SBEnsure.Text = "确认";
            // 
            // SBCancel
            // 
            this.SBCancel.Location = new System.Drawing.Point(357, 33);
            this.SBCancel.Name = "SBCancel";
            this.SBCancel.Size = new System.Drawing.Size(54, 23);
            this.SBCancel.TabIndex = 6;
            this.SBCancel.Text = "取消";
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = AnchorStyles.Right;
            this.labelControl1.Location = new System.Drawing.Point(9, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "模板名称";
            // 
            // TemplateEditor
            // 
            this.ClientSize = new System.Drawing.Size(414, 65);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateEditor";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "保存模板";
            ((System.ComponentModel.ISupportInitialize)(this.emTextEdit_TemplateName.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        void emTextEdit_TemplateName_EditValueChanged(object sender, EventArgs e)
        {
            // For example, "  a.b  " becomes "a.b", matches the pattern and enables Ensure, while
            // "a/b" disables it.
            string templateName = emTextEdit_TemplateName.Text.Trim();
            if (templateName != string.Empty)
            {
                // .NET's \w also matches non-ASCII letters and digits, such as CJK characters.
                // Spaces inside fail: "a b" is rejected.
                var mainTestRegEx = new Regex(@"^[\w\.]+$");

                if (mainTestRegEx.IsMatch(templateName))
                {
                    SBEnsure.Enabled = true;
                }
                else
                {
                    SBEnsure.Enabled = false;
                }
            }
            else
            {
                SBEnsure.Enabled = false;
            }

            // Stored trimmed even when invalid or empty.
            TemplateName = templateName;
        }

        /// <summary>
        /// Clears NeedCover so a cancelled dialog never reports an overwrite.
        /// </summary>
        void SBCancel_Click(object sender, EventArgs e)
        {
            NeedCover = false;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        void SBEnsure_Click(object sender, EventArgs e)
        {
            // Reset so an earlier overwrite answer does not carry over.
            NeedCover = false;
            // With no DataDir the duplicate check is skipped, and NeedCover stays false.
            if (!string.IsNullOrEmpty(DataDir))
            {
                // Compares the name plus its suffix, case-sensitively.
                if (TemplateNames != null && TemplateNames.Contains(TemplateFullName))
                {
                    // Cancel keeps the dialog open for another name; any other answer means
                    // overwrite.
                    if (App.ShowMessageBox("", "名称重复，是否覆盖") == DialogResult.Cancel)
                    {
                        return;
                    }
                    NeedCover = true;
                }
            }

            // OK is returned both for new names and for confirmed overwrites; NeedCover tells the
            // two apart.
            DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
