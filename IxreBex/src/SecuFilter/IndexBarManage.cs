/*
 * A DevExpress toolbar for stock filtering, built in InitializeComponent as one bar of six buttons
 * on a single manager. Load then cuts each button's glyph from a shared image. Five buttons pass
 * their clicks to public delegate fields the host form sets, and the help button opens a document
 * itself. The host turns the action buttons on and off together through SetBarEnabled, and Dispose
 * releases each item, the bar and the manager one by one before the designer container and the
 * base class.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using System.Diagnostics;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Collections.Generic;

#endregion Using directives

namespace IxreBex.SecuFilter
{
    /// <summary>
    /// Toolbar control that raises nothing itself. Each button click is forwarded to the matching
    /// public delegate field, which the host form assigns.
    /// </summary>
    public class IndexBarManage : DevExpress.XtraEditors.XtraUserControl
    {
        #region 委托
        /// <summary>
        /// The handler fields are plain delegates, not events. Assigning one replaces any earlier
        /// handler, and an unassigned one leaves its button doing nothing.
        /// </summary>
        public delegate void BarClickHandlerDelegate(object sender, ItemClickEventArgs e);
        /// <summary>
        /// The host form assigns these after construction. Each receives the bar manager's sender
        /// and ItemClickEventArgs unchanged.
        /// </summary>
        public BarClickHandlerDelegate BarClickHandler_SelectNewStock;
        public BarClickHandlerDelegate BarClickHandler_ResetRang;
        public BarClickHandlerDelegate BarClickHandler_EditParameter;
        public BarClickHandlerDelegate BarClickHandler_DeleteParameter;
        /// <summary>
        /// The index-manage button has Visibility Never in InitializeComponent, so this handler is
        /// reached only if that button is made visible.
        /// </summary>
        public BarClickHandlerDelegate BarClickHandler_IndexManage;
        #endregion


        /// <summary>
        /// A field initializer, so the service is resolved once per instance, before the
        /// constructor body and InitializeComponent run.
        /// </summary>
        CyriTo.IApp _app = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();

        public IndexBarManage()
        {
            // Creates the manager, the bar and the buttons, and wires each ItemClick to the
            // forwarding methods below. All delegate fields are still null at this point.
            InitializeComponent();
        }

        /// <summary>
        /// Each click handler checks for null first, so a button whose delegate was never assigned
        /// ignores the click instead of throwing.
        /// </summary>
        private void barSelectNewStock_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (BarClickHandler_SelectNewStock != null)
            {
                // Invoked synchronously on the UI thread that raised the click, so a slow handler
                // holds up the toolbar.
                BarClickHandler_SelectNewStock(sender, e);

            }
        }

        private void barResetRang_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (BarClickHandler_ResetRang != null)
            {
                BarClickHandler_ResetRang(sender, e);

            }
        }

        private void barEditParameter_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (BarClickHandler_EditParameter != null)
            {
                BarClickHandler_EditParameter(sender, e);

            }
        }

        private void barDeleteParameter_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (BarClickHandler_DeleteParameter != null)
            {
                BarClickHandler_DeleteParameter(sender, e);

            }
        }

        private void barIndexManage_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (BarClickHandler_IndexManage != null)
            {
                BarClickHandler_IndexManage(sender, e);

            }
        }
        /// <summary>
        /// Glyphs are set at Load rather than in the designer. Each one is a 16x16 cell cut from
        /// the shared image at the given point, so each Point must match that image's layout.
        /// </summary>
        private void IndexBarManage_Load(object sender, EventArgs e)
        {
            // Load runs before the control is first shown. Each call gives a file name, a top-left
            // point and a size. For example, Point(1008, 0) with Size(16, 16) takes the cell from
            // x 1008 to 1023 on the first row, and the next button's 1024 is the cell beside it.
            this.barSelectNewStock.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(1008, 0), new System.Drawing.Size(16, 16));//来自dll里图片的提取
            this.barResetRang.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(1024, 0), new System.Drawing.Size(16, 16));//来自dll里图片的提取
            this.barEditParameter.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(1040, 0), new System.Drawing.Size(16, 16));//来自dll里图片的提取
            this.barIndexManage.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(160, 0), new System.Drawing.Size(16, 16));//来自dll里图片的提取
            this.barDeleteParameter.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(368, 0), new System.Drawing.Size(16, 16));//来自dll里图片的提取
            // The help glyph is the only one taken from the second row, at y 16.
            this.barHelper.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(240, 16), new System.Drawing.Size(16, 16));//来自dll里图片的提取
        }



        /// <summary>
        /// Enables or disables every action button except help, which stays usable at all times.
        /// </summary>
        public void SetBarEnabled(bool isEnabled)
        {
            barSelectNewStock.Enabled = isEnabled;
            barResetRang.Enabled = isEnabled;
            // barIndexManage is toggled here too, but its Visibility stays Never, so enabling it
            // does not make it appear.
            barIndexManage.Enabled = isEnabled;
            barDeleteParameter.Enabled = isEnabled;
            barEditParameter.Enabled = isEnabled;
        }

        /// <summary>
        /// Opens the help document through the shell's default handler. Any failure, such as no
        /// registered handler, is swallowed so the click never throws.
        /// </summary>
        private void barHelper_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The target is an address string rather than a local file path, so it goes to the
            // shell's handler for that scheme.
            string helpPath = "http://help.example/Help/资讯条件选股使用帮助文档.pdf";
            try
            {                
                // With a single string argument, Process.Start goes through the shell and returns
                // without waiting for the viewer to close.
                System.Diagnostics.Process.Start(helpPath);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Each bar object is disposed and then nulled, so running this twice skips the ones
        /// already released. An exception while releasing them is only logged, so components and
        /// the base class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // One try covers every release. If one Dispose throws, the items after it in this list
            // are neither disposed here nor set to null.
            try
            {
                if (barSelectNewStock != null)
                {
                    barSelectNewStock.Dispose();
                    barSelectNewStock = null;
                }
                if (barResetRang != null)
                {
                    barResetRang.Dispose();
                    barResetRang = null;
                }
                if (barEditParameter != null)
                {
                    barEditParameter.Dispose();
                    barEditParameter = null;
                }
                if (barDeleteParameter != null)
                {
                    barDeleteParameter.Dispose();
                    barDeleteParameter = null;
                }
                if (barHelper != null)
                {
                    barHelper.Dispose();
                    barHelper = null;
                }
                if (barIndexManage != null)
                {
                    barIndexManage.Dispose();
                    barIndexManage = null;
                }
                if (barManager1 != null)
                {
                    barManager1.Dispose();
                    barManager1 = null;
                }
                if (bar2 != null)
                {
                    bar2.Dispose();
                    bar2 = null;
                }
            }
            catch (Exception ex)
            {     
                // Only the message and stack trace are written, at Notify scope, and the exception
                // is not rethrown.
                LanraVel.LogWriter.Write("数据浏览器：条件选股dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Notify);

            }
            // The designer container is only disposed on an explicit Dispose call, never from the
            // finalizer path.
            if (disposing && (components != null))
            {
                // barManager1 was created with this container in InitializeComponent, so the
                // container is what registers it.
                components.Dispose();
            }
            // Runs last, on both the explicit and the finalizer paths, whatever happened in the
            // releases above.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barSelectNewStock = new DevExpress.XtraBars.BarButtonItem();
            this.barResetRang = new DevExpress.XtraBars.BarButtonItem();
            this.barEditParameter = new DevExpress.XtraBars.BarButtonItem();
            this.barDeleteParameter = new DevExpress.XtraBars.BarButtonItem();
            this.barHelper = new DevExpress.XtraBars.BarButtonItem();
            this.barIndexManage = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSelectNewStock,
            this.barResetRang,
            this.barEditParameter,
            this.barDeleteParameter,
            this.barHelper,
            this.barIndexManage});
            this.barManager1.MaxItemId = 5;
            // 
            // bar2
            // 
            this.bar2.BarName = "Tools";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSelectNewStock),
            new DevExpress.XtraBars.LinkPersistInfo(this.barResetRang),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditParameter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barDeleteParameter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barHelper),
            new DevExpress.XtraBars.LinkPersistInfo(this.barIndexManage)});
            this.bar2.OptionsBar.AllowCollapse = true;
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DisableClose = true;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.Hidden = true;
            this.bar2.OptionsBar.RotateWhenVertical = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Tools";
            // 
            // barSelectNewStock
            // 
            this.barSelectNewStock.Caption = "新建筛选";
            this.barSelectNewStock.Id = 0;
            this.barSelectNewStock.Name = "barSelectNewStock";
            this.barSelectNewStock.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barSelectNewStock.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSelectNewStock_ItemClick);
            // 
            // barResetRang
            // 
            this.barResetRang.Caption = "重置选择范围";
            this.barResetRang.Id = 1;
            this.barResetRang.Name = "barResetRang";
            this.barResetRang.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barResetRang.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barResetRang_ItemClick);
            // 
            // barEditParameter
            // 
            this.barEditParameter.Caption = "编辑条件参数";
            this.barEditParameter.Id = 2;
            this.barEditParameter.Name = "barEditParameter";
            this.barEditParameter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditParameter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barEditParameter_ItemClick);
            // 
            // barDeleteParameter
            // 
            this.barDeleteParameter.Caption = "删除条件";
            this.barDeleteParameter.Id = 3;
            this.barDeleteParameter.Name = "barDeleteParameter";
            this.barDeleteParameter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barDeleteParameter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barDeleteParameter_ItemClick);
            // 
            // barHelper
            // 
            this.barHelper.Caption = "使用帮助";
            this.barHelper.Id = 4;
            this.barHelper.Name = "barHelper";
            this.barHelper.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barHelper.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barHelper_ItemClick);
            // 
            // barIndexManage
            // 
            this.barIndexManage.Caption = "指标管理";
            this.barIndexManage.Id = 4;
            this.barIndexManage.Name = "barIndexManage";
            this.barIndexManage.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barIndexManage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barIndexManage_ItemClick);
            this.barIndexManage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // IndexBarManage
            // 
            this.Name = "IndexBarManage";
            this.Size = new System.Drawing.Size(687, 31);
            this.Load += new System.EventHandler(this.IndexBarManage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// These are fields so the click handlers, Load, SetBarEnabled and Dispose can reach them.
        /// Dispose sets each to null, so no member may touch them after disposal.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barSelectNewStock;
        private DevExpress.XtraBars.BarButtonItem barResetRang;
        private DevExpress.XtraBars.BarButtonItem barEditParameter;
        private DevExpress.XtraBars.BarButtonItem barDeleteParameter;
        private DevExpress.XtraBars.BarButtonItem barHelper;
        private DevExpress.XtraBars.BarButtonItem barIndexManage;
        /// <summary>
        /// Attached to this control through its Form property. It holds bar2 and all six button
        /// items.
        /// </summary>
        private BarManager barManager1;
        private Bar bar2;
        private IContainer components;
    }
}
