/*
 * Lets the user manage their subscriptions: it wires every node of a ManageBookingSubForm to
 * rename, delete, check and move handlers, and builds a drop-down menu with one entry per group.
 * The nodes sit in the flat, ordered list manageBookingSubForm.allObjects, and each change is
 * applied both to that list and to the rss object. A move takes two steps: a node's merge button
 * records the node in nodeBase and shows the menu, then a menu click moves that node, or every
 * checked node when it is the header, under the chosen group. The header's buttons check, clear or
 * invert all other nodes, and a subclassed window keeps one scroll bar hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CyriTo;
using LanraVel;
using System.Runtime.InteropServices;
using DevExpress.XtraTreeList;

namespace RaltaZa
{
    /// <summary>
    /// 资源目录栏上提供一个“管理订阅”按钮，点击该按钮可在主功能区视图中显示管理“我的订阅”的窗口（Feed）。
    /// 对“我的订阅”的操作包括重命名、移动、合并、删除等。
    /// </summary>
    public class MangeBookingFeedForm : EMBaseForm
    {
        /// <summary>
        /// Supplies the feed tree and performs the rename, move and delete operations; it must be
        /// set before InitializeComponent runs.
        /// </summary>
        private RssReaderMain rss;
        // 传递菜单图片
        private ImgHelper imgHelper;
        /// <summary>
        /// The node whose merge button was pressed last, set in item_mergeFeedDelegate and read by
        /// toolDropDownStrip_Click; a header here means "move all checked nodes".
        /// </summary>
        private ManageBookingNodeBase nodeBase;
        private System.ComponentModel.IContainer components;
        private ManageBookingSubForm manageBookingSubForm;
        // 隐藏滚动条的子类窗口：NativeWindow只被弱引用，须由窗体持有，否则可被回收
        private NativeWindow scrollBarWindow;

        public MangeBookingFeedForm(RssReaderMain rss)
        {
            // Both fields are set before InitializeComponent, which passes rss data and imgHelper
            // to the ManageBookingSubForm constructor; reversing the order would hand it a null.
            this.rss = rss;
            // 传递菜单图片
            imgHelper = rss._imgHelper;
            this.InitializeComponent();
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern Int32 ShowScrollBar(IntPtr hWnd, Int32 bar, Int32 show); 
       
        /// <summary>
        /// Subclasses a window so that each message it receives first re-applies ShowScrollBar with
        /// the stored bar and show values, keeping the bar in that state even when the AutoScroll
        /// layout would show it again.
        /// </summary>
        class SubWindow : NativeWindow
        { 
            public SubWindow(Int32 p_Horz, Int32 p_Show)
            { 
                m_Horz = p_Horz;
                m_Show = p_Show; 
            }
            /// <summary>
            /// Passed as the bar argument of ShowScrollBar; the load handler uses 0 (SB_HORZ in
            /// Win32) with show 0, hiding the horizontal bar.
            /// </summary>
            Int32 m_Horz ; 
            Int32 m_Show; 
            protected override void WndProc(ref    Message m_Msg) 
            {
                ShowScrollBar(m_Msg.HWnd, m_Horz, m_Show);
                base.WndProc(ref m_Msg); 
            } 
        }
       
        /// <summary>
        /// Returns the SubWindow attached to the handle through AssignHandle (null off Windows). The
        /// handle table holds it only weakly, so the caller keeps it in a field while the hook is needed.
        /// </summary>
        public static NativeWindow SetScrollBar(IntPtr p_ControlHandle, Int32 p_Horz, Int32 p_Show)
        {
            // Off Windows the hook is skipped and the caller's field simply stays null.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return null; // user32 only on Windows
            SubWindow subw = new SubWindow(p_Horz, p_Show);
            // After AssignHandle the window's messages are routed through SubWindow.WndProc.
            subw.AssignHandle(p_ControlHandle); 
            return subw;
        }

        private void MangeBookingFeedForm_Load(object sender, EventArgs e)
        {
            using (Graphics graphics = this.CreateGraphics())
            {
                // Minimum menu entry width in pixels; it only ever grows as wider group names are
                // measured.
                int maxWidth = 83;
                // Every node gets the four item handlers; only the header gets the selection
                // handlers, and only groups become menu entries.
                foreach (ManageBookingNodeBase item in manageBookingSubForm.allObjects)
                {
                    item.deleteFeedDelegate += new DeleteFeedDelegate(item_deleteFeedDelegate);
                    item.mergeFeedDelegate += new MergeFeedDelegate(item_mergeFeedDelegate);
                    item.checkedNodeDelegate += new CheckedNodeDelegate(item_checkedNodeDelegate);
                    item.renameDelegate += new RenameDelegate(item_renameDelegate);

                    if (item is ManageBookingHeader)
                    {
                        ManageBookingHeader header = item as ManageBookingHeader;
                        header.allSelectEvent += new AllSelectDelegate(header_allSelectEvent);
                        header.allNotSelectEvent += new AllNotSelectDelegate(header_allNotSelectEvent);
                        header.reverseSelectEvent += new ReverseSelectDelegate(header_reverseSelectEvent);
                    }
                    if (!(item is ManageBookingGroupBase))
                    {
                        continue;
                    }
                    ToolDropDownStrip toolDropDownStrip = new ToolDropDownStrip();
                    toolDropDownStrip.Text = item.DisplayName;
                    toolDropDownStrip.Tag = item;
                    toolDropDownStrip.Font = new Font("宋体", 9);

                    if (graphics != null)
                    {
                        // Measured width plus one pixel, e.g. a name measuring 120 raises maxWidth
                        // to 121, so this entry and later ones are 121 wide while earlier entries
                        // keep their smaller size.
                        int itemWidth = graphics.MeasureString(item.DisplayName, new Font("宋体", 9)).ToSize().Width + 1;
                        if (itemWidth > maxWidth)
                        {
                            maxWidth = itemWidth;
                        }
                    }   

                    toolDropDownStrip.Size = new Size(maxWidth, 21);
                    toolDropDownStrip.Margin = new Padding(0);
                    toolDropDownStrip.Dock = DockStyle.Fill;
                    //添加右侧菜单
                    toolDropDownStrip.RSSButton.BackgroundImage = imgHelper.DdBtnBackgroundImage;
                    toolDropDownStrip.RSSButton.BtnMouseHoverBackgroundImage = imgHelper.DdBtnSelectedImage;
                    toolDropDownStrip.RSSButton.BtnMouseLeaveBackgroundImage =
                        imgHelper.DdBtnBackgroundImage;
                    toolDropDownStrip.RSSButton.ForeColor = Color.Black;
                    toolDropDownStrip.RSSButton.BtnMouseLeaveForeColor = Color.Black;
                    toolDropDownStrip.RSSButton.BtnMouseHoverForeColor = Color.White;
                    toolDropDownStrip.RSSButton.BtnImageRegion = new System.Drawing.Rectangle(new System.Drawing.Point(), new Size(maxWidth + 2, 21));
                    toolDropDownStrip.RSSButton.BtnTextRegion = new System.Drawing.Rectangle(0, 2, maxWidth, 21);

                    toolDropDownStrip.Click += new EventHandler(toolDropDownStrip_Click);
                    menuDropDownStrip.Items.Add(toolDropDownStrip);
                }

                // Once every group has been measured, each entry's image region is reset to the
                // final maxWidth + 4, so entries built with a smaller running maximum draw the
                // same background width.
                foreach (ToolStripItem item in menuDropDownStrip.Items)
                {
                    ToolDropDownStrip dd = item as ToolDropDownStrip;
                    if (dd != null)
                    {
                        dd.RSSButton.BtnImageRegion = new System.Drawing.Rectangle(new System.Drawing.Point(), new Size(maxWidth + 4, 21));
                    }
                }
            }
            // Needs the window handle, which exists by Load; the result is kept in a field for as
            // long as the hook must stay attached.
            scrollBarWindow = SetScrollBar(this.Handle, 0, 0);
        }

        /// <summary>
        /// The header itself is skipped, so only groups and feeds are inverted.
        /// </summary>
        private void header_reverseSelectEvent()
        {
            foreach (ManageBookingNodeBase item in manageBookingSubForm.allObjects)
            {
                if (!(item is ManageBookingHeader))
                {
                    item.IsChecked = !item.IsChecked;
                }
            }
        }

        private void header_allNotSelectEvent()
        {
            foreach (ManageBookingNodeBase item in manageBookingSubForm.allObjects)
            {
                if (!(item is ManageBookingHeader))
                {
                    item.IsChecked = false;
                }
            }
        }

        private void header_allSelectEvent()
        {
            foreach (ManageBookingNodeBase item in manageBookingSubForm.allObjects)
            {
                if (!(item is ManageBookingHeader))
                {
                    item.IsChecked = true;
                }
            }      
        }

        /// <summary>
        /// On OK the trimmed text is written to both the list node and the rss tree; Cancel changes
        /// nothing. A name that is empty after trimming is passed on as is.
        /// </summary>
        void item_renameDelegate(ManageBookingNodeBase node)
        {
            using (RenameForm RenameForm = new RenameForm())
            {
                RenameForm.newFeedName.Text = node.DisplayName;
                RenameForm.newFeedName.Select();
                RenameForm.ShowInTaskbar = false;
                DialogResult result = RenameForm.ShowDialog();

                if (result == DialogResult.OK)
                {
                    string title = RenameForm.newFeedName.Text.Trim();
                    node.DisplayName = title;
                    rss.NodeRename(node.NodeTag, title);
                }
            }
        }

        /// <summary>
        /// Relies on allObjects listing each group immediately followed by its feeds. For [header,
        /// G1, f1, f2, G2, f3], checking G1 copies its state to f1 and f2 and returns at f2 because
        /// G2 comes next. Non-group nodes do nothing here.
        /// </summary>
        void item_checkedNodeDelegate(ManageBookingNodeBase node)
        {
            if (node is ManageBookingGroupBase)
            {
                bool beginChecked = false;
                for (int i = 0; i < manageBookingSubForm.allObjects.Count; i++)
                {
                    if (manageBookingSubForm.allObjects[i] == node)
                    {
                        beginChecked = true;
                        continue;
                    }
                    if (beginChecked)  
                    {
                        if (manageBookingSubForm.allObjects[i] is ManageBookingGroupBase)
                        {
                            return;
                        }
                        manageBookingSubForm.allObjects[i].IsChecked = node.IsChecked;
                    }
                    if (i + 1 < manageBookingSubForm.allObjects.Count)
                    {
                        if (beginChecked && manageBookingSubForm.allObjects[i + 1] is ManageBookingGroupBase)
                        {
                            beginChecked = false;
                            return;
                        }
                    }
                }
            }
        }
      
        void toolDropDownStrip_Click(object sender, EventArgs e)
        {
            ToolDropDownStrip toolDD = sender as ToolDropDownStrip;

            if (toolDD != null)
            {
                ManageBookingNodeBase header = toolDD.Tag as ManageBookingNodeBase;
                List<NodeBase> target = new List<NodeBase>();
                List<ManageBookingNodeBase> removeItem = new List<ManageBookingNodeBase>();
                // Header branch: every checked node except custom groups is moved in rss, feeds
                // are placed after the target group in the list, and other node kinds are only
                // removed from it.
                if (nodeBase is ManageBookingHeader)
                {
                    foreach (ManageBookingNodeBase item in manageBookingSubForm.allObjects)
                    {
                        if (item.NodeType != NodeCategory.CustomGroup && item.IsChecked)
                        {
                            target.Add(item.NodeTag);
                            removeItem.Add(item);
                        }
                    }

                    foreach (ManageBookingNodeBase item in removeItem)
                    {
                        if (item is ManageBookingFeedBase)
                        {
                            this.manageBookingSubForm.allObjects.Remove(item);
                            // Remove runs before IndexOf, so the index is taken from the list
                            // without the item. Each feed is inserted straight after the group, so
                            // moving f1 then f2 gives [G, f2, f1, ...].
                            this.manageBookingSubForm.allObjects.Insert(this.manageBookingSubForm.allObjects.IndexOf(header) + 1, item);
                        }
                        else
                        {
                            this.manageBookingSubForm.allObjects.Remove(item);
                        }
                    }

                    this.rss.MoveNodes(target.ToArray(), header.NodeTag as OrganizeBase);                  
                    menuDropDownStrip.Hide();
                }
                else
                {
                    // Single-node branch: only the node whose merge button opened the menu is
                    // moved.
                    NodeBase[] mouveNodes = { nodeBase.NodeTag };
                    this.rss.MoveNodes(mouveNodes, header.NodeTag as OrganizeBase);
                    this.manageBookingSubForm.allObjects.Remove(nodeBase);
                    this.manageBookingSubForm.allObjects.Insert(this.manageBookingSubForm.allObjects.IndexOf(header) + 1, nodeBase);                   
                }
            }

            menuDropDownStrip.Hide();
        }

        private MenuDropDownStrip menuDropDownStrip;
        void item_mergeFeedDelegate(ManageBookingNodeBase node)
        {
            this.nodeBase = node;
            // 菜单按目录的当前名称列出，已删除或合并掉的目录不再列出(菜单在窗口打开时建成)
            foreach (ToolStripItem entry in menuDropDownStrip.Items)
            {
                // The menu was built at load, so names are refreshed and groups no longer in the
                // tree are hidden each time it opens.
                entry.Text = ((ManageBookingNodeBase)entry.Tag).DisplayName;
                entry.Visible = ManageBookingSubForm.IsInTree(((ManageBookingNodeBase)entry.Tag).NodeTag);
            }
            // Coordinates are relative to the sub form, found through the Name
            // "manageBookingSubForm" given in InitializeComponent, placing the menu just below the
            // node's second button.
            menuDropDownStrip.Show(base.Controls["manageBookingSubForm"],
                node.BtnSecondRectangle.X, node.BtnSecondRectangle.Y + node.BtnSecondRectangle.Height);
        }


        void item_deleteFeedDelegate(ManageBookingNodeBase node)
        {
            if (node is ManageBookingHeader)
            {
                // Walks backwards so removing an entry doesn't shift the indices that are still to
                // be visited.
                for (int i = manageBookingSubForm.allObjects.Count - 1; i >= 0; i--)
                {
                    if (manageBookingSubForm.allObjects[i].NodeType != NodeCategory.CustomGroup
                        && manageBookingSubForm.allObjects[i].IsChecked)
                    {
                        this.rss.DeleteFeeds(manageBookingSubForm.allObjects[i].NodeTag);
                        this.manageBookingSubForm.allObjects.Remove(manageBookingSubForm.allObjects[i]);        
                    }                  
                }
                return;
            }
            // Single-node delete removes the node from the list and then from rss.
            this.manageBookingSubForm.allObjects.Remove(node);
            this.rss.DeleteFeeds(node.NodeTag);
        }

        #region 自动生成

        /// <summary> 清理所有正在使用的资源。</summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Failures while disposing the sub form or menu are logged, so components and the base
            // form are still disposed afterwards.
            try
            {
                if (manageBookingSubForm != null)
                {
                    manageBookingSubForm.Dispose();
                }

                if (menuDropDownStrip != null)
                {
                    menuDropDownStrip.Dispose();
                }
            }
            catch (Exception SubFormEx)
            {
                LogWriter.Write("阅读器MangeBookingFeedForm", 
                    "销毁资源发生错误：" + SubFormEx.Message + "\r\n" + SubFormEx.StackTrace, LogScope.Error);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {           
            this.menuDropDownStrip = new MenuDropDownStrip();
            this.manageBookingSubForm = new ManageBookingSubForm(rss.GetTheFolderBelongsFeed(), imgHelper);
            this.SuspendLayout();

            this.manageBookingSubForm.Name = "manageBookingSubForm";
            this.manageBookingSubForm.Location = new System.Drawing.Point(0, 0);
            this.manageBookingSubForm.Size = new System.Drawing.Size(639, 75);
            
            this.menuDropDownStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.menuDropDownStrip.Name = "menuDropDownStrip1";
            this.menuDropDownStrip.Padding = new System.Windows.Forms.Padding(1);
            this.menuDropDownStrip.Size = new System.Drawing.Size(2, 2);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(642, 405);
            this.Controls.Add(this.manageBookingSubForm);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MangeBookingFeedForm";
            this.Text = "管理订阅";
            this.Load += new System.EventHandler(this.MangeBookingFeedForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
