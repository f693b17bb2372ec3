// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>One menu command; shown as a ToolStripMenuItem whose click raises Click with this item as sender.</summary>
    public class DXMenuItem : IDisposable
    {
        public DXMenuItem() : this(string.Empty) { }
        public DXMenuItem(string caption) { Caption = caption; Enabled = true; Visible = true; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }

        public event EventHandler Click;

        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public DXSubMenuItem Collection { get; internal set; }

        public virtual void Dispose() { Click = null; }
        public void GenerateClickEvent() { OnClick(); }
        protected virtual void OnClick() { var h = Click; if (h != null) h(this, EventArgs.Empty); }

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            item.Click += delegate { OnClick(); };
            return item;
        }
    }
}
