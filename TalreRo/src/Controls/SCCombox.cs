/*
 * A labelled drop-down filter field: a caption label on the left and a combo box that only accepts
 * picks from its list. On Load, the label is sized to its measured text and the combo is placed
 * after it. InitCommon attaches a selection handler that turns the chosen ComboxItem into
 * FilterModeItem.Value and Tag. Items with the "DateTime" main type go through
 * LayoutlHelper.GetFilterValue. When OtherDefaultValue is set, the item's Value is read as a
 * number and built into a date according to BindDateType. Otherwise the raw Value is stored, and
 * "ALL" becomes null.
 */
using System;
using WellaNia.XtraEditors;
using TalreRo.BaseControls.Items;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.Controls
{
    /// <summary>
    /// 下拉框
    /// </summary>
    public class SCCombox:SCItemControl
    {
        private System.ComponentModel.IContainer components;
        private EMLabelControl lblText;
        public EMComboBoxEdit cbInfo;

		public SCCombox()
        {
            InitializeComponent();
            // With the text editor disabled, typing is blocked and a value can only come from
            // picking a list item.
            cbInfo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // Layout waits for Load, so the label is measured with whatever text TextInfo holds by
            // then.
            Load += SCComboxLoad;
        }

        void SCComboxLoad(object sender, EventArgs e)
        {
            // A control that is hidden at load is not measured or placed and keeps the designer
            // layout.
            if (!Visible)
            {
                return;
            }
            // MeasureString returns floats, and the casts truncate them. For example, 47.8 x 15.2
            // gives a 47 x 15 label, and in a 96 x 22 control the combo then sits at (47, 2),
            // sized 49 x 20.
            var size = CreateGraphics().MeasureString(lblText.Text, Font);
            int wid = (int)size.Width;
            int hei = (int)size.Height;
            lblText.Width = wid;
            lblText.Height = hei;

            var location = new System.Drawing.Point(lblText.Width, 2);
            cbInfo.Dock = System.Windows.Forms.DockStyle.None;
            cbInfo.Location = location;
            System.Drawing.Size sizes =
                new System.Drawing.Size(Width - location.X, Height - location.Y);
            cbInfo.Size = sizes;
        }
        #region Class:SpecialWatch Members

        /// <summary>
        /// 标题显示
        /// </summary>
        public override string TextInfo
        {
            get { return lblText.Text; }
            set
            {
                // A null or empty title hides and clears the label, and the combo spans the
                // control from (0, 2), for example 94 x 20 in a 96 x 22 control. A non-empty title
                // only sets and shows the label.
                if (string.IsNullOrEmpty(value))
                {
                    lblText.Visible = false;
                    lblText.Text = "";
                    cbInfo.Location = new System.Drawing.Point(0,2);
                    cbInfo.Size = new System.Drawing.Size(Width-2, Height-2);
                }
                else
                {
                    lblText.Text = value.Trim();
                    lblText.Visible = true;
                }

            }
        }

        #endregion
        #region 公共方法

        /// <summary>
        /// 初始化事件
        /// </summary>
        public override void InitCommon()
        {
            // Each call adds another subscription, so the handler runs once for each InitCommon
            // call.
            cbInfo.SelectedValueChanged+=CbInfoSelectedValueChanged;
        }

   
        void CbInfoSelectedValueChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then FilterModeItem is left as it
            // is.
            if (cbInfo.SelectedIndex > -1)
            {
                var comboxItem = (ComboxItem)cbInfo.SelectedItem;
                if (comboxItem != null && !string.IsNullOrEmpty(comboxItem.MainType))
                {
                    // Only the "DateTime" main type is handled here. It sets Value and Tag and
                    // returns, skipping every step below, while other main types fall through.
                    switch (comboxItem.MainType)
                    {
                        case "DateTime":
                            FilterModeItem.Value = LayoutlHelper.GetFilterValue(comboxItem.MainType, comboxItem.SubType, comboxItem.Type, comboxItem.Value);
                            FilterModeItem.Tag = comboxItem;
                            return;
                    }
                }
                if (FilterModeItem.OtherDefaultValue != null)
                {
                    if (comboxItem != null)
                    {
                        // A non-numeric Value makes Convert.ToInt32 throw here. A day past the end
                        // of the current month, such as day 31 in a 30-day month, is taken as its
                        // last day; other out-of-range numbers make the DateTime constructor throw.
                        var select = Convert.ToInt32(comboxItem.Value.Trim());
                        DateTime dt = CommonContant.ServerDateTime.Date;
                        // Type 1 sets a day of the current month. Type 2 sets the first day of
                        // month select in the current year, so 3 gives 1 March. Type 3 sets 1
                        // January of year select. Any other type leaves Value unchanged, though
                        // Tag is still set below.
                        switch (FilterModeItem.OtherDefaultValue.BindDateType)
                        {
                            case 1:
                                FilterModeItem.Value = new DateTime(dt.Year, dt.Month, Math.Min(select, DateTime.DaysInMonth(dt.Year, dt.Month)));
                                break;
                            case 2:
                                FilterModeItem.Value = new DateTime(dt.Year, select, 1);
                                break;
                            case 3:
                                FilterModeItem.Value = new DateTime(select, 1, 1);
                                break;
                        }
                    }
                }
                else
                {
                    // The match with "ALL" is case-sensitive and clears the value to null; any
                    // other item's Value is stored unchanged.
                    if (comboxItem != null && comboxItem.Value == "ALL")
                    {
                        FilterModeItem.Value = null;
                    }
                    else
                    {
                        FilterModeItem.Value = comboxItem.Value;
                    }
                }
                FilterModeItem.Tag = comboxItem;
            }
        } 

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (lblText != null)
                    lblText.Dispose();
                if (cbInfo != null)
                {
                    // The item list is emptied before the combo is disposed. Exceptions here are
                    // logged and swallowed like the rest of Dispose.
                    cbInfo.Properties.Items.Clear();
                    cbInfo.Dispose();
                }
                if (disposing && (components != null))
                    components.Dispose();
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// No Resize handler is wired to the label, so only the Load handler and TextInfo move the
        /// combo.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbInfo = new WellaNia.XtraEditors.EMComboBoxEdit();
            this.lblText = new WellaNia.XtraEditors.EMLabelControl();
            ((System.ComponentModel.ISupportInitialize) (this.cbInfo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbInfo
            // 
            this.cbInfo.EMName = null;
            this.cbInfo.Location = new System.Drawing.Point(8, 2);
            this.cbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.cbInfo.Name = "cbInfo";
            this.cbInfo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbInfo.Size = new System.Drawing.Size(88, 20);
            this.cbInfo.TabIndex = 1;
            // 
            // lblText
            // 
            this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point(0, 2);
            this.lblText.Name = "lblText";
            this.lblText.Padding = new System.Windows.Forms.Padding(5, 4, 5, 0);
            this.lblText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblText.Size = new System.Drawing.Size(8, 17);
            this.lblText.TabIndex = 0;
            // 
            // SCCombox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbInfo);
            this.Controls.Add(this.lblText);
            this.Name = "SCCombox";
            this.Size = new System.Drawing.Size(96, 22);
            ((System.ComponentModel.ISupportInitialize) (this.cbInfo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
