/*
 * Fills a drop-down with three fixed industry classification entries and preselects the one
 * matching the parameter's default value. Each later change of selection is written back to the
 * parameter and then passed on to anyone subscribed to the handler event, together with the combo
 * box text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LanraVel;
using LordeRex.Entity;
using static LordeRex.EventHandle.ComboxCustomEvents;

namespace LordeRex.ParameterForm.Office {
    /// <summary>
    /// 行业类别 
    /// </summary>
    public partial class OfficeIndustryTypeParaFrm : BaseUserControl {
        /// <summary>
        /// Backing delegate for the handler event; it stays null until a subscriber is added.
        /// </summary>
        private LordeRex.EventHandle.ComboxCustomEvents.ComboxSelectIndexChangedEventHandle selectIndexChanged;
        public event LordeRex.EventHandle.ComboxCustomEvents.ComboxSelectIndexChangedEventHandle handler {
            add {
                this.selectIndexChanged += value;
            }
            remove {
                this.selectIndexChanged -= value;
            }
        }
        public OfficeIndustryTypeParaFrm() {
            InitializeComponent();
        }

        public override void InitializeData(ObjectParamter _objParam) {
            if (DataType != null) {
                DataType = _objParam;
            }
            // Clearing first keeps repeated calls from piling up duplicate entries.
            ddlIndustryType.Items.Clear();
            emLabelControl1.Text = _objParam.Description;
            DropDownItem item1 = new DropDownItem();
            item1.Name = "东财行业";
            item1.Value = "东财行业";
            this.ddlIndustryType.Items.Add(item1);
            DropDownItem item2 = new DropDownItem();
            item2.Name = "申万行业";
            item2.Value = "申万行业";
            this.ddlIndustryType.Items.Add(item2);
            DropDownItem item3 = new DropDownItem();
            item3.Name = "中证行业";
            item3.Value = "中证行业";
            this.ddlIndustryType.Items.Add(item3);
            DropDownItem select = null;

            // Matches against the string form of DefaultValue; if nothing matches, the first entry
            // is chosen below.
            for (int i = 0; i < ddlIndustryType.Items.Count; i++) {
                if ((ddlIndustryType.Items[i] as DropDownItem).Value == _objParam.DefaultValue.ToString()) {
                    select = ddlIndustryType.Items[i] as DropDownItem;
                }
            }
            // Setting the selection here raises SelectedIndexChanged when the index changes, so
            // the initial choice is also written back and reported.
            if (select != null) {
                ddlIndustryType.SelectedItem = select;
            } else {
                ddlIndustryType.SelectedIndex = 0;
            }
        }

        private void ddlIndustryType_SelectedIndexChanged(object sender, EventArgs e) {
            // With no selected item the write-back is skipped, but subscribers are still notified
            // with the current text.
            if (ddlIndustryType.SelectedItem != null) {
                string val = (ddlIndustryType.SelectedItem as DropDownItem).Value;
                DataType.DefaultValue = val;
                DefaultValue.Value = val;
            }
            if (selectIndexChanged != null) {
                selectIndexChanged(sender, e, ddlIndustryType.Text);
            }
        }

    }
}
