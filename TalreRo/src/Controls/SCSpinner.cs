/*
 * A label followed by a spin edit, bound to FilterModeItem.Value. On Load, the label is sized to
 * its text and the spinner is placed to its right. InitCommon attaches the write-back handlers and
 * loads the value. For a DateTime value it shows the day, month or year, chosen by the
 * BindDateType of OtherDefaultValue, or of FirstDefaultCustomDateValue when the first is null.
 * EditValueChanged and MouseLeave run the same write-back, picked by the runtime type of Value: a
 * string, an Int32, or a DateTime with one part replaced. Until InitCommon runs, spinner changes
 * do not reach FilterModeItem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WellaNia.Component;
using WellaNia.XtraEditors;
using DevExpress.XtraEditors.Controls;
using WellaNia.Service.Util;
using TalreRo.BaseControls.Items;
using TalreRo.SpecialCommon;
using WellaNia.Service;
using System.Collections.Generic;
using CyriTo;
using DevExpress.XtraEditors;

namespace TalreRo.Controls
{
    /// <summary>
    /// 年份滚动条控件——所有带年份滚动条的panel，都需要此控件
    /// </summary>
    public class SCSpinner : SCItemControl
    {
        public SCSpinner()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(SCSpinner_Load);
        }

        /// <summary>
        /// The label text comes from FilterModeItem.Text, which replaces anything set through
        /// TextInfo earlier.
        /// </summary>
        void SCSpinner_Load(object sender, EventArgs e)
        {
            lblText.Text = this.FilterModeItem.Text;
            // 计算标题宽度
            SizeF sizeF = this.CreateGraphics().MeasureString(lblText.Text, Font);
            lblText.Size = new Size((int)sizeF.Width, (int)sizeF.Height);

            // 设置文本框的新位置
            Point pLoc = new Point(lblText.Width, 2);
            // The spinner is undocked from Fill so the manual Location and Size set below take
            // effect.
            spInfo.Dock = DockStyle.None;
            spInfo.Location = pLoc;
            // With a label 60 wide on the 215x24 designer size, the spinner goes to (60, 2) with
            // size 155x22.
            Size size = new Size(this.Width - 0 - pLoc.X, this.Height - 0 - pLoc.Y);
            spInfo.Size = size;
            
        }

        public override string TextInfo
        {
            get
            {
                return this.lblText.Text;
            }
            set
            {
                // A null value is ignored, and any other value is trimmed before it is shown.
                if (value != null)
                {
                    lblText.Text = value.Trim();
                }
            }
        }
        #region 生命周期

        public override void InitCommon()
        {
            this.spInfo.EditValueChanged += new EventHandler(spInfo_EditValueChanged);
            this.spInfo.MouseLeave += new EventHandler(spInfo_MouseLeave);

            // When Value is null, the spinner keeps its current value, which is the designer's 0.
            if (this.FilterModeItem.Value != null)
            {
                if (this.FilterModeItem.Value.GetType().Name == "DateTime")
                {
                    DateTime dt = (DateTime)this.FilterModeItem.Value;
                    if (this.FilterModeItem.OtherDefaultValue != null)
                    {
                        // A BindDateType of 1 shows the day, 2 the month and 3 the year. A date
                        // whose month is 7 with type 2 shows 7, and any other type leaves the
                        // spinner unchanged.
                        switch (this.FilterModeItem.OtherDefaultValue.BindDateType)
                        {
                            case 1:
                                this.spInfo.Value = dt.Day;
                                break;
                            case 2:
                                this.spInfo.Value = dt.Month;
                                break;
                            case 3:
                                this.spInfo.Value = dt.Year;
                                break;
                            default:
                                break;
                        }
                    }

                    // Checked only when OtherDefaultValue is not set, matching the write-back
                    // handlers, which give OtherDefaultValue priority.
                    else if (this.FilterModeItem.FirstDefaultCustomDateValue != null)
                    {
                        switch (this.FilterModeItem.FirstDefaultCustomDateValue.BindDateType)
                        {
                            case 1:
                                this.spInfo.Value = dt.Day;
                                break;
                            case 2:
                                this.spInfo.Value = dt.Month;
                                break;
                            case 3:
                                this.spInfo.Value = dt.Year;
                                break;
                            default:
                                break;
                        }
                    }


                }
                else
                {
                    // A non-date Value goes through Convert.ToInt32. A non-numeric string throws
                    // here, and this method does not catch it.
                    this.spInfo.Value = Convert.ToInt32(this.FilterModeItem.Value);
                }
            }
            object obj = this.spInfo.Value;
            // Clearing and restoring EditValue re-assigns the same value after the handler is
            // attached. The restored value then passes through spInfo_EditValueChanged; the
            // handler returns early on the null step.
            this.spInfo.EditValue = null;
            this.spInfo.EditValue = obj;
            // A "D" edit mask is set only after the initial value is loaded.
            this.spInfo.Properties.EditMask = "D";
        }

        /// <summary>
        /// This has the same body as spInfo_EditValueChanged and writes the value back again when
        /// the pointer leaves the spinner.
        /// </summary>
        void spInfo_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written when the item, its current Value, or the spinner value is
                // null.
                if (this.FilterModeItem == null || this.FilterModeItem.Value == null || spInfo.EditValue == null)
                {
                    return;
                }

                // The runtime type name of the current Value decides the conversion. Values of any
                // other type are left as they are.
                switch (this.FilterModeItem.Value.GetType().Name)
                {
                    case "String":
                        this.FilterModeItem.Value = this.spInfo.Value.ToString();
                        break;
                    case "Int":
                    case "Int32":
                        this.FilterModeItem.Value = (int)this.spInfo.Value;
                        break;
                    case "DateTime":
                        DateTime dt = (DateTime)this.FilterModeItem.Value;     // 要绑定的值
                        // A spinner value of 0 leaves a date unchanged, since no day, month or
                        // year can be 0.
                        if ((int)this.spInfo.Value == 0)
                            return;

                        if (this.FilterModeItem.OtherDefaultValue != null)
                        {
                            switch (this.FilterModeItem.OtherDefaultValue.BindDateType)
                            {
                                case 1:
                                    // Only the chosen part is replaced, and new DateTime throws on
                                    // impossible combinations. For example, a month of 4 with a
                                    // spinner day of 31 throws; the catch below logs it and Value
                                    // keeps its old date.
                                    this.FilterModeItem.Value = new DateTime(dt.Year, dt.Month, (int)this.spInfo.Value);
                                    break;
                                case 2:
                                    this.FilterModeItem.Value = new DateTime(dt.Year, (int)this.spInfo.Value, dt.Day);
                                    break;
                                case 3:
                                    this.FilterModeItem.Value = new DateTime((int)this.spInfo.Value, dt.Month, dt.Day);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (this.FilterModeItem.FirstDefaultCustomDateValue != null)
                        {
                            switch (this.FilterModeItem.FirstDefaultCustomDateValue.BindDateType)
                            {
                                case 1:
                                    this.FilterModeItem.Value = new DateTime(dt.Year, dt.Month, (int)this.spInfo.Value);
                                    break;
                                case 2:
                                    this.FilterModeItem.Value = new DateTime(dt.Year, (int)this.spInfo.Value, dt.Day);
                                    break;
                                case 3:
                                    this.FilterModeItem.Value = new DateTime((int)this.spInfo.Value, dt.Month, dt.Day);
                                    break;
                                default:
                                    break;
                            }
                        }

                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {

                // Exceptions are logged and not rethrown, so an invalid pick leaves
                // FilterModeItem.Value unchanged.
                CommonService.Log(ex);
            }
        }
        
        /// <summary>
        /// This runs on every change, so each spin step writes straight through to
        /// FilterModeItem.Value.
        /// </summary>
        void spInfo_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.FilterModeItem == null || this.FilterModeItem.Value == null || spInfo.EditValue == null)
                {
                    return;
                }

                switch (this.FilterModeItem.Value.GetType().Name)
                {
                    case "String":
                        this.FilterModeItem.Value = this.spInfo.Value.ToString();
                        break;
                    case "Int":
                    case "Int32":
                        this.FilterModeItem.Value = (int)this.spInfo.Value;
                        break;
                    case "DateTime":
                        DateTime dt = (DateTime)this.FilterModeItem.Value;     // 要绑定的值
                        if ((int)this.spInfo.Value == 0)
                            return;

                        if (this.FilterModeItem.OtherDefaultValue != null)
                        {
                            switch (this.FilterModeItem.OtherDefaultValue.BindDateType)
                            {
                                case 1:
                                    this.FilterModeItem.Value = new DateTime(dt.Year, dt.Month, (int)this.spInfo.Value);
                                    break;
                                case 2:
                                    this.FilterModeItem.Value = new DateTime(dt.Year, (int)this.spInfo.Value, dt.Day);
                                    break;
                                case 3:
                                    this.FilterModeItem.Value = new DateTime((int)this.spInfo.Value, dt.Month, dt.Day);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (this.FilterModeItem.FirstDefaultCustomDateValue != null)
                        {
                            switch (this.FilterModeItem.FirstDefaultCustomDateValue.BindDateType)
                            {
                                case 1:
                                    this.FilterModeItem.Value = new DateTime(dt.Year, dt.Month, (int)this.spInfo.Value);
                                    break;
                                case 2:
                                    this.FilterModeItem.Value = new DateTime(dt.Year, (int)this.spInfo.Value, dt.Day);
                                    break;
                                case 3:
                                    this.FilterModeItem.Value = new DateTime((int)this.spInfo.Value, dt.Month, dt.Day);
                                    break;
                                default:
                                    break;
                            }
                        }

                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {

                CommonService.Log(ex);
            }
        }
        #endregion
        #region 释放资源
        /*
         * 释放 lblText
         * 释放 spInfo
         */
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Both child controls are disposed whatever disposing is, and any exception is
                // logged.
                if (lblText != null)
                {
                    this.lblText.Dispose();
                }
                if (this.spInfo != null)
                {
                    this.spInfo.Dispose();
                }
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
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
        private EMLabelControl lblText;
        /// <summary>
        /// The spinner field is public, so outside code can reach the editor directly.
        /// </summary>
        public EMSpinEdit spInfo;

        /// <summary>
        /// lblText is added after spInfo, and WinForms docks the last-added control first. So the
        /// label takes its Left strip before the Fill spinner, and SCSpinner_Load later undocks the
        /// spinner.
        /// </summary>
        private void InitializeComponent()
        {
            this.spInfo = new EMSpinEdit();
            this.lblText = new EMLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.spInfo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // spInfo
            // 
            this.spInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spInfo.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spInfo.EMName = null;
            this.spInfo.Location = new System.Drawing.Point(10, 0);
            this.spInfo.Margin = new System.Windows.Forms.Padding(0);
            this.spInfo.Name = "spInfo";
            this.spInfo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spInfo.Properties.IsFloatValue = false;
            this.spInfo.Properties.Mask.EditMask = "N00";
            this.spInfo.Size = new System.Drawing.Size(40, 20);
            this.spInfo.TabIndex = 1;
            // 
            // lblText
            // 
            this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point(0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Padding = new System.Windows.Forms.Padding(5, 4, 5, 0);
            this.lblText.Size = new System.Drawing.Size(10, 18);
            this.lblText.TabIndex = 0;
            // 
            // SCSpinner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spInfo);
            this.Controls.Add(this.lblText);
            this.Name = "SCSpinner";
            this.Size = new System.Drawing.Size(215, 24);
            ((System.ComponentModel.ISupportInitialize)(this.spInfo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
    
}
