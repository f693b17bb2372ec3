/*
 * Tree view that takes over native mouse and keyboard handling to do its own selection,
 * highlighting and expand/collapse. A left-button press is hit-tested row by row against the
 * client coordinates in the message. The hit node gets the theme's selected back colour, the
 * previously highlighted node goes back to black, and NodeOnceClick fires; a second release on the
 * same node within 0.3 s raises NodeDoubleClicks. Background erasing is suppressed except during a
 * resize, which a 100 ms timer ends once 250 ms pass with no further size change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using TreeView = System.Windows.Forms.TreeView;

namespace SolveZa.Controls
{
    public class CtrlViewTree : TreeView
    {
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_LBUTTONUP = 0x202;
        private const int WM_LBUTTONDBLCLK = 0x203;
        private const int WM_RBUTTONDOWN = 0x204;
        private const int WM_RBUTTONUP = 0x205;
        private const int WM_RBUTTONDBLCLK = 0x206;
        private const int WM_MBUTTONDOWN = 0x207;
        private const int WM_MBUTTONUP = 0x208;
        private const int WM_MBUTTONDBLCLK = 0x209;
        private const int WN_NCPAINT = 0x0085;
        private const int WN_PAINT = 0x000F;
        private const int WN_ERASEBKGND = 0x0014;
        private const int WM_IME_NOTIFY = 0x282;
        private const int WM_IME_SETCONTEXT = 0x281;
        private const int WM_SETFOCUS = 0x0007;
        private const int WM_REFLECT = 0x2000 + 0x200 + 0x070;
        private const int VK_DOWN = 40;
        private const int VK_UP = 38;
        private const int VK_LEFT = 37;
        private const int VK_RIGHT = 39;
        private const int VK_TAB = 0x09;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_MOUSEWHEEL = 0x020A;

        public delegate void ClickHandler(TreeNode tn);

        /// <summary>
        /// Node found by the latest hit test or name search; it keeps its previous value when a
        /// search finds nothing.
        /// </summary>
        private TreeNode clicknode;
        /// <summary>
        /// Node currently painted with the selected back colour, reset to black when another node
        /// takes the highlight.
        /// </summary>
        private TreeNode tnbefore;
        /// <summary>
        /// Nodes hit at the previous button-up and button-down, compared with the current hit to
        /// tell repeated clicks on one node.
        /// </summary>
        private TreeNode upnodebefore;
        private TreeNode downnodebefore;
        /// <summary>
        /// Times of the previous button-up (dt) and button-down (dt0); MinValue means no such event
        /// has happened yet.
        /// </summary>
        private DateTime dt = DateTime.MinValue;
        private DateTime dt0 = DateTime.MinValue;

        /// <summary>
        /// 记录isSizeChanging这个属性变化的时间
        /// </summary>
        private DateTime _sizeChangeDateTime = new DateTime();

        private readonly Timer sizeChangeTimer;

        /// <summary>
        /// 记录是否在改变大小
        /// </summary>
        private bool isSizeChanging;

        private bool _mainFormLoaded;
        private int _maxlevel;

        public CtrlViewTree()
        {
            FullRowSelect = true;
            ShowLines = false;
            MainFormLoaded = false;
            maxlevel = 0;

            this.sizeChangeTimer = new Timer();
            this.sizeChangeTimer.Interval = 100;
            this.sizeChangeTimer.Tick += new EventHandler(this.sizechangetimer_Tick);
        }

        public bool MainFormLoaded
        {
            get { return _mainFormLoaded; }
            set { _mainFormLoaded = value; }
        }

        /// <summary>
        /// Click expansion is allowed only for nodes whose Level is below this value. With the
        /// default 0, even root nodes (Level 0) are never expanded by a click, though an expanded
        /// node can still be collapsed.
        /// </summary>
        public int maxlevel
        {
            get { return _maxlevel; }
            set { _maxlevel = value; }
        }


        public event ClickHandler NodeOnceClick;

        public event ClickHandler NodeDoubleClicks;

        /// <summary>
        /// Searches the roots in order, each subtree depth-first, for the first node whose Name
        /// equals sectorid. On a hit that node becomes SelectedNode and takes the highlight; on a
        /// miss nothing changes and false is returned.
        /// </summary>
        public bool SelectNodeBySectorId(string sectorid)
        {
            for (int i = 0; i < Nodes.Count; i++)
            {
                if (SearchForNode(Nodes[i],sectorid))
                {
                    // The old highlight is reset only when the match is a different node, so
                    // re-selecting the highlighted node keeps its colour.
                    if (tnbefore != null && clicknode != tnbefore)
                    {
                        tnbefore.BackColor = Color.Black;
                    }
                    tnbefore = clicknode;
                    clicknode.BackColor = ColorThemeManager.CurrentColorTheme.SelectedBackColor;
               
                    return true;
                }
            }
            return false;
        }

        private bool SearchForNode(TreeNode tn, string sectorid)
        {
            if (tn.Name.Equals(sectorid))
            {
                clicknode = tn;
                SelectedNode = tn;
                return true;
            }
            for (int i = 0; i < tn.Nodes.Count; i++)
            {
                if (SearchForNode(tn.Nodes[i], sectorid))
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Hit test by row: the rectangle spans from x 0 to the control Width at the node's height,
        /// so any point on the row counts whatever its X. Children of a collapsed node are skipped
        /// because they are not on screen.
        /// </summary>
        private bool SearchForNode(TreeNode tn, Point p)
        {
            Rectangle bounds = new Rectangle(0, tn.Bounds.Top, Width, tn.Bounds.Height);
            if (bounds.Contains(p))
            {
                clicknode = tn;
                return true;
            }
            if (!tn.IsExpanded)
            {
                return false;
            }
            for (int i = 0; i < tn.Nodes.Count; i++)
            {
                if (SearchForNode(tn.Nodes[i], p))
                {
                    return true;
                }
            }
            return false;
        }


        private bool JudgeNodeOnlparam(int lparam)
        {

            // The low word of lParam is the client x and the high word the y; for example
            // 0x00320014 gives the point (20, 50).
            int lowWord = lparam & 0xFFFF;
            int highWord = lparam >> 16;
            var p = new Point(lowWord, highWord);
            for (int index = 0; index < Nodes.Count; index++)
            {
                if (SearchForNode(Nodes[index], p))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void WndProc(ref Message message)
        {
            switch (message.Msg)
            {
                // While no resize is in progress the erase message is dropped, so the background
                // is not erased before painting; during a resize it goes to the base handler.
                case WN_ERASEBKGND:
                    {
                        if (!isSizeChanging)
                        {
                            return;
                        }

                        base.WndProc(ref message);
                        break;
                    }
                case WM_LBUTTONDOWN:
                case WM_LBUTTONDBLCLK:
                    {
                        var plparam = message.LParam;
                        int lparam = plparam.ToInt32();

                        // Time since the previous press, read before dt0 is updated at the end of
                        // this case.
                        var dif = DateTime.Now - dt0;
                        if (JudgeNodeOnlparam(lparam))
                        {
                            // The select-and-notify path runs for the first press ever, a press
                            // more than 0.3 s after the last one, or a press on another node; a
                            // quick repeat press on the same node does none of it.
                            if (dt0 == DateTime.MinValue || (dif.TotalSeconds > 0.3 ||
                                                             clicknode != downnodebefore))
                            {
                                if (tnbefore != null && clicknode != tnbefore)
                                {
                                    tnbefore.BackColor = Color.Black;
                                }
                                tnbefore = clicknode;
                                clicknode.BackColor = ColorThemeManager.CurrentColorTheme.SelectedBackColor;
                                SelectedNode = clicknode;
                                if (NodeOnceClick != null)
                                {
                                    NodeOnceClick(clicknode);
                                }
                                int lowWord = lparam & 0xFFFF;
                                int highWord = lparam >> 16;
                                var p = new Point(lowWord, highWord);
                                var bounds = clicknode.Bounds;
                                // The expander hot spot is the 15-pixel strip (WN_PAINT is 0x0F)
                                // just left of the node's bounds, at the node's row height, and a
                                // press there toggles the node. For example, with Bounds.X 40 it
                                // covers x 25 to 39.
                                var rect = new Rectangle(bounds.X - WN_PAINT, clicknode.Bounds.Top, 0x0F,
                                    clicknode.Bounds.Height);
                                if (rect.Contains(p))
                                {
                                    if (!clicknode.IsExpanded && clicknode.Nodes.Count != 0 && clicknode.Level < maxlevel)
                                        clicknode.Expand();
                                    else if (clicknode.IsExpanded)
                                        clicknode.Collapse();
                                }
                            }
                        }
                        // Recorded even when the press hit no row, in which case clicknode still
                        // holds the earlier node.
                        dt0 = DateTime.Now;
                        downnodebefore = clicknode;

                        Focus();
                        {
                            try
                            {
                                // Any exception from sending the keystroke is logged by stack
                                // trace and not rethrown; the down message itself is never passed
                                // to the base handler.
                                SendKeys.SendWait("+");
                            }
                            catch (Exception exception)
                            {
                                LogUtilities.LogMessage(exception.StackTrace);
                            }
                        }
                        break;
                    }
                case WM_LBUTTONUP: {
                    var plparam = message.LParam;
                    var lparam = plparam.ToInt32();
                    var dif = DateTime.Now - dt;
                    // A release counts as a double click when it hits a row within 0.3 s of the
                    // previous release on that same node. It then raises NodeDoubleClicks and
                    // toggles the node under the same maxlevel rule as a press.
                    if (JudgeNodeOnlparam(lparam) && dt != DateTime.MinValue &&
                        dif.TotalSeconds < 0.3 && clicknode == upnodebefore)
                    {
                        if (NodeDoubleClicks != null)
                        {
                            NodeDoubleClicks(clicknode);
                        }
                        if (!clicknode.IsExpanded && clicknode.Nodes.Count != 0 && clicknode.Level < maxlevel)
                            clicknode.Expand();
                        else if (clicknode.IsExpanded)
                            clicknode.Collapse();
                    }
                    dt = DateTime.Now;
                    upnodebefore = clicknode;

                        // Left-button releases are swallowed, so the base tree view never sees
                        // them.
                        return;
                    }
                case WM_KEYDOWN:
                    {
                        var w = message.WParam.ToInt32();
                        // Up and down arrow presses are dropped, so they cannot move the
                        // selection; all other keys reach the base handler.
                        switch (w)
                        {
                            case VK_DOWN:
                            case VK_UP:
                                break;
                            default:
                                base.WndProc(ref message);
                                break;
                        }
                        return;
                    }
                case WM_KEYUP:
                    base.WndProc(ref message);
                    break;
                // Focus, right- and middle-button presses and double clicks, and the IME messages
                // are all swallowed without any handling.
                case WM_SETFOCUS:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                case WM_RBUTTONDBLCLK:
                case WM_MBUTTONDBLCLK:
                case WM_IME_SETCONTEXT:
                case WM_IME_NOTIFY:
                    break;
                default:
                    base.WndProc(ref message);
                    break;
            }
        }

        /// <summary>
        /// Ends the resize state once 250 ms have passed since the last size change. With a resize
        /// at time 0, the ticks at 100 and 200 ms keep the state, and the tick at 300 ms clears it
        /// and stops the timer.
        /// </summary>
        private void sizechangetimer_Tick(object sender, EventArgs e)
        {
            if ((DateTime.Now - _sizeChangeDateTime).TotalMilliseconds > 250.0)
            {
                isSizeChanging = false;
                sizeChangeTimer.Stop();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Each size change restarts the 250 ms window by stamping the time; the timer is
            // started only if it is not already running.
            isSizeChanging = true;
            _sizeChangeDateTime = DateTime.Now;
            if (!sizeChangeTimer.Enabled)
            {
                sizeChangeTimer.Start();
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Timer teardown and Nodes.Clear run whatever the value of disposing, before the base
            // disposal.
            if (sizeChangeTimer.Enabled)
            {
                sizeChangeTimer.Stop();
            }
            sizeChangeTimer.Tick -= sizechangetimer_Tick;
            sizeChangeTimer.Dispose();
            Nodes.Clear();

            base.Dispose(disposing);
        }
    }
}
