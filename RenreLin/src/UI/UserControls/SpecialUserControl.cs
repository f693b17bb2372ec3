using System;
using System.Windows.Forms;

namespace RenreLin.UI.UserControls
{
    /// <summary>
    /// 专题统计布局: the layout CreateSpecialControl builds for a topic whose root is the parameter bar
    /// (SCCompanyLnszie), shown in the special-statistics pane (SpecialManager).
    /// </summary>
    public class SpecialUserControl : TalreRo.SpecialLayoutDetails
    {
        /// <summary>
        /// Placed in the pane, the layout shows the components built for it (the parameter bar); the shell's
        /// layouts place theirs when their data arrives (InitAsyncData), which the pane does not run.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            foreach (Control c in _listControls)
            {
                if (c.Parent != this) Controls.Add(c);
            }
        }
    }
}
