/*
 * A composite control that stacks an order-queue title strip above an order-queue detail panel and
 * lets the user drag its parent by holding the left button. The constructor creates both panels,
 * points them back at this control and registers them in ControlBases. OnSizeChanged then splits
 * the client area between them. Mouse-down records the grab point, which mouse-move uses to
 * reposition the parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using LorreNor;
using SolveZa.InfoPanel;
namespace SolveZa.Controls
{
    /// <summary>
    /// 队列区域、整体封装
    /// 是价格规则模块中最细的一级控制
    /// </summary>
    internal class CtrlOrderQueueDetail: CtrlCommon
    {
        /// <summary>
        /// 队列内容显示，在上方标题同时显示，不用再设置接口，参考CtrlTransactionTitle
        /// </summary>
        private OrderQueueTitle _titlepanel;
        /// <summary>
        /// Fills the area below the title strip and gets whatever height remains after the header.
        /// </summary>
        private OrderQueueDetail _detailpanel;
        private System.ComponentModel.IContainer components;
        public CtrlOrderQueueDetail()
        {
            InitializeComponent();
            Active = true;
            IsInstanceCreated = true;
            _titlepanel = new OrderQueueTitle();
            _titlepanel.ParentControl = this;
            ControlBases.Add(_titlepanel);
            _detailpanel = new OrderQueueDetail();
            _detailpanel.ParentControl = this;
            ControlBases.Add(_detailpanel);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Header height is 18 pixels scaled for DPI. If it comes out as 27 on a 300-pixel-high
            // control, the title gets rows 0–26 and the detail gets the remaining 273.
            int height_head = QuoteFontManager.Caculate_Dpi_PX(18);
            // These null checks cover a size change that arrives before the constructor has
            // created the panels.
            if (_titlepanel != null)
            {
                _titlepanel.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, height_head);
            }
            if (_detailpanel != null)
            {
                _detailpanel.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + height_head, this.ClientRectangle.Width, this.ClientRectangle.Height - height_head);
            }
        }

        public OrderQueueTitle TitlePanel
        {
            get { return _titlepanel; }
        }


        public OrderQueueDetail Detail
        {
            get { return _detailpanel; }
        }

        /// <summary>
        /// Cursor position at mouse-down, relative to this control, kept as the drag offset.
        /// </summary>
        private System.Drawing.Point mPoint = new Point();

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mPoint.X = e.X;
            mPoint.Y = e.Y;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Pressing at (10,5) with the cursor now at (300,200) places the parent at (290,195),
            // so the grabbed point stays under the cursor.
            if (e.Button == MouseButtons.Left)//判断按下的是否为左键  
            {
                //获取当前鼠标位置  
                Point MousePoint = Control.MousePosition;
                //偏移鼠标按下位置到窗体左上角的距离  
                MousePoint.Offset(-mPoint.X, -mPoint.Y);
                //设置窗体位置  
                this.Parent.Location = MousePoint;
            }
        }

        /// <summary>
        /// Active is cleared before the base teardown runs.
        /// </summary>
        protected override void DoDispose()
        {
            Active = false;
            base.DoDispose();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
