/*
 * Shows a given note text in a fixed tool window whose memo editor is disabled, so the text can be
 * read but not edited. The text constructor runs the designer layout first and then fills the
 * memo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// Read-only window that shows an indicator's note text.
    /// </summary>
    public class SysMark : CyriTo.EMBaseForm
    {
        private System.ComponentModel.IContainer components;
        private WellaNia.XtraEditors.EMMemoEdit memoContentEdit;

        public SysMark()
        {
            InitializeComponent();
        }

        public SysMark(String text)
            : this()
        {
            this.memoContentEdit.Text = text;
            // Clears the modified flag so that setting the initial text does not count as a user
            // edit.
            this.memoContentEdit.IsModified = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the memo to the top, filling 163 of the window's 198 pixels of client height, and
        /// disables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.memoContentEdit = new WellaNia.XtraEditors.EMMemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.memoContentEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // SysMark
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 198);
            this.Name = "SysMark";
            this.Text = "指标备注";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            // 
            // memoContentEdit
            // 
            this.memoContentEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.memoContentEdit.EMName = null;
            this.memoContentEdit.Location = new System.Drawing.Point(0, 0);
            this.memoContentEdit.Name = "memoContentEdit";
            this.memoContentEdit.Size = new System.Drawing.Size(307, 163);
            this.memoContentEdit.TabIndex = 17;
            this.Controls.Add(this.memoContentEdit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.memoContentEdit.Enabled = false;
            ((System.ComponentModel.ISupportInitialize)(this.memoContentEdit.Properties)).EndInit();
        }
    }
}
