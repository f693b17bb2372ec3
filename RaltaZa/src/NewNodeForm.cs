/*
 * Collects the input for one new node, either a feed address or a group name, together with the
 * group it should go under. The mode is fixed by the parameterized constructor, which also fills
 * the target combo. On Load the form shows the matching hidden tab page and gives both buttons
 * their images. The OK click checks only the active page's text box and sets DialogResult to OK
 * once that check passes; callers then read the public text boxes and combo. Dispose frees each
 * control by hand and logs any failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace RaltaZa
{
    /// <summary>
    /// Dialog that collects either a feed address or a new group name, plus the target group; it
    /// closes with OK only when the input for the active mode passes its checks.
    /// </summary>
    public class NewNodeForm : CyriTo.EMBaseForm
    {
        #region 释放资源
        /// <summary>
        /// Disposes every designer control whatever the value of disposing, then releases
        /// components and calls the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Each control is disposed inside one try, so an exception stops the remaining ones in
            // the list and is only logged; components and the base class are still disposed
            // afterwards.
            try
            {
                if (xtraTabControlNodeDetail != null)
                    xtraTabControlNodeDetail.Dispose();
                if (xtraTabPageRss != null)
                    xtraTabPageRss.Dispose();
                if (labelControlNewRssTip != null)
                    labelControlNewRssTip.Dispose();
                if (textEditNewRss != null)
                    textEditNewRss.Dispose();
                if (labelControlNewRssExample != null)
                    labelControlNewRssExample.Dispose();
                if (xtraTabPageGroup != null)
                    xtraTabPageGroup.Dispose();
                if (labelControlNewGroup != null)
                    labelControlNewGroup.Dispose();
                if (textEditNewGroup != null)
                    textEditNewGroup.Dispose();
                if (panelControlCommand != null)
                    panelControlCommand.Dispose();
                if (simpleButtonOk != null)
                    simpleButtonOk.Dispose();
                if (simpleButtonCancel != null)
                    simpleButtonCancel.Dispose();
                if (errorLabelRss != null)
                    errorLabelRss.Dispose();
                if (errorLabelGroup != null)
                    errorLabelGroup.Dispose();
                if (labelControl1 != null)
                    labelControl1.Dispose();
                if (comboBoxGroupList != null)
                    comboBoxGroupList.Dispose();
                if (labelControl2 != null)
                    labelControl2.Dispose();
            }
            catch (Exception ex)
            {
                // The log entry carries the form's tag, the message and the stack trace at Error
                // scope. The exception is not rethrown, so disposal carries on below.
                LanraVel.LogWriter.Write("阅读器NewNodeForm", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
            }
            // Only components is gated on disposing being true; the controls above are disposed
            // either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 界面初始化
        /// <summary>
        /// Builds a tab control with hidden headers that holds the feed page and the group page,
        /// puts the target combo below it, and docks the command panel at the bottom. The OK button
        /// is the AcceptButton, so pressing Enter runs simpleButtonOk_Click. The combo's text
        /// editor is disabled, so only listed entries can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControlCommand = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonCancel = new RaltaZa.RSSButton();
            this.simpleButtonOk = new RaltaZa.RSSButton();
            this.xtraTabControlNodeDetail = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageRss = new DevExpress.XtraTab.XtraTabPage();
            this.labelControlNewRssTip = new DevExpress.XtraEditors.LabelControl();
            this.textEditNewRss = new DevExpress.XtraEditors.TextEdit();
            this.labelControlNewRssExample = new DevExpress.XtraEditors.LabelControl();
            this.errorLabelRss = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageGroup = new DevExpress.XtraTab.XtraTabPage();
            this.errorLabelGroup = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNewGroup = new DevExpress.XtraEditors.LabelControl();
            this.textEditNewGroup = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxGroupList = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommand)).BeginInit();
            this.panelControlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlNodeDetail)).BeginInit();
            this.xtraTabControlNodeDetail.SuspendLayout();
            this.xtraTabPageRss.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNewRss.Properties)).BeginInit();
            this.xtraTabPageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNewGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxGroupList.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlCommand
            // 
            this.panelControlCommand.Appearance.BackColor = System.Drawing.Color.Silver;
            this.panelControlCommand.Appearance.ForeColor = System.Drawing.Color.White;
            this.panelControlCommand.Appearance.Options.UseBackColor = true;
            this.panelControlCommand.Appearance.Options.UseForeColor = true;
            this.panelControlCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlCommand.Controls.Add(this.simpleButtonCancel);
            this.panelControlCommand.Controls.Add(this.simpleButtonOk);
            this.panelControlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControlCommand.Location = new System.Drawing.Point(0, 136);
            this.panelControlCommand.Name = "panelControlCommand";
            this.panelControlCommand.Size = new System.Drawing.Size(436, 47);
            this.panelControlCommand.TabIndex = 17;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Font = new System.Drawing.Font("宋体", 9F);
            this.simpleButtonCancel.ForeColor = System.Drawing.Color.Black;
            this.simpleButtonCancel.Location = new System.Drawing.Point(342, 9);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(85, 21);
            this.simpleButtonCancel.TabIndex = 2;
            this.simpleButtonCancel.Text = "取消";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Font = new System.Drawing.Font("宋体", 9F);
            this.simpleButtonOk.ForeColor = System.Drawing.Color.Black;
            this.simpleButtonOk.Location = new System.Drawing.Point(239, 9);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(85, 21);
            this.simpleButtonOk.TabIndex = 1;
            this.simpleButtonOk.Text = "确定";
            this.simpleButtonOk.Click += new System.EventHandler(this.simpleButtonOk_Click);
            // 
            // xtraTabControlNodeDetail
            // 
            this.xtraTabControlNodeDetail.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xtraTabControlNodeDetail.Appearance.Options.UseBackColor = true;
            this.xtraTabControlNodeDetail.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControlNodeDetail.Dock = System.Windows.Forms.DockStyle.Top;
            this.xtraTabControlNodeDetail.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControlNodeDetail.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.xtraTabControlNodeDetail.LookAndFeel.UseDefaultLookAndFeel = false;
            this.xtraTabControlNodeDetail.Name = "xtraTabControlNodeDetail";
            this.xtraTabControlNodeDetail.SelectedTabPage = this.xtraTabPageRss;
            this.xtraTabControlNodeDetail.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.xtraTabControlNodeDetail.Size = new System.Drawing.Size(436, 94);
            this.xtraTabControlNodeDetail.TabIndex = 16;
            this.xtraTabControlNodeDetail.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageRss,
            this.xtraTabPageGroup});
            // 
            // xtraTabPageRss
            // 
            this.xtraTabPageRss.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.xtraTabPageRss.Appearance.PageClient.Options.UseBackColor = true;
            this.xtraTabPageRss.Controls.Add(this.labelControlNewRssTip);
            this.xtraTabPageRss.Controls.Add(this.textEditNewRss);
            this.xtraTabPageRss.Controls.Add(this.labelControlNewRssExample);
            this.xtraTabPageRss.Controls.Add(this.errorLabelRss);
            this.xtraTabPageRss.Name = "xtraTabPageRss";
            this.xtraTabPageRss.Size = new System.Drawing.Size(436, 94);
            this.xtraTabPageRss.Text = "Rss 源";
            // 
            // labelControlNewRssTip
            // 
            this.labelControlNewRssTip.Location = new System.Drawing.Point(9, 11);
            this.labelControlNewRssTip.Name = "labelControlNewRssTip";
            this.labelControlNewRssTip.Size = new System.Drawing.Size(161, 14);
            this.labelControlNewRssTip.TabIndex = 12;
            this.labelControlNewRssTip.Text = "输入要添加的 RSS 源的位置：";
            // 
            // textEditNewRss
            // 
            this.textEditNewRss.Location = new System.Drawing.Point(18, 28);
            this.textEditNewRss.Name = "textEditNewRss";
            this.textEditNewRss.Size = new System.Drawing.Size(336, 21);
            this.textEditNewRss.TabIndex = 0;
            // 
            // labelControlNewRssExample
            // 
            this.labelControlNewRssExample.Location = new System.Drawing.Point(18, 51);
            this.labelControlNewRssExample.Name = "labelControlNewRssExample";
            this.labelControlNewRssExample.Size = new System.Drawing.Size(255, 14);
            this.labelControlNewRssExample.TabIndex = 13;
            this.labelControlNewRssExample.Text = "示例： http://www.example.com/feed/rss.xml";
            // 
            // errorLabelRss
            // 
            this.errorLabelRss.Appearance.ForeColor = System.Drawing.Color.Red;
            this.errorLabelRss.Location = new System.Drawing.Point(18, 71);
            this.errorLabelRss.Name = "errorLabelRss";
            this.errorLabelRss.Size = new System.Drawing.Size(0, 14);
            this.errorLabelRss.TabIndex = 14;
            // 
            // xtraTabPageGroup
            // 
            this.xtraTabPageGroup.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.xtraTabPageGroup.Appearance.PageClient.Options.UseBackColor = true;
            this.xtraTabPageGroup.Controls.Add(this.labelControl2);
            this.xtraTabPageGroup.Controls.Add(this.errorLabelGroup);
            this.xtraTabPageGroup.Controls.Add(this.labelControlNewGroup);
            this.xtraTabPageGroup.Controls.Add(this.textEditNewGroup);
            this.xtraTabPageGroup.Name = "xtraTabPageGroup";
            this.xtraTabPageGroup.Size = new System.Drawing.Size(436, 94);
            this.xtraTabPageGroup.Text = "组节点";
            // 
            // errorLabelGroup
            // 
            this.errorLabelGroup.Appearance.ForeColor = System.Drawing.Color.Red;
            this.errorLabelGroup.Location = new System.Drawing.Point(284, 79);
            this.errorLabelGroup.Name = "errorLabelGroup";
            this.errorLabelGroup.Size = new System.Drawing.Size(0, 14);
            this.errorLabelGroup.TabIndex = 15;
            // 
            // labelControlNewGroup
            // 
            this.labelControlNewGroup.Location = new System.Drawing.Point(10, 13);
            this.labelControlNewGroup.Name = "labelControlNewGroup";
            this.labelControlNewGroup.Size = new System.Drawing.Size(156, 14);
            this.labelControlNewGroup.TabIndex = 14;
            this.labelControlNewGroup.Text = "输入要添加的组节点的名称：";
            // 
            // textEditNewGroup
            // 
            this.textEditNewGroup.Location = new System.Drawing.Point(19, 30);
            this.textEditNewGroup.Name = "textEditNewGroup";
            this.textEditNewGroup.Size = new System.Drawing.Size(336, 21);
            this.textEditNewGroup.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(9, 103);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 14);
            this.labelControl1.TabIndex = 15;
            this.labelControl1.Text = "添加到:";
            // 
            // comboBoxGroupList
            // 
            this.comboBoxGroupList.Location = new System.Drawing.Point(70, 100);
            this.comboBoxGroupList.Name = "comboBoxGroupList";
            this.comboBoxGroupList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxGroupList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxGroupList.Size = new System.Drawing.Size(174, 21);
            this.comboBoxGroupList.TabIndex = 20;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(19, 58);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(112, 14);
            this.labelControl2.TabIndex = 16;
            this.labelControl2.Text = "提示: 组节点名称不能重复!";
            // 
            // NewNodeForm
            // 
            this.AcceptButton = this.simpleButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(436, 183);
            this.Controls.Add(this.comboBoxGroupList);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.xtraTabControlNodeDetail);
            this.Controls.Add(this.panelControlCommand);
            this.Name = "NewNodeForm";
            this.Text = "新建项目";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Load += new System.EventHandler(this.NewNodeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommand)).EndInit();
            this.panelControlCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlNodeDetail)).EndInit();
            this.xtraTabControlNodeDetail.ResumeLayout(false);
            this.xtraTabPageRss.ResumeLayout(false);
            this.xtraTabPageRss.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNewRss.Properties)).EndInit();
            this.xtraTabPageGroup.ResumeLayout(false);
            this.xtraTabPageGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNewGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxGroupList.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region 控件定义

        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraTab.XtraTabControl xtraTabControlNodeDetail;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageRss;

        private DevExpress.XtraEditors.LabelControl labelControlNewRssTip;
        /// <summary>
        /// Public so the caller can read the entered feed address after the dialog returns OK.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit textEditNewRss;
        private DevExpress.XtraEditors.LabelControl labelControlNewRssExample;

        private DevExpress.XtraTab.XtraTabPage xtraTabPageGroup;
        private DevExpress.XtraEditors.LabelControl labelControlNewGroup;
        /// <summary>
        /// Public for the same reason; it holds the new group name.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit textEditNewGroup;

        private DevExpress.XtraEditors.PanelControl panelControlCommand;
        private RSSButton simpleButtonOk;
        private RSSButton simpleButtonCancel;
        
        private DevExpress.XtraEditors.LabelControl errorLabelRss;
        private DevExpress.XtraEditors.LabelControl errorLabelGroup;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// In feed mode the items are added in groupList order, so SelectedIndex i refers to
        /// groupList[i]. In group mode the combo holds only the single root entry at index 0.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxGroupList;

        /// <summary>
        /// Set only by the parameterized constructor. It decides which tab page Load shows and
        /// which check the OK click runs.
        /// </summary>
        private NewNodeCategory newNodeType;

        private NodeBase currentSelectNode = null;
        public NodeBase CurrentSelectNode
        {
            get { return currentSelectNode; }
        }

        /// <summary>
        /// Starts empty and is replaced by the constructor's list. That list is kept by reference
        /// and searched later by CheckNodeName.
        /// </summary>
        private List<OrganizeBase> groupList = new List<OrganizeBase>();
        private DevExpress.XtraEditors.LabelControl labelControl2;

        #endregion

        /// <summary>
        /// Builds the controls only. Used on its own, it leaves newNodeType at its default value
        /// and groupList empty.
        /// </summary>
        public NewNodeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For a group, the target list holds one fixed root entry; for a feed, it lists every
        /// display name in groupList and preselects the one equal to currentSelectedNodeName.
        /// </summary>
        public NewNodeForm(string formTitle, NewNodeCategory newNodeType, List<OrganizeBase> groupList, string currentSelectedNodeName)
            : this()
        {
            // Clearing first means the combo holds only the entries added below.
            comboBoxGroupList.Properties.Items.Clear();
            this.groupList = groupList;

            this.newNodeType = newNodeType;
            this.Text = formTitle;

            // Stays 0 when no name matches, so the first entry is selected; with an empty
            // groupList in feed mode the combo has no items at index 0.
            int index = 0;
            if (newNodeType == NewNodeCategory.Group)
            {
                comboBoxGroupList.Properties.Items.Add("我的订阅");
            }
            else
            {
                for (int i = 0; i < this.groupList.Count; i++)
                {
                    string nodeName = this.groupList[i].DisplayName;
                    if (nodeName == currentSelectedNodeName)
                    {
                        // If several groups share the matching name, the last one wins because
                        // each match overwrites index.
                        index = comboBoxGroupList.Properties.Items.Add(nodeName);
                    }
                    else
                    {
                        comboBoxGroupList.Properties.Items.Add(nodeName);
                    }
                }
            }

            // Example: with groups A, B, C and currentSelectedNodeName "B", the items are A, B, C
            // and index 1 is selected. With "X", index stays 0 and A is selected.
            comboBoxGroupList.SelectedIndex = index;
        }


        #region 控件事件

        /// <summary>
        /// The tab headers are hidden, so this switch is the only place that decides which page the
        /// user sees; any other category leaves the designer's default page.
        /// </summary>
        private void NewNodeForm_Load(object sender, EventArgs e)
        {
            // Index 0 is the feed page and 1 the group page, matching the order given to
            // TabPages.AddRange in InitializeComponent.
            switch (this.newNodeType)
            {
                case NewNodeCategory.FeedNode: xtraTabControlNodeDetail.SelectedTabPageIndex = 0; break;
                case NewNodeCategory.Group: xtraTabControlNodeDetail.SelectedTabPageIndex = 1; break;
            }

            // Both buttons share the same image set for normal, pressed, hover and leave states.
            ImgHelper ig = new ImgHelper();
            // DicBtnManageBookImgPick is looked up by image state. The leave image is the Normal
            // one, so a button returns to its resting look when the pointer leaves.
            simpleButtonOk.BackgroundImage = ig.DicBtnManageBookImgPick[LorreLio.ImageState.Normal];
            simpleButtonOk.BtnMouseDownBackgroundImage = ig.DicBtnManageBookImgPick[LorreLio.ImageState.MouserDown];
            simpleButtonOk.BtnMouseHoverBackgroundImage = ig.DicBtnManageBookImgPick[LorreLio.ImageState.MouserOver];
            simpleButtonOk.BtnMouseLeaveBackgroundImage = ig.DicBtnManageBookImgPick[LorreLio.ImageState.Normal];

            simpleButtonCancel.BackgroundImage = ig.DicBtnManageBookImgPick[LorreLio.ImageState.Normal];
            simpleButtonCancel.BtnMouseDownBackgroundImage = ig.DicBtnManageBookImgPick[LorreLio.ImageState.MouserDown];
            simpleButtonCancel.BtnMouseHoverBackgroundImage = ig.DicBtnManageBookImgPick[LorreLio.ImageState.MouserOver];
            simpleButtonCancel.BtnMouseLeaveBackgroundImage = ig.DicBtnManageBookImgPick[LorreLio.ImageState.Normal];
        }

        #endregion

        #region 私有函数
        /// <summary>
        /// Only the check for the current mode runs; the other page's text box is ignored. If
        /// neither mode matches, isTrue stays true and the dialog accepts.
        /// </summary>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // Starts true, so only a failing check can keep the dialog open.
            bool isTrue = true;

            if (newNodeType == NewNodeCategory.FeedNode)
            {
                // Input is trimmed before both the empty check and the readability check, so "  "
                // counts as empty.
                string rssUrl = textEditNewRss.Text.Trim();
                if (string.IsNullOrEmpty(rssUrl))
                {
                    errorLabelRss.Text = "RSS源不能为空!";
                    isTrue = false;
                }
                else if (!Factory.CheckRSS(rssUrl))
                {
                    errorLabelRss.Text = "此RSS源不可读取，请检查!";
                    isTrue = false;
                }
            }
            else if (newNodeType == NewNodeCategory.Group)
            {
                string groupName = textEditNewGroup.Text.Trim();
                if (string.IsNullOrEmpty(groupName))
                {
                    errorLabelGroup.Text = "名称不能为空!";
                    isTrue = false;
                }
                else
                {
                    // The trimmed name is compared, so a name differing only by surrounding spaces
                    // still counts as a duplicate.
                    isTrue = CheckNodeName(groupName);
                    if (!isTrue)
                        errorLabelGroup.Text = "\"" + groupName + "\"名称已存在!";
                }
            }

            // On failure the dialog stays open with the error label text set; the label is not
            // cleared when a later attempt succeeds.
            if (isTrue)
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against every entry in groupList; returns true when the
        /// list is empty.
        /// </summary>
        private bool CheckNodeName(string name)
        {
            // Returns false at the first equal display name. A name not in the list makes the loop
            // scan every entry before returning true.
            foreach (NodeBase node in groupList)
            {
                if (name == node.DisplayName)
                {
                    return false;
                }
            }
            return true;
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form already ends the dialog; Close also covers the
            // form when shown modeless.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
