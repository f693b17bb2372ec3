// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A navigator moving the current row of DataSource (through its CurrencyManager).</summary>
    public class DataNavigator : NavigatorBase
    {
        object dataSource; string dataMember = string.Empty;
        CurrencyManager manager;

        public object DataSource { get { return dataSource; } set { dataSource = value; Bind(); } }
        public string DataMember { get { return dataMember; } set { dataMember = value ?? string.Empty; Bind(); } }
        public int Position { get { return manager == null ? -1 : manager.Position; } set { if (manager != null) manager.Position = value; UpdateState(); } }

        void Bind()
        {
            if (manager != null) manager.PositionChanged -= OnPositionChanged;
            manager = dataSource == null ? null : BindingContext[dataSource, dataMember] as CurrencyManager;
            if (manager != null) manager.PositionChanged += OnPositionChanged;
            UpdateState();
        }

        void OnPositionChanged(object sender, System.EventArgs e) { UpdateState(); }
        protected override void OnBindingContextChanged(System.EventArgs e) { base.OnBindingContextChanged(e); Bind(); }

        protected override int RecordCount { get { return manager == null ? 0 : manager.Count; } }
        protected override int CurrentRecordIndex { get { return Position; } }

        protected override void DoAction(NavigatorButtonType type)
        {
            if (manager == null) return;
            switch (type)
            {
                case NavigatorButtonType.First: manager.Position = 0; break;
                case NavigatorButtonType.Prev: manager.Position--; break;
                case NavigatorButtonType.Next: manager.Position++; break;
                case NavigatorButtonType.Last: manager.Position = manager.Count - 1; break;
                case NavigatorButtonType.Append: manager.AddNew(); break;
                case NavigatorButtonType.Remove: if (manager.Count > 0) manager.RemoveAt(manager.Position); break;
                case NavigatorButtonType.EndEdit: manager.EndCurrentEdit(); break;
                case NavigatorButtonType.CancelEdit: manager.CancelCurrentEdit(); break;
            }
        }
    }
}
