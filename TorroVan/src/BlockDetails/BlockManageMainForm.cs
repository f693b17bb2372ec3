/*
 * Provides three WinForms pieces for block management: a host form, a rename dialog and an
 * animated loading label. The host form docks a BlockManageMain control over its whole client area
 * and disposes it before the base form. The rename dialog is built around one tree node. It shows
 * the node's name and checks the typed name for a clash with a sibling in the caller's List. It
 * then writes the new name into the matching entry, saves it through the block service, and raises
 * OnRenameBlockEvent once the save succeeds. The label swaps between numbered frame images on a
 * 200 ms timer and paints only the current frame.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CyriTo;
using TorroVan.Event;

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// Dialog whose only content is a BlockManageMain control; closing the dialog disposes that
    /// control through Dispose below.
    /// </summary>
    public class BlockManageMainForm : CyriTo.EMBaseForm
    {
        IContainer components;
        private BlockManageMain blockManageMain;

        #region 构造

        public BlockManageMainForm()
        {
            InitializeComponent();
        }
        #endregion

        #region 方法

        //组件销毁资源接口
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Errors are only logged, so the base disposal below still runs.
                if (blockManageMain != null) { blockManageMain.Dispose(); blockManageMain = null; }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 绘制界面控件
        /// </summary>
        private void InitializeComponent()
        {
            this.blockManageMain = new BlockManageMain();
            this.SuspendLayout();
            // 
            // blockManageMain
            // 
            this.blockManageMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClientSize = new System.Drawing.Size(605, 340);
            this.Controls.Add(this.blockManageMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BlockManageMain";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "板块管理";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}

    /// <summary>
    /// Rename dialog for one block node. The caller must assign List before the user presses OK,
    /// and reads IsConfirm and IsOk after the dialog closes.
    /// </summary>
    public class Rename : CyriTo.EMBaseForm
    {
        IContainer components;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl;
        private TextBoxByteLimit emTextEdit;
        private WellaNia.XtraEditors.EMSimpleButton btnOK;
        private WellaNia.XtraEditors.EMSimpleButton btnCancel;
        private DevExpress.XtraTreeList.Nodes.TreeListNode _SelectedTreeNode;
        private bool _isConfirm;
        private bool _isOk;
        private IBlockService _blockService = CyriTo.ServiceHelper.GetService<CyriTo.IBlockService>();
        /// <summary>
        /// Node being renamed. Its ID and ParentID cells drive the clash check and the list lookup
        /// in btnOK_Click.
        /// </summary>
        public new DevExpress.XtraTreeList.Nodes.TreeListNode SelectedTreeNode
        {
            get { return _SelectedTreeNode; }
            set { _SelectedTreeNode = value; }
        }

        /// <summary>
        /// True once a non-clashing name is written into the list, even if the save then fails;
        /// Cancel sets it back to false.
        /// </summary>
        public bool IsConfirm
        {
            get { return _isConfirm; }
            set { _isConfirm = value; }
        }

        /// <summary>
        /// True only when the block service reports a successful save, which is also the only path
        /// that closes the dialog from OK.
        /// </summary>
        public bool IsOk
        {
            get { return _isOk; }
            set { _isOk = value; }
        }

        /// <summary>
        /// Raised with the renamed list entry, and only after a successful save.
        /// </summary>
        public event TreeListCustomEvent.RenameBlock OnRenameBlockEvent;
        private System.Collections.Generic.List<LanraVel.BindingType> _list;
        /// <summary>
        /// Every block known to the caller, siblings included. Entries are renamed through this
        /// same reference, so a caller holding the list sees the new name.
        /// </summary>
        public System.Collections.Generic.List<LanraVel.BindingType> List
        {
            get { return this._list; }
            set { this._list = value; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public Rename()
        {
            InitializeComponent();
        }

        public Rename(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            InitializeComponent();

            this.SelectedTreeNode = node;
            // The node must carry a non-null "Name" value, or ToString throws.
            this.emTextEdit.Text = node.GetValue("Name").ToString();
            // Selecting the whole old name lets the first keystroke replace it.
            this.emTextEdit.SelectAll();
            this.emTextEdit.Focus();
        }

        private void BindEvents()
        {
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        /// <summary>
        /// Removes one subscription of each button handler. Exceptions are swallowed so that
        /// Dispose carries on.
        /// </summary>
        private void ReleaseEvents()
        {
            try
            {
                this.btnOK.Click -= new EventHandler(btnOK_Click);
                this.btnCancel.Click -= new EventHandler(btnCancel_Click);
            }
            catch (Exception)
            {
            }
        }

        //重命名
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trimmed first, so "  Tech " is checked and stored as "Tech", and input made only of
            // spaces becomes empty.
            string name = this.emTextEdit.Text.Trim();
            IApp m_app = ServiceHelper.GetService<IApp>();

            string id = string.Empty;
            string parentID = string.Empty;

            LanraVel.BindingType bt = null;

            try
            {
                // An empty or all-space name does nothing and leaves the dialog open.
                if (name != "")
                {
                    // Cells are read by column name. ToString throws on a null cell; the finally
                    // block still runs and the exception leaves the handler.
                    id = this.SelectedTreeNode["ID"].ToString();
                    parentID = this.SelectedTreeNode["ParentID"].ToString();

                    // A clash needs the same parent and the exact, case-sensitive same name.
                    // Keeping the node's own name passes because its ID matches. _list must be set
                    // before OK is pressed.
                    foreach (LanraVel.BindingType item in this._list)
                    {
                        if (item.ParentID == parentID && item.Name == name)
                        {
                            if (item.ID != id)
                            {
                                m_app.ShowMessageBox("提示", "存在相同名称的板块名称，请重新命名。", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.WarningOK);
                                return;
                            }
                        }
                    }

                    // _list is changed before the service call and is not put back when the call
                    // returns false.
                    for (int i = 0; i < this._list.Count; i++)
                    {
                        // The loop does not stop at the first match. If several entries share the
                        // ID, all are renamed and bt ends as the last one.
                        if (_list[i].ID == id)
                        {
                            _list[i].Name = name;
                            bt = _list[i];
                        }
                    }

                    // Set before the service result is known, so it is true even when saving
                    // fails.
                    IsConfirm = true;

                    // bt stays null when no entry has the node's ID. In that case the event is not
                    // raised.
                    if (_blockService.ModifyUserBlockTreeData(bt))
                    {
                        //触发事件
                        if (OnRenameBlockEvent != null && bt != null)
                        {
                            OnRenameBlockEvent(bt);
                        }
                        this.IsOk = true;
                        this.Close();
                    }
                    else
                    {
                        // On failure the dialog stays open so the user can try again.
                        this.IsOk = false;
                    }
                }
            }
            finally
            {
                name = null;
                id = null;
                parentID = null;
                bt = null;
            }
        }

        //取消
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Both flags are cleared, so the caller can tell a cancel from a failed save. A failed
            // save leaves IsConfirm true.
            IsConfirm = false;
            this.IsOk = false;

            this.Close();
        }

        /// <summary>
        /// Detaches the handlers and disposes the four child controls before the base disposal. Any
        /// error here is logged so that base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                ReleaseEvents();

                if (this.emLabelControl != null) { this.emLabelControl.Dispose(); this.emLabelControl = null; }
                if (this.emTextEdit != null) { this.emTextEdit.Dispose(); this.emTextEdit = null; }
                if (this.btnOK != null) { this.btnOK.Dispose(); this.btnOK = null; }
                if (this.btnCancel != null) { this.btnCancel.Dispose(); this.btnCancel = null; }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the label, the text box and the OK and Cancel buttons. Each button gets its
        /// Click handler here, so the dialog works as soon as it is constructed.
        /// </summary>
        private void InitializeComponent()
        {
            this.emLabelControl = new WellaNia.XtraEditors.EMLabelControl();
            this.emTextEdit = new TorroVan.BlockDetails.TextBoxByteLimit();
            this.btnOK = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnCancel = new WellaNia.XtraEditors.EMSimpleButton();
            this.SuspendLayout();
            // 
            // emLabelControl
            // 
            this.emLabelControl.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emLabelControl.EMName = null;
            this.emLabelControl.Location = new System.Drawing.Point(12, 20);
            this.emLabelControl.Name = "emLabelControl";
            this.emLabelControl.Size = new System.Drawing.Size(84, 12);
            this.emLabelControl.TabIndex = 0;
            this.emLabelControl.Text = "请输入新板块名";
            // 
            // emTextEdit
            // 
            this.emTextEdit.Font=new System.Drawing.Font("宋体", 9F);
            this.emTextEdit.Location = new System.Drawing.Point(12, 41);
            this.emTextEdit.MaxByteLength = 36;
            this.emTextEdit.Name = "emTextEdit";
            this.emTextEdit.Size = new System.Drawing.Size(307, 21);
            this.emTextEdit.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Appearance.Options.UseFont = true;
            this.btnOK.EMName = null;
            this.btnOK.Location = new System.Drawing.Point(155, 82);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.EMName = null;
            this.btnCancel.Location = new System.Drawing.Point(244, 82);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Rename
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(327, 120);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.emTextEdit);
            this.Controls.Add(this.emLabelControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Rename";
            this.ShowInTaskbar = false;
            this.Text = "更名板块";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// 闪烁图片的Label
    /// </summary>
    public class MsgLabel : Label
    {
        /// <summary>
        /// Path of the frame that OnPaint loads. It is replaced on every visible tick.
        /// </summary>
        private string image;
        /// <summary>
        /// Index of the next frame to load, from 0 to 8.
        /// </summary>
        private int tick = 0;

        /// <summary>
        /// The starting path points at frame 0, so the first paint has an image before the first
        /// tick arrives.
        /// </summary>
        public MsgLabel()
        {
            this.AutoSize = false;
            this.Text = "正在导入，请耐心等待...";
            this.Font = new System.Drawing.Font("宋体", 14, FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.Size = new Size(115, 11);
            this.ForeColor = System.Drawing.Color.FromArgb(50, 50, 50);
            
            IApp app_ = ServiceHelper.GetService<IApp>();
            image = app_.BinDir + "skin\\EMApp\\" + "images\\logining_0.png";
            System.Windows.Forms.Timer tiker = new System.Windows.Forms.Timer();
            // Frames run 0 to 8, nine in all, at 200 ms each, so one full cycle takes 1.8 s.
            tiker.Interval = 200;
            tiker.Tick += new EventHandler(timer_Tick);
            tiker.Start();
        }

        /// <summary>
        /// Trace: the first tick loads frame 0 again and moves tick to 1, so frame 0 shows for 400
        /// ms at start. Later, a tick at 7 loads frame 7 and moves to 8, and the next tick loads
        /// frame 8 and wraps to 0.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            // Frames advance only while the label is visible, so the animation resumes at the
            // frame where it stopped.
            if (this.Visible)
            {
                IApp app_ = ServiceHelper.GetService<IApp>();
                // The base directory is read from the app service on every tick instead of being
                // cached.
                image = app_.BinDir + "skin\\EMApp\\" + "images\\logining_" + tick + ".png";
                // Invalidate only queues a repaint, and OnPaint then reads the new path.
                this.Invalidate();
                // Frame 8 is shown before the counter resets to 0.
                if (tick == 8)
                {
                    tick = 0;
                    return;
                }
                tick++;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint is not called, so only the frame image is drawn and the Text is not.
            // Image.FromFile throws if the frame file is missing.
            if (image != null && image.Length > 0)
            {
                // The file is read on every repaint and the image is released at once.
                System.Drawing.Image img = System.Drawing.Image.FromFile(image.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                // Drawn from the top-left corner without scaling to the label. Anything outside
                // the 115 by 11 area is clipped.
                e.Graphics.DrawImage(img, new System.Drawing.Point(0, 0));
                img.Dispose();
            }
        }
    }
}
