/*
 * A filter item control that pairs a left-docked caption label with a text editor. Once InitCommon
 * has attached the TextChanged handler, the typed text is trimmed and written to
 * FilterModeItem.Value. When the label resizes to fit its caption, the editor is moved into the
 * space that remains to its right.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WellaNia.Core;
using WellaNia.XtraEditors;
using EmApp.Print.Condition.Item;
using TalreRo.Bridge;
using TalreRo.SpecialCommon;
using CyriTo;
using EmApp.Print.Condition.ItemInfo;
using EmApp.Print.Control;

namespace TalreRo.Controls
{
    public class SCText : TalreRo.BaseControls.Items.SCItemControl
    {
        private System.ComponentModel.IContainer components;
        private EMLabelControl lblText;
        public EMTextEdit txtInfo;

        public SCText()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Text and TextInfo both read and write the label caption; only the Text setter trims the
        /// value first.
        /// </summary>
        public override string Text
        {
            get
            {
                return lblText.Text;
            }
            set
            {
                lblText.Text = value.Trim();
            }
        }
        public override string TextInfo
        {
            get
            {
                return lblText.Text;
            }
            set
            {
                lblText.Text = value;
            }
        }
        /// <summary>
        /// Until this runs, edits in txtInfo never reach FilterModeItem; calling it again attaches
        /// the handler a second time.
        /// </summary>
        public override void InitCommon()
        {
            //如果有控件value发生变化，需要把变化值赋给FilterModeItem
            txtInfo.TextChanged += new EventHandler(txtInfo_TextChanged);
        }
        void txtInfo_TextChanged(object sender, EventArgs e)
        {
            FilterModeItem.Value = txtInfo.Text.Trim();
        }
        /// <summary>
        /// The label auto-sizes horizontally, so its width follows the caption. With a 60 px label
        /// in a 218x25 control, the editor is placed at (60,2) and sized 158x23.
        /// </summary>
        void lblText_Resize(object sender, EventArgs e)
        {
            Point point = new Point(lblText.Width, 2);
            Size s = new Size(this.Width - point.X, this.Height - point.Y);
            // Fill docking has to be cleared, or layout would override the explicit Location and
            // Size.
            txtInfo.Dock = DockStyle.None;
            txtInfo.Location = point;
            txtInfo.Size = s;
        }
        /// <summary>
        /// Any exception raised during disposal is logged and swallowed instead of propagating.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (lblText != null)
                {
                    lblText.Dispose();
                }
                if (txtInfo != null)
                {
                    txtInfo.Dispose();
                }
                if (disposing && (components != null))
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
            this.lblText = new EMLabelControl();
            this.txtInfo = new EMTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblText.Dock = DockStyle.Left;
            this.lblText.EMName = null;
            this.lblText.Location = new Point(0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Padding = new Padding(5, 4, 5, 0);
            this.lblText.Size = new Size(10, 18);
            this.lblText.TabIndex = 0;
            this.lblText.Resize += new EventHandler(this.lblText_Resize);
            // 
            // txtInfo
            // 
            this.txtInfo.Dock = DockStyle.Fill;
            this.txtInfo.EditValue = "";
            this.txtInfo.EMName = null;
            this.txtInfo.Location = new Point(10, 0);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Properties.NullText = "放的放的放";
            this.txtInfo.Size = new Size(208, 20);
            this.txtInfo.TabIndex = 1;
            // 
            // SCText
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.lblText);
            this.Name = "SCText";
            this.Size = new Size(218, 25);
            ((System.ComponentModel.ISupportInitialize)(this.txtInfo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
