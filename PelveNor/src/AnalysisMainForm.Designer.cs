using System.Windows.Forms;
using PelveNor.StartService;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using PelveNor.BaseControl;
using PelveNor;
using CyriTo;
using TorroVan.BlockTreeList;
using LanraVel;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Columns;
using System;
using System.Drawing;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList;
using WellaNia.XtraMessageBox;
using PelveNor.Comm;

namespace PelveNor
{
    public partial class AnalysisMainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_mainPageControl != null)
                {
                    _mainPageControl.Clear();
                    _mainPageControl = null;
                }

                if (tabPageRightMenu != null)
                {
                    tabPageRightMenu.Dispose();
                    tabPageRightMenu = null;
                }

                if (userModuleRightMenu != null)
                {
                    userModuleRightMenu.Dispose();
                    userModuleRightMenu = null;
                }

                if (pmuGridMenu != null)
                {
                    pmuGridMenu.Dispose();
                    pmuGridMenu = null;
                }

                if (pmuHeaderParam != null)
                {
                    pmuHeaderParam.Dispose();
                    pmuHeaderParam = null;
                }

                if (pmuHeaderMenu != null)
                {
                    pmuHeaderMenu.Dispose();
                    pmuHeaderMenu = null;
                }

                if (dockPanel1_Container != null)
                {
                    dockPanel1_Container.Dispose();
                    dockPanel1_Container = null;
                }

                if (panelControl2 != null)
                {
                    panelControl2.Dispose();
                    panelControl2 = null;
                }
                if (CurrentBlockTreeList != null)
                {
                    CurrentBlockTreeList.Dispose();
                    CurrentBlockTreeList = null;
                }
                if (splitterControl1 != null)
                {
                    splitterControl1.Dispose();
                    splitterControl1 = null;
                }
                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                    panelControl1 = null;
                }
                if (emModuleTree != null)
                {
                    emModuleTree.Dispose();
                    emModuleTree = null;
                }
                if (userModuleTree1 != null)
                {
                    userModuleTree1.Dispose();
                    userModuleTree1 = null;
                }
                if (AnalysisMainTree != null)
                {
                    AnalysisMainTree.Dispose();
                    AnalysisMainTree = null;
                }

                if (emXtraTabControl1 != null)
                {
                    emXtraTabControl1.Dispose();
                    emXtraTabControl1 = null;
                }

                if (emXtraTabControl3 != null)
                {
                    emXtraTabControl3.Dispose();
                    emXtraTabControl3 = null;
                }

                if (panelControl4 != null)
                {
                    panelControl4.Dispose();
                    panelControl4 = null;
                }

            }
            catch (Exception e)
            {
                LogWriter.Write("数据浏览器：dispose--", e.Message + Environment.NewLine + e.StackTrace, LogScope.HardError);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            barManager = new BarManager(this.components);

            #region panelControl
            dockPanel1_Container = AnalysisStartService.GetGroupControl();//三块区域容器 水平依次
            panelControl2 = AnalysisStartService.GetPanelControl();//文本框容器
            CurrentBlockTreeList = AnalysisStartService.GetBlockTreeList();//活动板块

            splitterControl1 = new SplitterControl();//分隔条
            splitterControl2 = new SplitterControl();//整块控件左右分隔条

            panelControl1 = new PanelControl();//指标板块模板总容器
            emXtraTabControl1 = AnalysisStartService.GetIndexTabControl();//指标板块模板容器
            xtraTabPage1 = emXtraTabControl1.TabPages[0];//指标容器
            AnalysisMainTree = AnalysisStartService.GetAnalysisTree();//指标节点显示容器

            UserModuleTabPage = emXtraTabControl1.TabPages[2];//用户模板

            emXtraTabControl3 = AnalysisStartService.GetAnalysisTabControl();//数据浏览器主显示容器
            this.emXtraTabControl3.CanZoom = true;
            tpPlus = this.emXtraTabControl3.TabPages[0];//ForPlus for Tab

            foreach (Control control in panelControl2.Controls)
            {
                if (control is TextEdit)
                {
                    txtSecurityCode = control as TextEdit;//检索框
                }
                else if (control is CheckEdit)
                {
                    ceBlockAddType = control as CheckEdit;//左右选择
                }
            }

            panelControl4 = new PanelControl();//数据浏览器主显示容器
            emModuleTabPage = emXtraTabControl1.TabPages[1];//模板容器
            ((System.ComponentModel.ISupportInitialize)(this.dockPanel1_Container)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.dockPanel1_Container.SuspendLayout();
            this.panelControl2.SuspendLayout();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emXtraTabControl1)).BeginInit();
            this.emXtraTabControl1.SuspendLayout();
            this.UserModuleTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emXtraTabControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.emXtraTabControl3.SuspendLayout();
            this.panelControl4.SuspendLayout();
            this.SuspendLayout();
            #endregion
            // 
            // barManager
            // 
            this.barManager.Form = this;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;


            // 
            // panelControl4
            // 
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            //自选复选框框
            this.ceBlockAddType.CheckedChanged += new EventHandler(ceBlockAddType_CheckedChanged);

            //
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterControl1.TabStop = false;



            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.emXtraTabControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Size = new System.Drawing.Size(base.App.TreeWidth, 330);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.AnalysisMainTree);

            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.emXtraTabControl3);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl4.Location = new System.Drawing.Point(289, 0);
            this.panelControl4.Size = new System.Drawing.Size(991, 740);
            this.panelControl4.BackColor = EMColor.ControlBackColor;

            //
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.panelControl2);
            this.dockPanel1_Container.Controls.Add(this.splitterControl1);
            this.dockPanel1_Container.Controls.Add(this.panelControl1);


            // 分隔条
            this.splitterControl2.Dock = DockStyle.Left;


            // 
            // 分析显示基本容器
            // 
            this.Controls.Add(this.panelControl4);
            this.Controls.Add(this.splitterControl2);
            this.Controls.Add(this.dockPanel1_Container);



            //
            // panelControl2  文本框容器
            // 
            this.panelControl2.Controls.Add(this.CurrentBlockTreeList);


            // 
            // AnalysisMainForm
            // 
            this.Load += new System.EventHandler(this.AnalysisMainForm_Load);

            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.dockPanel1_Container.ResumeLayout(false);
            this.panelControl2.ResumeLayout(false);
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emXtraTabControl1)).EndInit();
            this.emXtraTabControl1.ResumeLayout(false);
            this.UserModuleTabPage.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(this.emXtraTabControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockPanel1_Container)).EndInit();

            this.emXtraTabControl3.ResumeLayout(false);

            this.panelControl4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private GroupControl dockPanel1_Container;
        private BarManager barManager;
        private PanelControl panelControl2;
        private TorroVan.BlockTreeList.BlockTreeList CurrentBlockTreeList;
        private CheckEdit ceBlockAddType;
        private SplitterControl splitterControl1;
        private SplitterControl splitterControl2;
        private PanelControl panelControl1;
        private EMTabControl emXtraTabControl1;
        private EMTabPage xtraTabPage1;
        private AnalysisTree AnalysisMainTree;
        private EMTabPage UserModuleTabPage;
        private PanelControl panelControl4;
        public EMTabControl emXtraTabControl3;
        private EMTabPage tpPlus;
        private EMTabPage emModuleTabPage;
        private TextEdit txtSecurityCode;
    }
}
