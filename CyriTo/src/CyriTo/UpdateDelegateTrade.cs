/*
 * Shows the trading clients kept in a list of SetTradeDataClass entries and lets the user remove
 * an entry, edit an entry's path, or save and close. The list comes either from the caller or from
 * a JSON file under app.ConfigDir. InitializeData turns each entry into a ListView row, and
 * InitializeControl draws the header, buttons, separator and links on the drawing board. Rows are
 * tied back to entries only by Name. Remove and OK both rewrite the same file. The help window
 * lives in a static field on TradeSingleClass, which Shell_FormClosed clears.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using LanraVel;
using DraviNix;

namespace CyriTo
{
    /// <summary>
    /// 修改洈设置的主面板
    /// </summary>
    public class UpdateDelegateTrade : UserControl
    {
        /// <summary>
        /// Entries behind the rows. With the first constructor this is the caller's own list
        /// object, so removals here also change the caller's list.
        /// </summary>
        private List<SetTradeDataClass> installedDic;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked to fill the whole control. The header image, buttons, line and links are added to
        /// it as drawn items, not as WinForms child controls.
        /// </summary>
        private KDrawingBoard kDrawingBoard;
        private Panel panel;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label label1;

        /// <summary>
        /// Field initializers run before any constructor body, so ConfigDir is available when the
        /// parameterless constructor builds the file path.
        /// </summary>
        private IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Takes the entries from the caller and does not read the file. InitializeComponent must
        /// come first because InitializeData needs listView1 and InitializeControl needs
        /// kDrawingBoard.
        /// </summary>
        public UpdateDelegateTrade(List<SetTradeDataClass> installedDic)
        {
            InitializeComponent();

            this.installedDic = installedDic;
            InitializeData();
            InitializeControl();
        }

        public UpdateDelegateTrade()
        {
            InitializeComponent();

            // Without the config file installedDic stays null and the list starts empty.
            String cfgFile = Path.Combine(app.ConfigDir, "TradeSetting\\InstalledSoftware.txt");
            if (File.Exists(cfgFile))
            {
                installedDic = JSONHelper.DeserializeObject<List<SetTradeDataClass>>(File.ReadAllText(cfgFile));
            }

            InitializeData();
            InitializeControl();
        }

        private void InitializeData()
        {
            if (installedDic != null)
            {
                listView1.BeginUpdate();
                foreach (SetTradeDataClass st in installedDic)
                {
                    ListViewItem tempitem = new ListViewItem();
                    tempitem.Text = st.Name;

                    // Only an "https" prefix marks a web client; every other value is treated as a
                    // local file path.
                    if (st.FullName.StartsWith("https"))
                    {
                        tempitem.SubItems.Add("网页版");
                    }
                    else
                    {
                        FileInfo file = new FileInfo(st.FullName);
                        // A missing executable still gets a row, but its second column stays
                        // blank.
                        if (file.Exists)
                        {
                            // The file's creation time fills the version column.
                            tempitem.SubItems.Add(file.CreationTime.ToString());
                        }
                    }

                    listView1.Items.Add(tempitem);
                }
                listView1.EndUpdate();
            }
        }

        /// <summary>
        /// Lays out drawn items at fixed pixel rectangles on the 549x355 board. Remove and Modify
        /// sit at x=446, just right of the list panel, which spans x=22 to 417. this.Width is 549
        /// here because InitializeComponent has already set the size.
        /// </summary>
        private void InitializeControl()
        {
            KImage tempImage = new KImage();
            // The image is fetched at 643x54 and then drawn into a rectangle as wide as the
            // control.
            tempImage.BackgroundImage = ClientCallBack.GetInstance().UIService.GetImage("Trading\\UpdateTrade.jpg", new System.Drawing.Point(0, 0), new System.Drawing.Size(643, 54));
            // The header image stretches to the panel width at a fixed 54 px height.
            tempImage.Rectangle = new System.Drawing.Rectangle(0, 0, this.Width, 54);
            kDrawingBoard.AddControl(tempImage);

            KButton tempButton = new KButton();
            tempButton.Text = "移除";
            tempButton.Rectangle = new System.Drawing.Rectangle(446, 79, 75, 23);
            tempButton.Click += new ObjectMouseEventHandle(removeButton_Click);
            kDrawingBoard.AddControl(tempButton);

            tempButton = new KButton();
            tempButton.Text = "修改";
            tempButton.Rectangle = new System.Drawing.Rectangle(446, 126, 75, 23);
            tempButton.Click += new ObjectMouseEventHandle(updateButton_Click);
            kDrawingBoard.AddControl(tempButton);

            KLine tempLine = new KLine();
            // The line at y=290 separates the list area from the OK and Cancel row.
            tempLine.FirstPoint = new System.Drawing.Point(0, 290);
            tempLine.SecondPoint = new System.Drawing.Point(this.Width, 290);
            kDrawingBoard.AddControl(tempLine);

            tempButton = new KButton();
            tempButton.Text = "确定";
            tempButton.Click += new ObjectMouseEventHandle(okButton_Click);
            tempButton.Rectangle = new System.Drawing.Rectangle(285, 297, 102, 23);
            kDrawingBoard.AddControl(tempButton);
            tempButton = new KButton();
            tempButton.Text = "取消";
            tempButton.Click += new ObjectMouseEventHandle(cancelButton_Click);
            tempButton.Rectangle = new System.Drawing.Rectangle(410, 297, 102, 23);
            kDrawingBoard.AddControl(tempButton);

            KLinkButton tempLinkButton = new KLinkButton();
            tempLinkButton.Text = "帮助说明";
            tempLinkButton.ForeColor = System.Drawing.Color.Blue;
            tempLinkButton.Rectangle = new System.Drawing.Rectangle(400, 330, 60, 20);
            tempLinkButton.IsHand = true;
            tempLinkButton.Click += new ObjectMouseEventHandle(helpButton_Click);
            kDrawingBoard.AddControl(tempLinkButton);

            tempLinkButton = new KLinkButton();
            tempLinkButton.Text = "意见反馈";
            tempLinkButton.ForeColor = System.Drawing.Color.Blue;
            tempLinkButton.IsHand = true;
            tempLinkButton.Rectangle = new System.Drawing.Rectangle(470, 330, 60, 20);
            tempLinkButton.Click += new ObjectMouseEventHandle(feedbackButton_Click);
            kDrawingBoard.AddControl(tempLinkButton);
        }

        /// <summary>
        /// The field is static on TradeSingleClass, so any instance of this panel sees the same
        /// help window.
        /// </summary>
        private void helpButton_Click(object sender, ObjectMouseEventArgs e)//帮助说明
        {
            // Only one help window exists at a time; a click while it is open does nothing.
            if (TradeSingleClass.HelpDocumentBaseForm == null)
            {
                TradeSingleClass.HelpDocumentBaseForm = new EMBaseForm();

                TradeSingleClass.HelpDocumentBaseForm.Text = "帮助说明";
                TradeSingleClass.HelpDocumentBaseForm.MaximizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.MinimizeBox = false;
                TradeSingleClass.HelpDocumentBaseForm.ClientSize = new System.Drawing.Size(794, 563);
                TradeSingleClass.HelpDocumentBaseForm.BackgroundImage = ClientCallBack.GetInstance().UIService.GetImage("Trading\\help.jpg", new System.Drawing.Point(0, 0), new System.Drawing.Size(794, 563));
                TradeSingleClass.HelpDocumentBaseForm.ShowInTaskbar = false;

                HelpDocumentForm m_helpDocumentForm = new HelpDocumentForm();
                TradeSingleClass.HelpDocumentBaseForm.Controls.Add(m_helpDocumentForm);
                // Hooking the close event before showing is what resets the static field. Without
                // it, the field would keep a closed form and every later help click would do
                // nothing.
                TradeSingleClass.HelpDocumentBaseForm.Shell.FormClosed += new FormClosedEventHandler(Shell_FormClosed);

                System.Drawing.Rectangle rc = Screen.GetWorkingArea(this);
                // Centres on this control's working area, e.g. area (0,0,1920,1040) with an
                // 810x602 form gives (555, 219).
                TradeSingleClass.HelpDocumentBaseForm.Location = new System.Drawing.Point(rc.X + rc.Width / 2 - TradeSingleClass.HelpDocumentBaseForm.Width / 2, rc.Y + rc.Height / 2 - TradeSingleClass.HelpDocumentBaseForm.Height / 2);

                TradeSingleClass.HelpDocumentBaseForm.Show(this);
            }
        }

        /// <summary>
        /// The size of the working area picks the centre point. The title and address are passed
        /// straight to the UI service.
        /// </summary>
        private void feedbackButton_Click(object sender, ObjectMouseEventArgs e)//意见反馈
        {
            String url = "http://app.example/user/subway.aspx";
            System.Drawing.Size rc = Screen.GetWorkingArea(this).Size;
            System.Drawing.Size showRC = new System.Drawing.Size(648, 343);
            // Only the working area size is used, not its origin. With 1920x1040 the 648x343
            // window goes to (636, 349).
            System.Drawing.Point showPT = new System.Drawing.Point(rc.Width / 2 - showRC.Width / 2, rc.Height / 2 - showRC.Height / 2);

            ClientCallBack.GetInstance().UIService.OpenWebWindow(showPT, showRC, false, false, false, false, "需求直通车", url, false);
        }

        /// <summary>
        /// Closing either shared window clears both shared fields and unhooks this handler, so the
        /// next help click builds a new form.
        /// </summary>
        private void Shell_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FeedBackBaseForm is cleared here too, although this control only ever assigns the
            // help form.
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

        private void okButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // This is the same path the parameterless constructor reads and removeButton_Click
            // writes. File.WriteAllText throws if the TradeSetting folder does not exist.
            String cfgFile = Path.Combine(app.ConfigDir, "TradeSetting\\InstalledSoftware.txt");
            // Writes the whole list, including changes made to the shared entries since it was
            // loaded.
            File.WriteAllText(cfgFile, JSONHelper.SerializeObject(installedDic));

            // Closing only happens when this panel sits directly in an EMBaseForm.
            EMBaseForm form = Parent as EMBaseForm;
            if (form != null)
            {
                form.Close();
                form = null;
            }
        }

        /// <summary>
        /// Writes nothing. Removals were already saved by removeButton_Click, and edits were made
        /// on the shared entry objects.
        /// </summary>
        private void cancelButton_Click(object sender, ObjectMouseEventArgs e)
        {
            EMBaseForm form = Parent as EMBaseForm;
            if (form != null)
            {
                form.Close();
                form = null;
            }
        }

        /// <summary>
        /// Opens the path editor for the first selected row in its own window.
        /// </summary>
        private void updateButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // Only the first selected row is edited.
            if (listView1.SelectedItems.Count > 0&&listView1.SelectedItems[0]!=null)
            {
                // This search and the one for st below use the same test, so both end up as the
                // same entry or both stay null.
                SetTradeDataClass setTradeData=null;
                
                // With duplicate names the first matching entry wins. If none matches, the path
                // box is left empty and a null entry is passed on.
                foreach (SetTradeDataClass s in installedDic)
                {
                    if (s.Name == listView1.SelectedItems[0].Text)
                    {
                        setTradeData = s;
                        break;
                    }
                }

                EMBaseForm form = new EMBaseForm(false);
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.Text = "修改第三方券商交易端路径";

                SetTradeDataClass st = null;
                foreach (SetTradeDataClass s in installedDic)
                {
                    if (s.Name == listView1.SelectedItems[0].Text)
                    {
                        st = s;
                        break;
                    }
                }

                // The editor receives the entry object itself, so changes it makes reach
                // installedDic and are saved by OK.
                TradeUserInstall traderForm = new TradeUserInstall(true, st);
                if (setTradeData != null)
                {
                    traderForm.textBox1.Text = setTradeData.FullName;
                }

                form.Controls.Add(traderForm);
                // Sizing the client area to the editor makes the window fit it exactly.
                form.ClientSize = traderForm.Size;

                System.Drawing.Rectangle rc = Screen.GetWorkingArea(this);
                // Centres the window on this control's working area, the same way as the help
                // window.
                form.Location = new System.Drawing.Point(rc.X + rc.Width / 2 - form.Width / 2, rc.Y + rc.Height / 2 - form.Height / 2);

                // Shown without waiting for it to close. This method does not refresh the row text
                // afterwards.
                form.Show(this);
            }
        }

        /// <summary>
        /// Removes every selected row and its entry, then saves. For example, with entries [A,B,C]
        /// and rows B and C selected: i=2 matches C at j=1, and i=1 matches B at j=0, leaving [A].
        /// </summary>
        private void removeButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // Walk the list backwards so RemoveAt(i) never shifts an entry not yet visited.
            // Removing a ListView item also drops it from SelectedItems, so that loop runs
            // backwards too, and the break stops one selected row from removing a second entry.
            if (installedDic == null)
            {
                return;
            }
            // Each entry is compared with every selected row that is still selected.
            for (int i = installedDic.Count - 1; i >= 0; i--)
            {
                for (int j = listView1.SelectedItems.Count - 1; j >= 0; j--)
                {
                    // Entries are matched to rows by Name only, so a selected name removes one
                    // entry per selected row with that text.
                    if (installedDic[i].Name == listView1.SelectedItems[j].Text)
                    {
                        listView1.Items.Remove(listView1.SelectedItems[j]);
                        installedDic.RemoveAt(i);
                        break;
                    }
                }
            }

            // Removals are written to disk at once, so Cancel cannot bring them back.
            String cfgFile = Path.Combine(app.ConfigDir, "TradeSetting\\InstalledSoftware.txt");
            // Runs even when nothing was selected, rewriting the file with the unchanged list.
            File.WriteAllText(cfgFile, JSONHelper.SerializeObject(installedDic));
        }

        /// <summary>
        /// Releases the designer container when disposing, then lets UserControl release its own
        /// resources.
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
        /// Builds the fixed layout. The list panel sits at (22,78) and is 395x190, and its two
        /// columns, 300 and 95 wide, fill that width. The board is added last, so it sits below the
        /// label and panel in z-order. AutoScaleMode None keeps these positions in line with the
        /// hard-coded drawn rectangles.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new System.Windows.Forms.Panel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.kDrawingBoard = new KDrawingBoard();
            this.label1 = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel.Controls.Add(this.listView1);
            this.panel.Location = new System.Drawing.Point(22, 78);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(395, 190);
            this.panel.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(393, 188);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "券商名称";
            this.columnHeader1.Width = 300;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "程序版本";
            this.columnHeader2.Width = 95;
            // 
            // kDrawingBoard
            // 
            this.kDrawingBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kDrawingBoard.Location = new System.Drawing.Point(0, 0);
            this.kDrawingBoard.Name = "kDrawingBoard";
            this.kDrawingBoard.Size = new System.Drawing.Size(549, 355);
            this.kDrawingBoard.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(183, 334);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "免费服务热线 : 400-000-0000";
            // 
            // UpdateDelegateTrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.kDrawingBoard);
            this.Name = "UpdateDelegateTrade";
            this.Size = new System.Drawing.Size(549, 355);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
