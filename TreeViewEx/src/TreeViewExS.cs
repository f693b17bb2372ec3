/*
 * An owner-drawn TreeView that paints each row itself and uses the mouse to drive the highlight.
 * The node under the pointer becomes the selected node. The last clicked node gets SelectNodeImage
 * stretched over its row, and both are drawn with white bold text. The mouse-move, click and
 * mouse-leave handlers share the fields clicknode, node and beforenode, and OnDrawNode reads these
 * fields to choose how each row looks. Until the first click, flag stays true, so any drawn node
 * whose Index is 0 among its siblings is taken as the clicked node. A click toggles expansion.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace TreeViewEx
{
    public class TreeViewExS : System.Windows.Forms.TreeView
    {
        private enum ChileNodeArrowDirection
        {
            Right,
            RightDown
        }


        private enum ParentNodeArrowDirection
        {
            Up,
            Down
        }
        private Object dataSource;

        #region 公共属性

        [DefaultValue("未绑定数据"), Browsable(true)]
        public Object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        #endregion
        Image selectNodeImage = Properties.Resources.back;
        public Image SelectNodeImage
        {
            get { return selectNodeImage; }
            set { this.selectNodeImage = value; }
        }

        /// <summary>
        /// Subtracted from the text x position in OnDrawNode. With the default 35, a root node's
        /// text starts at Bounds.X + 40 - 35 = Bounds.X + 5.
        /// </summary>
        int fontLocation = 35;
        public int FontLocation
        {
            get { return fontLocation; }
            set { this.fontLocation = value; }
        }
        /// <summary>
        /// OwnerDrawAll hands every pixel of a row to OnDrawNode. Lines and plus/minus glyphs are
        /// turned off because expansion is shown by the arrows this class draws. Clicking anywhere
        /// on the full row toggles the node.
        /// </summary>
        public TreeViewExS()
        {
            InitializeComponent();
            this.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.ItemHeight = 30;
            this.Cursor = Cursors.Hand;
            this.FullRowSelect = true;
            this.ShowLines = false;
            this.ShowPlusMinus = false;
            this.NodeMouseClick += OnNodeMouseClick;
            this.MouseMove += OnMouseMove;
            this.MouseLeave += TreeViewEx_MouseLeave;
        }

        /// <summary>
        /// Puts the selection back on the clicked node, so the hover highlight does not stay on the
        /// last node under the pointer.
        /// </summary>
        private void TreeViewEx_MouseLeave(object sender, EventArgs e)
        {
            this.SelectedNode = clicknode;
        }

        bool flag = true;

        TreeNode clicknode = new TreeNode();
        TreeNode node = new TreeNode();
        TreeNode beforenode = new TreeNode();
        /// <summary>
        /// GetNodeAt returns null over empty space, and then nothing changes. Hovering the clicked
        /// node returns early, so the selection stays on the previously hovered node.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            this.node = this.GetNodeAt(e.Location);
            if (node != null && !node.IsSelected)
            {
                if (this.clicknode.Equals(node))
                {
                    return;
                }
                SelectedNode = node;
            }

        }

        /// <summary>
        /// Clearing flag stops OnDrawNode from reassigning clicknode to index-0 nodes. The previous
        /// clicked node is saved into beforenode and selected before clicknode is replaced, so its
        /// row is redrawn without the image.
        /// </summary>
        private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            flag = false;
            this.beforenode = this.clicknode;
            this.SelectedNode = this.beforenode;
            this.clicknode = e.Node;

            if (e.Node.IsExpanded == true)
            {
                e.Node.Collapse();
            }
            else
            {
                e.Node.Expand();
            }
        }
        protected override void  OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        /// <summary>
        /// i is the indent offset (Level * Indent). Direction is matched by its ToString name, so a
        /// value with any other name draws nothing. Example: Bounds.X 0, i 19, Height 30 with Right
        /// gives an outlined white triangle at (38,12), (38,18), (43,15). RightDown fills a wheat
        /// triangle instead.
        /// </summary>
        private void DrawChildNodeArrow(int i, DrawTreeNodeEventArgs e, Object Direction)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            System.Drawing.Drawing2D.GraphicsPath myPath = new GraphicsPath();
            Point[] pnt;
            if (Direction.ToString() == ChileNodeArrowDirection.Right.ToString())
            {
                pnt = new Point[3] {

                new Point(e.Bounds.X+i-12+31, e.Bounds.Y+e.Bounds.Height/2-3),
                new Point(e.Bounds.X+i-12+31,e.Bounds.Y+e.Bounds.Height/2+3),
                new Point(e.Bounds.X+i-6+30,e.Bounds.Y+e.Bounds.Height/2)
            };
                myPath.AddPolygon(pnt);
                g.DrawPath(new Pen(Color.White), myPath);
            }
            else if (Direction.ToString() == ChileNodeArrowDirection.RightDown.ToString())
            {
                pnt = new Point[3]{
                new Point(e.Bounds.X+i-12+30,e.Bounds.Y+e.Bounds.Height/2+3),
                new Point(e.Bounds.X+i-4+30, e.Bounds.Y +e.Bounds.Height/2+3),
                new Point(e.Bounds.X+i-4+30, e.Bounds.Y+e.Bounds.Height/2-4) };
                myPath.AddPolygon(pnt);
                g.FillPath(new SolidBrush(Color.Wheat), myPath);
            }
        }
        /// <summary>
        /// 设置默认选择节点
        /// </summary>
        public void  SetDefaultSelectedNode()
        {
            // With no root nodes this does nothing.
            if(Nodes.Count>0)
            {
                this.SelectedNode=this.Nodes[0];
            }
        }
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            if (e.Node == null)
            {
                return;
            }
            // Only while flag is still true, i.e. before any click has happened.
            if (e.Node.Index == 0 && flag && !(e.Bounds.Width == 0) && !(e.Bounds.Height == 0))
            {
                this.clicknode = e.Node;
            }
            if (e.Node.Equals(this.clicknode) && !(e.Bounds.Width == 0) && !(e.Bounds.Height == 0))
            {
                // The image is stretched to the full row bounds. The check on zero width and
                // height skips rows that are not visible.
                e.Graphics.DrawImage(this.selectNodeImage, e.Bounds);
            }
           
            if (e.Node.Equals(beforenode)&&!(e.Bounds.Width==0)&&!(e.Bounds.Height==0))
            {
                Color color1 = Color.Transparent, color2 = Color.Transparent;
                using (Brush br = new LinearGradientBrush(e.Bounds,
                    color1, color2, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(br, e.Bounds);
                }
            }
            if (e.Node.Equals(node) && !e.Node.Equals(this.clicknode) && e.Node.IsSelected && !(e.Bounds.Width == 0) && !(e.Bounds.Height == 0))
            {
                Color color1 = Color.Transparent, color2 = Color.Transparent;
                using (Brush br = new LinearGradientBrush(e.Bounds,
                    color1, color2, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(br, e.Bounds);
                }
            }
           // Selected (hovered) rows get white 11pt bold text, and other rows get black 9pt
           // regular text. The clicked node is forced to white bold below even when it is not
           // selected.
           if (e.Node.IsSelected)
            {
                sdb = new SolidBrush(Color.White);
                f = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
            }
            else
            {
                sdb = new SolidBrush(Color.Black);
                f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            }
            if (e.Node.Equals(clicknode) && !(e.Bounds.Width == 0) && !(e.Bounds.Height == 0))
            {
                sdb = new SolidBrush(Color.White);
                f = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
            }
            // Empty bounds return before drawing, disposing sdb and f first.
            if (e.Bounds.IsEmpty)
            {
                sdb.Dispose(); f.Dispose();
                return;
            }
            // Shared with DrawChildNodeArrow, which positions the arrow from it.
            i = e.Node.Level * this.Indent;
            // Root nodes and leaf nodes get no arrow. An expanded node gets the down-pointing
            // shape, and a collapsed node gets the right-pointing one.
            if (e.Node.Level != 0 && e.Node.Nodes.Count > 0)
            {
                if (e.Node.IsExpanded == true)
                {
                    DrawChildNodeArrow(i, e, ChileNodeArrowDirection.RightDown);
                }
                else
                {
                    DrawChildNodeArrow(i, e, ChileNodeArrowDirection.Right);
                }
            }
            if (e.Node.Equals(clicknode))
            {
                sdb = new SolidBrush(Color.White);
            }
            string s = e.Node.Text;
            int x = 0;
          
            // Root text sits 40 px past the indent, and child text sits 28 px past it, leaving
            // room for the arrow. fontLocation is then subtracted from both.
            if (e.Node.Level==0)
            {
                x = e.Bounds.X + i + 40;
            }
            else
            {
                x = e.Bounds.X + i + 28;
            }
            if (e.Node.Level == 0)
            {
                e.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Transparent),0), e.Bounds);
            }
            // The text is centred vertically. For example, with a row height of 30 and a font
            // height of 18, y = Bounds.Y + (30 - 18) / 2 + 1 = Bounds.Y + 7.
            e.Graphics.DrawString(s, f, sdb, x - fontLocation, e.Bounds.Y + Convert.ToInt32((e.Bounds.Height - f.GetHeight()) / 2 + 1));
            // The brush and font are created on every draw, so they are released here after use.
            sdb.Dispose();
            f.Dispose();

        }
        Font f;
        SolidBrush sdb;
        private System.ComponentModel.IContainer components;
        int i;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
