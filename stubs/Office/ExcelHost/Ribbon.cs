// Stand-in for Excel's ribbon: reads the add-in's customUI XML (GetCustomUI) and builds a tab per <tab>, a box per
// <group> (groups that don't fit the width go to a next row, the ribbon grows to show every row) and a button per
// button/toggleButton, three a column (menus and split buttons are flattened into their group). Callbacks
// named in the XML (onLoad, onAction, getLabel, getImage, getPressed, getEnabled, getVisible) are called on the add-in
// object by name, as Excel calls them through IDispatch.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace ExcelHost
{
    public sealed class RibbonControlRef : IRibbonControl
    {
        public RibbonControlRef(string id, string tag) { Id = id; Tag = tag; }
        public string Id { get; private set; }
        public string Tag { get; private set; }
    }

    public sealed class RibbonHost : IRibbonUI
    {
        sealed class Item
        {
            public XElement Xml;
            public string Id;
            public bool Toggle;
            public CheckBox ToggleBox;
            public Button Button;
            public Control Shown { get { return (Control)ToggleBox ?? Button; } }
        }

        readonly object addIn;
        readonly TabControl tabs;
        readonly ToolTip tips = new ToolTip();
        readonly Dictionary<string, Item> items = new Dictionary<string, Item>();

        /// <summary>Errors of callbacks (the host shows them in its status bar).</summary>
        public event Action<string> CallbackFailed;

        public RibbonHost(object addIn, TabControl tabs)
        {
            this.addIn = addIn;
            this.tabs = tabs;
        }

        /// <summary>The control ids the ribbon shows (in XML order).</summary>
        public IEnumerable<string> ControlIds { get { return items.Keys; } }

        /// <summary>Builds the ribbon from the customUI XML and calls its onLoad callback.</summary>
        public void Load(string xml)
        {
            XDocument doc = XDocument.Parse(xml);
            XElement root = doc.Root;
            foreach (XElement tab in root.Descendants().Where(e => e.Name.LocalName == "tab"))
            {
                if ((string)tab.Attribute("visible") == "false") continue;
                var page = new TabPage(Label(tab));
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill };
                page.Controls.Add(flow);
                foreach (XElement group in tab.Elements().Where(e => e.Name.LocalName == "group"))
                {
                    var box = new GroupBox { Text = Label(group), Padding = new Padding(3) };
                    var inner = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
                    box.Controls.Add(inner);
                    FlowLayoutPanel column = null; // three buttons a column, as Excel's small buttons
                    foreach (XElement c in group.Descendants().Where(e => (e.Name.LocalName == "button" || e.Name.LocalName == "toggleButton") && e.Attribute("id") != null))
                    {
                        if (column == null || column.Controls.Count == 3) inner.Controls.Add(column = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Margin = Padding.Empty });
                        column.Controls.Add(Build(c));
                    }
                    box.Size = inner.GetPreferredSize(Size.Empty) + box.Size - box.DisplayRectangle.Size; // mono's GroupBox does not size itself to its buttons
                    flow.Controls.Add(box);
                }
                tabs.TabPages.Add(page);
            }
            tabs.SizeChanged += delegate { Fit(); };
            Fit();
            string onLoad = (string)root.Attribute("onLoad");
            if (onLoad != null) Call(onLoad, this);
        }

        /// <summary>Makes the ribbon as tall as the rows of groups of its tallest tab, so that every button shows.</summary>
        void Fit()
        {
            if (tabs.TabPages.Count == 0) return;
            int need = tabs.TabPages.Cast<TabPage>().Max(p => p.Controls[0].GetPreferredSize(new Size(tabs.DisplayRectangle.Width, 0)).Height);
            if (need != tabs.DisplayRectangle.Height) tabs.Height += need - tabs.DisplayRectangle.Height;
        }

        Control Build(XElement c)
        {
            var it = new Item { Xml = c, Id = (string)c.Attribute("id"), Toggle = c.Name.LocalName == "toggleButton" };
            ButtonBase b;
            if (it.Toggle) b = it.ToggleBox = new CheckBox { Appearance = Appearance.Button };
            else b = it.Button = new Button();
            b.AutoSize = true;
            b.Name = it.Id;
            b.Height = 26;
            b.TextImageRelation = TextImageRelation.ImageBeforeText;
            var ctrl = new RibbonControlRef(it.Id, (string)c.Attribute("tag"));
            if (it.Toggle)
                it.ToggleBox.Click += delegate { Callback(c, "onAction", ctrl, it.ToggleBox.Checked); };
            else
                b.Click += delegate { Callback(c, "onAction", ctrl); };
            string tip = (string)c.Attribute("screentip") ?? (string)c.Attribute("supertip");
            if (tip != null) tips.SetToolTip(b, tip);
            items[it.Id] = it;
            Update(it);
            return b;
        }

        string Label(XElement e)
        {
            string label = (string)e.Attribute("label");
            if (label == null && e.Attribute("getLabel") != null && e.Attribute("id") != null)
                label = Callback(e, "getLabel", new RibbonControlRef((string)e.Attribute("id"), (string)e.Attribute("tag"))) as string;
            return label ?? (string)e.Attribute("id") ?? "";
        }

        /// <summary>Asks the control's get* callbacks again.</summary>
        void Update(Item it)
        {
            var ctrl = new RibbonControlRef(it.Id, (string)it.Xml.Attribute("tag"));
            Control b = it.Shown;
            b.Text = Label(it.Xml);
            object img = it.Xml.Attribute("getImage") != null ? Callback(it.Xml, "getImage", ctrl) : null;
            if (img is Image) ((ButtonBase)b).Image = new Bitmap((Image)img, new Size(16, 16));
            if (it.Toggle && it.Xml.Attribute("getPressed") != null)
                it.ToggleBox.Checked = Convert.ToBoolean(Callback(it.Xml, "getPressed", ctrl) ?? false);
            if (it.Xml.Attribute("getEnabled") != null) b.Enabled = Convert.ToBoolean(Callback(it.Xml, "getEnabled", ctrl) ?? true);
            else b.Enabled = (string)it.Xml.Attribute("enabled") != "false";
            if (it.Xml.Attribute("getVisible") != null) b.Visible = Convert.ToBoolean(Callback(it.Xml, "getVisible", ctrl) ?? true);
        }

        object Callback(XElement e, string attribute, params object[] args)
        {
            string name = (string)e.Attribute(attribute);
            return name == null ? null : Call(name, args);
        }

        object Call(string method, params object[] args)
        {
            MethodInfo m = addIn.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) { Fail("callback " + method + " (" + args.Length + " arguments) not found"); return null; }
            try { return m.Invoke(addIn, args); }
            catch (TargetInvocationException ex) { Fail(method + ": " + ex.InnerException.Message); return null; }
        }

        void Fail(string text)
        {
            var h = CallbackFailed;
            if (h != null) h(text);
        }

        /// <summary>Clicks a ribbon control by id (as the user would).</summary>
        public bool Click(string id)
        {
            Item it;
            if (!items.TryGetValue(id, out it)) return false;
            if (it.Toggle) it.ToggleBox.Checked = !it.ToggleBox.Checked;
            Callback(it.Xml, "onAction", it.Toggle ? new object[] { new RibbonControlRef(id, (string)it.Xml.Attribute("tag")), it.ToggleBox.Checked } : new object[] { new RibbonControlRef(id, (string)it.Xml.Attribute("tag")) });
            return true;
        }

        // ---- IRibbonUI ----

        public void InvalidateControl(string ControlID)
        {
            Item it;
            if (items.TryGetValue(ControlID, out it)) tabs.BeginInvoke((MethodInvoker)delegate { Update(it); });
        }

        public void Invalidate()
        {
            foreach (Item it in items.Values.ToList()) tabs.BeginInvoke((MethodInvoker)delegate { Update(it); });
        }
    }
}
