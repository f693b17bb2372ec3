/*
 * Shows one caption label docked at the item's left, widening with its text through horizontal
 * auto-size. Text and TextInfo write that same label and differ only in trimming. Dispose frees
 * the label, then the designer container, then the base control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WellaNia.Core;
using WellaNia.XtraEditors;
using TalreRo.SpecialCommon;
using EmApp.Print.Condition.Item;
using TalreRo.Bridge;

namespace TalreRo.Controls
{
    /// <summary>
    /// Caption-only item. It shows a label and never sets a filter value.
    /// </summary>
    public class SCLable : TalreRo.BaseControls.Items.SCItemControl
    {
        private System.ComponentModel.IContainer components;
        private EMLabelControl lblText;

        public SCLable()
        {
            // Must run before Text or TextInfo is used, since both read lblText, which is null
            // until this call.
            InitializeComponent();
        }

        public override string Text
        {
            get
            {
                return lblText.Text;
            }
            set
            {
                // Captions are stored trimmed. A null value throws here.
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
                // Stores the caption untrimmed. Text reads the same label.
                lblText.Text = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Failures while disposing are logged and never rethrown.
            try
            {
                // The label is disposed even when disposing is false, unlike the container below.
                if (lblText != null)
                {
                    lblText.Dispose();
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

        /// <summary>
        /// With left docking, the label's height fills the 25 px control while its width follows
        /// the caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblText = new EMLabelControl();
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
            // 
            // SCLable
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblText);
            this.Name = "SCLable";
            this.Size = new Size(218, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
