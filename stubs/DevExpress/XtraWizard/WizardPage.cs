// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    /// <summary>A page of a WizardControl.</summary>
    [ToolboxItem(false)]
    public class WizardPage : Panel
    {
        public string DescriptionText { get; set; }
        [Browsable(true)] public override string Text { get { return base.Text; } set { base.Text = value; } }
        public bool AllowNext { get; set; } = true;
        public bool AllowBack { get; set; } = true;
    }
}
