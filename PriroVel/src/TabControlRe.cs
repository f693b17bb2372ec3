/*
 * Implements a tab strip. Each header control passed to Add sits side by side with the others in a
 * strip across the top, and the first child of each header is moved into the content area below
 * it. Several parallel lists keep header and content entries at matching indices, and oldindex
 * records the selected one, so Add, Remove and SelectTab must keep them in step. Clicking a header
 * selects it directly, while the left and right buttons only work out a wrapped neighbour index
 * and hand it to ISecu. SelectTab hides the previous content, recolours the headers and slides the
 * header strip left when the selection is past index 5.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace PriroVel
{
    public partial class TabControlRe : UserControl
    {

        public TabControlRe()
        {
            try
            {
                // The designer only wires mouse enter, leave, down and up on the three button
                // panels, so their Click handlers are attached here.
                InitializeComponent();
                this.set.Click += new EventHandler(set_Click);
                this.left.Click += new EventHandler(left_Click);
                this.right.Click += new EventHandler(right_Click);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// Receives the index chosen by the left and right buttons; while it is null those buttons
        /// do nothing.
        /// </summary>
        private ISecuAction _iSecu;

        public ISecuAction ISecu
        {
            get { return this._iSecu; }
            set { this._iSecu = value; }
        }
        /// <summary>
        /// Holds the same header objects as ListPanels and ListControls, at the same indices.
        /// </summary>
        private List<SecuTabPage> listTabPages = new List<SecuTabPage>();
        private Image _leftimg;
        private Image _rightimg;
        private Image _leftimgon;
        private Image _rightimgon;
        private Image _leftimgclick;
        private Image _rightimgclick;
        private Image _setimg;
        private Image _setimgon;
        private Image _setimgclick;
        private Color _tabPageColor;
        /// <summary>
        /// Empty by default. It is copied into each page when Add runs, so a later change reaches
        /// only pages added afterwards, plus the underline drawn in pnTop_Paint.
        /// </summary>
        private Color _tabBorderColor = Color.Empty;
        /// <summary>
        /// Index of the selected tab. It starts at 0 before any SelectTab call and becomes -1 when
        /// Remove empties the control.
        /// </summary>
        private int oldindex;
        /// <summary>
        /// Width of the most recently added header, used by SelectTab as the step when sliding the
        /// strip.
        /// </summary>
        private int tabwidth;

        /// <summary>
        /// 左边图片
        /// </summary>
        public Image LeftImg
        {
            get { return this._leftimg; }
            // Shown at once; the hover and pressed images below are only stored until a mouse
            // event swaps them in.
            set { this._leftimg = value; this.left.BackgroundImage = value; }
        }
        /// <summary>
        /// 鼠标滑过图片
        /// </summary>
        public Image LeftImgOn
        {
            get { return this._leftimgon; }
            set { this._leftimgon = value; }
        }
        /// <summary>
        /// 鼠标点击图片
        /// </summary>
        public Image LeftImgClick
        {
            get { return this._leftimgclick; }
            set { this._leftimgclick = value; }
        }
        /// <summary>
        /// 右边图片
        /// </summary>
        public Image RightImg
        {
            get { return this._rightimg; }
            set { this._rightimg = value; this.right.BackgroundImage = value; }
        }
        /// <summary>
        /// 鼠标滑过图片
        /// </summary>
        public Image RightImgOn
        {
            get { return this._rightimgon; }
            set { this._rightimgon = value; }
        }
        /// <summary>
        /// 鼠标点击图片
        /// </summary>
        public Image RightImgClick
        {
            get { return this._rightimgclick; }
            set { this._rightimgclick = value; }
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        public Image SetImg
        {
            get { return this._setimg; }
            set { this._setimg = value; this.set.BackgroundImage = value; }
        }
        /// <summary>
        /// 鼠标滑过图片
        /// </summary>
        public Image SetImgOn
        {
            get { return this._setimgon; }
            set { this._setimgon = value; }
        }
        /// <summary>
        /// 鼠标点击图片
        /// </summary>
        public Image SetImgClick
        {
            get { return this._setimgclick; }
            set { this._setimgclick = value; }
        }
        /// <summary>
        /// 当前选中的标签页
        /// </summary>
        public int SelectedIndex
        {
            get { return this.oldindex; }
            set { this.SelectTab(value); }
        }
        /// <summary>
        /// 选中的标签页Item
        /// </summary>
        public Control SelectedTab
        {
            // Indexes ListItems directly, so reading it with no tabs, or with oldindex at -1,
            // throws.
            get { return this.ListItems[this.oldindex]; }
        }
        /// <summary>
        /// 标签页内容，用于添加标签子项
        /// </summary>
        public Control.ControlCollection TabPages
        {
            get { return this.pnContant.Controls; }
        }

        public int TabCount
        {
            get { return this.ListPanels.Count; }
        }
        /// <summary>
        /// 标签选项集合
        /// </summary>
        public List<SecuTabPage> ListTabPages
        {
            get { return this.listTabPages; }
        }
        /// <summary>
        /// 高度
        /// </summary>
        public int tabHeight
        {
            get { if (this.pnTop != null)return this.pnTop.Height; return 0; }
            set { this.pnTop.Height = value; }
        }
        /// <summary>
        /// 背景
        /// </summary>
        public Color tabBackColor
        {
            get { if (pnTop != null)return pnTop.BackColor; return Color.Empty; }
            set { this.pnTop.BackColor = value; }
        }
        /// <summary>
        /// 标签页背景
        /// </summary>
        public Color tabPageColor
        {
            get { return this._tabPageColor; }
            set { this._tabPageColor = value; }
        }
        /// <summary>
        /// 标签页边框颜色
        /// </summary>
        public Color TabBorderColor
        {
            get { return this._tabBorderColor; }
            set { this._tabBorderColor = value; }
        }
        /// <summary>
        /// Both lists hold the header controls. ListItems holds the content taken from each header,
        /// and ListPanels the headers again, all at the same indices.
        /// </summary>
        private IList<Control> ListControls = new List<Control>();
        private IList<Control> ListItems = new List<Control>();
        private IList<Panel> ListPanels = new List<Panel>();
        private int _tabWidth = 100;
        [DefaultValue(100)]
        public int TabWidth
        {
            get { return this._tabWidth; }
            set { this._tabWidth = value; }
        }
        public void Remove(int index)
        {
            // Every list drops the same index, so the headers and their content stay aligned.
            Control ctl = this.listTabPages[index];
            this.listTabPages.RemoveAt(index);
            panel1.Controls.Remove(ctl);
            Control item = this.ListItems[index];
            this.ListItems.RemoveAt(index);
            this.pnContant.Controls.Remove(item);
            this.ListPanels.RemoveAt(index);
            this.ListControls.RemoveAt(index);
            // Removing a tab before the selection shifts it down by one. Removing the last tab
            // while it is selected clamps to the new last index, which is -1 when none remain. No
            // tab is re-shown here.
            if (index < this.oldindex)
            {
                this.oldindex--;
            }
            else if (this.oldindex >= this.ListItems.Count)
            {
                this.oldindex = this.ListItems.Count - 1;
            }
            ctl.Dispose();
            ctl = null;
            item.Dispose();
            item = null;
            this.Invalidate();
        }
        public void Add(Control ctl)
        {
            // Docked left, and brought to front below, so each new header is docked after the
            // existing ones and lands to their right.
            ctl.Dock = DockStyle.Left;
            ctl.Width = this.TabWidth;
            ctl.Visible = true;
            ctl.BackColor = this.tabBackColor;
            ctl.Font = this.Font;
            ctl.ForeColor = this.ForeColor;
            (ctl as SecuTabPage).TabBorderColor = this._tabBorderColor;
            this.listTabPages.Add(ctl as SecuTabPage);
            ctl.Click += new EventHandler(this.ctl_Click);
            panel1.Controls.Add(ctl);
            ctl.BringToFront();
            this.tabwidth = ctl.Width;
            // The strip grows by one tab width per Add, which is what lets SelectTab slide it past
            // the visible area.
            panel1.Width += ctl.Width;
            // Adding the header's first child to pnContant takes it out of the header, so that
            // header must already hold its content as child 0.
            Control item = ctl.Controls[0];
            this.ListItems.Add(item);
            this.pnContant.Controls.Add(item);
            item.Dock = DockStyle.Fill;
            this.ListPanels.Add(ctl as Panel);
            this.ListControls.Add(ctl);
            // The navigation buttons appear from the sixth tab on. Brought to front, they stay
            // above the strip in the top bar.
            if (this.ListItems.Count < 6)
            {
                this.pnCtrl.Visible = false;
            }
            else
            {
                this.pnCtrl.Visible = true;
            }
            this.pnCtrl.BringToFront();

            this.Invalidate();
        }
        public void ctl_Click(object sender, EventArgs e)
        {
            this.SelectedIndex = this.ListControls.IndexOf(sender as Control);
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        /// <summary>
        /// Highest index shown without sliding the strip, matching the six-tab threshold for the
        /// buttons.
        /// </summary>
        int maxindex = 5;
        public void SelectTab(int index)
        {
            // An empty control ignores the call, leaving oldindex as it was.
            if (this.ListPanels.Count == 0)
            {
                return;
            }
            // Skipped after Remove has set oldindex to -1, where there is no old tab to hide.
            if (this.oldindex != -1)
            {
                this.ListItems[this.oldindex].Visible = false;
                this.ListPanels[this.oldindex].BackColor = this.tabBackColor;
                (this.ListPanels[this.oldindex] as SecuTabPage).isSelect = false;
            }

            this.ListItems[index].Visible = true;
            (this.ListPanels[index] as SecuTabPage).isSelect = true;
            // All content panels share pnContant with Fill docking, so the selected one must be
            // visible and on top.
            this.ListItems[index].BringToFront();
            this.ListPanels[index].BackColor = this.tabPageColor;
            this.oldindex = index;



            // Index 0 resets the strip to its start. For indexes 1 through 5 the current offset is
            // kept.
            if (index == 0)
            {
                this.panel1.Location = new Point(index, panel1.Location.Y);
            }
            if (index > maxindex)
            {
                // Shifts the strip so the selected header is the sixth visible, e.g. index 7 with
                // tabwidth 100 gives x = (5 - 7) * 100 = -200.
                this.panel1.Location = new Point((maxindex - index) * this.tabwidth, panel1.Location.Y);
            }
        }

        private void right_Click(object sender, EventArgs e)
        {

            // Wraps past the end, e.g. with 8 tabs and oldindex 7 the next index is 0.
            int index = this.oldindex + 1;
            if (index > this.ListItems.Count - 1)
            {
                index = 0;
            }
            if (ISecu != null)
            {
                ISecu.SelectTab(index);
            }
        }

        private void left_Click(object sender, EventArgs e)
        {
            // Wraps before the start, e.g. index 0 goes to Count - 1.
            int index = this.oldindex - 1;
            if (index < 0)
            {
                index = this.ListItems.Count - 1;
            }
            if (ISecu != null)
            {
                ISecu.SelectTab(index);
            }
        }

        private void set_Click(object sender, EventArgs e)
        {
        }

        private void pnTop_Paint(object sender, PaintEventArgs e)
        {
            // Draws the border-colour underline along the bottom of the top bar; panel1 is
            // anchored top and bottom, so both ends usually share the same y.
            e.Graphics.DrawLine(new Pen(new SolidBrush(_tabBorderColor)), new Point(0, this.panel1.Height - 1), new Point(this.pnTop.Width, this.pnTop.Height - 1));

        }

        private void set_MouseEnter(object sender, EventArgs e)
        {
            // Each button shows its hover image on enter, pressed image on mouse down and base
            // image on leave or mouse up, so releasing while still over it returns to the base
            // image, not the hover one.
            this.set.BackgroundImage = this.SetImgOn;

        }

        private void set_MouseLeave(object sender, EventArgs e)
        {
            this.set.BackgroundImage = this.SetImg;
        }

        private void set_MouseDown(object sender, MouseEventArgs e)
        {
            this.set.BackgroundImage = this.SetImgClick;
        }

        private void set_MouseUp(object sender, MouseEventArgs e)
        {
            this.set.BackgroundImage = this.SetImg;
        }

        private void left_MouseEnter(object sender, EventArgs e)
        {
            this.left.BackgroundImage = this.LeftImgOn;
        }

        private void left_MouseLeave(object sender, EventArgs e)
        {
            this.left.BackgroundImage = this.LeftImg;
        }

        private void left_MouseDown(object sender, MouseEventArgs e)
        {
            this.left.BackgroundImage = this.LeftImgClick;
        }

        private void left_MouseUp(object sender, MouseEventArgs e)
        {
            this.left.BackgroundImage = this.LeftImg;
        }

        private void right_MouseEnter(object sender, EventArgs e)
        {
            this.right.BackgroundImage = this.RightImgOn;
        }

        private void right_MouseLeave(object sender, EventArgs e)
        {
            this.right.BackgroundImage = this.RightImg;
        }

        private void right_MouseDown(object sender, MouseEventArgs e)
        {
            this.right.BackgroundImage = this.RightImgClick;
        }

        private void right_MouseUp(object sender, MouseEventArgs e)
        {
            this.right.BackgroundImage = this.RightImg;
        }


    }
}
