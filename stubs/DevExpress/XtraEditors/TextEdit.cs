// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A text editor over a WinForms TextBox (MaskBox). Typing sets EditValue (parsed by the mask); while not
    /// focused the value is shown with DisplayFormat/NullText, while focused with EditFormat. The mask refuses
    /// keys that cannot lead to valid input, and invalid text is undone when the editor is left.
    /// </summary>
    public class TextEdit : BaseEdit
    {
        readonly TextBox maskBox;
        int updatingText;
        bool typing, showingPrompt, uncommitted;

        public TextEdit()
        {
            maskBox = CreateMaskBox();
            maskBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            maskBox.TextChanged += OnMaskBoxTextChanged;
            maskBox.KeyPress += OnMaskBoxKeyPress;
            maskBox.KeyDown += OnMaskBoxKeyDown;
            // Enter takes the typed text before the editor's PreviewKeyDown handlers (attached next) run
            maskBox.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && uncommitted) AcceptText(); };
            SetInnerControl(maskBox);
            base.BackColor = SystemColors.Window;
            ColorHelper.SetBackColor(maskBox, SystemColors.Window);
            OnPropertiesChanged();
            ShowValue();
        }

        protected virtual TextBox CreateMaskBox() { return new TextBox(); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        public override string EditorTypeName { get { return "TextEdit"; } }
        protected override Size DefaultSize { get { return new Size(100, 20); } }

        /// <summary>The TextBox the text is typed in.</summary>
        public TextBox MaskBox { get { return maskBox; } }

        /// <summary>The typed text; setting it sets EditValue to the text.</summary>
        [Bindable(true)]
        public override string Text
        {
            get { return showingPrompt || maskBox == null ? string.Empty : maskBox.Text; }
            set { EditValue = Properties.Mask.MaskType == MaskType.DateTime ? Properties.Mask.Parse(value) : value; }
        }

        public int SelectionStart { get { return maskBox.SelectionStart; } set { maskBox.SelectionStart = value; } }
        public int SelectionLength { get { return maskBox.SelectionLength; } set { maskBox.SelectionLength = value; } }
        public string SelectedText { get { return maskBox.SelectedText; } set { maskBox.SelectedText = value; } }
        public bool CanUndo { get { return maskBox.CanUndo; } }
        public override void SelectAll() { maskBox.SelectAll(); }
        public void Select(int start, int length) { maskBox.Select(start, length); }
        public void DeselectAll() { maskBox.DeselectAll(); }
        public void Copy() { maskBox.Copy(); }
        public void Cut() { maskBox.Cut(); }
        public void Paste() { maskBox.Paste(); }
        public void Undo() { maskBox.Undo(); }
        public void ScrollToCaret() { maskBox.ScrollToCaret(); }

        /// <summary>False while the text box may not be typed in (read-only, or a subclass hides the text).</summary>
        protected virtual bool TextEditable { get { return !Properties.ReadOnly; } }

        /// <summary>True when typed text becomes EditValue only when it is validated (Enter, leaving the box), as in a date editor.</summary>
        protected virtual bool CommitsOnValidate { get { return false; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (maskBox == null) return;
            var p = Properties;
            maskBox.ReadOnly = !TextEditable;
            maskBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            maskBox.PasswordChar = p.PasswordChar;
            maskBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            maskBox.CharacterCasing = p.CharacterCasing;
            maskBox.HideSelection = p.HideSelection;
            maskBox.TextAlign = p.Appearance.TextOptions.ToHorizontalAlignment();
            if (!p.Appearance.Options.UseBackColor) ColorHelper.SetBackColor(maskBox, BackColor == Color.Transparent ? SystemColors.Window : BackColor);
            if (p.ReadOnly && p.AppearanceReadOnly.Options.UseBackColor) ColorHelper.SetBackColor(maskBox, p.AppearanceReadOnly.BackColor);
            if (!showingPrompt) maskBox.ForeColor = p.Appearance.Options.UseForeColor && !p.Appearance.ForeColor.IsEmpty ? p.Appearance.ForeColor : ForeColor;
            PerformLayout();
            if (!typing) ShowValue();
        }

        protected override void OnEditValueSet() { if (!typing) ShowValue(); }
        protected override void OnEditValueUnchanged(bool cancelled) { if (!typing || cancelled) ShowValue(); }

        /// <summary>Shows EditValue in the box: edit text while focused, display text (or the null prompt) otherwise.</summary>
        protected void ShowValue() { ShowValue(ContainsFocus); }

        void ShowValue(bool focused)
        {
            if (maskBox == null) return;
            var p = Properties;
            string text;
            bool prompt = false;
            if (focused) text = GetEditText();
            else
            {
                bool empty = RepositoryItem.IsNullValue(EditValue) || (p.NullValuePromptShowForEmptyValue && Equals(EditValue, string.Empty));
                if (empty && p.NullValuePrompt.Length > 0) { text = p.NullValuePrompt; prompt = true; }
                else text = DisplayText;
            }
            showingPrompt = prompt; // before the box's TextChanged: the prompt is no text
            uncommitted = false;
            SetBoxText(text);
            maskBox.ForeColor = prompt ? SystemColors.GrayText : (p.Appearance.Options.UseForeColor && !p.Appearance.ForeColor.IsEmpty ? p.Appearance.ForeColor : ForeColor);
        }

        protected virtual string GetEditText() { return Properties.GetEditText(EditValue); }

        protected void SetBoxText(string text)
        {
            if (maskBox.Text == text) return;
            updatingText++;
            try { maskBox.Text = text; } finally { updatingText--; }
            base.OnTextChanged(EventArgs.Empty);
        }

        void OnMaskBoxTextChanged(object sender, EventArgs e)
        {
            if (updatingText > 0) return;
            showingPrompt = false;
            uncommitted = CommitsOnValidate;
            if (!uncommitted)
            {
                object typed = ParseBoxText(maskBox.Text);
                typing = true;
                try { SetEditValue(typed, true); }
                finally { typing = false; }
                if (!Equals(EditValue, typed)) ShowValue(); // a value set while the change was handled (a screen's reset) is shown
            }
            base.OnTextChanged(EventArgs.Empty);
        }

        /// <summary>The edit value of typed text (subclasses map it to an item or a date).</summary>
        protected virtual object ParseBoxText(string text)
        {
            var p = Properties;
            if (text.Length == 0 && p.Mask.MaskType != MaskType.None && p.Mask.MaskType != MaskType.RegEx && p.Mask.MaskType != MaskType.Regular) return null;
            return p.ParseText(text);
        }

        void OnMaskBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.Handled || char.IsControl(e.KeyChar) || maskBox.ReadOnly) return;
            string t = maskBox.Text;
            string next = t.Substring(0, maskBox.SelectionStart) + e.KeyChar + t.Substring(Math.Min(t.Length, maskBox.SelectionStart + maskBox.SelectionLength));
            if (!Properties.Mask.IsAcceptablePartial(next))
            {
                e.Handled = true;
                if (Properties.Mask.BeepOnError) System.Media.SystemSounds.Beep.Play();
            }
        }

        void OnMaskBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled) return;
            if (e.KeyCode == Keys.Enter && uncommitted) AcceptText();
            if (e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey) { AcceptText(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape && (IsModified || uncommitted)) { ShowValue(); }
        }

        /// <summary>Checks the typed text against the mask; invalid text is replaced by the last valid value.</summary>
        protected void AcceptText()
        {
            if (!Properties.Mask.IsValid(maskBox.Text))
            {
                if (Properties.Mask.BeepOnError) System.Media.SystemSounds.Beep.Play();
                ShowValue();
                return;
            }
            if (uncommitted) SetEditValue(ParseBoxText(maskBox.Text), true);
            DoValidate();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            ShowValue(true); // under mono a click into the box raises Enter before the box has the focus
            maskBox.ForeColor = Properties.Appearance.Options.UseForeColor && !Properties.Appearance.ForeColor.IsEmpty ? Properties.Appearance.ForeColor : ForeColor;
        }

        protected override void OnLeave(EventArgs e)
        {
            AcceptText();
            base.OnLeave(e);
            BeginInvokeShowValue();
        }

        void BeginInvokeShowValue()
        {
            if (IsHandleCreated) BeginInvoke(new MethodInvoker(ShowValue)); else ShowValue();
        }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); PerformLayout(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); PerformLayout(); }

        /// <summary>The area left for the text box (subclasses take room for buttons).</summary>
        protected virtual Rectangle LayoutContent(Rectangle content) { return content; }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (maskBox == null) return;
            var r = ClientRectangle;
            if (Properties.BorderStyle != BorderStyles.NoBorder) r.Inflate(-2, -2);
            r = LayoutContent(r);
            if (maskBox.Multiline) maskBox.Bounds = r;
            else
            {
                int h = maskBox.PreferredHeight;
                maskBox.Bounds = new Rectangle(r.X, r.Y + Math.Max(0, (r.Height - h) / 2), Math.Max(0, r.Width), Math.Min(h, Math.Max(r.Height, h)));
            }
        }
    }
}
