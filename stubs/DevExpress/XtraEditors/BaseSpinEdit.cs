// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A ButtonEdit whose first button is an up/down pair; buttons, Up/Down keys and the wheel call DoSpin.</summary>
    public abstract class BaseSpinEdit : ButtonEdit
    {
        protected BaseSpinEdit() { }

        public event SpinEventHandler Spin;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemBaseSpinEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemBaseSpinEdit Properties { get { return (RepositoryItemBaseSpinEdit)base.Properties; } }

        protected override string ButtonText(EditorButton button) { return button.Index == 0 ? string.Empty : base.ButtonText(button); }

        protected override bool DrawsOwnGlyph(EditorButton button) { return button.Index == 0; }

        protected override void OnButtonControlCreated(Button control, EditorButton button)
        {
            if (button.Index != 0) return;
            control.Paint += delegate(object s, PaintEventArgs e)
            {
                var r = control.ClientRectangle;
                int cx = r.Width / 2, q = r.Height / 4, d = Math.Max(2, Math.Min(4, r.Width / 4));
                var brush = control.Enabled ? Brushes.Black : Brushes.Gray;
                e.Graphics.FillPolygon(brush, new[] { new Point(cx - d, q + d / 2), new Point(cx + d, q + d / 2), new Point(cx, q - d / 2) });
                e.Graphics.FillPolygon(brush, new[] { new Point(cx - d, 3 * q - d / 2), new Point(cx + d, 3 * q - d / 2), new Point(cx, 3 * q + d / 2) });
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, r.Height / 2, r.Width, r.Height / 2);
            };
            control.MouseDown += delegate(object s, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && !Properties.ReadOnly) PerformSpin(e.Y < control.Height / 2);
            };
        }

        /// <summary>Spins as the up (true) or down button does: raises Spin, then DoSpin unless handled.</summary>
        public void PerformSpin(bool isUp)
        {
            var e = new SpinEventArgs(isUp);
            Properties.RaiseSpin(this, e);
            var h = Spin; if (h != null) h(this, e);
            if (!e.Handled) DoSpin(e.IsSpinUp);
        }

        protected abstract void DoSpin(bool isUp);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly) return;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) { PerformSpin(e.KeyCode == Keys.Up); e.Handled = true; }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!Properties.ReadOnly && Properties.AllowMouseWheel && ContainsFocus) PerformSpin(e.Delta > 0);
        }
    }
}
