using System.Drawing;
using System.Windows.Forms;

namespace WeltaTia.Component
{
    public partial class GridInContentArea : System.Windows.Forms.UserControl
    {
        void gridM4_Load(object sender, System.EventArgs e)
        {
            gridM4.Dock = DockStyle.Fill;
        }

        private void DelayLoad()
        {
            pageM1 = new CyriTo.EMTabPage();
            pageM2 = new CyriTo.EMTabPage();
            pageM3 = new CyriTo.EMTabPage();
            pageM4 = new CyriTo.EMTabPage();
            pageS2 = new CyriTo.EMTabPage();
            this.gridS2 = new DevExpress.XtraGrid.GridControl();
            this.viewS2 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridM1 = new DevExpress.XtraGrid.GridControl();
            this.viewM1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridM2 = new DevExpress.XtraGrid.GridControl();
            this.viewM2 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridM3 = new DevExpress.XtraGrid.GridControl();
            this.viewM3 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridM4 = new DevExpress.XtraGrid.GridControl();
            this.viewM4 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            ((System.ComponentModel.ISupportInitialize)(this.viewS2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridS2)).BeginInit();
            this.gridS2.SuspendLayout();
            this.pageS2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewM1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridM1)).BeginInit();
            this.gridM1.SuspendLayout();
            this.pageM1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewM2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridM2)).BeginInit();
            this.gridM2.SuspendLayout();
            this.pageM2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewM3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridM3)).BeginInit();
            this.gridM3.SuspendLayout();
            this.pageM3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewM4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridM4)).BeginInit();
            this.gridM4.SuspendLayout();
            this.pageM4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TBCStyle)).BeginInit();
            this.TBCStyle.SuspendLayout();
            this.SuspendLayout();
            
            // 
            // barManager
            // 
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.DeleteNorm,
            this.ClearAllNorm,
                        this.UpMoveNorm,
            this.DownMoveNorm,
            this.HelpNorm,
            this.ModifyNorm
            });
            // 
            // DeleteNorm
            // 
            this.DeleteNorm.Caption = "删除";
            // 
            // ClearAllNorm
            // 
            this.ClearAllNorm.Caption = "全部清除";
            // 
            // UpMoveNorm
            // 
            this.UpMoveNorm.Caption = "上移";
            // 
            // DownMoveNorm
            // 
            this.DownMoveNorm.Caption = "下移";
            // 
            // HelpNorm
            // 
            this.HelpNorm.Caption = "指标帮助";
            // 
            // ModifyNorm
            // 
            this.ModifyNorm.Caption = "修改指标单位";

            // 
            // pageS2
            // 
            this.pageS2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageS2.IsDrawn = true;
            
            this.pageS2.Text = "pageS2";
            this.pageS2.Size = new System.Drawing.Size(607, 398);
            // 
            // pageM1
            // 
            this.pageM1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageM1.IsDrawn = true;
            
            this.pageM1.Text = "pageM2";
            this.pageM1.Size = new System.Drawing.Size(607, 398);
            // 
            // pageM2
            // 
            this.pageM2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageM2.IsDrawn = true;
            
            this.pageM2.Text = "pageM2";
            this.pageM2.Size = new System.Drawing.Size(607, 398);
            // 
            // pageM3
            // 
            this.pageM3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageM3.IsDrawn = true;
            
            this.pageM3.Text = "pageM3";
            this.pageM3.Size = new System.Drawing.Size(607, 398);
            // 
            // pageM4
            // 
            this.pageM4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageM4.IsDrawn = true;
            
            this.pageM4.Text = "pageM4";
            this.pageM4.Size = new System.Drawing.Size(607, 398);
            // 
            // emPopupControlContainer_StatementsPeriodSelector
            // 
            this.emPopupControlContainer_StatementsPeriodSelector = new DevExpress.XtraBars.PopupControlContainer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.emPopupControlContainer_StatementsPeriodSelector)).BeginInit();
            this.emPopupControlContainer_StatementsPeriodSelector.SuspendLayout();
            
            // 
            //  popupStatementsPeriodSelector
            // 
            this.popupStatementsPeriodSelector = new PeriodSelector();

            // 
            // emPopupControlContainer_AspectRatioAnalysis
            // 
            this.emPopupControlContainer_AspectRatioAnalysis = new DevExpress.XtraBars.PopupControlContainer(this.components);

            // 
            //  popupAspectRatioAnalysis
            // 
            if (this.popupAspectRatioAnalysis == null)
                this.popupAspectRatioAnalysis = new AspectRatioAnalysis();

            ((System.ComponentModel.ISupportInitialize)(this.emPopupControlContainer_AspectRatioAnalysis)).BeginInit();
            this.emPopupControlContainer_AspectRatioAnalysis.SuspendLayout();

            this.barButtonItem_AspactRatioAnalysis.DropDownControl = this.emPopupControlContainer_AspectRatioAnalysis;

            // 
            //emPopupControlContainer_AspectRatioAnalysis
            //
            this.emPopupControlContainer_AspectRatioAnalysis.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPopupControlContainer_AspectRatioAnalysis.CausesValidation = false;
            this.emPopupControlContainer_AspectRatioAnalysis.CloseOnOuterMouseClick = false;
            this.emPopupControlContainer_AspectRatioAnalysis.Controls.Add(this.popupAspectRatioAnalysis);
            this.emPopupControlContainer_AspectRatioAnalysis.Location = new System.Drawing.Point(358, 31);
            this.emPopupControlContainer_AspectRatioAnalysis.Manager = this.barManager;
            this.emPopupControlContainer_AspectRatioAnalysis.Margin = new System.Windows.Forms.Padding(0);
            this.emPopupControlContainer_AspectRatioAnalysis.Size = new System.Drawing.Size(215, 210);
            this.emPopupControlContainer_AspectRatioAnalysis.Visible = false;

            // 
            // popupAspectRatioAnalysis
            // 
            this.popupAspectRatioAnalysis.Dock = DockStyle.Fill;
            this.popupAspectRatioAnalysis.Location = new System.Drawing.Point(0, 0);
            this.popupAspectRatioAnalysis.Margin = new System.Windows.Forms.Padding(0);
            this.popupAspectRatioAnalysis.Size = new System.Drawing.Size(215, 210);

            this.Controls.Add(this.emPopupControlContainer_AspectRatioAnalysis);

            this.popupStatementsPeriodSelector.EventSatementsPeriodEnsure += new WeltaTia.Entity.DelegateEvent.StatementsPeriodEnsure(popupStatementsPeriodSelector_EventSatementsPeriodEnsure);
            this.popupStatementsPeriodSelector.EventStatementsPeriodCancel += new WeltaTia.Entity.DelegateEvent.StatementsPeriodCancel(popupStatementsPeriodSelector_EventStatementsPeriodCancel);

            this.popupStatementsPeriodSelector.Location = new System.Drawing.Point(0, 0);
            this.popupStatementsPeriodSelector.Margin = new System.Windows.Forms.Padding(0);
            this.popupStatementsPeriodSelector.Name = "popupStatementsPeriodSelector";
            this.popupStatementsPeriodSelector.Size = new System.Drawing.Size(300, 451);
            this.popupStatementsPeriodSelector.TabIndex = 0;


            this.emPopupControlContainer_StatementsPeriodSelector.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPopupControlContainer_StatementsPeriodSelector.Controls.Add(this.popupStatementsPeriodSelector);
            this.emPopupControlContainer_StatementsPeriodSelector.Location = new System.Drawing.Point(206, 31);
            this.emPopupControlContainer_StatementsPeriodSelector.Manager = this.barManager;
            this.emPopupControlContainer_StatementsPeriodSelector.Size = new System.Drawing.Size(300, 451);
            this.emPopupControlContainer_StatementsPeriodSelector.Visible = false;

            this.Controls.Add(this.emPopupControlContainer_StatementsPeriodSelector);

            ((System.ComponentModel.ISupportInitialize)(this.emPopupControlContainer_AspectRatioAnalysis)).EndInit();
            this.emPopupControlContainer_AspectRatioAnalysis.ResumeLayout(false);
            this.barButtonItem_SelectReportingPeriod.DropDownControl = this.emPopupControlContainer_StatementsPeriodSelector;

            ((System.ComponentModel.ISupportInitialize)(this.emPopupControlContainer_StatementsPeriodSelector)).EndInit();
            this.emPopupControlContainer_StatementsPeriodSelector.ResumeLayout(false);
            // gridS2
            // 
            this.gridS2.Location = new System.Drawing.Point(0, 0);
            this.gridS2.MainView = this.viewS2;
            this.gridS2.Margin = new System.Windows.Forms.Padding(0);
            this.gridS2.MenuManager = this.barManager;
            this.gridS2.Size = new System.Drawing.Size(607, 398);
            this.gridS2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewS2});


            this.pageS2.Controls.Add(this.gridS2);
            
            this.gridS2.Dock = DockStyle.Fill;

            this.viewS2.ActiveFilterEnabled = false;
            this.viewS2.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.viewS2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.viewS2.GridControl = this.gridS2;
            this.viewS2.OptionsBehavior.Editable = false;
            this.viewS2.OptionsCustomization.AllowColumnMoving = false;
            this.viewS2.OptionsCustomization.AllowBandMoving = false;
            this.viewS2.OptionsCustomization.AllowFilter = false;
            this.viewS2.OptionsCustomization.AllowQuickHideColumns = false;
            this.viewS2.OptionsMenu.EnableColumnMenu = false;
            this.viewS2.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.viewS2.OptionsView.ShowGroupPanel = false;
            // 
            // gridM1
            // 
            this.gridM1.Location = new System.Drawing.Point(0, 0);
            this.gridM1.MainView = this.viewM1;
            this.gridM1.Margin = new System.Windows.Forms.Padding(0);
            this.gridM1.MenuManager = this.barManager;
            this.gridM1.Size = new System.Drawing.Size(607, 398);
            this.gridM1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewM1});


            this.pageM1.Controls.Add(this.gridM1);

            this.gridM1.Load += new System.EventHandler(this.gridM1_Load);
            // 
            // viewM1
            //
            this.viewM1.ActiveFilterEnabled = false;
            this.viewM1.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.viewM1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.viewM1.GridControl = this.gridM1;
            this.viewM1.OptionsBehavior.Editable = false;
            this.viewM1.OptionsCustomization.AllowColumnMoving = false;
            this.viewM1.OptionsCustomization.AllowBandMoving = false;
            this.viewM1.OptionsCustomization.AllowFilter = false;
            this.viewM1.OptionsCustomization.AllowQuickHideColumns = false;
            this.viewM1.OptionsMenu.EnableColumnMenu = false;
            this.viewM1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.viewM1.OptionsView.ShowGroupPanel = false;

            // 
            // gridM2
            // 
            this.gridM2.Location = new System.Drawing.Point(0, 0);
            this.gridM2.MainView = this.viewM2;
            this.gridM2.MenuManager = this.barManager;
            this.gridM2.Margin = new System.Windows.Forms.Padding(0);
            this.gridM2.Size = new System.Drawing.Size(607, 398);
            this.gridM2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewM2});


            this.pageM2.Controls.Add(this.gridM2);

            this.gridM2.Load += new System.EventHandler(this.gridM2_Load);
            // 
            // viewM2
            // 
            this.viewM2.ActiveFilterEnabled = false;
            this.viewM2.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.viewM2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.viewM2.GridControl = this.gridM2;
            this.viewM2.OptionsBehavior.Editable = false;
            this.viewM2.OptionsCustomization.AllowColumnMoving = false;
            this.viewM2.OptionsCustomization.AllowBandMoving = false;
            this.viewM2.OptionsCustomization.AllowFilter = false;
            this.viewM2.OptionsCustomization.AllowQuickHideColumns = false;
            this.viewM2.OptionsMenu.EnableColumnMenu = false;
            this.viewM2.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.viewM2.OptionsView.ShowGroupPanel = false;
            // 
            // gridM3
            // 
            this.gridM3.Location = new System.Drawing.Point(0, 0);
            this.gridM3.MainView = this.viewM3;
            this.gridM3.MenuManager = this.barManager;
            this.gridM3.Margin = new System.Windows.Forms.Padding(0);
            this.gridM3.Size = new System.Drawing.Size(607, 398);

            this.gridM3.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewM3});


            this.pageM3.Controls.Add(this.gridM3);

            this.gridM3.Load += new System.EventHandler(this.gridM3_Load);
            // 
            // viewM3
            // 
            this.viewM3.ActiveFilterEnabled = false;
            this.viewM3.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.viewM3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            this.viewM3.GridControl = this.gridM3;
            this.viewM3.OptionsBehavior.Editable = false;
            this.viewM3.OptionsCustomization.AllowColumnMoving = false;
            this.viewM3.OptionsCustomization.AllowBandMoving = false;
            this.viewM3.OptionsCustomization.AllowFilter = false;
            this.viewM3.OptionsCustomization.AllowQuickHideColumns = false;
            this.viewM3.OptionsMenu.EnableColumnMenu = false;
            this.viewM3.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.viewM3.OptionsView.ShowGroupPanel = false;
            // 
            // gridM4
            // 
            this.gridM4.Location = new System.Drawing.Point(0, 0);
            this.gridM4.MainView = this.viewM4;
            this.gridM4.MenuManager = this.barManager;
            
            this.gridM4.Margin = new System.Windows.Forms.Padding(0);
            this.gridM4.Size = new System.Drawing.Size(607, 398);
            this.gridM4.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewM4});
            // 
            // pageM4
            // 
            this.pageM4.Controls.Add(this.gridM4);
            this.gridM4.Load += new System.EventHandler(this.gridM4_Load);
            // 
            // viewM4
            // 
            this.viewM4.ActiveFilterEnabled = false;

            this.viewM4.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.viewM4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            this.viewM4.GridControl = this.gridM4;

            this.viewM4.OptionsBehavior.Editable = false;
            this.viewM4.OptionsCustomization.AllowColumnMoving = false;
            this.viewM4.OptionsCustomization.AllowBandMoving = false;
            this.viewM4.OptionsCustomization.AllowFilter = false;
            this.viewM4.OptionsCustomization.AllowQuickHideColumns = false;
            this.viewM4.OptionsMenu.EnableColumnMenu = false;
            this.viewM4.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.viewM4.OptionsView.ShowGroupPanel = false;

            // 
            //  TBCStyle
            // 
            this.TBCStyle.AddTab(pageS2, false);
            

            this.TBCStyle.AddTab(pageM1, false);
            this.TBCStyle.AddTab(pageM2, false);
            this.TBCStyle.AddTab(pageM3, false);
            this.TBCStyle.AddTab(pageM4, false);

            this.InitialDefaultUI();

            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewS2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridS2)).EndInit();
            this.gridS2.ResumeLayout(false);
            this.pageS2.ResumeLayout(true);
            ((System.ComponentModel.ISupportInitialize)(this.viewM1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridM1)).EndInit();
            this.gridM1.ResumeLayout(false);
            this.pageM1.ResumeLayout(true);
            ((System.ComponentModel.ISupportInitialize)(this.viewM2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridM2)).EndInit();
            this.gridM2.ResumeLayout(false);
            this.pageM2.ResumeLayout(true);
            ((System.ComponentModel.ISupportInitialize)(this.viewM3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridM3)).EndInit();
            this.gridM3.ResumeLayout(false);
            this.pageM3.ResumeLayout(true);
            ((System.ComponentModel.ISupportInitialize)(this.viewM4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridM4)).EndInit();
            this.gridM4.ResumeLayout(false);
            this.pageM4.ResumeLayout(true);
            ((System.ComponentModel.ISupportInitialize)(this.TBCStyle)).EndInit();
            this.TBCStyle.ResumeLayout(false);

            this.ResumeLayout(false);

            WeltaTia.Tools.FinancialCompareData.SPLITWORD = SPLITWORD;
        }

        private void AddIconToMenu()
        {
            if (App == null || DraviNix.ClientCallBack.GetInstance().UIService == null)
                return;
            barButtonItem_ExtractData.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(16, 0), new Size(16, 16));
            barButtonItem_ExportDataToExcel.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0, 0), new Size(16, 16));
            barButtonItem_AddSheet.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(800, 16), new Size(16, 16));
            barButtonItem_SaveTemplate.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(48, 0), new Size(16, 16));
            barButtonItem_SelectReportingPeriod.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(80, 0), new Size(16, 16));
            barSubItem_SelectStyle.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(96, 0), new Size(16, 16));
            barButtonItem_AspactRatioAnalysis.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(432, 0), new Size(16, 16));
            barButtonItem_ModifyNorm.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(112, 0), new Size(16, 16));

        }
    }
}
