// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;

namespace DevExpress.XtraEditors
{
    /// <summary>A button that stays pressed: each click toggles Checked; buttons of one parent with the same GroupIndex (not -1) act as a radio group.</summary>
    public class CheckButton : SimpleButton
    {
        bool isChecked;
        public CheckButton() { GroupIndex = -1; }
        public CheckButton(bool check) : this() { Checked = check; }

        public event EventHandler CheckedChanged;
        public int GroupIndex { get; set; }
        public bool AllowAllUnchecked { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                FlatStyle = value ? System.Windows.Forms.FlatStyle.Flat : System.Windows.Forms.FlatStyle.Standard;
                BackColor = value ? System.Drawing.SystemColors.ControlDark : System.Drawing.SystemColors.Control;
                if (value && GroupIndex >= 0 && Parent != null)
                    foreach (var c in Parent.Controls) { var o = c as CheckButton; if (o != null && o != this && o.GroupIndex == GroupIndex) o.Checked = false; }
                var h = CheckedChanged; if (h != null) h(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (!(Checked && GroupIndex >= 0 && !AllowAllUnchecked)) Checked = !Checked;
            base.OnClick(e);
        }
    }
}
