// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Base of the editors: a control holding an EditValue and a RepositoryItem (Properties) with its settings.
    /// The input itself is a plain WinForms control put inside (SetInnerControl); its mouse and key events are
    /// passed on as this editor's events and as the Properties' events.
    /// </summary>
    public class BaseEdit : BaseControl
    {
        static ErrorProvider errorProvider;
        RepositoryItem properties;
        object editValue, oldEditValue;
        Control inner;
        string errorText = string.Empty;
        int lockEvents;

        public BaseEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            properties = CreateRepositoryItem();
            AttachProperties();
        }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Modified;

        /// <summary>The settings of this editor.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties { get { return properties; } }

        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

        /// <summary>Makes this editor use item as its Properties (in-place editors of grids share the column's item).</summary>
        internal void SetProperties(RepositoryItem item)
        {
            if (item == null || item == properties) return;
            properties.PropertiesChanged -= OnPropertiesChangedHandler;
            properties = item;
            AttachProperties();
            OnPropertiesChanged();
        }

        void AttachProperties()
        {
            properties.OwnerEdit = this;
            properties.PropertiesChanged += OnPropertiesChangedHandler;
        }

        void OnPropertiesChangedHandler(object sender, EventArgs e) { if (!IsDisposed) OnPropertiesChanged(); }

        public virtual string EditorTypeName { get { return Properties.EditorTypeName; } }

        /// <summary>The value being edited; setting it raises EditValueChanging (cancelable) and EditValueChanged.</summary>
        [Bindable(true), DefaultValue(null)]
        public virtual object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value, false); }
        }

        public object OldEditValue { get { return oldEditValue; } }
        public bool IsModified { get; set; }
        public bool IsLoading { get { return properties.IsLoading; } }
        public bool EditorContainsFocus { get { return ContainsFocus; } }
        /// <summary>True while the editor (or its inner input) has the focus.</summary>
        public bool IsEditorActive { get { return ContainsFocus; } }
        public new bool Focused { get { return base.Focused || ContainsFocus; } }
        public bool EnterMoveNextControl { get; set; }
        public bool InplaceMode { get; internal set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public BorderStyles BorderStyle { get { return properties.BorderStyle; } set { properties.BorderStyle = value; } }
        public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }
        public ToolTipController ToolTipController { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTipTitle { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public IStyleController StyleController { get; set; }

        string toolTip = string.Empty;
        static ToolTip sharedTip;
        /// <summary>The hint shown when the mouse rests on the editor.</summary>
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value ?? string.Empty;
                if (sharedTip == null) sharedTip = new ToolTip();
                sharedTip.SetToolTip(this, toolTip);
                if (inner != null) sharedTip.SetToolTip(inner, toolTip);
            }
        }

        /// <summary>An error shown by an error icon beside the editor (empty clears it).</summary>
        public string ErrorText
        {
            get { return errorText; }
            set
            {
                errorText = value ?? string.Empty;
                if (errorProvider == null) errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
                errorProvider.SetError(this, errorText);
            }
        }

        public Image ErrorIcon { get; set; }

        /// <summary>Sets the value; fromUser marks it modified. Returns false when a handler cancelled the change.</summary>
        protected bool SetEditValue(object value, bool fromUser)
        {
            if (Equals(value, editValue) && (value == null || value.GetType() == (editValue == null ? null : editValue.GetType())))
            {
                OnEditValueUnchanged(false);
                return true;
            }
            if (lockEvents == 0)
            {
                var e = new ChangingEventArgs(editValue, value);
                OnEditValueChanging(e);
                if (e.Cancel) { OnEditValueUnchanged(true); return false; }
                value = e.NewValue;
            }
            oldEditValue = editValue;
            editValue = value;
            if (fromUser) IsModified = true;
            OnEditValueSet();
            if (lockEvents == 0)
            {
                OnEditValueChanged();
                if (fromUser) { var m = Modified; if (m != null) m(this, EventArgs.Empty); }
            }
            return true;
        }

        /// <summary>Sets the value without raising events (for loading).</summary>
        protected void SetEditValueSilent(object value)
        {
            lockEvents++;
            try { SetEditValue(value, false); } finally { lockEvents--; }
        }

        /// <summary>Called after EditValue changed, before events: subclasses show the new value here.</summary>
        protected virtual void OnEditValueSet() { }

        /// <summary>Called when a new value was refused by a handler (cancelled) or equal to the old one.</summary>
        protected virtual void OnEditValueUnchanged(bool cancelled) { }

        protected virtual void OnEditValueChanging(ChangingEventArgs e)
        {
            properties.RaiseEditValueChanging(this, e);
            var h = EditValueChanging; if (h != null) h(this, e);
        }

        protected virtual void OnEditValueChanged()
        {
            properties.RaiseEditValueChanged(this, EventArgs.Empty);
            var h = EditValueChanged; if (h != null) h(this, EventArgs.Empty);
        }

        /// <summary>The shown text of the current value (DisplayFormat, NullText).</summary>
        public virtual string DisplayText { get { return properties.GetDisplayText(EditValue); } }

        public virtual bool DoValidate() { var e = new CancelEventArgs(); properties.RaiseValidating(this, e); return !e.Cancel; }
        public virtual void SelectAll() { }
        public virtual void Reset() { EditValue = null; }
        public void SendKey(Keys key) { OnKeyDown(new KeyEventArgs(key)); }

        /// <summary>Re-applies Properties (appearance, read-only, border) to the editor and its inner control.</summary>
        protected virtual void OnPropertiesChanged()
        {
            var a = properties.Appearance;
            Control target = inner ?? this;
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty) { ColorHelper.SetBackColor(this, a.BackColor); if (inner != null) ColorHelper.SetBackColor(inner, a.BackColor); }
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) { ForeColor = a.ForeColor; if (inner != null) inner.ForeColor = a.ForeColor; }
            if (a.Options.UseFont) Font = a.Font;
            if (properties.ReadOnly && properties.AppearanceReadOnly.Options.UseBackColor && inner != null) ColorHelper.SetBackColor(inner, properties.AppearanceReadOnly.BackColor);
            Invalidate();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (inner != null && !(inner is TextBoxBase && BackColor == Color.Transparent)) ColorHelper.SetBackColor(inner, BackColor);
        }

        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); if (inner != null) inner.ForeColor = ForeColor; }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }

        /// <summary>The WinForms control doing the input inside this editor.</summary>
        protected Control InnerControl { get { return inner; } }

        protected void SetInnerControl(Control control)
        {
            if (inner != null) { Detach(inner); Controls.Remove(inner); }
            inner = control;
            if (inner == null) return;
            Attach(inner);
            Controls.Add(inner);
        }

        /// <summary>Passes a child control's mouse and key events on as this editor's events.</summary>
        protected void Attach(Control c)
        {
            c.Click += OnInnerClick; c.DoubleClick += OnInnerDoubleClick;
            c.MouseDown += OnInnerMouseDown; c.MouseUp += OnInnerMouseUp; c.MouseMove += OnInnerMouseMove; c.MouseWheel += OnInnerMouseWheel;
            c.MouseEnter += OnInnerMouseEnter; c.MouseLeave += OnInnerMouseLeave;
            c.KeyDown += OnInnerKeyDown; c.KeyUp += OnInnerKeyUp; c.KeyPress += OnInnerKeyPress;
            c.PreviewKeyDown += OnInnerPreviewKeyDown;
            c.GotFocus += OnInnerGotFocus; c.LostFocus += OnInnerLostFocus;
        }

        protected void Detach(Control c)
        {
            c.Click -= OnInnerClick; c.DoubleClick -= OnInnerDoubleClick;
            c.MouseDown -= OnInnerMouseDown; c.MouseUp -= OnInnerMouseUp; c.MouseMove -= OnInnerMouseMove; c.MouseWheel -= OnInnerMouseWheel;
            c.MouseEnter -= OnInnerMouseEnter; c.MouseLeave -= OnInnerMouseLeave;
            c.KeyDown -= OnInnerKeyDown; c.KeyUp -= OnInnerKeyUp; c.KeyPress -= OnInnerKeyPress;
            c.PreviewKeyDown -= OnInnerPreviewKeyDown;
            c.GotFocus -= OnInnerGotFocus; c.LostFocus -= OnInnerLostFocus;
        }

        MouseEventArgs ToThis(object sender, MouseEventArgs e)
        {
            var c = (Control)sender;
            if (c == this) return e;
            var p = PointToClient(c.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        void OnInnerClick(object sender, EventArgs e) { OnClick(e); }
        // The editor has the focus while its input box has it: its GotFocus/LostFocus come with the box's.
        void OnInnerGotFocus(object sender, EventArgs e) { base.OnGotFocus(e); }
        void OnInnerLostFocus(object sender, EventArgs e) { base.OnLostFocus(e); }
        void OnInnerDoubleClick(object sender, EventArgs e) { OnDoubleClick(e); }
        void OnInnerMouseDown(object sender, MouseEventArgs e) { OnMouseDown(ToThis(sender, e)); }
        void OnInnerMouseUp(object sender, MouseEventArgs e) { OnMouseUp(ToThis(sender, e)); }
        void OnInnerMouseMove(object sender, MouseEventArgs e) { OnMouseMove(ToThis(sender, e)); }
        void OnInnerMouseWheel(object sender, MouseEventArgs e) { OnMouseWheel(ToThis(sender, e)); }
        void OnInnerMouseEnter(object sender, EventArgs e) { OnMouseEnter(e); }
        void OnInnerMouseLeave(object sender, EventArgs e) { OnMouseLeave(e); }
        void OnInnerKeyDown(object sender, KeyEventArgs e) { OnKeyDown(e); }
        void OnInnerKeyUp(object sender, KeyEventArgs e) { OnKeyUp(e); }
        void OnInnerKeyPress(object sender, KeyPressEventArgs e) { OnKeyPress(e); }
        void OnInnerPreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { OnPreviewKeyDown(e); }

        protected override void OnClick(EventArgs e) { properties.RaiseClick(this, e); base.OnClick(e); }
        protected override void OnDoubleClick(EventArgs e) { properties.RaiseDoubleClick(this, e); base.OnDoubleClick(e); }
        protected override void OnMouseDown(MouseEventArgs e) { properties.RaiseMouseDown(this, e); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { properties.RaiseMouseUp(this, e); base.OnMouseUp(e); }
        protected override void OnMouseMove(MouseEventArgs e) { properties.RaiseMouseMove(this, e); base.OnMouseMove(e); }
        protected override void OnMouseWheel(MouseEventArgs e) { properties.RaiseMouseWheel(this, e); base.OnMouseWheel(e); }
        protected override void OnMouseEnter(EventArgs e) { properties.RaiseMouseEnter(this, e); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { properties.RaiseMouseLeave(this, e); base.OnMouseLeave(e); }
        protected override void OnEnter(EventArgs e) { properties.RaiseEnter(this, e); base.OnEnter(e); }
        protected override void OnLeave(EventArgs e) { properties.RaiseLeave(this, e); base.OnLeave(e); }
        protected override void OnValidating(CancelEventArgs e) { properties.RaiseValidating(this, e); base.OnValidating(e); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            properties.RaiseKeyDown(this, e);
            base.OnKeyDown(e);
            if (!e.Handled && EnterMoveNextControl && e.KeyCode == Keys.Enter && !e.Control && !e.Alt)
            {
                e.Handled = true;
                var form = FindForm();
                if (form != null) form.SelectNextControl(this, !e.Shift, true, true, true);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e) { properties.RaiseKeyUp(this, e); base.OnKeyUp(e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { properties.RaiseKeyPress(this, e); base.OnKeyPress(e); }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (inner != null && inner.CanFocus) inner.Focus();
        }

        /// <summary>Whether BorderStyles.Default paints a border (not for check boxes).</summary>
        protected virtual bool HasDefaultBorder { get { return true; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (inner == null) return;
            var style = properties.BorderStyle;
            if (style == BorderStyles.NoBorder || (style == BorderStyles.Default && !HasDefaultBorder)) return;
            var r = ClientRectangle; r.Width--; r.Height--;
            var color = properties.Appearance.Options.UseBorderColor && !properties.Appearance.BorderColor.IsEmpty ? properties.Appearance.BorderColor : SystemColors.ControlDark;
            using (var p = new Pen(color)) e.Graphics.DrawRectangle(p, r);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                properties.PropertiesChanged -= OnPropertiesChangedHandler;
                if (properties.OwnerEdit == this) properties.OwnerEdit = null;
                if (errorProvider != null) errorProvider.SetError(this, string.Empty);
            }
            base.Dispose(disposing);
        }
    }
}
