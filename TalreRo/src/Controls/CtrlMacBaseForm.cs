/*
 * Hosts a two-part WinForms layout. A top strip holds two stacked SCCompanyLnszie controls. Below
 * it, a vertical split container has a band grid and a plain grid in its upper half and two tab
 * controls in its lower half, and only one of each pair is meant to be shown at a time. Filter,
 * native, table and statistics messages arriving through the implemented interfaces go only to the
 * children that are visible at that moment. Size handlers keep the two tab controls the same size
 * and keep the splitter near mid-height, so switching the visible member of a pair does not change
 * the layout.
 */
namespace TalreRo.Controls
{
    using global::CyriTo;
    using DevExpress.XtraEditors;
    using TalreRo.BaseControls;
    using TalreRo.CustomControls;
    using TalreRo.SpecialCommon;
    using TalreRo.SpecialEntity;
    using TalreRo.SpecialEntity.Entity;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The Xml*, MainForm and SquenceNumber members only store their values here; nothing shown
    /// passes them on to the child controls.
    /// </summary>
    public class CtrlMacBaseForm : UserControl, IRecFilter, IRecNative, SpecialEntity.Interface.IPosition, IMainForm, SpecialEntity.Interface.IRecFilterTable, SpecialEntity.IRecTabPageTable, IRecStaticticsParams, SpecialEntity.Interface.ISpecailRequestId, IRecRowToCol
    {
        /// <summary>
        /// Owns scGridTabControl1 and scGridTabControl2, which are built with it, and is disposed
        /// last in Dispose.
        /// </summary>
        private IContainer components;
        private SCCompanyLnszie scCompanyLnszie1;
        private SCCompanyLnszie scCompanyLnszie2;
        public SplitContainerControl splitContainerControl1;
        private SCBandGridControl scBandGridCtrl;
        private SCGridGontrol scGrid;
        private SCGridTabControl scGridTabControl1;
        private SCGridTabControl scGridTabControl2;
        private Panel Panel;
        private double _xmlX;
        private double _xmlY;
        private double _xmlWidth;
        private double _xmlHeight;
        private IForm _mainForm;
        private int _squenceNumber;

        public event BindCompleted Completed;

        /// <summary>
        /// The handlers are attached after InitializeComponent because the controls they listen to
        /// do not exist until it has run.
        /// </summary>
        public CtrlMacBaseForm()
        {
            this.InitializeComponent();
            this.scGridTabControl2.SizeChanged += new EventHandler(this.scGridTabControl2_SizeChanged);
            this.splitContainerControl1.SizeChanged += new EventHandler(this.splitContainerControl1_SizeChanged);
        }

        /// <summary>
        /// Each child is disposed and its field nulled before the Controls collection is cleared
        /// and the base is disposed. Any exception is logged and swallowed, so disposal never
        /// throws to the caller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.scCompanyLnszie1 != null)
                {
                    this.scCompanyLnszie1.Dispose();
                    this.scCompanyLnszie1 = null;
                }
                if (this.scCompanyLnszie2 != null)
                {
                    this.scCompanyLnszie2.Dispose();
                    this.scCompanyLnszie2 = null;
                }
                if (this.splitContainerControl1 != null)
                {
                    this.splitContainerControl1.Dispose();
                    this.splitContainerControl1 = null;
                }
                if (this.scBandGridCtrl != null)
                {
                    this.scBandGridCtrl.Dispose();
                    this.scBandGridCtrl = null;
                }
                if (this.scGrid != null)
                {
                    this.scGrid.Dispose();
                    this.scGrid = null;
                }
                if (this.scGridTabControl1 != null)
                {
                    this.scGridTabControl1.Dispose();
                    this.scGridTabControl1 = null;
                }
                if (this.scGridTabControl2 != null)
                {
                    this.scGridTabControl2.Dispose();
                    this.scGridTabControl2 = null;
                }
                // Clearing the collection detaches whatever is left, including Panel, which is not
                // disposed by name above.
                this.Controls.Clear();
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                CommonService.Log(exception);
            }
        }

        /// <summary>
        /// Panel is added after the split container, which puts it at the back of the z-order.
        /// WinForms docks from the back, so the top-docked panel takes its strip first and the
        /// fill-docked split container gets the rest. scBandGridCtrl starts hidden, so scGrid is
        /// the visible upper grid until something changes it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CtrlMacBaseForm));
            this.Panel = new System.Windows.Forms.Panel();
            this.scCompanyLnszie1 = new SCCompanyLnszie();
            this.scCompanyLnszie2 = new SCCompanyLnszie();
            this.splitContainerControl1 = new SplitContainerControl();
            this.scBandGridCtrl = new SCBandGridControl();
            this.scGrid = new SCGridGontrol();
            this.scGridTabControl2 = new SCGridTabControl(this.components);
            this.scGridTabControl1 = new SCGridTabControl(this.components);
            this.splitContainerControl1.BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.scBandGridCtrl.BeginInit();
            this.scGrid.BeginInit();
            this.scGridTabControl2.BeginInit();
            this.scGridTabControl1.BeginInit();
            base.SuspendLayout();
            this.scCompanyLnszie1.Appearance.BackColor = Color.FromArgb(0xe3, 0xe5, 0xe8);
            this.scCompanyLnszie1.Appearance.Options.UseBackColor = true;
            this.scCompanyLnszie1.BindControls = null;
            this.scCompanyLnszie1.Dock = DockStyle.Fill;
            this.scCompanyLnszie1.EMName = null;
            this.scCompanyLnszie1.GridControl = null;
            this.scCompanyLnszie1.InitSendTransCode = null;
            this.scCompanyLnszie1.IsShow = true;
            this.scCompanyLnszie1.Location = new Point(0, 0x19);
            this.scCompanyLnszie1.MainForm = null;
            this.scCompanyLnszie1.Name = "scCompanyLnszie1";
            this.scCompanyLnszie1.ReceiveTransCodes = null;
            this.scCompanyLnszie1.RowCount = 1;
            this.scCompanyLnszie1.SendTransCodes = null;
            this.scCompanyLnszie1.Size = new Size(0x42a, 0x19);
            this.scCompanyLnszie1.TabIndex = 0;
            this.scCompanyLnszie1.XmlHeight = 0.0;
            this.scCompanyLnszie1.XmlWidth = 0.0;
            this.scCompanyLnszie1.XmlX = 0.0;
            this.scCompanyLnszie1.XmlY = 0.0;
            this.scCompanyLnszie2.Appearance.BackColor = Color.FromArgb(0xe3, 0xe5, 0xe8);
            this.scCompanyLnszie2.Appearance.Options.UseBackColor = true;
            this.scCompanyLnszie2.BindControls = null;
            this.scCompanyLnszie2.Dock = DockStyle.Fill;
            this.scCompanyLnszie2.EMName = null;
            this.scCompanyLnszie2.GridControl = null;
            this.scCompanyLnszie2.InitSendTransCode = null;
            this.scCompanyLnszie2.IsShow = true;
            this.scCompanyLnszie2.Location = new Point(0, 0);
            this.scCompanyLnszie2.MainForm = null;
            this.scCompanyLnszie2.Name = "scCompanyLnszie2";
            this.scCompanyLnszie2.ReceiveTransCodes = null;
            this.scCompanyLnszie2.RowCount = 1;
            this.scCompanyLnszie2.SendTransCodes = null;
            this.scCompanyLnszie2.Size = new Size(0x42a, 0x19);
            this.scCompanyLnszie2.TabIndex = 0;
            this.scCompanyLnszie2.Visible = true;
            this.scCompanyLnszie2.XmlHeight = 0.0;
            this.scCompanyLnszie2.XmlWidth = 0.0;
            this.scCompanyLnszie2.XmlX = 0.0;
            this.scCompanyLnszie2.XmlY = 0.0;
            this.Panel.Location = new Point(0x19, 0x19);
            this.Panel.Size = new Size(0x42a, 0x19);
            this.Panel.Dock = DockStyle.Top;
            this.Panel.Controls.Add(this.scCompanyLnszie1);
            this.Panel.Controls.Add(this.scCompanyLnszie2);
            this.splitContainerControl1.Appearance.BackColor = Color.FromArgb(0xe3, 0xe5, 0xe8);
            this.splitContainerControl1.Appearance.Options.UseBackColor = true;
            this.splitContainerControl1.CollapsePanel = SplitCollapsePanel.Panel2;
            this.splitContainerControl1.Dock = DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new Point(0, 50);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.scBandGridCtrl);
            this.splitContainerControl1.Panel1.Controls.Add(this.scGrid);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.scGridTabControl2);
            this.splitContainerControl1.Panel2.Controls.Add(this.scGridTabControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new Size(0x42a, 0x20e);
            this.splitContainerControl1.SplitterPosition = 0x102;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = "splitContainerControl1";
            this.scBandGridCtrl.BlnCompoundAverage = false;
            this.scBandGridCtrl.BlnCompoundGrowthRate = false;
            this.scBandGridCtrl.BlnFirst = true;
            this.scBandGridCtrl.BlnNativing = false;
            this.scBandGridCtrl.BlnOverCaption = false;
            this.scBandGridCtrl.BlnRemoteFilterBlock = false;
            this.scBandGridCtrl.BlnRemoteFilterForComp = false;
            this.scBandGridCtrl.BlnRowToColSendToChart = false;
            this.scBandGridCtrl.BlnStarColor = false;
            this.scBandGridCtrl.Block = false;
            this.scBandGridCtrl.BlockColumnName = "SECURITYCODE";
            this.scBandGridCtrl.ColumnsAsc = false;
            this.scBandGridCtrl.Dock = DockStyle.Fill;
            this.scBandGridCtrl.DataSourceName = null;
            this.scBandGridCtrl.EMName = null;
            this.scBandGridCtrl.FilterRespond = true;
            this.scBandGridCtrl.FundRemoteCode = null;
            this.scBandGridCtrl.GridColumns = null;
            this.scBandGridCtrl.IntAverage = 0;
            this.scBandGridCtrl.Location = new Point(0, 0);
            this.scBandGridCtrl.MainControl = null;
            this.scBandGridCtrl.MainForm = null;
            this.scBandGridCtrl.Name = "scBandGridCtrl";
            this.scBandGridCtrl.NativeRespond = false;
            this.scBandGridCtrl.NeedToGroup = false;
            this.scBandGridCtrl.NeedToInitSendNativeMsg = true;
            this.scBandGridCtrl.NeedToSendMsg = false;
            this.scBandGridCtrl.NeedToSendNativeMsg = true;
            this.scBandGridCtrl.NeedToSendStatic = true;
            this.scBandGridCtrl.NeedToSendTable = true;
            this.scBandGridCtrl.PageCount = 0x1c32c;
            this.scBandGridCtrl.PagingData = null;
            this.scBandGridCtrl.SerialName = null;
            this.scBandGridCtrl.Size = new Size(0x42a, 0x102);
            this.scBandGridCtrl.SquenceNumber = 0;
            this.scBandGridCtrl.State = false;
            this.scBandGridCtrl.StatisticsEngName = null;
            this.scBandGridCtrl.StrAverName = null;
            this.scBandGridCtrl.StrOrderValue = null;
            this.scBandGridCtrl.TabIndex = 1;
            this.scBandGridCtrl.TogetherBandCaption = null;
            this.scBandGridCtrl.TogetherInTopOrEnd = false;
            this.scBandGridCtrl.TogetherName = null;
            this.scBandGridCtrl.UniqueID = 1;
            this.scBandGridCtrl.Visible = false;
            this.scBandGridCtrl.XmlHeight = 0.0;
            this.scBandGridCtrl.XmlWidth = 0.0;
            this.scBandGridCtrl.XmlX = 0.0;
            this.scBandGridCtrl.XmlY = 0.0;
            this.scGrid.BlnCompoundAverage = false;
            this.scGrid.BlnCompoundGrowthRate = false;
            this.scGrid.BlnFirst = true;
            this.scGrid.BlnNativing = false;
            this.scGrid.BlnOverCaption = false;
            this.scGrid.BlnRemoteFilterBlock = false;
            this.scGrid.BlnRemoteFilterForComp = false;
            this.scGrid.BlnRowToColSendToChart = false;
            this.scGrid.BlnStarColor = false;
            this.scGrid.Block = false;
            this.scGrid.BlockColumnName = "SECURITYCODE";
            this.scGrid.ColumnsAsc = false;
            this.scGrid.DataSourceName = null;
            this.scGrid.Dock = DockStyle.Fill;
            this.scGrid.EMName = null;
            this.scGrid.FilterRespond = true;
            this.scGrid.FundRemoteCode = null;
            this.scGrid.GridColumns = null;
            this.scGrid.IntAverage = 0;
            this.scGrid.Location = new Point(0, 0);
            this.scGrid.MainForm = null;
            this.scGrid.Name = "scGrid";
            this.scGrid.NativeRespond = false;
            this.scGrid.NeedToGroup = false;
            this.scGrid.NeedToInitSendNativeMsg = true;
            this.scGrid.NeedToSendMsg = false;
            this.scGrid.NeedToSendNativeMsg = true;
            this.scGrid.NeedToSendStatic = true;
            this.scGrid.NeedToSendTable = true;
            this.scGrid.PageCount = 0x1c32c;
            this.scGrid.PagingData = null;
            this.scGrid.SerialName = null;
            this.scGrid.Size = new Size(0x42a, 0x102);
            this.scGrid.SquenceNumber = 0;
            this.scGrid.State = false;
            this.scGrid.StatisticsEngName = null;
            this.scGrid.StrAverName = null;
            this.scGrid.StrOrderValue = null;
            this.scGrid.TabIndex = 0;
            this.scGrid.TogetherBandCaption = null;
            this.scGrid.TogetherInTopOrEnd = false;
            this.scGrid.TogetherName = null;
            this.scGrid.UniqueID = 0;
            this.scGrid.XmlHeight = 0.0;
            this.scGrid.XmlWidth = 0.0;
            this.scGrid.XmlX = 0.0;
            this.scGrid.XmlY = 0.0;
            this.scGridTabControl2.AlwaysShowClose = false;
            this.scGridTabControl2.AlwaysShowMenuGlyph = false;
            this.scGridTabControl2.Dock = DockStyle.Fill;
            this.scGridTabControl2.EMName = null;
            this.scGridTabControl2.Font = new Font("Tahoma", 8.25f);
            this.scGridTabControl2.HeaderPosition = TabHeaderPosition.Left;
            this.scGridTabControl2.Location = new Point(0, 0);
            this.scGridTabControl2.LockTabControl = false;
            this.scGridTabControl2.MainForm = null;
            this.scGridTabControl2.Name = "scGridTabControl2";
            this.scGridTabControl2.SelectedTabPageIndex = -1;
            this.scGridTabControl2.ShowBorder = false;
            this.scGridTabControl2.Size = new Size(0x42a, 0x107);
            this.scGridTabControl2.SquenceNumber = 0;
            this.scGridTabControl2.TabGrids = null;
            this.scGridTabControl2.TabHeaderStyle = TabHeaderStyle.Property;
            this.scGridTabControl2.TabIndex = 0;
            this.scGridTabControl2.Text = "scGridTabControl2";
            this.scGridTabControl2.XmlHeight = 0.0;
            this.scGridTabControl2.XmlWidth = 0.0;
            this.scGridTabControl2.XmlX = 0.0;
            this.scGridTabControl2.XmlY = 0.0;
            this.scGridTabControl1.AlwaysShowClose = false;
            this.scGridTabControl1.AlwaysShowMenuGlyph = false;
            this.scGridTabControl1.Dock = DockStyle.Fill;
            this.scGridTabControl1.EMName = null;
            this.scGridTabControl1.Font = new Font("Tahoma", 8.25f);
            this.scGridTabControl1.HeaderPosition = TabHeaderPosition.Left;
            this.scGridTabControl1.Location = new Point(0, 0);
            this.scGridTabControl1.LockTabControl = false;
            this.scGridTabControl1.MainForm = null;
            this.scGridTabControl1.Name = "scGridTabControl1";
            this.scGridTabControl1.SelectedTabPageIndex = -1;
            this.scGridTabControl1.ShowBorder = false;
            this.scGridTabControl1.Size = new Size(0x42a, 0x107);
            this.scGridTabControl1.SquenceNumber = 0;
            this.scGridTabControl1.TabGrids = null;
            this.scGridTabControl1.TabHeaderStyle = TabHeaderStyle.Property;
            this.scGridTabControl1.TabIndex = 0;
            this.scGridTabControl1.Text = "scGridTabControl1";
            this.scGridTabControl1.XmlHeight = 0.0;
            this.scGridTabControl1.XmlWidth = 0.0;
            this.scGridTabControl1.XmlX = 0.0;
            this.scGridTabControl1.XmlY = 0.0;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0xe3, 0xe5, 0xe8);
            base.Controls.Add(this.splitContainerControl1);
            base.Controls.Add(this.Panel);
            base.Name = "CtrlMacBaseForm";
            base.Size = new Size(0x42a, 0x240);
            this.splitContainerControl1.EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.scBandGridCtrl.EndInit();
            this.scGrid.EndInit();
            this.scGridTabControl2.EndInit();
            this.scGridTabControl1.EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Copies the lower tab control's size onto its twin, so the hidden one already has the
        /// right size when SetTabVisible swaps them. A zero-height control is skipped.
        /// </summary>
        private void scGridTabControl2_SizeChanged(object sender, EventArgs e)
        {
            if (base.Height > 0)
            {
                this.scGridTabControl1.Size = this.scGridTabControl2.Size;
            }
        }

        /// <summary>
        /// Fires on the split container's resize but measures this whole control, top panel
        /// included.
        /// </summary>
        private void splitContainerControl1_SizeChanged(object sender, EventArgs e)
        {
            if (base.Height > 0)
            {
                // The splitter goes to 47% of the control's height, rounded by Convert.ToInt32.
                // For the designer height 576, 576 × 0.47 = 270.72, so the splitter goes to 271.
                this.splitContainerControl1.SplitterPosition = Convert.ToInt32((double) (base.Height * 0.47));
            }
        }

        public SCBandGridControl SCBandGridControl
        {
            get
            {
                return this.scBandGridCtrl;
            }
        }

        public SCGridGontrol SCGridGontrol
        {
            get
            {
                return this.scGrid;
            }
        }

        public SCCompanyLnszie SCCompanyLnszie1
        {
            get
            {
                return this.scCompanyLnszie1;
            }
        }

        public SCCompanyLnszie SCCompanyLnszie2
        {
            get
            {
                return this.scCompanyLnszie2;
            }
        }

        public SCGridTabControl SCGridTabControl1
        {
            get
            {
                return this.scGridTabControl1;
            }
        }

        public SCGridTabControl SCGridTabControl2
        {
            get
            {
                return this.scGridTabControl2;
            }
        }

        /// <summary>
        /// Shows exactly one of the two company strips. Any argument other than scCompanyLnszie1,
        /// null included, selects scCompanyLnszie2.
        /// </summary>
        public void SetSCCompanyLnszieVisible(SCCompanyLnszie lay)
        {
            // Layout is suspended around the swap so that showing one strip and hiding the other
            // cause a single layout pass. Both strips fill the same panel, and BringToFront puts
            // the shown one on top.
            if (lay == this.scCompanyLnszie1)
            {
                this.SuspendLayout();
                this.scCompanyLnszie1.SuspendLayout();
                this.scCompanyLnszie2.SuspendLayout();
                this.scCompanyLnszie1.Visible = true;
                this.scCompanyLnszie1.BringToFront();
                this.scCompanyLnszie2.Visible = false;
                this.scCompanyLnszie1.ResumeLayout();
                this.scCompanyLnszie2.ResumeLayout();
                this.ResumeLayout(false);
            }
            else
            {
                this.SuspendLayout();
                this.scCompanyLnszie2.SuspendLayout();
                this.scCompanyLnszie1.SuspendLayout();
                this.scCompanyLnszie2.Visible = true;
                this.scCompanyLnszie2.BringToFront();
                this.scCompanyLnszie1.Visible = false;
                this.scCompanyLnszie2.ResumeLayout();
                this.scCompanyLnszie1.ResumeLayout();
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Works like SetSCCompanyLnszieVisible for the lower pair. Any argument that is not
        /// scGridTabControl1 shows scGridTabControl2, and the hidden control takes the shown one's
        /// size. Exceptions are logged with their message and stack trace.
        /// </summary>
        public void SetTabVisible(SCGridTabControl tab)
        {
            try
            {
                if (tab == this.scGridTabControl1)
                {
                    this.scGridTabControl1.Visible = true;
                    this.scGridTabControl1.Dock = DockStyle.Fill;
                    this.scGridTabControl1.BringToFront();
                    this.scGridTabControl2.Visible = false;
                    this.scGridTabControl2.Size = this.scGridTabControl1.Size;
                }
                else
                {
                    this.scGridTabControl2.Visible = true;
                    this.scGridTabControl2.Dock = DockStyle.Fill;
                    this.scGridTabControl2.BringToFront();
                    this.scGridTabControl1.Visible = false;
                    this.scGridTabControl1.Size = this.scGridTabControl2.Size;
                }
            }
            catch (Exception exception)
            {
                CommonService.Log(exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Passes isFirst as false.
        /// </summary>
        public object ReceiveFilter(object obj)
        {
            return this.ReceiveFilter(obj, false);
        }

        /// <summary>
        /// Forwards the filter to each visible grid and to scGridTabControl2 if it is visible.
        /// scGridTabControl1 is never forwarded to. The children's results are ignored.
        /// </summary>
        public object ReceiveFilter(object obj, bool isFirst)
        {
            if (this.scBandGridCtrl.Visible)
            {
                this.scBandGridCtrl.ReceiveFilter(obj, isFirst);
            }
            if (this.scGrid.Visible)
            {
                this.scGrid.ReceiveFilter(obj, isFirst);
            }
            if (this.scGridTabControl2.Visible)
            {
                this.scGridTabControl2.ReceiveFilter(obj, isFirst);
            }
            // Always returns null, whatever the children do.
            return null;
        }

        /// <summary>
        /// Uses the same visibility routing as ReceiveFilter. It always returns a boxed false, and
        /// the children's results are discarded.
        /// </summary>
        public object ReceiveNative(object sender, object obj, List<FilterMode> code)
        {
            if (this.scBandGridCtrl.Visible)
            {
                this.scBandGridCtrl.ReceiveNative(sender, obj, code);
            }
            if (this.scGrid.Visible)
            {
                this.scGrid.ReceiveNative(sender, obj, code);
            }
            if (this.scGridTabControl2.Visible)
            {
                this.scGridTabControl2.ReceiveNative(sender, obj, code);
            }
            return false;
        }

        /// <summary>
        /// RecFilterTable, RecRowToColFilterTable and RecStatictics reach only scGridTabControl2,
        /// and only while it is visible. When scGridTabControl1 is the one shown, these calls are
        /// dropped.
        /// </summary>
        public void RecFilterTable(object objTable)
        {
            if (this.scGridTabControl2.Visible)
            {
                this.scGridTabControl2.RecFilterTable(objTable);
            }
        }

        public void RecRowToColFilterTable(DataTable dt, GridColumn[] columns)
        {
            if (this.scGridTabControl2.Visible)
            {
                this.scGridTabControl2.RecRowToColFilterTable(dt, columns);
            }
        }

        public void RecStatictics(DataTable dataTable, string sourcenname, string staticticsname, bool isgroup)
        {
            if (this.scGridTabControl2.Visible)
            {
                this.scGridTabControl2.RecStatictics(dataTable, sourcenname, staticticsname, isgroup);
            }
        }

        /// <summary>
        /// Passes an empty source name to the two-argument overload.
        /// </summary>
        public void RecTabPageFilter(object obj)
        {
            this.RecTabPageFilter(obj, "");
        }

        /// <summary>
        /// Forwarded only while scGridTabControl2 is visible; otherwise the call does nothing.
        /// </summary>
        public void RecTabPageFilter(object obj, string sourcename)
        {
            if (this.scGridTabControl2.Visible)
            {
                this.scGridTabControl2.RecTabPageFilter(obj, sourcename);
            }
        }

        /// <summary>
        /// XmlHeight, XmlWidth, XmlX and XmlY hold the placement values given to this control. None
        /// of them is applied to its size or location here.
        /// </summary>
        public double XmlHeight
        {
            get
            {
                return this._xmlHeight;
            }
            set
            {
                this._xmlHeight = value;
            }
        }

        public double XmlWidth
        {
            get
            {
                return this._xmlWidth;
            }
            set
            {
                this._xmlWidth = value;
            }
        }

        public double XmlX
        {
            get
            {
                return this._xmlX;
            }
            set
            {
                this._xmlX = value;
            }
        }

        public double XmlY
        {
            get
            {
                return this._xmlY;
            }
            set
            {
                this._xmlY = value;
            }
        }

        /// <summary>
        /// Stored for callers only; the children keep the null MainForm set in InitializeComponent
        /// unless something else assigns one.
        /// </summary>
        public IForm MainForm
        {
            get
            {
                return this._mainForm;
            }
            set
            {
                this._mainForm = value;
            }
        }

        /// <summary>
        /// Kept on this control only; each child's SquenceNumber stays at the 0 set during
        /// initialization.
        /// </summary>
        public int SquenceNumber
        {
            get
            {
                return this._squenceNumber;
            }
            set
            {
                this._squenceNumber = value;
            }
        }
    }
}
