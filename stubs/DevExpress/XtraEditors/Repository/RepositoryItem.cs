// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings and events of an editor. A standalone editor owns one (its Properties); grids and trees keep
    /// them in RepositoryItems and get a working editor for a cell from CreateEditor(), which shares this item, so
    /// its events fire for in-place editing too. GetDisplayText/DrawCellValue show a value without an editor.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class RepositoryItem : Component, ISupportInitialize
    {
        readonly AppearanceObject appearance = new AppearanceObject(), appearanceDisabled = new AppearanceObject(),
            appearanceFocused = new AppearanceObject(), appearanceReadOnly = new AppearanceObject();
        readonly FormatInfo displayFormat = new FormatInfo(), editFormat = new FormatInfo();
        bool readOnly, autoHeight = true;
        BorderStyles borderStyle = BorderStyles.Default;
        string nullText = string.Empty;
        int updateCount, initCount;

        public RepositoryItem()
        {
            AllowFocused = true; AllowMouseWheel = true; Enabled = true;
            appearance.Changed += OnAppearanceChanged; appearanceDisabled.Changed += OnAppearanceChanged;
            appearanceFocused.Changed += OnAppearanceChanged; appearanceReadOnly.Changed += OnAppearanceChanged;
        }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseWheel;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event CancelEventHandler Validating;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event ConvertEditValueEventHandler ParseEditValue;
        /// <summary>Raised when a setting changes so the editors using this item refresh.</summary>
        public event EventHandler PropertiesChanged;

        public string Name { get; set; }
        public object Tag { get; set; }
        public virtual string EditorTypeName { get { return "BaseEdit"; } }
        public BaseEdit OwnerEdit { get; internal set; }
        public bool IsLoading { get { return initCount > 0; } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }
        public bool Enabled { get; set; }
        public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; OnPropertiesChanged(); } }
        public bool AllowFocused { get; set; }
        public bool AllowMouseWheel { get; set; }
        public bool AllowHtmlDraw { get; set; }
        public DefaultBoolean ExportMode { get; set; }
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnPropertiesChanged(); } }
        public string NullText { get { return nullText; } set { nullText = value ?? string.Empty; OnPropertiesChanged(); } }
        public AppearanceObject Appearance { get { return appearance; } }
        public AppearanceObject AppearanceDisabled { get { return appearanceDisabled; } }
        public AppearanceObject AppearanceFocused { get { return appearanceFocused; } }
        public AppearanceObject AppearanceReadOnly { get { return appearanceReadOnly; } }
        public FormatInfo DisplayFormat { get { return displayFormat; } }
        public FormatInfo EditFormat { get { return editFormat; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public ContextMenuStrip ContextMenuStrip { get; set; }
        public ContextMenu ContextMenu { get; set; }

        void OnAppearanceChanged(object sender, EventArgs e) { OnPropertiesChanged(); }

        protected internal virtual void OnPropertiesChanged()
        {
            if (updateCount > 0 || initCount > 0) return;
            var h = PropertiesChanged; if (h != null) h(this, EventArgs.Empty);
        }

        // loading is on or off, not counted: the first commit's 修改单位 begins its unit group's init twice and ends it once
        public virtual void BeginInit() { initCount = 1; }
        public virtual void EndInit() { initCount = 0; OnPropertiesChanged(); }
        public virtual void BeginUpdate() { updateCount++; }
        public virtual void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; OnPropertiesChanged(); } }
        public virtual void CancelUpdate() { if (updateCount > 0) updateCount--; }

        /// <summary>Copies the settings of another item of the same kind (events stay with each item).</summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            readOnly = item.readOnly; autoHeight = item.autoHeight; borderStyle = item.borderStyle; nullText = item.nullText;
            AllowFocused = item.AllowFocused; AllowMouseWheel = item.AllowMouseWheel; Enabled = item.Enabled; Tag = item.Tag;
            appearance.Assign(item.appearance); appearanceDisabled.Assign(item.appearanceDisabled);
            appearanceFocused.Assign(item.appearanceFocused); appearanceReadOnly.Assign(item.appearanceReadOnly);
            displayFormat.Assign(item.displayFormat); editFormat.Assign(item.editFormat);
            EndUpdate();
        }

        /// <summary>A new item of the same kind with the same settings.</summary>
        public virtual RepositoryItem Clone()
        {
            var copy = (RepositoryItem)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }

        /// <summary>A working editor for this item; the editor uses this very item as its Properties.</summary>
        public virtual BaseEdit CreateEditor()
        {
            var edit = CreateEditorCore();
            edit.SetProperties(this);
            return edit;
        }

        protected virtual BaseEdit CreateEditorCore() { return new BaseEdit(); }

        /// <summary>A view info for drawing a value of this item without an editor.</summary>
        public virtual DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfo() { return new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(this); }

        /// <summary>The painter drawing view infos of this item.</summary>
        public virtual DevExpress.XtraEditors.Drawing.BaseEditPainter CreatePainter() { return new DevExpress.XtraEditors.Drawing.BaseEditPainter(); }

        /// <summary>The text shown for a value: DisplayFormat, NullText for empty values, then CustomDisplayText.</summary>
        public virtual string GetDisplayText(object editValue) { return GetDisplayText(DisplayFormat, editValue); }

        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            var conv = new ConvertEditValueEventArgs(editValue);
            var fh = FormatEditValue; if (fh != null) { fh(OwnerEdit ?? (object)this, conv); if (conv.Handled) editValue = conv.Value; }
            string text = IsNullValue(editValue) ? NullText : FormatValue(format, editValue);
            var ch = CustomDisplayText;
            if (ch != null) { var e = new CustomDisplayTextEventArgs(editValue, text); ch(OwnerEdit ?? (object)this, e); text = e.DisplayText; }
            return text ?? string.Empty;
        }

        protected virtual string FormatValue(FormatInfo format, object editValue)
        {
            return format == null ? Convert.ToString(editValue) : format.GetDisplayText(editValue);
        }

        public static bool IsNullValue(object value) { return value == null || value is DBNull; }

        /// <summary>Turns typed text into an edit value (ParseEditValue may replace it).</summary>
        public object ParseText(string text)
        {
            var e = new ConvertEditValueEventArgs(ParseTextCore(text));
            var h = ParseEditValue; if (h != null) h(OwnerEdit ?? (object)this, e);
            return e.Value;
        }

        protected virtual object ParseTextCore(string text) { return text; }

        /// <summary>Draws a value in a cell (background by the caller); editors with pictures override it.</summary>
        public virtual void DrawCellValue(GraphicsCache cache, Rectangle bounds, object value, AppearanceObject cellAppearance)
        {
            var a = cellAppearance ?? appearance;
            var r = Rectangle.Inflate(bounds, -2, 0);
            a.DrawString(cache, GetDisplayText(value), r);
        }

        // raised by the editors (sender is the editor)
        internal void RaiseEditValueChanged(object sender, EventArgs e) { var h = EditValueChanged; if (h != null) h(sender, e); }
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { var h = EditValueChanging; if (h != null) h(sender, e); }
        internal void RaiseClick(object sender, EventArgs e) { var h = Click; if (h != null) h(sender, e); }
        internal void RaiseDoubleClick(object sender, EventArgs e) { var h = DoubleClick; if (h != null) h(sender, e); }
        internal void RaiseKeyDown(object sender, KeyEventArgs e) { var h = KeyDown; if (h != null) h(sender, e); }
        internal void RaiseKeyUp(object sender, KeyEventArgs e) { var h = KeyUp; if (h != null) h(sender, e); }
        internal void RaiseKeyPress(object sender, KeyPressEventArgs e) { var h = KeyPress; if (h != null) h(sender, e); }
        internal void RaiseMouseDown(object sender, MouseEventArgs e) { var h = MouseDown; if (h != null) h(sender, e); }
        internal void RaiseMouseUp(object sender, MouseEventArgs e) { var h = MouseUp; if (h != null) h(sender, e); }
        internal void RaiseMouseMove(object sender, MouseEventArgs e) { var h = MouseMove; if (h != null) h(sender, e); }
        internal void RaiseMouseWheel(object sender, MouseEventArgs e) { var h = MouseWheel; if (h != null) h(sender, e); }
        internal void RaiseMouseEnter(object sender, EventArgs e) { var h = MouseEnter; if (h != null) h(sender, e); }
        internal void RaiseMouseLeave(object sender, EventArgs e) { var h = MouseLeave; if (h != null) h(sender, e); }
        internal void RaiseEnter(object sender, EventArgs e) { var h = Enter; if (h != null) h(sender, e); }
        internal void RaiseLeave(object sender, EventArgs e) { var h = Leave; if (h != null) h(sender, e); }
        internal void RaiseValidating(object sender, CancelEventArgs e) { var h = Validating; if (h != null) h(sender, e); }
    }
}
