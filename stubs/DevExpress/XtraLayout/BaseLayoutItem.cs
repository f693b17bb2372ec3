// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    /// <summary>An item of a layout group (a control with its caption, a separator, empty space, a group).</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        string text = string.Empty;
        bool textVisible = true;
        LayoutVisibility visibility = LayoutVisibility.Always;
        readonly AppearanceObject appearanceItemCaption = new AppearanceObject();

        public string Name { get; set; }
        public string Text { get { return text; } set { text = value ?? string.Empty; OnChanged(); } }
        public bool TextVisible { get { return textVisible; } set { textVisible = value; OnChanged(); } }
        public string CustomizationFormText { get; set; }
        public bool AllowHotTrack { get; set; }
        public Utils.Padding Padding { get; set; }
        public Utils.Padding Spacing { get; set; }
        public LayoutVisibility Visibility { get { return visibility; } set { visibility = value; OnChanged(); } }
        public Size Size { get; set; }
        public Point Location { get; set; }
        public TextLocation TextLocation { get; set; }
        public AppearanceObject AppearanceItemCaption { get { return appearanceItemCaption; } }
        public object Tag { get; set; }
        public LayoutGroup Parent { get; internal set; }
        public bool IsVisible { get { return visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime; } }

        /// <summary>Asks the owning layout control to lay out again.</summary>
        protected void OnChanged() { var owner = Owner; if (owner != null) owner.PerformLayout(); }

        public LayoutControl Owner { get { var g = this as LayoutGroup ?? Parent; while (g != null && g.Parent != null) g = g.Parent; return g == null ? null : g.OwnerControl; } }

        /// <summary>The height this item wants (0 = takes what is left).</summary>
        internal virtual int PreferredHeight { get { return 0; } }

        /// <summary>Places the item's content in bounds.</summary>
        internal virtual void Arrange(Rectangle bounds) { }

        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
    }
}
