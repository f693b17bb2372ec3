// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A look-up editor whose drop-down is a ListView of DataSource's rows with Properties.Columns.</summary>
    public class LookUpEdit : LookUpEditBase
    {
        IList shownRows;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
        public override string EditorTypeName { get { return "LookUpEdit"; } }

        protected override Control CreatePopupControl()
        {
            var view = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, GridLines = false };
            view.MouseClick += delegate(object s, MouseEventArgs e) { var hit = view.HitTest(e.Location); if (hit.Item != null) { hit.Item.Selected = true; ClosePopup(); } };
            return view;
        }

        protected override void OnPopupShowing(Control popup)
        {
            var view = (ListView)popup;
            var p = Properties;
            view.BeginUpdate();
            view.Items.Clear(); view.Columns.Clear();
            view.HeaderStyle = p.ShowHeader ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None;
            var fields = new ArrayList();
            foreach (LookUpColumnInfo c in p.Columns) if (c.Visible) fields.Add(c);
            if (fields.Count == 0) fields.Add(new LookUpColumnInfo(p.DisplayMember.Length > 0 ? p.DisplayMember : p.ValueMember));
            foreach (LookUpColumnInfo c in fields) view.Columns.Add(c.Caption, c.Width > 0 ? c.Width : Math.Max(40, (Math.Max(Width, p.PopupWidth) - 24) / fields.Count));
            shownRows = p.GetRows();
            object current = GetSelectedDataRow();
            foreach (var row in shownRows)
            {
                var texts = new string[fields.Count];
                for (int i = 0; i < fields.Count; i++)
                {
                    var c = (LookUpColumnInfo)fields[i];
                    var v = DataSourceRows.GetValue(row, c.FieldName);
                    texts[i] = c.FormatType != DevExpress.Utils.FormatType.None && !string.IsNullOrEmpty(c.FormatString)
                        ? new DevExpress.Utils.FormatInfo { FormatType = c.FormatType, FormatString = c.FormatString }.GetDisplayText(v) : Convert.ToString(v);
                }
                var item = new ListViewItem(texts) { Tag = row, Selected = row == current };
                view.Items.Add(item);
            }
            view.EndUpdate();
            int rows = Math.Max(1, Math.Min(p.DropDownRows, Math.Max(1, shownRows.Count)));
            view.Size = new Size(Math.Max(Width, p.PopupWidth), rows * (Font.Height + 10) + (p.ShowHeader ? Font.Height + 14 : 6));
        }

        protected override object GetPopupEditValue()
        {
            var view = PopupControl as ListView;
            if (view == null || view.SelectedItems.Count == 0) return EditValue;
            return DataSourceRows.GetValue(view.SelectedItems[0].Tag, Properties.ValueMember);
        }

        protected override void OnPopupKeyDown(KeyEventArgs e)
        {
            var view = PopupControl as ListView;
            if (view == null || view.Items.Count == 0) return;
            int i = view.SelectedIndices.Count > 0 ? view.SelectedIndices[0] : -1;
            if (e.KeyCode == Keys.Down) i = Math.Min(view.Items.Count - 1, i + 1);
            else if (e.KeyCode == Keys.Up) i = Math.Max(0, i - 1);
            else return;
            view.Items[i].Selected = true; view.EnsureVisible(i); e.Handled = true;
        }
    }
}
