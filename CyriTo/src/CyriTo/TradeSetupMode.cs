/*
 * A wizard step that lets the user choose between downloading the selected dealer's trading client
 * and adding one by hand, then swaps itself out of its host EMBaseForm for the next or previous
 * step. The dealer data comes either from the previous SetTradeForm's SelectedItem or straight
 * from the caller. Custom-drawn buttons and links on a KDrawingBoard send clicks to the handlers
 * below. The help window is kept in the shared TradeSingleClass slot, so this code opens only one
 * at a time, and the slot is cleared when that window's shell closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DraviNix;

namespace CyriTo
{
    public class TradeSetupMode : UserControl
    {
        /// <summary>
        /// Keeps the previous wizard form so that going back re-adds the same instance, and takes
        /// the dealer data from its SelectedItem.
        /// </summary>
        public TradeSetupMode(SetTradeForm form)
        {
            preForm = form;
            dataClass = preForm.SelectedItem;
            InitializeComponent();
            InitializeControls();
        }
        /// <summary>
        /// Used without a previous form: preForm stays null, so the back button creates a new
        /// SetTradeForm.
        /// </summary>
        public TradeSetupMode(SetTradeDataClass dataClass)
        {
            this.dataClass = dataClass;
            InitializeComponent();
            InitializeControls();
        }
        private SetTradeForm preForm;
        private SetTradeDataClass dataClass;
        /// <summary>
        /// Must run after InitializeComponent, because it reads ClientSize (611 wide after the
        /// designer setup) for the divider line and sets rbMode1.
        /// </summary>
        private void InitializeControls()
        {
            KDrawingBoard mainBoard = new KDrawingBoard();
            this.Controls.Add(mainBoard);
            mainBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            // Puts the full-size drawing board behind the designer's labels and radio buttons so
            // they stay visible and clickable on top of it.
            mainBoard.SendToBack();
            KLine line = new KLine();
            mainBoard.ObjectsNeedToBeDraw.Add(line);
            line.FirstPoint = new Point(0, 105);
            // Horizontal divider at y=105 spanning the width measured at construction; it does not
            // follow later resizes.
            line.SecondPoint = new Point(this.ClientSize.Width, 105);
            KButton btnYes = new KButton();
            btnYes.Text = "下一步";
            mainBoard.ObjectsNeedToBeDraw.Add(btnYes);
            btnYes.Rectangle = new Rectangle(340, 115, 80, 20);
            btnYes.Click += new ObjectMouseEventHandle(btnNextStep_Click);
            KButton btnNo = new KButton();
            btnNo.Text = "上一步";
            mainBoard.ObjectsNeedToBeDraw.Add(btnNo);
            btnNo.Rectangle = new Rectangle(440, 115, 80, 20);
            btnNo.Click += new ObjectMouseEventHandle(btnLastStep_Click);

            KLinkButton helpButton = new KLinkButton();
            helpButton.Text = "帮助说明";
            helpButton.IsHand = true;
            helpButton.ForeColor = Color.Blue;
            helpButton.Rectangle = new Rectangle(424, 153, 60, 15);
            helpButton.Click += new ObjectMouseEventHandle(helpButton_Click);
            mainBoard.AddControl(helpButton);
            KLinkButton feedBackButton = new KLinkButton();
            feedBackButton.Text = "意见反馈";
            feedBackButton.IsHand = true;
            feedBackButton.ForeColor = Color.Blue;
            feedBackButton.Rectangle = new Rectangle(483, 153, 60, 15);
            feedBackButton.Click += new ObjectMouseEventHandle(feedBackButton_Click);
            mainBoard.AddControl(feedBackButton);
            // Default choice, so Mode starts as 1 and the next step downloads unless the user
            // switches.
            this.rbMode1.Checked = true;
        }

        private void feedBackButton_Click(object sender, ObjectMouseEventArgs e)
        {
            string url = "http://app.vendor.example/user/subway.aspx";
            // Centres a 648x343 web window within the working-area size. For example, a 1920x1040
            // area gives (960-324, 520-171) = (636, 349). The area's origin is not added here,
            // unlike for the help window.
            Size size_WorkingArea = Screen.GetWorkingArea(this).Size;
            Size size_Window = new Size(648, 343);
            Point location_Window = new Point(size_WorkingArea.Width / 2 - size_Window.Width / 2, size_WorkingArea.Height / 2 - size_Window.Height / 2);
            ClientCallBack.GetInstance().UIService.OpenWebWindow(location_Window, size_Window, false, false, false, false, "需求直通车", url, false);
        }
        private void helpButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // The help window lives in a shared static slot. When one is already open the click
            // does nothing, and Shell_FormClosed resets the slot so the next click builds a fresh
            // window.
            if (TradeSingleClass.HelpDocumentBaseForm == null)
            {
                TradeSingleClass.HelpDocumentBaseForm = new EMBaseForm();
                TradeSingleClass.HelpDocumentBaseForm.Text = "帮助说明";
                TradeSingleClass.HelpDocumentBaseForm.MaximizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.MinimizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.ClientSize = new Size(794, 563);
                TradeSingleClass.HelpDocumentBaseForm.BackgroundImage = ClientCallBack.GetInstance().UIService.GetImage(@"Trading\help.jpg", new Point(0, 0), new Size(794, 563));
                TradeSingleClass.HelpDocumentBaseForm.ShowInTaskbar = false;
                //帮助说明
                HelpDocumentForm helpDocumentForm = new HelpDocumentForm();
                TradeSingleClass.HelpDocumentBaseForm.Controls.Add(helpDocumentForm);
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed += new FormClosedEventHandler(Shell_FormClosed);
                Rectangle screenRect = Screen.GetWorkingArea(this);
                // Centres on the working area including its origin, so the window lands on the
                // monitor that hosts this control.
                TradeSingleClass.HelpDocumentBaseForm.Location = new Point(screenRect.X + screenRect.Width / 2 - TradeSingleClass.HelpDocumentBaseForm.Width / 2, screenRect.Y + screenRect.Height / 2 - TradeSingleClass.HelpDocumentBaseForm.Height / 2);
                TradeSingleClass.HelpDocumentBaseForm.Show(this);
            }
        }

        /// <summary>
        /// Replaces this control in the host form with the previous step, resizing the host to
        /// 676x579 first. Nothing happens when the parent is not an EMBaseForm.
        /// </summary>
        private void btnLastStep_Click(object sender, ObjectMouseEventArgs e)
        {
            if (this.Parent != null)
            {
                EMBaseForm baseForm = this.Parent as EMBaseForm;
                if (baseForm != null)
                {
                    baseForm.Controls.Remove(this);
                    baseForm.Size = new Size(676, 579);
                    if (preForm == null)
                    {
                        preForm = new SetTradeForm();
                    }
                    baseForm.Controls.Add(preForm);
                }
            }
        }
        /// <summary>
        /// Replaces this control with the step chosen by the radio buttons and hands that step the
        /// dealer data.
        /// </summary>
        private void btnNextStep_Click(object sender, ObjectMouseEventArgs e)
        {
            if (this.Parent != null)
            {
                EMBaseForm baseForm = this.Parent as EMBaseForm;
                if (baseForm != null)
                {
                    baseForm.Controls.Remove(this);
                    if (this.rbMode1.Checked)
                    {
                        TradeDownLoad test = new TradeDownLoad();
                        test.Dock = DockStyle.Fill;
                        // The download address is a fixed prefix plus the dealer's DownLoadName.
                        test.Url = "http://download.vendor.example/qs_client_2012NEW/" + this.dataClass.DownLoadName;
                        test.DealerName = this.dataClass.Name;
                        test.Type = this.dataClass.Type;
                        test.FullName = this.dataClass.FullName;
                        baseForm.Controls.Add(test);
                        // Starts the download only after the control has been added to the host.
                        test.DownLoad();
                    }
                    else if (this.rbMode2.Checked)
                    {
                        TradeUserInstall tui = new TradeUserInstall(false,null);
                        tui.Dock = DockStyle.Fill;
                        // The manual-install step gets the dealer data through Tag rather than
                        // through its constructor.
                        tui.Tag = this.dataClass;
                        baseForm.Controls.Add(tui);
                    }
                }
            }
        }
        /// <summary>
        /// Detaches this handler from whichever shared window is still set and clears that slot, so
        /// the windows can be created again later.
        /// </summary>
        private void Shell_FormClosed(object sender, FormClosedEventArgs e)
        {
            //意见反馈
            if (TradeSingleClass.FeedBackBaseForm != null)
            {
                TradeSingleClass.FeedBackBaseForm.Shell.FormClosed -= new FormClosedEventHandler(Shell_FormClosed);
                TradeSingleClass.FeedBackBaseForm = null;
            }

            //帮助说明
            if (TradeSingleClass.HelpDocumentBaseForm != null)
            {
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed -= new FormClosedEventHandler(Shell_FormClosed);
                TradeSingleClass.HelpDocumentBaseForm = null;
            }
        }



        /// <summary>
        /// Setting the name also rewrites both radio button captions around it; for example, the
        /// value X gives "下载安装X交易端".
        /// </summary>
        public string DealerName
        {
            get
            {
                return this.dealerName;
            }
            set
            {
                this.rbMode1.Text = "下载安装" + value + "交易端";
                this.rbMode2.Text = "手动添加" + value + "交易端";
                this.dealerName = value;
            }
        }
        private string dealerName;
        /// <summary>
        /// Returns 1 when the download option is checked, otherwise 2.
        /// </summary>
        public int Mode
        {
            get
            {
                if (this.rbMode1.Checked)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
        }


        #region 组件设计器生成的代码
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbMode1;
        private System.Windows.Forms.RadioButton rbMode2;
        private System.Windows.Forms.Label label2;
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.rbMode1 = new System.Windows.Forms.RadioButton();
            this.rbMode2 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(62, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择：";
            // 
            // rbMode1
            // 
            this.rbMode1.AutoSize = true;
            this.rbMode1.Location = new System.Drawing.Point(64, 45);
            this.rbMode1.Name = "rbMode1";
            this.rbMode1.Size = new System.Drawing.Size(107, 16);
            this.rbMode1.TabIndex = 1;
            this.rbMode1.TabStop = true;
            this.rbMode1.Text = "下载安装交易端";
            this.rbMode1.UseVisualStyleBackColor = true;
            // 
            // rbMode2
            // 
            this.rbMode2.AutoSize = true;
            this.rbMode2.Location = new System.Drawing.Point(64, 73);
            this.rbMode2.Name = "rbMode2";
            this.rbMode2.Size = new System.Drawing.Size(107, 16);
            this.rbMode2.TabIndex = 2;
            this.rbMode2.TabStop = true;
            this.rbMode2.Text = "手动添加交易端";
            this.rbMode2.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(207, 153);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "免费服务热线：400-000-0000";
            // 
            // TradeSetupMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rbMode2);
            this.Controls.Add(this.rbMode1);
            this.Name = "TradeSetupMode";
            this.Size = new System.Drawing.Size(611, 191);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
