/*
 * Shows the message a user sees once a trading client is set up: label1 gets the passed name plus
 * a completion suffix, fixed labels give the menu path and key for trading login, and a
 * KDrawingBoard draws an OK button, a separator line and help and feedback links. OK closes the
 * hosting EMBaseForm. Help opens one shared window kept in TradeSingleClass.HelpDocumentBaseForm,
 * which Shell_FormClosed clears when it closes so the next click builds a new one. Feedback opens
 * a centred web window through the client callback's UIService.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    public class SetTradeSuccessForm : UserControl
    {
        private IContainer components;
        private Label label1;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private KDrawingBoard kDrawingBoard;

        private IApp app = ServiceHelper.GetService<IApp>();

        public SetTradeSuccessForm(string name)
        {
            InitializeComponent();
            KButton okButton = new KButton();
            okButton.Text = "确定";
            okButton.Rectangle = new Rectangle(435, 115, 93, 23);
            okButton.Click += new ObjectMouseEventHandle(okButton_Click);
            kDrawingBoard.AddControl(okButton);

            KLine kline = new KLine();
            kline.FirstPoint = new Point(0, 105);
            // this.Width is already 555 from InitializeComponent, so the line spans the whole
            // control at y 105, between the text row at y 67 and the buttons from y 115.
            kline.SecondPoint = new Point(this.Width, 105);
            kDrawingBoard.AddControl(kline);

            KLinkButton linkbutton = new KLinkButton();
            linkbutton.Text = "想添加别的证券交易软件请点击这里";
            linkbutton.Click += new ObjectMouseEventHandle(linkButton_Click);
            linkbutton.ForeColor = Color.Blue;
            linkbutton.Rectangle = new Rectangle(15, 144, 160, 15);

            KLinkButton bangzhuButton = new KLinkButton();
            bangzhuButton.Text = "帮助说明";
            bangzhuButton.ForeColor = Color.Blue;
            bangzhuButton.Rectangle = new Rectangle(400, 144, 60, 15);
            bangzhuButton.IsHand = true;
            bangzhuButton.Click += new ObjectMouseEventHandle(helpButton_Click);
            kDrawingBoard.AddControl(bangzhuButton);

            KLinkButton feedBackButton = new KLinkButton();
            feedBackButton.Text = "意见反馈";
            feedBackButton.ForeColor = Color.Blue;
            feedBackButton.Rectangle = new Rectangle(460, 144, 60, 15);
            feedBackButton.IsHand = true;
            feedBackButton.Click += new ObjectMouseEventHandle(feedBackButton_Click);
            kDrawingBoard.AddControl(feedBackButton);
            label1.Text = name + "交易端设置完成";
        }

        private void helpButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // While a help window is open the click does nothing, so at most one exists at a time.
            if (TradeSingleClass.HelpDocumentBaseForm == null)
            {
                TradeSingleClass.HelpDocumentBaseForm = new EMBaseForm();
                TradeSingleClass.HelpDocumentBaseForm.Text = "帮助说明";
                TradeSingleClass.HelpDocumentBaseForm.MaximizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.MinimizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.ClientSize = new Size(794, 563);
                TradeSingleClass.HelpDocumentBaseForm.BackgroundImage = global::DraviNix.ClientCallBack.GetInstance().UIService.GetImage(@"Trading\help.jpg", new Point(0, 0), new Size(794, 563));
                TradeSingleClass.HelpDocumentBaseForm.ShowInTaskbar = false;

                HelpDocumentForm helpForm = new HelpDocumentForm();
                TradeSingleClass.HelpDocumentBaseForm.Controls.Add(helpForm);
                // Without this reset the static field would keep the closed form and help could
                // never reopen.
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed += new FormClosedEventHandler(Shell_FormClosed);
                Rectangle rc = Screen.GetWorkingArea(this);
                // Centres on the working area holding this control: a 1920-wide area at X 0 and an
                // 800-wide form give X = 0 + 960 - 400 = 560.
                TradeSingleClass.HelpDocumentBaseForm.Location = new Point(rc.X + rc.Width / 2 - TradeSingleClass.HelpDocumentBaseForm.Width / 2, rc.Y + rc.Height / 2 - TradeSingleClass.HelpDocumentBaseForm.Height / 2);
                TradeSingleClass.HelpDocumentBaseForm.Show(this);
            }
        }

        private void feedBackButton_Click(object sender, ObjectMouseEventArgs e)
        {
            string url = @"http://feedback.example/user/subway.aspx";
            Size workSize = Screen.GetWorkingArea(this).Size;
            Size size = new Size(648, 343);
            // Uses only the working area's size, so the point is relative to (0, 0): for 1920x1040
            // it is (960 - 324, 520 - 171) = (636, 349).
            Point p = new Point(workSize.Width / 2 - size.Width / 2, workSize.Height / 2 - size.Height / 2);
            global::DraviNix.ClientCallBack.GetInstance().UIService.OpenWebWindow(p, size, false, false, false, false, "需求直通车", url, false);
        }

        private void Shell_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (TradeSingleClass.FeedBackBaseForm != null)
            {
                // Clears FeedBackBaseForm as well as the help form, unsubscribing each so the
                // handler does not stay attached to a closed form.
                TradeSingleClass.FeedBackBaseForm.Shell.FormClosed -= Shell_FormClosed;
                TradeSingleClass.FeedBackBaseForm = null;
            }
            if (TradeSingleClass.HelpDocumentBaseForm != null)
            {
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed -= Shell_FormClosed;
                TradeSingleClass.HelpDocumentBaseForm = null;
            }
        }

        private void okButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // If this control is not hosted directly in an EMBaseForm, OK does nothing.
            EMBaseForm baseForm = this.Parent as EMBaseForm;
            if (baseForm != null)
            {
                baseForm.Close();
                baseForm = null;
            }
        }

        private void linkButton_Click(object sender, ObjectMouseEventArgs e)
        {
            EMBaseForm baseForm = new EMBaseForm(false);
            baseForm.MaximizeBox = false;
            baseForm.MinimizeBox = false;
            baseForm.Text = "交易设置";
            // Manual start position lets the Location computed below take effect; the window is
            // centred on the screen holding the main form and owned by Win32Window.GetInstance().
            baseForm.Shell.StartPosition = FormStartPosition.Manual;
            SetTradeForm setTradeForm = new SetTradeForm();
            baseForm.Controls.Add(setTradeForm);
            baseForm.ShowInTaskbar = false;
            baseForm.ClientSize = new Size(676, 546);
            Rectangle rc = Screen.GetWorkingArea(app.MainForm);
            baseForm.Location = new Point(rc.X + rc.Width / 2 - baseForm.Width / 2, rc.Y + rc.Height / 2 - baseForm.Height / 2);
            baseForm.Show(Win32Window.GetInstance());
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
        /// AutoScaleMode None keeps these pixel positions fixed. The label row at y 67 reads as one
        /// sentence, each label starting 6 pixels after the previous ends: 49 + 101 + 6 = 156, 156
        /// + 123 + 6 = 285, 285 + 29 + 6 = 320, 320 + 47 + 6 = 373. Labels are added before the
        /// drawing board, so they sit above it in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.kDrawingBoard = new KDrawingBoard();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(49, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 12);
            this.label1.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(49, 67);
            this.label3.Name = "label3";
            this.label3.Size = new Size(101, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "请点击顶部菜单中";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.Red;
            this.label4.Location = new Point(156, 67);
            this.label4.Name = "label4";
            this.label4.Size = new Size(123, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "【工具】-【交易登录】";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(285, 67);
            this.label5.Name = "label5";
            this.label5.Size = new Size(29, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "或按";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.Red;
            this.label6.Location = new Point(320, 67);
            this.label6.Name = "label6";
            this.label6.Size = new Size(47, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "【F12】";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(373, 67);
            this.label7.Name = "label7";
            this.label7.Size = new Size(161, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "进入您的券商交易委托程序。";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(160, 144);
            this.label8.Name = "label8";
            this.label8.Size = new Size(167, 12);
            this.label8.TabIndex = 8;
            this.label8.Text = "免费服务热线 : 400-555-0100";
            // 
            // kDrawingBoard
            // 
            this.kDrawingBoard.Dock = DockStyle.Fill;
            this.kDrawingBoard.Location = new Point(0, 0);
            this.kDrawingBoard.Name = "kDrawingBoard";
            this.kDrawingBoard.Size = new Size(555, 170);
            this.kDrawingBoard.TabIndex = 1;
            // 
            // SetTradeSuccessForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.kDrawingBoard);
            this.Name = "SetTradeSuccessForm";
            this.Size = new Size(555, 170);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
