/*
 * A borderless WinForms login window that checks the user name and password, then watches a login
 * run by other code and closes itself when that login succeeds. A click on the login button
 * validates the input and shows the status strip, then starts backgroundWorker1. The worker loops
 * over the shared UserManager.CurrentUser, reading its Message and LoginState, and pushes each new
 * step to the progress bar through ShowPro. When the loop ends, the completion handler either
 * restores the input row or, on LoginOn, clears the cached instance and closes the form.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.Manager;
using LoginStep = GalraNix.Const.Messages.em_LoginStep;
using FormState = GalraNix.Entity.em_LoginState;

namespace GaldaLix.ComponentUI.Forms
{
    public class LoginForm : Form
    {
        /// <summary>
        /// Built the first time Instance is read and reused after that; the close paths set it back
        /// to null, so the next read builds a fresh form.
        /// </summary>
        static LoginForm _instance = null;
        public static LoginForm Instance { 
            get 
            {
                if (_instance == null) _instance = new LoginForm();
                return _instance; 
            }
        }

        static int progressBarMaxNum  =  100;//进度条最大值
        /// <summary>
        /// Each step adds 100/2 = 50, so the bar is full after the second step is shown.
        /// </summary>
        static int progressStep       = progressBarMaxNum/2;//进度条进度

        /// <summary>
        /// Nothing in this class assigns it; if it is set, DoWork aborts it and clears it after the
        /// polling loop ends.
        /// </summary>
        Thread threadLogin = null;
        /// <summary>
        /// Same signature as ShowPro, so ShowPro can pass itself to Invoke when it is called from
        /// the worker thread.
        /// </summary>
        delegate void ProgressBarShow(int i, string text);//跨线程

        private IContainer components = null;
        private Button btnLogin;
        private CheckBox ckPassword;
        private Panel panel_State;
        private Label lblState;
        private ProgressBar progressBar1;
        private TextBox txtPassword;
        private Label label2;
        private TextBox txtUserName;
        private Panel panel2;
        private Label label1;
        private Button btnSet;
        private Panel panel1;
        private BackgroundWorker backgroundWorker1;
        private PictureBox pictureBox1;

        public LoginForm()
        {
            InitializeComponent();
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {

            Singleton<AppGlobal>.Instance.DraviNixStart();//启动host
            //设置窗体上的ICO
            this.Icon = Singleton<AppGlobal>.Instance.GetFormIcon(Singleton<PathHelper>.Instance.RootImagePath + "Shell\\");

            panel_State.Visible = false;
            panel_State.Enabled = true;//此加载顺序位置为了开调试打开窗口看到面板
            // 286 is panel1 (254) plus panel2 (32), which leaves the 26-pixel status panel out of
            // view.
            this.Height = 286;

            SetControlFocus();
        }

        //窗体上的控件焦点设置
        private void SetControlFocus()
        {
        }

        /// <summary>
        /// 程序为无边框窗体，此处实现windows拖放功能
        /// 调用系列API实现
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void picLogo_MouseDown(object sender, MouseEventArgs e)
        {
            Singleton<WindowsAPI>.Instance.PullFormMove(this.Handle);
        }

        /// <summary>
        /// 登录用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            string check = FormatInput();
            // FormatInput returns null when the input is valid, and a message to show otherwise.
            if(string.IsNullOrEmpty(check))
            {
                panel_State.Visible = true;
                panel2.Enabled = false;
                // Disabling panel2 locks the fields and the login button during the attempt; the
                // extra 26 pixels (286 + 26) bring panel_State into view.
                this.Height = 312;

                var userInfo = InstanceCurrentUser();
                lblState.Text = "正在读取配置...";

                // Set before the worker starts because DoWork takes this value as its starting
                // text and shows it as the first progress step.
                UserManager.CurrentUser.Message = LoginStep.验证配置信息.ToString();
                UserManager.CurrentUser.IsKeepPwd = ckPassword.Checked;

                //登陆后UserInfo中可能包含了服务器上保存的用户信息
                LoginOn(userInfo);
            }
            else
            {
                MessageBox.Show(check);
                return;
            }   
        }//end btnLogin_Click()

        /// <summary>
        /// 特别声明：此“CurrentUser”不是windows当前用户，而是一个OfficeUserInfo的引用
        /// </summary>
        /// <returns>返回一个UserInfo实例，其数据完全由本界面输入</returns>
        private OfficeUserInfo InstanceCurrentUser()
        {
            // Both fields are trimmed the same way as in FormatInput, so a whitespace-only entry
            // never gets this far; only the encoded password is stored.
            return new OfficeUserInfo() 
                    { 
                        UserName = txtUserName.Text.Trim(), 
                        UserPwd = Singleton<AppGlobal>.Instance.Encode(txtPassword.Text.Trim()), 
                        IsKeepPwd = ckPassword.Checked 
                    };
        }

        /// <summary>
        /// 开始登陆
        /// </summary>
        /// <param name="userInfo"></param>
        private void LoginOn(OfficeUserInfo userInfo)
        {
            progressBar1.Maximum = progressBarMaxNum;
            // Value is moved directly by ShowPro, so the built-in step increment is left at 0.
            progressBar1.Step = 0;
            if (!backgroundWorker1.IsBusy)//防止在已经启动后，再次点击“登录”按钮
            {
                backgroundWorker1.RunWorkerAsync(userInfo);//启动异步线程
            }
        }//end LoginOn()

        private string FormatInput()
        {
            // Trim makes input that is only whitespace count as empty.
            if (string.IsNullOrEmpty(this.txtUserName.Text.Trim()) || string.IsNullOrEmpty(this.txtPassword.Text.Trim()))
            {
                return "用户名或密码为空";
            }
            return null;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Clearing the cached instance before Close makes the next Instance read build a new
            // form.
            _instance = null;
            Close();
        }

        /// <summary>
        /// Runs on the worker thread and polls without pausing until the shared user reaches an end
        /// state or cancellation is requested.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            OfficeUserInfo userInfo = (OfficeUserInfo)e.Argument;
            string text = UserManager.CurrentUser.Message;
            ShowPro(progressStep, text.ToString());

            while (true)
            {
                #region progressBar
                // The bar moves only when the message changes while LoginState is Logining; text
                // remembers the last message shown, so a repeated value is not counted twice.
                if (!text.Equals(UserManager.CurrentUser.Message))
                {
                    if (UserManager.CurrentUser.LoginState == FormState.Logining)
                    {
                        text = UserManager.CurrentUser.Message;//更新信息描述
                        this.ShowPro(progressStep, UserManager.CurrentUser.Message.ToString());
                    }
                }
                
                // The loop ends in four cases: LoginOn with the completion message, LogingOut with
                // the failure message, LoginException with any message, or a pending cancel.
                if (UserManager.CurrentUser.LoginState == FormState.LoginOn)
                {
                    if (UserManager.CurrentUser.Message == LoginStep.登录完成.ToString())
                    {
                        //登陆成功
                        break;
                    }
                }
                else if (UserManager.CurrentUser.LoginState == FormState.LogingOut)//login fail
                {
                    if (UserManager.CurrentUser.Message == LoginStep.登录失败.ToString())
                    {
                        MessageBox.Show("用户名或密码错误");
                        break;
                    }
                }
                else if (UserManager.CurrentUser.LoginState == FormState.LoginException)//异常
                {
                    MessageBox.Show(UserManager.CurrentUser.Message);
                    break;
                }

                // Works only because WorkerSupportsCancellation is true; CancelAsync must be
                // called for this flag to be set.
                if (backgroundWorker1.CancellationPending)//根据此属性判断是否停止异步操作
                {
                    e.Cancel = true;
                    break;
                }

                #endregion
            }//end while

            if (threadLogin != null)
            {
                threadLogin.Abort();
                threadLogin = null;
            }

        }//end backgroundWorker1_DoWork

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so it can change the
        /// controls directly. Any end state other than LoginOn, including a cancel, restores the
        /// 286-pixel layout.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //1 complete fail
            if (UserManager.CurrentUser.LoginState != FormState.LoginOn)
            {
                panel_State.Visible = false;
                this.Height = 286;
                panel2.Enabled = true;
            }
            else//The login is complete
            {
                _instance = null;
                Close();
            }
        }

        #region 异步线程中进度条更新时的跨线程处理
        /// <summary>
        /// 进度条动态控件显示
        /// </summary>
        /// <param name="value">step</param>
        /// <param name="text">progressBar1.Text</param>
        private void ShowPro(int value, string text)
        {
            // Calls from the worker thread are sent back to the UI thread through the
            // ProgressBarShow delegate, and the value and text are repeated there.
            if (InvokeRequired)
            {
                LoginForm.ProgressBarShow _show =
                    new ProgressBarShow(ShowPro);
                Invoke(_show, new object[] { value, text });
            }
            else
            {
                // Example with step 50: from 0 the bar goes to 50, then to 100, and any later step
                // gives 100 + 50 > 100, so it stays at 100.
                if ((progressBar1.Value > 100) || (progressBar1.Value + value > 100))
                {
                    progressBar1.Value = 100;
                }
                else
                {
                    progressBar1.Value += value;
                }

                // Each step except the completion step gets the "正在…" wording; the completion text
                // is shown as it is.
                if (!text.Equals(LoginStep.登录完成.ToString()))
                {
                    lblState.Text = string.Format("正在{0}...", text);//此控件中每次存储的都是最新的登陆步骤
                }
                else//LoginStep.登录完成
                {
                    lblState.Text = string.Format("{0}", text);
                }
            }
        }//end ShowPro
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three panels are top-docked, and panel1, added last, docks first, so they stack at Y
        /// 0, 254 and 286. The remember-password box starts checked, and the password box masks its
        /// input.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLogin = new Button();
            this.ckPassword = new CheckBox();
            this.panel_State = new Panel();
            this.lblState = new Label();
            this.progressBar1 = new ProgressBar();
            this.txtPassword = new TextBox();
            this.label2 = new Label();
            this.txtUserName = new TextBox();
            this.panel2 = new Panel();
            this.label1 = new Label();
            this.btnSet = new Button();
            this.panel1 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.backgroundWorker1 = new BackgroundWorker();
            this.panel_State.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLogin
            // 
            this.btnLogin.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnLogin.Location = new Point(515, 6);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(71, 23);
            this.btnLogin.TabIndex = 15;
            this.btnLogin.Text = "登 录";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // ckPassword
            // 
            this.ckPassword.AutoSize = true;
            this.ckPassword.Checked = true;
            this.ckPassword.CheckState = CheckState.Checked;
            this.ckPassword.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.ckPassword.Location = new Point(433, 10);
            this.ckPassword.Name = "ckPassword";
            this.ckPassword.Size = new Size(72, 16);
            this.ckPassword.TabIndex = 14;
            this.ckPassword.Text = "记住密码";
            this.ckPassword.UseVisualStyleBackColor = true;
            // 
            // panel_State
            // 
            this.panel_State.BackColor = Color.Transparent;
            this.panel_State.Controls.Add(this.lblState);
            this.panel_State.Controls.Add(this.progressBar1);
            this.panel_State.Dock = DockStyle.Top;
            this.panel_State.Location = new Point(0, 286);
            this.panel_State.Name = "panel_State";
            this.panel_State.Size = new Size(600, 26);
            this.panel_State.TabIndex = 5;
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new Point(4, 11);
            this.lblState.Name = "lblState";
            this.lblState.Size = new Size(11, 11);
            this.lblState.TabIndex = 1;
            this.lblState.Text = "*";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(1, 3);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(600, 5);
            this.progressBar1.TabIndex = 0;
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = BorderStyle.FixedSingle;
            this.txtPassword.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.txtPassword.Location = new Point(295, 8);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(127, 21);
            this.txtPassword.TabIndex = 13;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new Point(253, 13);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "密码:";
            // 
            // txtUserName
            // 
            this.txtUserName.BorderStyle = BorderStyle.FixedSingle;
            this.txtUserName.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.txtUserName.Location = new Point(120, 8);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(127, 21);
            this.txtUserName.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.Transparent;
            this.panel2.Controls.Add(this.btnLogin);
            this.panel2.Controls.Add(this.ckPassword);
            this.panel2.Controls.Add(this.txtPassword);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.txtUserName);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.btnSet);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 254);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(600, 32);
            this.panel2.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(70, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(47, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "用户名:";
            // 
            // btnSet
            // 
            this.btnSet.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnSet.Location = new Point(10, 7);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new Size(49, 23);
            this.btnSet.TabIndex = 9;
            this.btnSet.Text = "设置";
            this.btnSet.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(600, 254);
            this.panel1.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Location = new Point(581, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(16, 16);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 11F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ActiveBorder;
            this.ClientSize = new Size(600, 310);
            this.Controls.Add(this.panel_State);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "蓝岩插件登陆";
            this.Load += new EventHandler(this.LoginForm_Load);
            this.panel_State.ResumeLayout(false);
            this.panel_State.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
