/*
 * Presents a two-level cascading picker: InitializeData loads a parent-to-children dictionary
 * whose keys fill the first combo, and each parent choice refills the second combo with that
 * parent's children. Choosing a child writes its Value into DataType.DefaultValue. InitializeData
 * must run before the Load event, since InitializeAllData reads the stored dictionary and DataType
 * to restore a saved choice. Mouse-up and Enter handlers on both combos pass on through
 * SetOkButtonFocus once a pick is made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanraVel;
using DevExpress.XtraEditors;
using CyriTo;
using LordeRex.Entity;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace LordeRex.ParameterForm
{
    public class CascadeParamFrm : BaseUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblFirst;
        private System.Windows.Forms.Label lblSecond;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxFirst;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxSecond;

        /// <summary>
        /// Its keys are the very objects placed in comboBoxFirst, so the selected item looks up its
        /// own child list.
        /// </summary>
        private Dictionary<DropDownItem, List<DropDownItem>> dict;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblFirst = new System.Windows.Forms.Label();
            this.lblSecond = new System.Windows.Forms.Label();
            this.comboBoxFirst = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxSecond = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxFirst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSecond.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFirst
            // 
            this.lblFirst.Location = new System.Drawing.Point(43, 11);
            this.lblFirst.Name = "lblFirst";
            this.lblFirst.Size = new System.Drawing.Size(62, 19);
            this.lblFirst.TabIndex = 0;
            this.lblFirst.Text = "行业标准";
            // 
            // lblSecond
            // 
            this.lblSecond.Location = new System.Drawing.Point(43, 49);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(62, 19);
            this.lblSecond.TabIndex = 1;
            this.lblSecond.Text = "行业级别";
            // 
            // comboBoxFirst
            // 
            this.comboBoxFirst.Location = new System.Drawing.Point(189, 9);
            this.comboBoxFirst.Name = "comboBoxFirst";
            this.comboBoxFirst.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxFirst.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxFirst.Size = new System.Drawing.Size(205, 21);
            this.comboBoxFirst.TabIndex = 2;
            this.comboBoxFirst.SelectedIndexChanged += new System.EventHandler(this.comboBoxFirst_SelectedIndexChanged);
            // 
            // comboBoxSecond
            // 
            this.comboBoxSecond.Location = new System.Drawing.Point(189, 47);
            this.comboBoxSecond.Name = "comboBoxSecond";
            this.comboBoxSecond.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxSecond.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxSecond.Size = new System.Drawing.Size(205, 21);
            this.comboBoxSecond.TabIndex = 3;
            this.comboBoxSecond.SelectedIndexChanged += new System.EventHandler(this.comboBoxSecond_SelectedIndexChanged);
            // 
            // CascadeParamFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxSecond);
            this.Controls.Add(this.comboBoxFirst);
            this.Controls.Add(this.lblSecond);
            this.Controls.Add(this.lblFirst);
            this.Name = "CascadeParamFrm";
            this.Size = new System.Drawing.Size(407, 75);
            this.Load += new System.EventHandler(this.CascadeParamFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxFirst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSecond.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        public CascadeParamFrm()
        {
            InitializeComponent();

            comboBoxFirst.MouseUp+=new MouseEventHandler(comboBoxFirst_MouseUp);
            comboBoxFirst.KeyDown += new KeyEventHandler(comboBoxFirst_KeyDown);

            comboBoxSecond.MouseUp += new MouseEventHandler(comboBoxSecond_MouseUp);
            comboBoxSecond.KeyDown += new KeyEventHandler(comboBoxSecond_KeyDown);
        }

        private void comboBoxSecond_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter only counts while the drop-down is open; with it closed this handler does
            // nothing.
            if (comboBoxSecond.IsPopupOpen && e.KeyCode == Keys.Enter)
            {
                SetOkButtonFocus();
            }
        }

        private void comboBoxSecond_MouseUp(object sender, MouseEventArgs e)
        {
            // A mouse-up that leaves the popup closed is a finished pick; while it is open, focus
            // stays on the combo.
            if (comboBoxSecond.IsPopupOpen == false)
            {
                SetOkButtonFocus();
            }
            else
            {
                comboBoxSecond.Focus();
            }
        }

        private void comboBoxFirst_KeyDown(object sender, KeyEventArgs e)
        {
            if (comboBoxFirst.IsPopupOpen && e.KeyCode == Keys.Enter)
            {
                SetOkButtonFocus();
            }
        }
        private void comboBoxFirst_MouseUp(object sender, MouseEventArgs e)
        {
            if (comboBoxFirst.IsPopupOpen== false)
            {
                SetOkButtonFocus();
            }
            else
            {
                comboBoxFirst.Focus();
            }
        }

        private void CascadeParamFrm_Load(object sender, EventArgs e)
        {
            InitializeAllData();
        }
      
        public void InitializeAllData()
        {
            // Searches every parent's child list for a Value equal to the saved default as text.
            // On a match the parent is set first, which refills comboBoxSecond, and then the
            // child's index is set. Example: a default matching parent B's second child selects B
            // and index 1.
            if (DataType.DefaultValue != null && DataType.DefaultValue.ToString().Length > 0)
            {
                foreach (DropDownItem item in comboBoxFirst.Properties.Items)
                {
                    if (dict.ContainsKey(item))
                    {
                        List<DropDownItem> list = dict[item];
                        for (int ii = 0; ii < list.Count; ii++)
                        {
                            if (list[ii].Value == DataType.DefaultValue.ToString())
                            {
                                comboBoxFirst.SelectedItem = item;
                                comboBoxSecond.SelectedIndex = ii;
                                // Leaves only the child loop; the outer loop goes on through the
                                // remaining parents.
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                comboBoxFirst.SelectedIndex = 0;
            }
        }

        #region comboBoxFirst

        private void comboBoxFirst_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Old children are cleared first; a parent with no children leaves the second combo
            // empty and DefaultValue unchanged.
            comboBoxSecond.Properties.Items.Clear();
            comboBoxSecond.Text = "";

            // 选择第二个级联
            DropDownItem item = comboBoxFirst.SelectedItem as DropDownItem;
            if (item != null && dict.ContainsKey(item) && dict[item] != null && dict[item].Count > 0)
            {
                for (int i = 0; i < dict[item].Count; i++)
                {
                    comboBoxSecond.Properties.Items.Add(dict[item][i]);
                }
                // This fires comboBoxSecond_SelectedIndexChanged, which stores the first child's
                // Value as DefaultValue.
                comboBoxSecond.SelectedIndex = 0;
            }
        }

        #endregion

        #region comboBoxSecond

        private void comboBoxSecond_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownItem selectedItem = comboBoxSecond.SelectedItem as DropDownItem;
            // A cleared list gives no selected item, so only a real child choice overwrites
            // DefaultValue.
            if (DataType != null && selectedItem != null)
            {
                DataType.DefaultValue = selectedItem.Value;
            }
            
            SetOkButtonFocus();
        }

        #endregion

        #region NoParamFrm 成员

        public override void InitializeData(ObjectParamter _objParam, Dictionary<Entity.DropDownItem, List<Entity.DropDownItem>> dict, string[] captions)
        {
            // A null parameter is replaced by a new object so the handlers can write DefaultValue;
            // the caller then does not see those writes.
            DataType = _objParam;
            if (DataType == null)
            {
                DataType = new ObjectParamter();
            }
            
            this.dict = dict;
           
            if (dict != null && dict.Count > 0)
            {
                foreach (DropDownItem item in dict.Keys)
                {
                    // 添加一级级联参数
                    comboBoxFirst.Properties.Items.Add(item);
                }
                // This fires the cascade, so without a saved value DefaultValue is already set to
                // the first child's value when this method returns; a saved value is kept.
                var savedValue = DataType.DefaultValue;
                comboBoxFirst.SelectedIndex = 0;
                if (savedValue != null && savedValue.ToString().Length > 0)
                {
                    DataType.DefaultValue = savedValue;
                }
            }
            
            // Both labels change only when at least two captions are given; extra entries are
            // ignored.
            if (captions != null && captions.Length >= 2)
            {
                lblFirst.Text = captions[0];
                lblSecond.Text = captions[1];
            }
        }

        #endregion
    }
}
