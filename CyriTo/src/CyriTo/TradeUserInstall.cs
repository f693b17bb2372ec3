/*
 * A wizard step that takes either a local program path or an https site address from textBox1,
 * checks it, and stores it. In dialog mode with a caller-supplied record, the trimmed text goes
 * into that record's FullName and the host form closes. Otherwise the record held in Tag is
 * appended to a JSON list in the config folder, and the host form swaps this control for a success
 * view. The constructor draws the Next and Exit buttons, a divider line and the help and feedback
 * links on kDrawingBoard and wires them to the handlers. checkBox1 switches between path mode and
 * web mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using LanraVel;
using DraviNix;

namespace CyriTo
{
    public class TradeUserInstall : UserControl
    {
        /// <summary>
        /// Record taken from Tag when saving to the settings file; its Name is passed to the
        /// success view.
        /// </summary>
        private SetTradeDataClass dataClass;
        /// <summary>
        /// Caller-owned record that only receives FullName when isDialog is true.
        /// </summary>
        private SetTradeDataClass updatedData;
        private bool isDialog = true;
        /// <summary>
        /// Resolved when the field is initialised; supplies AppDir for browsing and ConfigDir for
        /// the settings file.
        /// </summary>
        private IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Hosts the owner-drawn buttons, line and links; it is docked Fill and added last, so it
        /// sits behind the standard controls.
        /// </summary>
        private KDrawingBoard kDrawingBoard;
        private IContainer components;
        private Label label1;
        public TextBox textBox1;
        private Label label2;
        private CheckBox checkBox1;
        private DevExpress.XtraEditors.SimpleButton button;

        /// <summary>
        /// 交易用于安装向导界面构造函数
        /// </summary>
        /// <param name="isDialog"></param>
        /// <param name="updatedData"></param>
        public TradeUserInstall(bool isDialog, SetTradeDataClass updatedData)
        {
            // Must run first, because kDrawingBoard is created inside InitializeComponent and is
            // used by every AddControl call below.
            this.InitializeComponent();
            this.isDialog = isDialog;
            this.updatedData = updatedData;
            KButton button1 = new KButton();
            button1.Text = "下一步";
            // Fixed pixel positions fitted to the 611x191 layout; Next sits at x 346 and Exit at x
            // 476 on the same row.
            button1.Rectangle = new Rectangle(346, 127, 96, 23);
            button1.Click += new ObjectMouseEventHandle(this.kOKButton_Click);
            this.kDrawingBoard.AddControl(button1);
            KButton button2 = new KButton();
            button2.Text = "退出";
            button2.Rectangle = new Rectangle(476, 127, 96, 23);
            button2.Click += new ObjectMouseEventHandle(this.kCancelButton_Click);
            this.kDrawingBoard.AddControl(button2);
            KLine kline1 = new KLine();
            kline1.FirstPoint = new Point(0, 105);
            // Width is read here, after InitializeComponent has sized the control to 611, so the
            // line spans the full initial width at y 105.
            kline1.SecondPoint = new Point(this.ClientSize.Width, 105);
            this.kDrawingBoard.AddControl(kline1);
            //添加帮助和意见反馈提示
            KLinkButton kHelpButton = new KLinkButton();
            kHelpButton.Text = "帮助说明";
            kHelpButton.ForeColor = Color.Blue;
            kHelpButton.Rectangle = new Rectangle(427, 163, 60, 15);
            kHelpButton.IsHand = true;
            kHelpButton.Click += new ObjectMouseEventHandle(helpButton_Click);
            this.kDrawingBoard.AddControl(kHelpButton);
            KLinkButton kFeedBackButton = new KLinkButton();
            kFeedBackButton.Text = "意见反馈";
            kFeedBackButton.ForeColor = Color.Blue;
            kFeedBackButton.Rectangle = new Rectangle(486, 163, 60, 15);
            kFeedBackButton.IsHand = true;
            kFeedBackButton.Click += new ObjectMouseEventHandle(feedBackButton_Click);
            this.kDrawingBoard.AddControl(kFeedBackButton);
        }

        /// <summary>
        /// 意见反馈
        /// </summary>
        void feedBackButton_Click(object sender, ObjectMouseEventArgs e)
        {
            string strUrlFeedBack = "http://app.vendor.example/user/subway.aspx";
            // Working area of the screen that holds this control, excluding the taskbar.
            System.Drawing.Size workingSize = Screen.GetWorkingArea(this).Size;
            System.Drawing.Size webSize = new System.Drawing.Size(648, 343);
            // Half the working size minus half the window size; on a 1920x1040 area this gives
            // (960-324, 520-171) = (636, 349).
            Point pt = new Point(workingSize.Width / 2 - webSize.Width / 2, workingSize.Height / 2 - webSize.Height / 2);
            ClientCallBack.GetInstance().UIService.OpenWebWindow(pt, webSize, false, false, false, false, "需求直通车", strUrlFeedBack, false);
        }

        /// <summary>
        /// 帮助说明
        /// </summary>
        void helpButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // Keeps one shared help window; clicking again while it is open does nothing.
            if (TradeSingleClass.HelpDocumentBaseForm == null)
            {
                TradeSingleClass.HelpDocumentBaseForm = new EMBaseForm();
                TradeSingleClass.HelpDocumentBaseForm.Text = "帮助说明";
                TradeSingleClass.HelpDocumentBaseForm.MaximizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.MinimizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.ClientSize = new System.Drawing.Size(794, 563);
                TradeSingleClass.HelpDocumentBaseForm.BackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"Trading\help.jpg", new System.Drawing.Point(0, 0), new System.Drawing.Size(794, 563));
                TradeSingleClass.HelpDocumentBaseForm.ShowInTaskbar = false;
                HelpDocumentForm helpDocumentForm = new HelpDocumentForm();
                TradeSingleClass.HelpDocumentBaseForm.Controls.Add(helpDocumentForm);
                // Clears the static reference when the window closes, so the next click can build
                // a new one.
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed += new FormClosedEventHandler(Shell_FormClosed);
                System.Drawing.Rectangle screen = System.Windows.Forms.Screen.GetWorkingArea(this);
                // Centres the form inside the working area, including its offset; an 800-wide form
                // on a 1920-wide area at x 0 lands at x 560.
                TradeSingleClass.HelpDocumentBaseForm.Location = new System.Drawing.Point(screen.X + screen.Width / 2 - TradeSingleClass.HelpDocumentBaseForm.Width / 2, screen.Y + screen.Height / 2 - TradeSingleClass.HelpDocumentBaseForm.Height / 2);
                TradeSingleClass.HelpDocumentBaseForm.Show(this);
            }
        }

        /// <summary>
        /// 页面关闭事件
        /// </summary>
        void Shell_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears both shared references whatever form raised the event, unhooking the handler
            // before dropping each reference.
            if (TradeSingleClass.FeedBackBaseForm != null)
            {
                TradeSingleClass.FeedBackBaseForm.Shell.FormClosed -= Shell_FormClosed;
                TradeSingleClass.FeedBackBaseForm = null;
            }

            if (TradeSingleClass.HelpDocumentBaseForm != null)
            {
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed -= Shell_FormClosed;
                TradeSingleClass.HelpDocumentBaseForm = null;
            }
        }

        /// <summary>
        /// 数据浏览
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // An existing file in the box opens the dialog in that file's folder with the file
            // preselected; anything else starts in the app directory.
            if (File.Exists(textBox1.Text.Trim()))
            {
                dlg.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(textBox1.Text.Trim()));
                dlg.FileName = textBox1.Text.Trim();
            }
            else
            {
                dlg.InitialDirectory = app.AppDir;
                dlg.FileName = app.AppDir;
            }

            // Only OK writes back; cancelling leaves the box unchanged.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = dlg.FileName;
            }
        }

        private void kCancelButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // Closes only when hosted directly in an EMBaseForm; in any other parent this click
            // has no effect.
            EMBaseForm baseForm = this.Parent as EMBaseForm;
            if (baseForm != null)
            {
                baseForm.DialogResult = DialogResult.Cancel;
                baseForm.Close();
            }
        }

        private void kOKButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // Tests the untrimmed text, so whitespace-only input passes here and is caught by the
            // mode checks below.
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                MessageBox.Show("安装目录不能为空");
            }
            else
            {
                if (checkBox1.Checked)
                {
                    bool canParseUrl = true;
                    Uri siteUrl = null;
                    try
                    {
                        siteUrl = new Uri(textBox1.Text.Trim());
                    }
                    catch
                    {
                        MessageBox.Show("您输入的网址不正确请检查，需Https开头。");
                        canParseUrl = false;
                    }
                    finally
                    {
                        if (siteUrl != null)
                            siteUrl = null;
                    }

                    if (!textBox1.Text.Trim().StartsWith("https") || !canParseUrl)
                    {
                        MessageBox.Show("您输入的网址不正确请检查，需Https开头。");
                        return;
                    }
                }
                else
                {
                    // Path mode: the trimmed text must name an existing file; a folder path fails
                    // this check.
                    if(!File.Exists(textBox1.Text.Trim()))
                    {
                        MessageBox.Show("您输入的路径不存在, 请重新输入");
                        return;
                    }
                }
                
                // Edit mode writes only to the caller's record and leaves DialogResult unset on
                // the host form.
                if (isDialog && updatedData != null)
                {
                    updatedData.FullName = textBox1.Text.Trim();
                    EMBaseForm theForm = this.Parent as EMBaseForm;
                    if (theForm != null)
                    {
                        theForm.Close();
                    }
                }
                else
                {
                    //写入本地文件
                    string filePath = Path.Combine(app.ConfigDir, @"TradeSetting\InstalledSoftware.txt");
                    // Starts from an empty list, so a missing settings file results in a new file
                    // holding one entry.
                    List<SetTradeDataClass> deserializeObject = new List<SetTradeDataClass>();
                    if (File.Exists(filePath))
                    {
                        // The whole file is read as a JSON array of records; content that
                        // deserialises to null is handled below.
                        deserializeObject = JSONHelper.DeserializeObject<List<SetTradeDataClass>>(File.ReadAllText(filePath));
                    }
                    // Nothing is written unless Tag holds the record to save.
                    if (this.Tag != null)
                    {
                        dataClass = this.Tag as SetTradeDataClass;
                        // Both branches set FullName and append. No existing entry is matched or
                        // replaced, so saving the same record twice stores it twice.
                        if (deserializeObject != null)
                        {
                            dataClass.FullName = textBox1.Text.Trim();
                            deserializeObject.Add(dataClass);
                        }
                        else
                        {
                            if (deserializeObject == null)
                            {
                                deserializeObject = new List<SetTradeDataClass>();
                            }
                            dataClass.FullName = textBox1.Text.Trim();
                            deserializeObject.Add(dataClass);
                        }
                        // Rewrites the whole file with the merged list.
                        File.WriteAllText(filePath, JSONHelper.SerializeObject(deserializeObject));
                    }

                    // Replaces this control with the success view in the same host form and
                    // resizes the form to fit it.
                    EMBaseForm theForm = this.Parent as EMBaseForm;
                    if (theForm != null)
                    {
                        theForm.Text = "设置成功";
                        theForm.Controls.Remove(this);
                        SetTradeSuccessForm oSetTradeSuccessForm = new SetTradeSuccessForm(dataClass.Name);
                        theForm.Controls.Add(oSetTradeSuccessForm);
                        theForm.ClientSize = oSetTradeSuccessForm.Size;
                    }
                }
            }
        }

        /// <summary>
        /// 输入网址
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Web mode relabels the field and disables browsing; the current text is kept when
            // switching modes.
            if (checkBox1.Checked)
            {
                label1.Text = "网站地址:";
                button.Enabled = false;
            }
            else
            {
                label1.Text = "安装目录:";
                button.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the controls are added in order, and kDrawingBoard is added last, so it
        /// is drawn beneath the label, text box, checkbox and browse button.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button = new DevExpress.XtraEditors.SimpleButton();
            this.kDrawingBoard = new CyriTo.KDrawingBoard();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(
                45,
                60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(
                59,
                12);
            this.label1.TabIndex = 0;
            this.label1.Text = "安装目录:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(
                110,
                57);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(
                332,
                21);
            this.textBox1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(
                220,
                163);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(
                161,
                12);
            this.label2.TabIndex = 4;
            this.label2.Text = "免费服务热线：400-000-0000";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(
                540,
                (60));
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(
                48,
                16);
            this.checkBox1.TabIndex = 8;
            this.checkBox1.Text = "网页";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(
                this.checkBox1_CheckedChanged);
            // 
            // button
            // 
            this.button.AutoSize = true;
            this.button.Text = "浏览";
            this.button.Location = new System.Drawing.Point(
                (459),
                (55));
            this.button.Size = new System.Drawing.Size(
                (75),
                (23));
            this.button.Click += new System.EventHandler(
                this.button_Click);
            this.button.BringToFront();
            // 
            // kDrawingBoard
            // 
            this.kDrawingBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kDrawingBoard.Location = new System.Drawing.Point(0, 0);
            this.kDrawingBoard.Name = "kDrawingBoard";
            this.kDrawingBoard.Size = new System.Drawing.Size(
                611,
                191);
            this.kDrawingBoard.TabIndex = 1;
            // 
            // TradeUserInstall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button);
            this.Controls.Add(this.kDrawingBoard);
            this.Name = "TradeUserInstall";
            this.Size = new System.Drawing.Size(
                611,
                191);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
