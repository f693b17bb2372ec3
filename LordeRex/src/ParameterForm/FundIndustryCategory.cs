/*
 * Lets the user pick an industry category from one of two drop-down lists, chosen with a pair of
 * radio buttons. The choice is kept in DataType.DefaultValue as a prefix, a colon and the item
 * value, with prefix 1 for the cbIndustryCategory2012 list and prefix 2 for the
 * cbIndustryCategory2001 list. The constructor builds the controls, fills both lists from
 * CommData.ParameterMethod and hooks mouse and key handlers that call SetOkButtonFocus once a
 * choice is made. InitializeData parses a stored value back into the radio state and list
 * selection. The radio, selection-change and list-selection methods all rewrite DefaultValue in
 * the same format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WellaNia.XtraEditors;
using LanraVel;
using LordeRex.Entity;

namespace LordeRex.ParameterForm
{
    public class FundIndustryCategory : BaseUserControl
    {
        public FundIndustryCategory()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the combo boxes must exist before items can
            // be added to them.
            InitializeIndustryCategory();
            cbIndustryCategory2001.MouseUp += cbIndustryCategory2001_MouseUp;
            cbIndustryCategory2001.KeyDown += cbIndustryCategory2001_KeyDown;

            cbIndustryCategory2012.MouseUp += cbIndustryCategory2012_MouseUp;
            cbIndustryCategory2012.KeyDown += cbIndustryCategory2012_KeyDown;
        }

        /// <summary>
        /// Enter while the 2012 list's popup is open calls SetOkButtonFocus. Enter with the popup
        /// closed is left to the control.
        /// </summary>
        void cbIndustryCategory2012_KeyDown(object sender, KeyEventArgs e)
        {
            if (cbIndustryCategory2012.IsPopupOpen)
            {
                if (e.KeyCode == Keys.Return)
                {
                    SetOkButtonFocus();
                }
            }
        }

        /// <summary>
        /// A mouse release while the popup is still open keeps focus on the combo. Once the popup
        /// has closed, as after clicking an item, SetOkButtonFocus is called.
        /// </summary>
        void cbIndustryCategory2012_MouseUp(object sender, MouseEventArgs e)
        {
            if (cbIndustryCategory2012.IsPopupOpen)
            {
                cbIndustryCategory2012.Focus();
            }
            else
            {
                SetOkButtonFocus();
            }
        }

        /// <summary>
        /// Same Enter handling as for the 2012 list, applied to the 2001 list.
        /// </summary>
        void cbIndustryCategory2001_KeyDown(object sender, KeyEventArgs e)
        {
            if (cbIndustryCategory2001.IsPopupOpen )
            {
                if (e.KeyCode == Keys.Return)
                {
                    SetOkButtonFocus();
                }
            }
        }

        void cbIndustryCategory2001_MouseUp(object sender, MouseEventArgs e)
        {
            if (cbIndustryCategory2001.IsPopupOpen )
            {
                cbIndustryCategory2001.Focus();
            }
            else
            {
                SetOkButtonFocus();
            }
        }
        /// <summary>
        /// 初始化行业类别
        /// </summary>
        private void InitializeIndustryCategory()
        {
            // Each list is filled and its first item selected. Setting SelectedIndex raises
            // cbIndustryCategory_SelectedIndexChanged, which writes DataType.DefaultValue.
            List<DropDownItem> list = CommData.ParameterMethod.GetIndustryCategory();
            cbIndustryCategory2001.Properties.Items.AddRange(list);
            cbIndustryCategory2001.SelectedIndex = 0;

            list = CommData.ParameterMethod.GetIndustryCategoryNew();
            cbIndustryCategory2012.Properties.Items.AddRange(list);
            cbIndustryCategory2012.SelectedIndex = 0;
        }

        /// <summary>
        /// Enables only the combo that belongs to the radio button that raised the event, then
        /// stores that combo's current item with its prefix. Switching lists therefore updates
        /// DefaultValue without a new selection being made.
        /// </summary>
        private void rdbIndustryCategory_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbtn = sender as RadioButton;
            if (rbtn != null)
            {
                if (rbtn == rdbIndustryCategory2001)
                {
                    cbIndustryCategory2001.Enabled = true;
                    cbIndustryCategory2012.Enabled = false;
                    DropDownItem item = cbIndustryCategory2001.SelectedItem as DropDownItem;
                    if (item != null)
                    {
                        DataType.DefaultValue = "2" + ":" + item.Value;
                    }
                }
                else if (rbtn == rdbIndustryCategory2012)
                {
                    cbIndustryCategory2001.Enabled = false;
                    cbIndustryCategory2012.Enabled = true;
                    DropDownItem item = cbIndustryCategory2012.SelectedItem as DropDownItem;
                    if (item != null)
                    {
                        DataType.DefaultValue = "1" + ":" + item.Value;
                    }
                }
            }
           
        }

        public override void InitializeData(ObjectParamter _objParam)
        {
            DataType = _objParam;
            bool isNew = false;
            // Worked example: 1:abc splits into 1 and abc, so the 2012 list is enabled and checked
            // and item abc is looked for. A value of 1 alone selects the 2012 list with an empty
            // code. Any prefix other than 1, or a value with three or more parts, falls back to
            // the 2001 list with an empty code.
            if (_objParam.DefaultValue != null && !string.IsNullOrEmpty(_objParam.DefaultValue.ToString().Trim()))
            {
                string[] waters = _objParam.DefaultValue.ToString().Split(':');
                string code = string.Empty;
                if (waters.Length>0)
                {
                    if (waters.Length == 2)
                    {
                        isNew = waters[0].Equals("1");
                        code = waters[1];
                    }
                    else if (waters.Length==1)
                    {
                        isNew = waters[0].Equals("1");
                    }
                    cbIndustryCategory2012.Enabled = isNew;
                    cbIndustryCategory2001.Enabled = !isNew;
                    // Setting Checked can raise rdbIndustryCategory_CheckedChanged, which also
                    // writes DefaultValue before the list selection below is applied.
                    rdbIndustryCategory2012.Checked = isNew;
                    rdbIndustryCategory2001.Checked = !isNew;

                    IniticalizeUnitCbListItemSelect(isNew, code);
                }
            }
            else
            {
                // With no stored value the 2001 list is chosen, which overrides the designer's
                // initial state where the 2012 button is checked.
                cbIndustryCategory2012.Enabled = isNew;
                cbIndustryCategory2001.Enabled = !isNew;
                rdbIndustryCategory2012.Checked = isNew;
                rdbIndustryCategory2001.Checked = !isNew;

            }
        }
        /// <summary>
        /// 初始化行业类别列表选中项
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="code"></param>
        private void IniticalizeUnitCbListItemSelect(bool isNew ,string code)
        {
            // The loop does not stop at a match, so with duplicate values the last one wins, and
            // with no match the selection stays as it was. DefaultValue is then rebuilt from the
            // item actually selected, so a code that is not in the list is replaced by the current
            // item's value.
            if (isNew)
            {
                for (int i = 0; i < cbIndustryCategory2012.Properties.Items.Count; i++)
                {
                    if (((DropDownItem)cbIndustryCategory2012.Properties.Items[i]).Value.Equals(code))
                    {
                        cbIndustryCategory2012.SelectedIndex = i;
                    }
                }
                DropDownItem item = cbIndustryCategory2012.SelectedItem as DropDownItem;
                if (item != null)
                {
                    DataType.DefaultValue = "1" + ":" + item.Value;
                }
            }
            else
            {
                for (int i = 0; i < cbIndustryCategory2001.Properties.Items.Count; i++)
                {
                    if (((DropDownItem)cbIndustryCategory2001.Properties.Items[i]).Value.Equals(code))
                    {
                        cbIndustryCategory2001.SelectedIndex = i;
                    }
                }
                DropDownItem item = cbIndustryCategory2001.SelectedItem as DropDownItem;
                if (item != null)
                {
                    DataType.DefaultValue = "2" + ":" + item.Value;
                }
            }
        }

        /// <summary>
        /// Only the combo that raised the event writes its value, so DefaultValue follows whichever
        /// list changed last. It uses the same 1 and 2 prefixes as the radio handler.
        /// </summary>
        private void cbIndustryCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            EMComboBoxEdit cbo = sender as EMComboBoxEdit;
            if (cbo != null)
            {
                if (cbo == cbIndustryCategory2001)
                {
                    DropDownItem item = cbIndustryCategory2001.SelectedItem as DropDownItem;
                    if (item != null)
                    {
                        DataType.DefaultValue = "2" + ":" + item.Value;
                    }
                }
                else if (cbo == cbIndustryCategory2012)
                {
                    DropDownItem item = cbIndustryCategory2012.SelectedItem as DropDownItem;
                    if (item != null)
                    {
                        DataType.DefaultValue = "1" + ":" + item.Value;
                    }
                }
            }
          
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
        /// Designer layout: the 2012 radio button starts checked and the 2001 combo starts
        /// disabled. Both radio buttons share one CheckedChanged handler, and both combos share one
        /// SelectedIndexChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.emLabelControl1 = new WellaNia.XtraEditors.EMLabelControl();
            this.rdbIndustryCategory2012 = new System.Windows.Forms.RadioButton();
            this.rdbIndustryCategory2001 = new System.Windows.Forms.RadioButton();
            this.cbIndustryCategory2012 = new WellaNia.XtraEditors.EMComboBoxEdit();
            this.cbIndustryCategory2001 = new WellaNia.XtraEditors.EMComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndustryCategory2012.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndustryCategory2001.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // emLabelControl1
            // 
            this.emLabelControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl1.EMName = null;
            this.emLabelControl1.Location = new System.Drawing.Point(15, 22);
            this.emLabelControl1.Name = "emLabelControl1";
            this.emLabelControl1.Size = new System.Drawing.Size(48, 14);
            this.emLabelControl1.TabIndex = 3;
            this.emLabelControl1.Text = "行业类别";
            // 
            // rdbIndustryCategory2012
            // 
            this.rdbIndustryCategory2012.AutoSize = true;
            this.rdbIndustryCategory2012.Checked = true;
            this.rdbIndustryCategory2012.Location = new System.Drawing.Point(83, 22);
            this.rdbIndustryCategory2012.Name = "rdbIndustryCategory2012";
            this.rdbIndustryCategory2012.Size = new System.Drawing.Size(83, 16);
            this.rdbIndustryCategory2012.TabIndex = 4;
            this.rdbIndustryCategory2012.TabStop = true;
            this.rdbIndustryCategory2012.Tag = "";
            this.rdbIndustryCategory2012.Text = "证监会2012";
            this.rdbIndustryCategory2012.UseVisualStyleBackColor = true;
            this.rdbIndustryCategory2012.CheckedChanged += new System.EventHandler(this.rdbIndustryCategory_CheckedChanged);
            // 
            // rdbIndustryCategory2001
            // 
            this.rdbIndustryCategory2001.AutoSize = true;
            this.rdbIndustryCategory2001.Location = new System.Drawing.Point(83, 56);
            this.rdbIndustryCategory2001.Name = "rdbIndustryCategory2001";
            this.rdbIndustryCategory2001.Size = new System.Drawing.Size(83, 16);
            this.rdbIndustryCategory2001.TabIndex = 5;
            this.rdbIndustryCategory2001.Tag = "";
            this.rdbIndustryCategory2001.Text = "证监会2001";
            this.rdbIndustryCategory2001.UseVisualStyleBackColor = true;
            this.rdbIndustryCategory2001.CheckedChanged += new System.EventHandler(this.rdbIndustryCategory_CheckedChanged);
            // 
            // cbIndustryCategory2012
            // 
            this.cbIndustryCategory2012.EMName = null;
            this.cbIndustryCategory2012.Location = new System.Drawing.Point(172, 19);
            this.cbIndustryCategory2012.Name = "cbIndustryCategory2012";
            this.cbIndustryCategory2012.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbIndustryCategory2012.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cbIndustryCategory2012.Size = new System.Drawing.Size(222, 21);
            this.cbIndustryCategory2012.TabIndex = 6;
            this.cbIndustryCategory2012.SelectedIndexChanged += new System.EventHandler(this.cbIndustryCategory_SelectedIndexChanged);
            // 
            // cbIndustryCategory2001
            // 
            this.cbIndustryCategory2001.EMName = null;
            this.cbIndustryCategory2001.Enabled = false;
            this.cbIndustryCategory2001.Location = new System.Drawing.Point(172, 53);
            this.cbIndustryCategory2001.Name = "cbIndustryCategory2001";
            this.cbIndustryCategory2001.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbIndustryCategory2001.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cbIndustryCategory2001.Size = new System.Drawing.Size(222, 21);
            this.cbIndustryCategory2001.TabIndex = 6;
            this.cbIndustryCategory2001.SelectedIndexChanged += new System.EventHandler(this.cbIndustryCategory_SelectedIndexChanged);
            // 
            // FundIndustryCategory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbIndustryCategory2001);
            this.Controls.Add(this.cbIndustryCategory2012);
            this.Controls.Add(this.emLabelControl1);
            this.Controls.Add(this.rdbIndustryCategory2012);
            this.Controls.Add(this.rdbIndustryCategory2001);
            this.Name = "FundIndustryCategory";
            this.Size = new System.Drawing.Size(411, 97);
            ((System.ComponentModel.ISupportInitialize)(this.cbIndustryCategory2012.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIndustryCategory2001.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl1;
        private System.Windows.Forms.RadioButton rdbIndustryCategory2012;
        private System.Windows.Forms.RadioButton rdbIndustryCategory2001;
        private WellaNia.XtraEditors.EMComboBoxEdit cbIndustryCategory2012;
        private WellaNia.XtraEditors.EMComboBoxEdit cbIndustryCategory2001;
    }
}
