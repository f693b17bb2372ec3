// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A ButtonEdit whose drop-down button opens a popup (a ToolStripDropDown hosting the control that
    /// CreatePopupControl makes). Keys: Alt+Down/F4 open, Enter accepts, Escape cancels; Up/Down go to the popup.
    /// </summary>
    public class PopupBaseEdit : ButtonEdit
    {
        ToolStripDropDown dropDown;
        Control popupControl;
        bool closing;

        public PopupBaseEdit()
        {
            MaskBox.MouseDown += OnMaskBoxMouseDown;
            // Alt+Down is the editor's key (mono's dialog-key handling would move the focus as for Down)
            MaskBox.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Down && e.Alt) e.IsInputKey = true; };
        }

        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event CancelEventHandler QueryCloseUp;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupBase(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }
        public override string EditorTypeName { get { return "PopupBaseEdit"; } }

        public bool IsPopupOpen { get { return dropDown != null && dropDown.Visible; } }

        /// <summary>The control shown in the popup (made once by CreatePopupControl).</summary>
        protected Control PopupControl { get { return popupControl; } }

        protected virtual Control CreatePopupControl() { return null; }

        /// <summary>False asks CreatePopupControl again at each drop-down.</summary>
        protected virtual bool ReusePopupControl { get { return true; } }

        /// <summary>Fills the popup from the current value before it is shown.</summary>
        protected virtual void OnPopupShowing(Control popup) { }

        /// <summary>The value the popup holds; set as EditValue when the popup closes accepting it.</summary>
        protected virtual object GetPopupEditValue() { return EditValue; }

        protected virtual Size GetPopupSize(Control popup)
        {
            var s = Properties.PopupFormSize;
            int w = Math.Max(Width, s.Width > 0 ? s.Width : popup.Width);
            int h = s.Height > 0 ? s.Height : popup.Height;
            if (Properties.PopupFormMinSize.Width > 0) w = Math.Max(w, Properties.PopupFormMinSize.Width);
            if (Properties.PopupFormMinSize.Height > 0) h = Math.Max(h, Properties.PopupFormMinSize.Height);
            return new Size(w, Math.Max(h, 20));
        }

        public virtual void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly || !Enabled) return;
            var q = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, q);
            var qh = QueryPopUp; if (qh != null) qh(this, q);
            if (q.Cancel) return;
            if (popupControl == null || !ReusePopupControl) popupControl = CreatePopupControl();
            if (popupControl == null) return;
            OnPopupShowing(popupControl);
            if (dropDown == null)
            {
                // the popup's controls take the editor's font, not the drop-down's larger one (mono's buttons drop captions that no longer fit)
                dropDown = new PopupDropDown(this) { AutoSize = false, Padding = Padding.Empty, Margin = Padding.Empty, DropShadowEnabled = false, Font = Font };
                dropDown.Closed += OnDropDownClosed;
                dropDown.Closing += OnDropDownClosing;
            }
            popupControl.Size = GetPopupSize(popupControl);
            dropDown.Items.Clear();
            var host = new ToolStripControlHost(popupControl) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty, Size = popupControl.Size };
            dropDown.Items.Add(host);
            dropDown.Size = new Size(popupControl.Width + 2, popupControl.Height + 2);
            dropDown.Show(this, new Point(0, Height));
            Properties.RaisePopup(this, EventArgs.Empty);
            var ph = Popup; if (ph != null) ph(this, EventArgs.Empty);
        }

        /// <summary>Closes the popup taking its value.</summary>
        public void ClosePopup() { DoClosePopup(PopupCloseMode.Normal, true); }

        /// <summary>Closes the popup keeping the old value.</summary>
        public void CancelPopup() { DoClosePopup(PopupCloseMode.Cancel, false); }

        protected void DoClosePopup(PopupCloseMode mode, bool accept)
        {
            if (!IsPopupOpen || closing) return;
            var q = new CancelEventArgs();
            Properties.RaiseQueryCloseUp(this, q);
            var qh = QueryCloseUp; if (qh != null) qh(this, q);
            if (q.Cancel) return;
            closing = true;
            try
            {
                DevExpress.Utils.DropDownCloser.Close(dropDown, ToolStripDropDownCloseReason.CloseCalled);
                FinishClose(mode, accept);
            }
            finally { closing = false; }
        }

        void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (closing) return;
            closing = true;
            try { FinishClose(PopupCloseMode.Normal, e.CloseReason != ToolStripDropDownCloseReason.Keyboard); }
            finally { closing = false; }
        }

        // a click on the editor's own drop-down button leaves the drop-down to that button, which closes it (OnButtonPressed);
        // so does a click on the text that is not typed in (DisableTextEditor), which opens and closes it (OnMaskBoxMouseDown)
        void OnDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            foreach (var b in ButtonControls)
                if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked && MouseButtons == MouseButtons.Left && IsActionButton((EditorButton)b.Tag) && b.RectangleToScreen(b.ClientRectangle).Contains(MousePosition)) e.Cancel = true;
            if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked && MouseButtons == MouseButtons.Left && OpensOnText && MaskBox.Visible && MaskBox.RectangleToScreen(MaskBox.ClientRectangle).Contains(MousePosition)) e.Cancel = true;
        }

        void FinishClose(PopupCloseMode mode, bool accept)
        {
            var ce = new CloseUpEventArgs(GetPopupEditValue(), accept) { CloseMode = mode };
            Properties.RaiseCloseUp(this, ce);
            var ch = CloseUp; if (ch != null) ch(this, ce);
            if (ce.AcceptValue) SetEditValue(ce.Value, true);
            var cl = new ClosedEventArgs(mode);
            Properties.RaiseClosed(this, cl);
            var clh = Closed; if (clh != null) clh(this, cl);
            if (MaskBox.CanFocus) MaskBox.Focus();
        }

        protected override void OnButtonPressed(EditorButton button)
        {
            base.OnButtonPressed(button);
            if (IsActionButton(button))
            {
                if (IsPopupOpen) ClosePopup(); else ShowPopup();
            }
        }

        protected bool IsActionButton(EditorButton button)
        {
            return button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown || button.Kind == ButtonPredefines.Down
                || Properties.Buttons.IndexOf(button) == Properties.ActionButtonIndex;
        }

        bool OpensOnText { get { return Properties.TextEditStyle != TextEditStyles.Standard && Properties.ShowDropDown != ShowDropDown.Never; } }

        void OnMaskBoxMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && OpensOnText)
            {
                if (IsPopupOpen) ClosePopup(); else BeginInvoke(new MethodInvoker(ShowPopup));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && Properties.TextEditStyle == TextEditStyles.HideTextEditor && !IsPopupOpen) ShowPopup();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // the open popup takes its keys before the editor's KeyDown handlers (an Enter that closes it is not theirs)
            if (IsPopupOpen && !e.Handled && !e.Alt && e.KeyCode != Keys.F4)
            {
                if (e.KeyCode == Keys.Escape) { CancelPopup(); e.Handled = true; }
                else if (e.KeyCode == Keys.Enter) { ClosePopup(); e.Handled = true; }
                else OnPopupKeyDown(e);
                if (e.Handled) return;
            }
            base.OnKeyDown(e);
            if (e.Handled) return;
            if ((e.KeyCode == Keys.Down && e.Alt) || e.KeyCode == Keys.F4) { if (IsPopupOpen) ClosePopup(); else ShowPopup(); e.Handled = true; }
        }

        // Alt+Down from the editor, its text box or its button (the focus with HideTextEditor): parents get command keys
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData != (Keys.Down | Keys.Alt)) return base.ProcessCmdKey(ref msg, keyData);
            OnKeyDown(new KeyEventArgs(keyData)); return true;
        }

        /// <summary>Keys typed while the popup is open (Up/Down move in a list...).</summary>
        protected virtual void OnPopupKeyDown(KeyEventArgs e) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (dropDown != null) { dropDown.Closed -= OnDropDownClosed; dropDown.Dispose(); }
                if (popupControl != null && !popupControl.IsDisposed && OwnsPopupControl) popupControl.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>False when the popup control belongs to the form (PopupContainerEdit).</summary>
        protected virtual bool OwnsPopupControl { get { return true; } }

        /// <summary>Under mono the open drop-down takes the keys meant for the editor: unless the focus is in the popup, the editor gets them first.</summary>
        class PopupDropDown : ToolStripDropDown
        {
            readonly PopupBaseEdit edit;
            public PopupDropDown(PopupBaseEdit edit) { this.edit = edit; }
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                var e = new KeyEventArgs(keyData);
                if (!ContainsFocus) edit.OnKeyDown(e);
                return e.Handled || base.ProcessCmdKey(ref msg, keyData);
            }
        }
    }
}
