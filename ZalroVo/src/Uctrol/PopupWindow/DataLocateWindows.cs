/*
 * Small find dialog used as one shared instance: the search button stores the trimmed text in
 * FindValue, adds it to the combo box history and raises FindContent, leaving the actual search to
 * subscribers. RowIndex and ColumnIndex are only stored here, for other code to read or set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalroVo.Uctrol.PopupWindow
{
    public class DataLocateWindows : CyriTo.EMBaseForm
    {
        public event EventHandler FindContent;

        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }
        public int RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }
        int columnIndex;
        int rowIndex;


        static DataLocateWindows instance;
        /// <summary>
        /// Recreates the form after it has been disposed, so callers get a usable window; the
        /// private constructor makes this the only way for outside code to get one.
        /// </summary>
        public static DataLocateWindows Current
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new DataLocateWindows();
                }
                return instance;
            }
        }

        string findValue;
        public string FindValue
        {
            get { return findValue; }
            set { findValue = value; }
        }
        private DataLocateWindows()
        {
            InitializeComponent();
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            string content = cmdBoxContentEdit.Text.Trim();
            this.FindValue = content;
            // Blank input sets FindValue to an empty string but raises no event; repeated text is
            // added to the history only once.
            if (content.Length > 0)
            {
                DevExpress.XtraEditors.Controls.ComboBoxItemCollection collection = this.cmdBoxContentEdit.Properties.Items;
                if (!collection.Contains(content))
                {
                    collection.BeginUpdate();
                    collection.Add(content);
                    collection.EndUpdate();
                }

                this.OnFindContent();
            }
        }

        private void OnFindContent()
        {
            if (FindContent != null)
            {
                // EventArgs is null, so handlers must read FindValue instead of e.
                FindContent(this, null);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btmFindNext;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.ComboBoxEdit cmdBoxContentEdit;

        /// <summary>
        /// Child controls are disposed whether or not disposing is true; the components container
        /// only when it is.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (labelControl1 != null)
            {
                labelControl1.Dispose();
            }
            if (btmFindNext != null)
            {
                btmFindNext.Dispose();
            }
            if (btnCancel != null)
            {
                btnCancel.Dispose();
            }
            if (cmdBoxContentEdit != null)
            {
                cmdBoxContentEdit.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataLocateWindows));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btmFindNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cmdBoxContentEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBoxContentEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 16);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "查找内容";
            // 
            // btmFindNext
            // 
            this.btmFindNext.Location = new System.Drawing.Point(95, 46);
            this.btmFindNext.Name = "btmFindNext";
            this.btmFindNext.Size = new System.Drawing.Size(75, 23);
            this.btmFindNext.TabIndex = 2;
            this.btmFindNext.Text = "查找下一处";
            this.btmFindNext.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(185, 46);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cmdBoxContentEdit
            // 
            this.cmdBoxContentEdit.Location = new System.Drawing.Point(66, 13);
            this.cmdBoxContentEdit.Name = "cmdBoxContentEdit";
            this.cmdBoxContentEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmdBoxContentEdit.Size = new System.Drawing.Size(194, 20);
            this.cmdBoxContentEdit.TabIndex = 4;
            // 
            // DataLocateWindows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 75);
            this.Controls.Add(this.cmdBoxContentEdit);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btmFindNext);
            this.Controls.Add(this.labelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataLocateWindows";
            this.Text = "数据定位";
            ((System.ComponentModel.ISupportInitialize)(this.cmdBoxContentEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
