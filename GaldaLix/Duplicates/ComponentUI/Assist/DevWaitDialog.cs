/*
 * Shows a DevExpress wait dialog of fixed size with a small close picture box in its top-right
 * corner, which the user can drag by pressing and moving the mouse anywhere on the form. The three
 * form mouse handlers share the grab offset and a move flag, so the form follows the pointer only
 * between a MouseDown and the next MouseUp. Clicking the picture box raises CloseDialog to its
 * subscribers instead of closing the form. Other threads can run code on the form through
 * DoInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;


namespace GaldaLix.ComponentUI.Assist
{
    public class DevWaitDialog : DevExpress.Utils.WaitDialogForm
    {
        /// <summary>
        /// Static, so a title passed to the one-argument constructor replaces it for every later
        /// parameterless construction.
        /// </summary>
        private static string _title = "正在执行，请等待...";
        private static readonly Size WinSize = new Size(new Point(250, 60));

        private System.ComponentModel.IContainer components;
        private LabelControl labelControl1;
        private System.Windows.Forms.PictureBox btnClose;

        /// <summary>
        /// Starts hidden, with an empty caption and the shared default title; SetVisible(true)
        /// shows it.
        /// </summary>
        public DevWaitDialog()
            : base("", _title, WinSize)
        {
            //默认关闭
            Visible = false;
            InitializeComponent();
        }
        public DevWaitDialog(string title)
            : base("初始化...", title, WinSize)
        {
            //默认关闭
            Visible = false;
            _title = title;
            InitializeComponent();
        }
        /// <summary>
        /// Unlike the other two constructors, this one leaves Visible at its base-class value.
        /// </summary>
        public DevWaitDialog(string caption, string title)
            : base(caption, title, WinSize)
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        ///  </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnClose = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.SuspendLayout();
           
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.ImageLocation = "";
            this.btnClose.Location = new System.Drawing.Point(234, 1);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(14, 13);
            this.btnClose.TabIndex = 2;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseHover += new System.EventHandler(this.btnClose_MouseHover);
            this.btnClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseUp);
            // 
            // DevWaitDialog
            // 
            this.ClientSize = new System.Drawing.Size(250, 84);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.Add(this.btnClose);
            this.Name = "DevWaitDialog";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DevWaitDialog_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DevWaitDialog_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DevWaitDialog_MouseUp);
            this.Controls.SetChildIndex(this.btnClose, 0);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region 私有变量
        /// <summary>
        /// Cursor position inside the form at MouseDown, subtracted from the screen cursor position
        /// while dragging so the grabbed point stays under the pointer.
        /// </summary>
        private int _currentX;
        private int _currentY;
        private bool _canMove;
        private EventHandler _closeDialog;

        #region 事件
        public event EventHandler CloseDialog
        {
            add { _closeDialog += value; }
            remove { _closeDialog -= value; }
        }
        #endregion

        /// <summary>
        /// Passes the picture box as sender; with no subscribers the click does nothing.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (_closeDialog != null)
            {
                _closeDialog(sender, e);
            }
        }

        #endregion

        #region 鼠标定位问题

        private void DevWaitDialog_MouseDown(object sender, MouseEventArgs e)
        {
            _currentX = e.X;
            _currentY = e.Y;
            _canMove = true;
        }

        private void DevWaitDialog_MouseMove(object sender, MouseEventArgs e)
        {
            if (_canMove)
            {
                // For example, grabbing at (30, 10) with the cursor at screen point (500, 300)
                // moves the form to (470, 290).
                this.Location = new Point(Control.MousePosition.X - _currentX, Control.MousePosition.Y - _currentY);
            }
        }

        private void DevWaitDialog_MouseUp(object sender, MouseEventArgs e)
        {
            _canMove = false;
        }

        #endregion

        /// <summary>
        /// 跨线程问题调用
        /// </summary>
        /// <param name="method"></param>
        /// <param name="asgs"></param>
        public void DoInvoke(Delegate method, params object[] asgs)
        {
            // Invoke runs the delegate synchronously on the thread that owns the handle; before
            // the handle exists or after disposal the call is skipped.
            if (IsHandleCreated && !IsDisposed)
            {
                Invoke(method, asgs);
            }
        }


        /// <summary>
        /// 功能：设置窗口样式
        /// 参数：true,显示窗口 false:隐藏窗口
        /// </summary>
        /// <param name="bflag"></param>
        public void SetVisible(bool bflag)
        {
            Visible = bflag;
        }

        private void btnClose_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            // Removes the picture when the pointer leaves; the hover and mouse-up handlers below
            // are empty.
            this.btnClose.Image = null;
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
        }
    }
}
