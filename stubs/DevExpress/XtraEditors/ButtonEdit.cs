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
    /// <summary>
    /// A TextEdit with buttons at its side (Properties.Buttons), each a WinForms Button; pressing one raises
    /// ButtonPressed, releasing it over the button ButtonClick (on the editor and on Properties).
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        readonly List<Button> buttonControls = new List<Button>();

        public ButtonEdit()
        {
            RebuildButtons();
            OnPropertiesChanged();
        }

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public override string EditorTypeName { get { return "ButtonEdit"; } }

        protected override bool TextEditable { get { return base.TextEditable && Properties.TextEditStyle == TextEditStyles.Standard; } }

        /// <summary>The WinForms buttons showing Properties.Buttons (same order).</summary>
        protected IList<Button> ButtonControls { get { return buttonControls; } }

        protected override void OnPropertiesChanged()
        {
            if (buttonControls != null && ButtonsChanged()) RebuildButtons();
            base.OnPropertiesChanged();
            if (MaskBox != null) MaskBox.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
        }

        bool ButtonsChanged()
        {
            var list = Properties.Buttons;
            if (list.Count != buttonControls.Count) return true;
            for (int i = 0; i < list.Count; i++)
            {
                var b = buttonControls[i];
                var eb = list[i];
                if (b.Tag != eb || b.Visible != Shows(eb) || b.Enabled != eb.Enabled || b.AccessibleName != ButtonText(eb) || b.Image != eb.Image) return true;
            }
            return false;
        }

        /// <summary>Whether a button shows by its settings (a Button's Visible is false while a parent is hidden, e.g. a tab page not shown yet).</summary>
        bool Shows(EditorButton eb) { return eb.Visible && Properties.ShowButtons; }

        /// <summary>Without a typed text (TextEditStyle not Standard) the shown text stays while focused.</summary>
        protected override string GetEditText() { return Properties.TextEditStyle != TextEditStyles.Standard ? DisplayText : base.GetEditText(); }

        /// <summary>The text shown on the WinForms button of an editor button.</summary>
        protected virtual string ButtonText(EditorButton button) { return button.GetGlyphText(); }

        protected void RebuildButtons()
        {
            foreach (var b in buttonControls) { Controls.Remove(b); b.Dispose(); }
            buttonControls.Clear();
            foreach (EditorButton eb in Properties.Buttons)
            {
                var b = new Button
                {
                    Tag = eb, AccessibleName = ButtonText(eb), Image = eb.Image, Enabled = eb.Enabled, Visible = eb.Visible && Properties.ShowButtons,
                    FlatStyle = FlatStyle.Flat, TabStop = false, Margin = Padding.Empty, Padding = Padding.Empty, BackColor = SystemColors.Control,
                    Font = new Font(FontFamily.GenericSansSerif, 6.5f)
                };
                b.FlatAppearance.BorderSize = 0;
                if (eb.Kind == ButtonPredefines.Glyph && !string.IsNullOrEmpty(eb.Caption)) b.Font = Font;
                // the caption is drawn here: a WinForms button as low as an editor line shows no text under mono
                b.Paint += delegate(object s, PaintEventArgs e)
                {
                    if (b.Image != null || DrawsOwnGlyph(eb)) return;
                    if (string.IsNullOrEmpty(b.AccessibleName)) eb.DrawArrow(e.Graphics, b.ClientRectangle, b.Enabled);
                    else TextRenderer.DrawText(e.Graphics, b.AccessibleName, b.Font, b.ClientRectangle, b.Enabled ? b.ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                };
                b.MouseDown += OnButtonMouseDown;
                b.Click += OnButtonControlClick;
                Controls.Add(b);
                buttonControls.Add(b);
                OnButtonControlCreated(b, eb);
            }
            PerformLayout();
        }

        /// <summary>True for buttons a subclass paints itself.</summary>
        protected virtual bool DrawsOwnGlyph(EditorButton button) { return false; }

        /// <summary>Lets subclasses change how a button looks or acts (spin buttons...).</summary>
        protected virtual void OnButtonControlCreated(Button control, EditorButton button) { }

        void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || Properties.ReadOnly) return;
            var eb = (EditorButton)((Control)sender).Tag;
            if (!MaskBox.Focused && MaskBox.CanFocus) MaskBox.Focus();
            OnButtonPressed(eb);
        }

        void OnButtonControlClick(object sender, EventArgs e)
        {
            if (Properties.ReadOnly) return;
            OnClickButton((EditorButton)((Control)sender).Tag);
        }

        /// <summary>Acts as if the user clicked the button.</summary>
        public void PerformClick(EditorButton button) { if (button != null) { OnButtonPressed(button); OnClickButton(button); } }

        protected virtual void OnButtonPressed(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            Properties.RaiseButtonPressed(this, e);
            var h = ButtonPressed; if (h != null) h(this, e);
        }

        protected virtual void OnClickButton(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            Properties.RaiseButtonClick(this, e);
            var h = ButtonClick; if (h != null) h(this, e);
        }

        protected int ButtonWidth(EditorButton eb, int height)
        {
            if (eb.Width > 0) return eb.Width;
            if (eb.Kind == ButtonPredefines.Glyph && !string.IsNullOrEmpty(eb.Caption))
                return TextRenderer.MeasureText(eb.Caption, Font).Width + 8;
            return Math.Max(14, Math.Min(18, height));
        }

        protected override Rectangle LayoutContent(Rectangle content)
        {
            var r = content;
            if (buttonControls == null) return r;
            int right = r.Right, left = r.Left;
            for (int i = buttonControls.Count - 1; i >= 0; i--)
            {
                var b = buttonControls[i]; var eb = (EditorButton)b.Tag;
                if (!Shows(eb) || eb.IsLeft) continue;
                int w = Properties.TextEditStyle == TextEditStyles.HideTextEditor && buttonControls.Count == 1 ? r.Width : ButtonWidth(eb, r.Height);
                right -= w;
                b.Bounds = new Rectangle(right, r.Y, w, r.Height);
            }
            foreach (var b in buttonControls)
            {
                var eb = (EditorButton)b.Tag;
                if (!Shows(eb) || !eb.IsLeft) continue;
                int w = ButtonWidth(eb, r.Height);
                b.Bounds = new Rectangle(left, r.Y, w, r.Height);
                left += w;
            }
            return new Rectangle(left, r.Y, Math.Max(0, right - left - 1), r.Height);
        }
    }
}
