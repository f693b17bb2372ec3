// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a PopupContainerEdit: the PopupContainerControl it drops down, and result events.</summary>
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        PopupContainerControl popupControl;
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;
        public override string EditorTypeName { get { return "PopupContainerEdit"; } }
        public PopupContainerControl PopupControl
        {
            get { return popupControl; }
            set { popupControl = value; if (value != null && value.OwnerEdit == null) value.Visible = false; OnPropertiesChanged(); }
        }
        public override string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue)
        {
            var text = base.GetDisplayText(format, editValue);
            var h = QueryDisplayText;
            if (h != null) { var e = new QueryDisplayTextEventArgs(editValue, text); h(OwnerEdit ?? (object)this, e); text = e.DisplayText; }
            return text;
        }
        internal object RaiseQueryResultValue(object sender, object value)
        {
            var h = QueryResultValue;
            if (h == null) return value;
            var e = new QueryResultValueEventArgs { Value = value };
            h(sender, e);
            return e.Value;
        }
        protected override BaseEdit CreateEditorCore() { return new PopupContainerEdit(); }
    }
}
