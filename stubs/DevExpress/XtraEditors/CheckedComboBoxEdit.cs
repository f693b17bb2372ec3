// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A drop-down of check boxes; EditValue is the checked items' values joined by SeparatorChar.</summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckedComboBoxEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }
        public override string EditorTypeName { get { return "CheckedComboBoxEdit"; } }

        string Sep { get { return Properties.SeparatorChar + " "; } }

        /// <summary>Checks the items whose values are in the text (separated by SeparatorChar).</summary>
        public void SetEditValue(object value) { EditValue = value; }

        protected override void OnEditValueSet()
        {
            base.OnEditValueSet();
            var parts = new HashSet<string>();
            foreach (var p in Convert.ToString(EditValue).Split(Properties.SeparatorChar)) parts.Add(p.Trim());
            foreach (var item in Properties.Items) item.CheckState = parts.Contains(Convert.ToString(item.Value)) ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>Checks every item.</summary>
        public void CheckAll() { foreach (var i in Properties.Items) i.CheckState = CheckState.Checked; EditValue = JoinChecked(); }

        string JoinChecked()
        {
            var values = new List<string>();
            foreach (var i in Properties.Items) if (i.CheckState == CheckState.Checked) values.Add(Convert.ToString(i.Value));
            return string.Join(Sep, values.ToArray());
        }

        protected override Control CreatePopupControl()
        {
            return new CheckedListBoxControl { CheckOnClick = true, BorderStyle = BorderStyles.Simple };
        }

        protected override void OnPopupShowing(Control popup)
        {
            var list = (CheckedListBoxControl)popup;
            list.Items.BeginUpdate();
            list.Items.Clear();
            foreach (var i in Properties.Items) list.Items.Add(new CheckedListBoxItem(i.Value, i.Description, i.CheckState, i.Enabled));
            list.Items.EndUpdate();
            int rows = Math.Max(1, Math.Min(Properties.DropDownRows, list.Items.Count));
            list.Size = new Size(Width, rows * list.ItemHeight + 6);
        }

        protected override object GetPopupEditValue()
        {
            var list = PopupControl as CheckedListBoxControl;
            if (list == null) return EditValue;
            for (int i = 0; i < list.Items.Count && i < Properties.Items.Count; i++) Properties.Items[i].CheckState = list.Items[i].CheckState;
            return JoinChecked();
        }
    }
}
