// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings shared by the spin editors; the first button is shown as the up/down spin pair.</summary>
    public class RepositoryItemBaseSpinEdit : RepositoryItemButtonEdit
    {
        public event SpinEventHandler Spin;
        public override string EditorTypeName { get { return "BaseSpinEdit"; } }
        protected override EditorButton CreateDefaultButton() { return new EditorButton(ButtonPredefines.SpinUp); }
        internal void RaiseSpin(object sender, SpinEventArgs e) { var h = Spin; if (h != null) h(sender, e); }
    }
}
