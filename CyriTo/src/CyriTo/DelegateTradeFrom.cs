/*
 * Lets the user open one of the trading clients listed in a JSON file under the app's config
 * directory. The constructor loads that list and acts on its size: with no entries it shows a
 * separate trade-settings window, and with exactly one it launches that entry at once. In both of
 * those cases it clears IsShowForm. It then draws one link per entry, plus help and feedback
 * links, on the drawing board. Clicking a link launches the entry, or, when the program file is
 * gone, drops it from the file and swaps the host window's content for a setup view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using LanraVel;
using DraviNix;
using System.Drawing.Drawing2D;
namespace CyriTo
{
    /// <summary>
    /// Expected to sit inside an EMBaseForm, since linkButton_Click casts Parent to that type to
    /// close it or replace its content.
    /// </summary>
    public class DelegateTradeFrom : UserControl
    {
        private IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Starts true; the constructor sets it false once it has already opened a settings window
        /// or launched the only entry itself.
        /// </summary>
        private bool isShowForm = true;

        /// <summary>
        /// 是否需要显示窗体，若软件未安装则需要显示
        /// </summary>
        public bool IsShowForm
        {
            get { return isShowForm; }
            set { isShowForm = value; }
        }

        /// <summary>
        /// Stays null when the settings file is absent. It is shared by the constructor,
        /// InitializeControls and linkButton_Click, and shrinks when an entry whose program file is
        /// missing is removed.
        /// </summary>
        private List<SetTradeDataClass> installedDic;
        /// <summary>
        /// Top-left of the next link. InitializeControls moves it down 20 pixels per entry, so
        /// afterwards its Y marks the bottom of the list, which is used for the separator, the
        /// footer row and the control's height.
        /// </summary>
        Point linkButtonLocation = new Point(35, 35);

        /// <summary>
        /// 构造函数
        /// </summary>
        public DelegateTradeFrom()
        {
            InitializeComponent();
            // The same relative path is built again in the missing-file branch and in
            // linkButton_Click, so moving the file means changing all three.
            string sSettingPath = Path.Combine(app.ConfigDir, "TradeSetting\\InstalledSoftware.txt");
            if (File.Exists(sSettingPath))
            {
                // A null result from deserialization is handled like an empty list by the check
                // below.
                installedDic = JSONHelper.DeserializeObject<List<SetTradeDataClass>>(File.ReadAllText(sSettingPath));
            }

            if (installedDic == null || installedDic.Count == 0)//一个都没安装就弹出设置交易界面
            {
                EMBaseForm tradeSettingBaseForm = new EMBaseForm(false);
                tradeSettingBaseForm.MaximizeBox = false;
                tradeSettingBaseForm.MinimizeBox = false;
                tradeSettingBaseForm.Text = "交易设置";
                tradeSettingBaseForm.Shell.StartPosition = FormStartPosition.Manual;

                SetTradeForm setTradeForm = new SetTradeForm();
                tradeSettingBaseForm.Controls.Add(setTradeForm);
                tradeSettingBaseForm.ShowInTaskbar = false;
                tradeSettingBaseForm.ClientSize = new Size(676, 546);
                Rectangle workScreen = System.Windows.Forms.Screen.GetWorkingArea(app.MainForm);
                // Centres the window in the main form's working area; e.g. an area at X=0, 1920
                // wide, with a 700-wide window gives X = 0 + (960 - 350) = 610.
                tradeSettingBaseForm.Location = new Point(workScreen.X + (workScreen.Width / 2 - tradeSettingBaseForm.Width / 2), workScreen.Y + (workScreen.Height / 2 - tradeSettingBaseForm.Height / 2));
                tradeSettingBaseForm.Show(Win32Window.GetInstance());
                // Tells the caller not to show this control, because a separate settings window is
                // already up.
                isShowForm = false;
            }
            else if (installedDic.Count == 1)//只安装了一个，直接打开界面
            {
                SetTradeDataClass t = installedDic[0];

                try
                {
                    // Only entries beginning with "https" go to Process.Start as a URL; anything
                    // else, including "http", is treated as a file path.
                    if (t.FullName.StartsWith("https"))//是URL地址
                    {
                        System.Diagnostics.Process.Start(t.FullName);
                    }
                    else//是软件路径
                    {
                        if (File.Exists(t.FullName))//路径存在
                        {
                            System.Diagnostics.Process p = new System.Diagnostics.Process();
                            // The "runas" verb asks for the program to be started elevated.
                            p.StartInfo.Verb = "runas";
                            p.StartInfo.FileName = t.FullName;
                            // Working directory is the folder part of the path; e.g.
                            // C:\Broker\trade.exe gives C:\Broker. A path with no backslash makes
                            // LastIndexOf return -1, Substring throws, and the catch below logs
                            // it.
                            p.StartInfo.WorkingDirectory = t.FullName.Substring(0, t.FullName.LastIndexOf("\\"));
                            p.Start();
                            p.Dispose();
                        }
                        else//软件已被删除
                        {
                            EMBaseForm tradeSettingBaseForm = new EMBaseForm(false);
                            sSettingPath = Path.Combine(app.ConfigDir, "TradeSetting\\InstalledSoftware.txt");
                            // Removes the stale entry and rewrites the whole remaining list, so
                            // the entry is not offered again next time.
                            installedDic.Remove(t);
                            File.WriteAllText(sSettingPath, JSONHelper.SerializeObject(installedDic));
                            tradeSettingBaseForm.Controls.Remove(this);

                            // The setup view receives the removed entry, and the new window takes
                            // the view's size as its client size.
                            TradeSetupMode setTradeForm = new TradeSetupMode(t);
                            setTradeForm.Dock = DockStyle.Fill;
                            tradeSettingBaseForm.ClientSize = setTradeForm.Size;
                            tradeSettingBaseForm.Controls.Add(setTradeForm);

                            Rectangle workScreen = System.Windows.Forms.Screen.GetWorkingArea(app.MainForm);
                            tradeSettingBaseForm.Location = new Point(workScreen.X + (workScreen.Width / 2 - tradeSettingBaseForm.Width / 2), workScreen.Y + (workScreen.Height / 2 - tradeSettingBaseForm.Height / 2));
                          tradeSettingBaseForm.Show(Win32Window.GetInstance());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Launch failures are only logged; construction continues and IsShowForm is
                    // still cleared below.
                    LogWriter.Write("交易", "发生错误:" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
                }
                isShowForm = false;
            }

            // Runs in every case; with no entries it adds nothing, and with one entry that single
            // link is still drawn.
            InitializeControls();
        }

        /// <summary>
        /// 动态创建按钮
        /// </summary>
        private void InitializeControls()
        {
            // With no entries the control keeps its designer layout and gets no footer links.
            if (installedDic != null && installedDic.Count > 0)
            {
                KLinkButton button;
                foreach (SetTradeDataClass s in installedDic)
                {
                    button = new KLinkButton();
                    button.Text = s.Name;
                    // The Tag carries the entry itself, which linkButton_Click reads back and
                    // removes by reference.
                    button.Tag = s;
                    button.ForeColor = Color.FromArgb(118, 0, 0);
                    button.Rectangle = new Rectangle(linkButtonLocation, new Size(70, 20));
                    kDrawingBoard.AddControl(button);
                    button.Click += new ObjectMouseEventHandle(linkButton_Click);
                    linkButtonLocation = new Point(linkButtonLocation.X, linkButtonLocation.Y + 20);
                }

                // Height is the final Y plus 50; e.g. three entries move Y from 35 to 95, giving
                // 145, which leaves room for the footer row at Y+25.
                this.ClientSize = new System.Drawing.Size(520, linkButtonLocation.Y + 50);

                KLine line = new KLine();
                line.FirstPoint = new Point(0, linkButtonLocation.Y);
                // Spans the width current after ClientSize was set just above.
                line.SecondPoint = new Point(this.Width, linkButtonLocation.Y);
                kDrawingBoard.AddControl(line);

                KLinkButton helpButton = new KLinkButton();
                helpButton.Text = "帮助说明";
                helpButton.IsHand = true;
                helpButton.ForeColor = Color.Blue;
                helpButton.Rectangle = new Rectangle(380, linkButtonLocation.Y + 25, 70, 15);
                helpButton.Click += new ObjectMouseEventHandle(helpButton_Click);
                kDrawingBoard.AddControl(helpButton);

                KLinkButton feedBackButton = new KLinkButton();
                feedBackButton.Text = "意见反馈";
                feedBackButton.ForeColor = Color.Blue;
                feedBackButton.Rectangle = new Rectangle(435, linkButtonLocation.Y + 25, 70, 15);
                feedBackButton.Click += new ObjectMouseEventHandle(feedBackButton_Click);
                feedBackButton.IsHand = true;
                kDrawingBoard.AddControl(feedBackButton);

                // Moves the hotline label onto the footer row, keeping its X.
                label1.Location = new Point(label1.Location.X, linkButtonLocation.Y + 25);
            }
        }

        void helpButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // Only one help window exists at a time; clicks while it is open do nothing until
            // Shell_FormClosed clears the shared slot.
            if (TradeSingleClass.HelpDocumentBaseForm == null)
            {
                TradeSingleClass.HelpDocumentBaseForm = new EMBaseForm();
                TradeSingleClass.HelpDocumentBaseForm.Text = "帮助说明";
                TradeSingleClass.HelpDocumentBaseForm.MaximizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.MinimizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.ClientSize = new Size(794, 563);
                TradeSingleClass.HelpDocumentBaseForm.ShowInTaskbar = false;
                HelpDocumentForm HelpDocumentBaseForm = new HelpDocumentForm();
                TradeSingleClass.HelpDocumentBaseForm.Controls.Add(HelpDocumentBaseForm);
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed += new FormClosedEventHandler(Shell_FormClosed);
                Rectangle workScreen = System.Windows.Forms.Screen.GetWorkingArea(this);
                TradeSingleClass.HelpDocumentBaseForm.Location = new Point(workScreen.X + (workScreen.Width / 2 - TradeSingleClass.HelpDocumentBaseForm.Width / 2), workScreen.Y + (workScreen.Height / 2 - TradeSingleClass.HelpDocumentBaseForm.Height / 2));
                TradeSingleClass.HelpDocumentBaseForm.Show(this);
            }
        }

        /// <summary>
        /// 需求直通车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void feedBackButton_Click(object sender, ObjectMouseEventArgs e)
        {
            string sUrl = "http://feedback.example/user/subway.aspx";
            Size serviceSize = System.Windows.Forms.Screen.GetWorkingArea(this).Size;
            Size formSize = new Size(648, 343);
            // Centres using only the working area's size, not its offset, unlike the other windows
            // here.
            Point point = new Point(serviceSize.Width / 2 - formSize.Width / 2, serviceSize.Height / 2 - formSize.Height / 2);
            ClientCallBack.GetInstance().UIService.OpenWebWindow(point, formSize, false, false, false, false, "需求直通车", sUrl, false);
        }

        void Shell_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This handler serves both shared slots; on any close it unhooks and clears whichever
            // slots are set, so closing one window clears both references if both are set.
            if (TradeSingleClass.FeedBackBaseForm != null)
            {
                TradeSingleClass.FeedBackBaseForm.Shell.FormClosed -= new FormClosedEventHandler(Shell_FormClosed);
                TradeSingleClass.FeedBackBaseForm = null;
            }

            if (TradeSingleClass.HelpDocumentBaseForm != null)
            {
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed -= new FormClosedEventHandler(Shell_FormClosed);
                TradeSingleClass.HelpDocumentBaseForm = null;
            }
        }

        void linkButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // Null when the host is not an EMBaseForm; then a launched program leaves nothing to
            // close, and a missing file does nothing.
            EMBaseForm tradeSettingBaseForm = this.Parent as EMBaseForm;
            SetTradeDataClass scd = e.Control.Tag as SetTradeDataClass;
            string fullName = scd.FullName;

            // URLs return right away, and the host window stays open.
            if (fullName.StartsWith("https"))//是URL地址
            {
                System.Diagnostics.Process.Start(fullName);
                return;
            }

            if (File.Exists(fullName))//是软件路径
            {
                try
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.Verb = "runas";
                    p.StartInfo.FileName = fullName;
                    // An exception from Substring or Start is logged by the catch below and the
                    // window stays open.
                    p.StartInfo.WorkingDirectory = fullName.Substring(0, fullName.LastIndexOf("\\"));
                    p.Start();
                    p.Dispose();
                }
                catch (Exception ex)
                {
                    LogWriter.Write("交易", "发生错误:" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
                    return;
                }
                // The host window closes only after a successful start, because the catch returns
                // first.
                if (tradeSettingBaseForm != null)
                    tradeSettingBaseForm.Close();
                return;
            }

            // Reached when the path is neither a URL nor an existing file.
            if (tradeSettingBaseForm != null)
            {
                string sSettingPath = Path.Combine(app.ConfigDir, "TradeSetting\\InstalledSoftware.txt");
                installedDic.Remove(scd);
                File.WriteAllText(sSettingPath, JSONHelper.SerializeObject(installedDic));
                // This control is removed from the host and replaced by the setup view, with the
                // host resized to fit it.
                tradeSettingBaseForm.Controls.Remove(this);

                TradeSetupMode setTradeForm = new TradeSetupMode(scd);
                setTradeForm.Dock = DockStyle.Fill;
                tradeSettingBaseForm.ClientSize = setTradeForm.Size;
                tradeSettingBaseForm.Controls.Add(setTradeForm);
            }
        }

        private IContainer components;
        private KDrawingBoard kDrawingBoard;
        private Label label1;
        private Label label2;

        /// <summary>
        /// Disposing the base control also disposes the child controls added in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the drawing board fills the control and label2 is the heading at the
        /// top. InitializeControls later moves label1 and resizes the control to fit the entries.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.kDrawingBoard = new KDrawingBoard();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(150, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "免费服务热线 : 400-000-0000";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(31, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(226, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "请直接点击您所需要打开的券商交易端";
            // 
            // kDrawingBoard
            // 
            this.kDrawingBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kDrawingBoard.Location = new System.Drawing.Point(0, 0);
            this.kDrawingBoard.Name = "kDrawingBoard";
            this.kDrawingBoard.Size = new System.Drawing.Size(520, 150);
            this.kDrawingBoard.TabIndex = 1;
            // 
            // DelegateTradeFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.kDrawingBoard);
            this.Name = "DelegateTradeFrom";
            this.Size = new System.Drawing.Size(520, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
