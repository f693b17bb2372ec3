/*
 * Provides a progress dialog for work that runs on another thread, plus a plain holder for a form,
 * an object and parameters to hand to a thread. The worker calls SetupThread or SetProgressRange,
 * which block until the form has loaded. It then reports through SetDisplayText, Increment and
 * StepTo, each passed to the UI thread with Control.Invoke and run there by a private Do* method.
 * Progress updates rewrite the window caption with a percentage and show a value/maximum counter.
 * Closing the form, including through Cancel when it is shown modally, sets an event that the
 * worker polls through IsAborting and turns End into a no-op.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 说明：
    /// 1.DoIncrement修改进度条的进度,增量
    ///   SetDisplayText修改进度提示文字
    /// 2.需要在各个线程中引用该窗体
    /// </summary>
    public class ThreadDialogWithProcess : Form
    {
        private Label lblProcessTitleMsg;
        private Label lblProcessMsg;
        private ProgressBar progressBar;
        private Button btnCancel;
        private Label lblIndicate;
        /// <summary>
        /// OnClosing clears this flag, so End does not try to close a form that is already closing.
        /// </summary>
        private bool _requiresClose = true;
        /// <summary>
        /// Signalled once the form starts closing; nothing here resets it, so IsAborting stays true
        /// afterwards.
        /// </summary>
        private ManualResetEvent abortResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Signalled in OnLoad; the setup methods wait on it so that Invoke is not called before
        /// the window exists.
        /// </summary>
        private ManualResetEvent initResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// DoSetRange captures the caption here, and UpdateStatusText appends the percentage to it;
        /// before a range is set, the caption loses its original text on the first progress update.
        /// </summary>
        private String title = "";
        private IContainer components = null;

        #region 委托相关

        /// <summary>
        /// These signatures match the Do* methods, so each can be passed to Invoke with an object
        /// array of arguments.
        /// </summary>
        public delegate void RangeInvoker(int minimum, int maximum);

        public delegate void SetTextInvoker(string text);

        public delegate void IncrementInvoker(int val);

        public delegate void StepToInvoker(int val);

        #endregion

        /// <summary>
		/// 构造
		/// </summary>
        public ThreadDialogWithProcess()
        {
            InitializeComponent();
            // Set after InitializeComponent, these make the form a centred, fixed-size dialog
            // without maximize or minimize buttons.
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        #region 一些公共方法

        /// <summary>
		/// 时候中断了线程，如果中断了线程，你就可以跳出线程方法了
		/// </summary>
        public bool IsAborting
        {
            get
            {
                // A zero timeout tests the event without blocking, so the worker can poll this
                // inside its loop.
                return abortResetEvent.WaitOne(0, false);
            }
        }

        /// <summary>
		/// 必须先这样初始化，然后才能调用其它方法
		/// </summary>
		/// <param name="minimum">进度条的最小值</param>
		/// <param name="maximum">进度条的最大值</param>
        public void SetupThread(int minimum, int maximum)
        {
            // Must be called from the worker thread: on the UI thread before the form loads, this
            // wait would never end.
            initResetEvent.WaitOne();

            Invoke(new RangeInvoker(DoSetup), new object[] { minimum, maximum });
        }

        public void SetupThread()
        {
            initResetEvent.WaitOne();

            Invoke(new MethodInvoker(DoSetup));
        }

        /// <summary>
        /// 设置进度条的取值范围
        /// </summary>
        /// <param name="minimum">进度条的最小值</param>
        /// <param name="maximum">进度条的最大值</param>
        public void SetProgressRange(int minimum, int maximum)
        {
            initResetEvent.WaitOne();
            Invoke(new RangeInvoker(DoSetRange), new Object[] { minimum, maximum });
        }

        /// <summary>
		/// 设置要显示的内容
		/// </summary>
		/// <param name="text">要显示的文本</param>
        public void SetDisplayText(string text)
        {
            // Unlike the setup methods, this does not wait on initResetEvent, so the window handle
            // must already exist, as it does once SetupThread has returned.
            Invoke(new SetTextInvoker(DoSetText), new Object[] { text });
        }

        /// <summary>
        /// 进度条增量
        /// </summary>
        /// <param name="val"></param>
        public void Increment(int val)
        {
            Invoke(new IncrementInvoker(DoIncrement), new Object[] { val });
        }

        /// <summary>
		/// 进度条进度
		/// </summary>
		/// <param name="val"></param>
        public void StepTo(int val)
        {
            Invoke(new StepToInvoker(DoStepTo), new Object[] { val });
        }

        /// <summary>
		/// 结束并且关闭该窗口
		/// </summary>
        public void End()
        {
            // Skipped once closing has begun, so the form is not closed a second time after Cancel
            // or the close box.
            if (_requiresClose)
                Invoke(new MethodInvoker(DoEnd));
        }

        #endregion

        #region 委托的方法集
        /// <summary>
		/// 设置显示的内容
		/// </summary>
		/// <param name="text">要显示的内容</param>
        private void DoSetText(string text)
        {
            lblProcessMsg.Text = text;
        }

        /// <summary>
        /// 进度条增量
        /// </summary>
        /// <param name="val"></param>
        private void DoIncrement(int val)
        {
            // ProgressBar.Increment keeps the value between Minimum and Maximum, whereas DoStepTo
            // assigns Value directly and throws for a value outside that range.
            progressBar.Increment(val);
            UpdateStatusText();
        }

        /// <summary>
        /// 进度条进度
        /// </summary>
        /// <param name="val"></param>
        private void DoStepTo(int val)
        {
            progressBar.Value = val;
            UpdateStatusText();
        }

        private void DoSetup(int minimum, int maximum)
        {
            DoSetup();
            DoSetRange(minimum, maximum);
        }

        private void DoSetup()
        {
            // Enables Cancel so the user can stop the work once it has been set up.
            btnCancel.Enabled = true;
        }

        private void DoSetRange(int minimum, int maximum)
        {
            progressBar.Minimum = minimum;
            progressBar.Maximum = maximum;
            // Resets progress to the start; for example, a range of 0..200 gives the counter
            // 0/200.
            progressBar.Value = minimum;
            lblIndicate.Text = String.Format("{0}/{1}", minimum, maximum);
            // Stores the current caption as the base for the percentage suffix; calling this again
            // after progress updates captures a caption that already carries a suffix.
            title = Text;
        }

        private void DoEnd()
        {
            Close();
        }
        #endregion

        /// <summary>
		/// 更新进度条的状态，
		/// </summary>
        private void UpdateStatusText()
        {
            // Percentage is Value*100/(Max-Min), e.g. 30*100/(100-0)=30%. It does not subtract
            // Minimum from Value, and it shows 100% when Min equals Max.
            int range = progressBar.Maximum - progressBar.Minimum;
            Text = title + String.Format(" - {0}% 已完成", range == 0 ? 100 : (progressBar.Value * 100) / range);
            // The counter shows the raw value against Maximum, for example 30/100, without
            // subtracting Minimum.
            lblIndicate.Text = String.Format("{0}/{1}", progressBar.Value, progressBar.Maximum);
        }

        /// <summary>
		/// 中断线程
		/// </summary>
        private void AbortThreadWork()
        {
            abortResetEvent.Set();
        }

        /// <summary>
		/// 完成窗体显示后 被触发
		/// </summary>
		/// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Signalled before base.OnLoad, so waiting worker threads are released before any Load
            // handlers run.
            initResetEvent.Set();
            base.OnLoad(e);
        }

        /// <summary>
		/// 关闭窗口前触发
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
        {
            // Runs before base.OnClosing, so the End guard and the abort signal are both set
            // before any Closing handlers run.
            _requiresClose = false;
            AbortThreadWork();
            base.OnClosing(e);
        }

        /// <summary>
		/// 点击取消 随之发生的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, assigning DialogResult closes it, which
            // reaches OnClosing and signals the abort.
            DialogResult = DialogResult.Cancel;
        }

        #region 初始化界面
        /// <summary>
		/// 单成垃圾回收
		/// </summary>
		/// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
		/// 初始化
		/// </summary>
        private void InitializeComponent()
        {
            this.lblProcessTitleMsg = new System.Windows.Forms.Label();
            this.lblProcessMsg = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblIndicate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblProcessTitleMsg
            // 
            this.lblProcessTitleMsg.AutoSize = true;
            this.lblProcessTitleMsg.Location = new System.Drawing.Point(12, 9);
            this.lblProcessTitleMsg.Name = "lblProcessTitleMsg";
            this.lblProcessTitleMsg.Size = new System.Drawing.Size(101, 12);
            this.lblProcessTitleMsg.TabIndex = 0;
            this.lblProcessTitleMsg.Text = "开始执行操作....";
            this.lblProcessTitleMsg.Visible = false;
            // 
            // lblProcessMsg
            // 
            this.lblProcessMsg.AutoSize = true;
            this.lblProcessMsg.Location = new System.Drawing.Point(21, 10);
            this.lblProcessMsg.Name = "lblProcessMsg";
            this.lblProcessMsg.Size = new System.Drawing.Size(0, 12);
            this.lblProcessMsg.TabIndex = 1;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(16, 36);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(452, 23);
            this.progressBar.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(393, 86);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblIndicate
            // 
            this.lblIndicate.AutoSize = true;
            this.lblIndicate.Location = new System.Drawing.Point(407, 68);
            this.lblIndicate.Name = "lblIndicate";
            this.lblIndicate.Size = new System.Drawing.Size(0, 12);
            this.lblIndicate.TabIndex = 4;
            // 
            // ThreadDialogWithProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 116);
            this.Controls.Add(this.lblIndicate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblProcessMsg);
            this.Controls.Add(this.lblProcessTitleMsg);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "ThreadDialogWithProcess";
            this.Text = "操作提示";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }

    /// <summary>
    /// 线程传递参数
    /// </summary>
    public class ThreadInfoClass
    {
        /// <summary>
        /// A plain holder passed as a single thread argument; nothing here reads or interprets its
        /// members.
        /// </summary>
        private System.Windows.Forms.Form showForm;
        private Object obj;
        private Object _params;

        /// <summary>
        /// 窗体
        /// </summary>
        public System.Windows.Forms.Form ShowForm
        {
            get
            {
                return showForm ;
            }
            set
            {
                showForm = value;
            }
        }

        /// <summary>
        /// 任意对象
        /// </summary>
        public Object Obj 
        {
            get
            {
                return obj;
            }
            set
            {
                obj = value;
            }
        }

        /// <summary>
        /// 参数对象
        /// </summary>
        public Object Params
        {
            get
            {
                return _params;
            }
            set
            {
                _params = value;
            }
        }
    }
}
