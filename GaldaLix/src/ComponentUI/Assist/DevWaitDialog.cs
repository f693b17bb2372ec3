/*
 * Shows a small DevExpress wait form during long work, with a close image that raises CloseDialog
 * and drag-to-move by mouse. Worker code pushes updates through DoInvoke, which marshals the
 * delegate onto the form's thread only while its handle exists and it isn't disposed. The
 * constructors give the base form a 250 by 60 size, then InitializeComponent sets the client size
 * to 250 by 84 and centers the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using GaldaLix.Component;

namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 开启新线程执行操作时调用此等待框避免等待时界面冻结
    /// 调用时采用初始化、调用、关闭等待窗口的方式刷新显示
    /// 通过自定义方法DoInvoke绘制窗体防止界面冻住
    /// </summary>
    public class DevWaitDialog : DevExpress.Utils.WaitDialogForm
    {
        /// <summary>
        /// Static, so a title passed to the one-argument constructor becomes the title of every
        /// dialog later built with the parameterless constructor.
        /// </summary>
        private static string _title = "正在执行，请等待...";
        private bool _canMove = false;
        private int _currentX;
        private int _currentY;
        private System.Windows.Forms.PictureBox btnClose;
        private EventHandler _closeDialog;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        /// <summary>
        /// Size(Point) takes width from X and height from Y, giving 250 by 60.
        /// </summary>
        private static readonly Size WinSize = new Size(new Point(250, 60));

        #region 构造函数 / 析构函数
        /// <summary>
        /// 初始化窗体对象
        /// </summary>
        public DevWaitDialog()
            : base("", _title, WinSize)
        {
            // Starts hidden; callers show it with SetVisible.
            this.Visible = false;
            InitializeComponent();
        }

        /// <summary>
        /// 初始化窗体对象
        /// </summary>
        /// <param name="title"></param>
        public DevWaitDialog(string title)
            : base("初始化...", title, WinSize)
        {
            this.Visible = false;
            _title = title;
            InitializeComponent();
        }

        /// <summary>
        /// 初始化窗体对象
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="title"></param>
        public DevWaitDialog(string caption, string title)
            : base(caption, title, WinSize)
        {
            InitializeComponent();
        }
        #endregion

        #region 事件声明
        public event EventHandler CloseDialog
        {
            add
            {
                _closeDialog += value;
            }
            remove
            {
                _closeDialog -= value;
            }
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// A click only notifies subscribers; the form itself is not closed here.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (_closeDialog != null)
            {
                _closeDialog(sender, e);
            }
        }
        #endregion

        #region 对象方法
        //实现鼠标控制窗体移动
        private void DevWaitDialog_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the press offset inside the form so MouseMove keeps that point under the
            // cursor. For example, a press at (30,10) with the cursor at screen (500,400) places
            // the form at (470,390).
            _currentX = e.X;
            _currentY = e.Y;
            _canMove = true;
        }

        private void DevWaitDialog_MouseMove(object sender, MouseEventArgs e)
        {
            if (_canMove)
            {
                this.Location = new Point(Control.MousePosition.X - _currentX, Control.MousePosition.Y - _currentY);
            }
        }

        private void DevWaitDialog_MouseUp(object sender, MouseEventArgs e)
        {
            _canMove = false;
        }

        public void DoInvoke(Delegate method, params object[] asgs)
        {
            // Invoke throws when no handle exists, so calls made before the form has a handle or
            // after disposal are dropped without error.
            if (this.IsHandleCreated && !this.IsDisposed)
                this.Invoke(method, asgs);
        }

        public void SetVisible(bool bflag)
        {
            this.Visible = bflag;
        }

        private void btnClose_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            this.btnClose.Image = null;
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnClose = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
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

        private System.ComponentModel.IContainer components = null;
    }
}
