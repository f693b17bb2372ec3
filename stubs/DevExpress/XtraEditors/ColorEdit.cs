// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A color editor: the drop-down is a palette of swatches; EditValue is the Color (or its ARGB with StoreColorAsInteger).</summary>
    public class ColorEdit : PopupBaseEdit
    {
        static readonly Color[] Palette =
        {
            Color.White, Color.Silver, Color.Gray, Color.Black, Color.Red, Color.Maroon, Color.Yellow, Color.Olive,
            Color.Lime, Color.Green, Color.Aqua, Color.Teal, Color.Blue, Color.Navy, Color.Fuchsia, Color.Purple,
            Color.Orange, Color.Brown, Color.Pink, Color.Gold, Color.SkyBlue, Color.LightGreen, Color.Beige, Color.Coral
        };
        Color picked;

        public ColorEdit() { SetEditValueSilent(Color.Black); }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemColorEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }
        public override string EditorTypeName { get { return "ColorEdit"; } }

        public Color Color
        {
            get { return EditValue is Color ? (Color)EditValue : EditValue is int ? Color.FromArgb((int)EditValue) : Color.Empty; }
            set { EditValue = Properties.StoreColorAsInteger ? value.ToArgb() : value; }
        }

        protected override Control CreatePopupControl()
        {
            var panel = new FlowLayoutPanel { Size = new Size(8 * 22 + 4, 3 * 22 + 4), Padding = new Padding(2) };
            foreach (var c in Palette)
            {
                var color = c;
                var sw = new Panel { BackColor = color, Size = new Size(18, 18), Margin = new Padding(2), BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
                sw.Click += delegate { picked = color; ClosePopup(); };
                panel.Controls.Add(sw);
            }
            return panel;
        }

        protected override void OnPopupShowing(Control popup) { picked = Color; }
        protected override object GetPopupEditValue() { return Properties.StoreColorAsInteger ? picked.ToArgb() : picked; }
    }
}
