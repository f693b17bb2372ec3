/*
 * Shows a title label with an explanation in a read-only rich text box to its right, and carries a
 * main-form reference and four stored position values. Setting Title changes the label, whose
 * TextChanged handler measures the text and resizes the label. Setting ShowInfo stores the text
 * and routes it to the box's Rtf or Text property, depending on BlnRTF and the text's header.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TalreRo.BaseControls;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialEntity.Interface;
using DevExpress.XtraEditors;
using TalreRo.SpecialCommon;
using System.Linq;

namespace TalreRo.Controls
{
    /// <summary>
    /// 统计概要
    /// </summary>
    [Expain]
    public class SCExplain : WellaNia.XtraEditors.EMUserControl, IMainForm, IPosition
    {
        public SCExplain()
        {
            this.InitializeComponent();
        }

        #region 成员变量
        /// <summary>
        /// This backing field for ShowInfo keeps the raw value as given, before it is routed to the
        /// box.
        /// </summary>
        private string _expain; //统计概要必须
        private string _title;
        bool _blnRtf = false;
        /// <summary>
        /// BlnRTF is read only inside the ShowInfo setter. It must be set before ShowInfo, because
        /// changing it later does not re-render the text.
        /// </summary>
        public bool BlnRTF
        {
            get { return _blnRtf; }
            set { _blnRtf = value; }
        }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                lblTitle.Text = _title;
            }
        }
        /// <summary>
        /// 需要呈现的信息
        /// </summary>
        public string ShowInfo
        {
            get
            {
                return _expain;
            }
            set
            {
                _expain = value;
                // In RTF mode, the value goes to Rtf directly, null included, with no header
                // check.
                if (BlnRTF)
                {
                    lblExpain.Rtf = _expain;
                    return;
                }
                // In plain mode, a null value is stored but leaves the text box content unchanged.
                if (value == null)
                    return;
                // Only text that begins with an RTF header is sent to the Rtf property; other text
                // is shown as plain text.
                if (_expain.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
                {
                    lblExpain.Rtf = _expain;
                }
                else
                {
                    lblExpain.Text = _expain;
                }
            }

        }

        private void lblTitle_TextChanged(object sender, EventArgs e)
        {
            // An empty title skips the resize, so the label keeps its previous width.
            if (lblTitle.Text.Length == 0)
                return;
            // The text is measured with this control's Font, and the result is truncated to int. A
            // measured width of 52.7 gives a label 52 wide and places the text box at x = 53.
            SizeF sizeF = this.CreateGraphics().MeasureString(lblTitle.Text, Font);
            Point pLoc = new Point((int)(sizeF.Width + 1), 0);
            lblExpain.Location = pLoc;
            lblTitle.Width = (int)sizeF.Width;
            // The label is made as tall as the whole control.
            lblTitle.Height = this.Height;
        }

        #endregion
        #region IMainForm 成员

        /// <summary>
        /// This reference is only stored and returned; nothing in this class reads it.
        /// </summary>
        private IForm _mainForm;

        public IForm MainForm
        {
            get
            {
                return _mainForm;
            }
            set
            {
                _mainForm = value;
            }
        }

        #endregion

        #region 定位实体属性

        /// <summary>
        /// XmlX, XmlY, XmlWidth and XmlHeight are plain stored values. Setting them does not move
        /// or resize the control.
        /// </summary>
        private double _xmlX;

        public double XmlX
        {
            get
            {

                return _xmlX;
            }
            set
            {
                _xmlX = value;
            }
        }
        private double _xmlY;

        public double XmlY
        {
            get
            {
                return _xmlY;
            }
            set
            {
                _xmlY = value;
            }
        }
        private double _xmlWidth;

        public double XmlWidth
        {
            get
            {
                return _xmlWidth;
            }
            set
            {
                _xmlWidth = value;
            }
        }
        private double _xmlHeight;

        public double XmlHeight
        {
            get
            {
                return _xmlHeight;
            }
            set
            {
                _xmlHeight = value;
            }
        }

        #endregion

        #region 释放资源
        /* 释放 lblExpain
         * 释放 lblTitle
         */
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Both child controls are disposed even when disposing is false. Any exception
                // during disposal is logged and not rethrown.
                if (lblExpain != null)
                {
                    lblExpain.Dispose();
                }
                if (lblTitle != null)
                {
                    lblTitle.Dispose();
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
        #endregion

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox lblExpain;
        private DevExpress.XtraEditors.LabelControl lblTitle;

        /// <summary>
        /// lblTitle is added after lblExpain, and WinForms docks the last-added control first. So
        /// the title takes its Left strip and the text box fills the rest. The title starts 0 wide
        /// until its text is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblExpain = new System.Windows.Forms.RichTextBox();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // lblExpain
            // 
            this.lblExpain.BackColor = CommonService.SetBackColor();
            this.lblExpain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblExpain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExpain.Location = new System.Drawing.Point(0, 0);
            this.lblExpain.Name = "lblExpain";
            this.lblExpain.ReadOnly = true;
            this.lblExpain.Size = new System.Drawing.Size(1028, 28);
            this.lblExpain.TabIndex = 0;
            this.lblExpain.Text = "";
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(0, this.Height);
            this.lblTitle.TextChanged += new System.EventHandler(this.lblTitle_TextChanged);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.BackColor = CommonService.SetBackColor();
            // 
            // SCExplain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblExpain);
            this.Controls.Add(this.lblTitle);
            this.Name = "SCExplain";
            this.Size = new System.Drawing.Size(1028, 28);
            this.BackColor = CommonService.SetBackColor();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
