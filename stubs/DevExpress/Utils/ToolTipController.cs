// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Shows hints through a WinForms ToolTip: by ShowHint calls, by SetToolTip/SetTitle per control, and for
    /// client controls (AddClientControl) by asking GetActiveObjectInfo when the mouse moves over them.
    /// </summary>
    public class ToolTipController : Component
    {
        static ToolTipController defaultController;
        readonly ToolTip tip = new ToolTip();
        readonly Dictionary<Control, string> titles = new Dictionary<Control, string>();
        readonly List<Control> clients = new List<Control>();
        Control shownOn;
        object shownObject;

        public ToolTipController() { Active = true; InitialDelay = 500; AutoPopDelay = 5000; ReshowDelay = 100; }
        public ToolTipController(IContainer container) : this() { if (container != null) container.Add(this); }

        public static ToolTipController DefaultController { get { return defaultController ?? (defaultController = new ToolTipController()); } }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event ToolTipControllerBeforeShowEventHandler BeforeShow;

        public bool Active { get { return tip.Active; } set { tip.Active = value; } }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        public int ReshowDelay { get { return tip.ReshowDelay; } set { tip.ReshowDelay = value; } }
        public bool ShowBeak { get; set; }
        public bool Rounded { get; set; }
        public int RoundRadius { get; set; }
        public bool AllowHtmlText { get; set; }
        public bool CloseOnClick { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get { return (ToolTipIconType)(int)tip.ToolTipIcon; } set { tip.ToolTipIcon = value == ToolTipIconType.Error || value == ToolTipIconType.Hand ? ToolTipIcon.Error : value == ToolTipIconType.Warning || value == ToolTipIconType.Exclamation ? ToolTipIcon.Warning : value == ToolTipIconType.Information || value == ToolTipIconType.Asterisk ? ToolTipIcon.Info : ToolTipIcon.None; } }
        public ToolTipIconSize IconSize { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();

        public void SetToolTip(Control control, string text) { tip.SetToolTip(control, text); }
        public string GetToolTip(Control control) { return tip.GetToolTip(control); }
        public void SetTitle(Control control, string title) { titles[control] = title; tip.ToolTipTitle = title ?? string.Empty; }
        public string GetTitle(Control control) { string t; return titles.TryGetValue(control, out t) ? t : string.Empty; }
        public void SetToolTipIconType(Control control, ToolTipIconType type) { IconType = type; }

        public void ShowHint(string text) { ShowHint(text, Control.MousePosition); }
        public void ShowHint(string text, Point screenPoint) { ShowHint(new ToolTipControllerShowEventArgs { ToolTip = text, Location = screenPoint }); }
        public void ShowHint(string text, string title) { ShowHint(new ToolTipControllerShowEventArgs { ToolTip = text, Title = title, Location = Control.MousePosition }); }
        public void ShowHint(string text, Control control, ToolTipLocation location) { ShowHint(new ToolTipControllerShowEventArgs { ToolTip = text, SelectedControl = control, Location = Control.MousePosition, ToolTipLocation = location }); }
        public void ShowHint(ToolTipControlInfo info) { if (info != null) ShowHint(new ToolTipControllerShowEventArgs { ToolTip = info.Text, Title = info.Title, Location = Control.MousePosition, SelectedObject = info.Object }); }

        /// <summary>Shows the text at e.Location (screen coordinates) over the control or active form there.</summary>
        public void ShowHint(ToolTipControllerShowEventArgs e)
        {
            if (e == null || !Active) return;
            var before = BeforeShow;
            if (before != null) before(this, e);
            if (!e.Show) return;
            string text = e.ToolTip;
            if (string.IsNullOrEmpty(text) && e.SuperTip != null) text = e.SuperTip.ToString();
            if (string.IsNullOrEmpty(text)) { HideHint(); return; }
            Control owner = e.SelectedControl ?? Control.FromHandle(GetWindowAt(e.Location)) ?? Form.ActiveForm;
            if (owner == null) return;
            tip.ToolTipTitle = e.Title ?? string.Empty;
            Point p = owner.PointToClient(e.Location);
            shownOn = owner;
            tip.Show(text, owner, p.X + 12, p.Y + 16, AutoPopDelay);
        }

        static IntPtr GetWindowAt(Point screen)
        {
            var f = Form.ActiveForm;
            if (f == null) return IntPtr.Zero;
            var c = f.GetChildAtPoint(f.PointToClient(screen), GetChildAtPointSkip.Invisible);
            return c == null ? f.Handle : c.Handle;
        }

        public void HideHint()
        {
            if (shownOn != null && !shownOn.IsDisposed) tip.Hide(shownOn);
            shownOn = null; shownObject = null;
        }

        /// <summary>Hooks a control: mouse moves over it ask GetActiveObjectInfo what hint to show.</summary>
        public void AddClientControl(Control control)
        {
            if (control == null || clients.Contains(control)) return;
            clients.Add(control);
            control.MouseMove += OnClientMouseMove;
            control.MouseLeave += OnClientMouseLeave;
        }

        public void RemoveClientControl(Control control)
        {
            if (control == null || !clients.Remove(control)) return;
            control.MouseMove -= OnClientMouseMove;
            control.MouseLeave -= OnClientMouseLeave;
        }

        void OnClientMouseLeave(object sender, EventArgs e) { HideHint(); }

        void OnClientMouseMove(object sender, MouseEventArgs e)
        {
            var control = (Control)sender;
            var h = GetActiveObjectInfo;
            ToolTipControlInfo info = null;
            if (h != null)
            {
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, e.Location);
                h(this, args);
                info = args.Info;
            }
            else
            {
                string text = tip.GetToolTip(control);
                if (!string.IsNullOrEmpty(text)) return;
            }
            if (info == null || string.IsNullOrEmpty(info.Text)) { if (shownOn == control) HideHint(); return; }
            if (shownOn == control && Equals(shownObject, info.Object ?? info.Text)) return;
            ShowHint(new ToolTipControllerShowEventArgs { ToolTip = info.Text, Title = info.Title, SelectedControl = control, SelectedObject = info.Object, Location = control.PointToScreen(e.Location) });
            shownObject = info.Object ?? info.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { foreach (var c in clients.ToArray()) RemoveClientControl(c); tip.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
