/*
 * Hosts four tab views and starts or pauses their background queries so that at most one runs at a
 * time. The first page gets its view on Load, and each later page gets its view the first time it
 * is selected. Tab selection, LoadIn and LoadOut each reach the view on the selected page through
 * its first child, cast to ThreadQueryClass, and resume or suspend its thread. The two "today"
 * views raise RefreshDataSource with an index, and the handler sends the DataSet back to the grid
 * of the view that matches that index. Dispose releases the views and the designer controls.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using LanraVel;
using CyriTo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections.Generic;
using LorreNor;
namespace RenmeDor
{
    /// <summary>
    /// Hosts four tabs and decides which tab's background query is allowed to run.
    /// </summary>
    public class FixedIncomePlatformNeeds : ControlBase
    {
        /// <summary>
        /// Built with the host but only placed on page 0 in the Load handler, so it exists before
        /// any page shows it.
        /// </summary>
        private JinRiBaoJia jinRiBaoJia = new JinRiBaoJia();//今日报价
        private JinRiChengJiao jinRiChengJiao = new JinRiChengJiao();//今日成交
        /// <summary>
        /// Both history views share the LishiChaXun class, and the FixedIncomeType passed in sets
        /// which of the two queries each one runs.
        /// </summary>
        private LishiChaXun lishiBaoJiaChaXun = new LishiChaXun( FixedIncomeType.LishiBaoJiaChaXun);//历史报价查询
        private LishiChaXun lishiChengJiaoChaXun = new LishiChaXun(FixedIncomeType.lishiChengJiaoChaXun);//历史成交查询
        /// <summary>
        /// Separate from the per-tab views and set up only in the constructor.
        /// </summary>
        ThreadQueryClass threadQueryClass = new ThreadQueryClass();
        
        public FixedIncomePlatformNeeds()
        {
            // InitializeComponent must run first, because it creates the tab controls and wires
            // the Load, LoadIn, LoadOut and selection handlers the rest of the class depends on.
            InitializeComponent();
            threadQueryClass.TimeTypeQuery = TimeType.GuDingShouYI;
        }

        //页面切换
        private void xtraTabControl1_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            //标签页2
            if (xtraTabControl1.SelectedTabPageIndex == 1 && xtraTabPage2.Controls.Count == 0)
            {
                // Views are added on first selection only. The empty-page check keeps a later
                // visit from adding the view again.
                xtraTabPage2.Controls.Add(jinRiChengJiao);
            }

            //标签页3
            if (xtraTabControl1.SelectedTabPageIndex == 2 && xtraTabPage3.Controls.Count == 0)
            {
                // Page index 2 maps to xtraTabPage3 and index 3 to xtraTabPage4, matching the
                // AddRange order in InitializeComponent.
                xtraTabPage3.Controls.Add(lishiBaoJiaChaXun);
            }

            //标签页4
            if (xtraTabControl1.SelectedTabPageIndex == 3 && xtraTabPage4.Controls.Count == 0)
            {
                xtraTabPage4.Controls.Add(lishiChengJiaoChaXun);
            }

            // Only the selected tab's query thread runs; every other tab that has been loaded is
            // suspended. A tab that was never opened has no child and is skipped.
            for (int i = 0; i < xtraTabControl1.TabPages.Count; i++)
            {
                if (xtraTabControl1.TabPages[i].Controls.Count != 0)
                {
                    // The tab's view must be its first child and derive from ThreadQueryClass.
                    // Otherwise the cast gives null and that tab is neither resumed nor suspended.
                    ThreadQueryClass qc = xtraTabControl1.TabPages[i].Controls[0] as ThreadQueryClass;
                    if (qc != null)
                    {
                        // For example, if pages 0 and 1 are loaded and index 2 is selected for the
                        // first time, page 2's view was just added and is resumed, pages 0 and 1
                        // are suspended, and page 3 is skipped because it is still empty.
                        if (i == xtraTabControl1.SelectedTabPageIndex)
                        {
                            qc.ResumeThread();
                        }
                        else
                        {
                            qc.SuspendThread();
                        }
                    }
                }
            } 

            //查询启动和结束的方法已经写入ThreadQueryClass类，这里页面切换直接调用该对象的方法

        }

        /// <summary>
        /// The tab views are disposed by hand because tabs that were never opened never received
        /// their view. Setting each field to null stops a second Dispose call from disposing them
        /// again.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Each view is disposed before the tab pages that hold it.
			try
			{
				if (jinRiBaoJia != null)
				{
					jinRiBaoJia.Dispose();
					jinRiBaoJia = null;
				}
				if (jinRiChengJiao != null)
				{
					jinRiChengJiao.Dispose();
					jinRiChengJiao = null;
				}
				if (lishiBaoJiaChaXun != null)
				{
					lishiBaoJiaChaXun.Dispose();
					lishiBaoJiaChaXun = null;
				}
				if (lishiChengJiaoChaXun != null)
				{
					lishiChengJiaoChaXun.Dispose();
					lishiChengJiaoChaXun = null;
				}
				// The designer fields are disposed one by one after the views and before
				// components and the base class.
				if (xtraTabControl1 !=null)
				    xtraTabControl1.Dispose();
                if (xtraTabPage1 !=null)
				    xtraTabPage1.Dispose();
                if (splitContainerControl1 !=null)
				    splitContainerControl1.Dispose();
                if (xtraTabControl2 !=null)
				    xtraTabControl2.Dispose();
                if (xtraTabPage2 !=null)
				    xtraTabPage2.Dispose();
                if (xtraTabPage3 !=null)
				    xtraTabPage3.Dispose();
                if (xtraTabPage4 !=null)
				    xtraTabPage4.Dispose();
                if (panelControl1 !=null)
				    panelControl1.Dispose();
                if (labelControl1 !=null)
				    labelControl1.Dispose();
                if (pcZhaiQuanLeiXing !=null)
				    pcZhaiQuanLeiXing.Dispose();
                if (pcBaoJiaFang !=null)
				    pcBaoJiaFang.Dispose();
                if (labelControl2 !=null)
				    labelControl2.Dispose();
                if (labelControl5 !=null)
				    labelControl5.Dispose();
                if (labelControl6 !=null)
				    labelControl6.Dispose();
                if (pcXiPiaoLeiBie !=null)
				    pcXiPiaoLeiBie.Dispose();
                if (buttonBondCode !=null)
				    buttonBondCode.Dispose();
                if (ckJiChuZhiBiao !=null)
				    ckJiChuZhiBiao.Dispose();
                if (ckFengXianZhiBiao !=null)
				    ckFengXianZhiBiao.Dispose();
                if (ckZuiXinChengJiao !=null)
				    ckZuiXinChengJiao.Dispose();
                if (ckJiaCha !=null)
				    ckJiaCha.Dispose();
				// The components container is released only on a managed dispose and only if it
				// was ever created.
				if (disposing && components != null)
				{
					components.Dispose();
				}
				// The base call runs last, after all children are released, and sits inside the
				// same try, so an exception it throws is logged as well.
				base.Dispose(disposing);
			}
			catch (Exception ex)
			{
				// Errors during disposal are logged and not rethrown, so a failing child does not
				// stop the host from closing.
				LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
			}
		}

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The outer tab control. Its page indexes 0 to 3 come from the AddRange order below, and
        /// the selection handler and RefreshDataSource depend on that order.
        /// </summary>
        private EMTabControl xtraTabControl1;
        private EMTabPage xtraTabPage1;
        private SplitContainerControl splitContainerControl1;
        private EMTabControl xtraTabControl2;
        private EMTabPage xtraTabPage2;
        private EMTabPage xtraTabPage3;
        private EMTabPage xtraTabPage4;
        private PanelControl panelControl1;
        private LabelControl labelControl1;
        private PopupControl pcZhaiQuanLeiXing;
        private PopupControl pcBaoJiaFang;
        private LabelControl labelControl2;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private PopupControl pcXiPiaoLeiBie;
        private ButtonEdit buttonBondCode;
        private CheckEdit ckJiChuZhiBiao;
        private CheckEdit ckFengXianZhiBiao;
        private CheckEdit ckZuiXinChengJiao;
        private CheckEdit ckJiaCha;

        /// <summary>
        /// Every BeginInit and SuspendLayout call at the top is paired with an EndInit or
        /// ResumeLayout call at the end, so property changes made between them are applied
        /// together.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new EMTabControl();
            this.xtraTabPage1 = new EMTabPage();
            this.xtraTabPage2 = new EMTabPage();
            this.xtraTabPage3 = new EMTabPage();
            this.xtraTabPage4 = new EMTabPage();
            this.panelControl1 = new PanelControl();
            this.labelControl1 = new LabelControl();
            this.pcZhaiQuanLeiXing = new PopupControl();
            this.pcBaoJiaFang = new PopupControl();
            this.labelControl2 = new LabelControl();
            this.labelControl5 = new LabelControl();
            this.labelControl6 = new LabelControl();
            this.pcXiPiaoLeiBie = new PopupControl();
            this.buttonBondCode = new ButtonEdit();
            this.ckJiChuZhiBiao = new CheckEdit();
            this.ckFengXianZhiBiao = new CheckEdit();
            this.ckZuiXinChengJiao = new CheckEdit();
            this.ckJiaCha = new CheckEdit();
            this.xtraTabControl2 = new EMTabControl();
            this.splitContainerControl1 = new SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiChuZhiBiao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFengXianZhiBiao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckZuiXinChengJiao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiaCha.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.Font = new Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new Point(0, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.Size = new Size(1111, 648);
            this.xtraTabControl1.TabHeaderStyle = TabHeaderStyle.Flat;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4});
            this.xtraTabControl1.TabPageSelectionChanged += new EMTabPageChangedHandler(this.xtraTabControl1_TabPageSelectionChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new Size(1111, 628);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "今日报价";
            this.xtraTabPage1.Title = "今日报价";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new Size(1111, 628);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "今日成交";
            this.xtraTabPage2.Title = "今日成交";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new Size(1111, 628);
            this.xtraTabPage3.TabIndex = 2;
            this.xtraTabPage3.Text = "历史报价查询";
            this.xtraTabPage3.Title = "历史报价查询";
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new Size(1111, 628);
            this.xtraTabPage4.TabIndex = 3;
            this.xtraTabPage4.Text = "历史成交查询";
            this.xtraTabPage4.Title = "历史成交查询";
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = Color.FromArgb(235, 236, 239);
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(1111, 31);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(350, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(0, 14);
            this.labelControl1.TabIndex = 10;
            // 
            // pcZhaiQuanLeiXing
            // 
            this.pcZhaiQuanLeiXing.DefaultText = null;
            this.pcZhaiQuanLeiXing.Location = new Point(408, 5);
            this.pcZhaiQuanLeiXing.Name = "pcZhaiQuanLeiXing";
            this.pcZhaiQuanLeiXing.Size = new Size(120, 21);
            this.pcZhaiQuanLeiXing.TabIndex = 11;
            this.pcZhaiQuanLeiXing.ValueString = "全部";
            // 
            // pcBaoJiaFang
            // 
            this.pcBaoJiaFang.DefaultText = null;
            this.pcBaoJiaFang.Location = new Point(220, 5);
            this.pcBaoJiaFang.Name = "pcBaoJiaFang";
            this.pcBaoJiaFang.Size = new Size(120, 21);
            this.pcBaoJiaFang.TabIndex = 11;
            this.pcBaoJiaFang.ValueString = "全部";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(538, 8);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(0, 14);
            this.labelControl2.TabIndex = 13;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new Point(174, 8);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new Size(0, 14);
            this.labelControl5.TabIndex = 12;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new Point(6, 8);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new Size(0, 14);
            this.labelControl6.TabIndex = 14;
            // 
            // pcXiPiaoLeiBie
            // 
            this.pcXiPiaoLeiBie.DefaultText = null;
            this.pcXiPiaoLeiBie.Location = new Point(596, 5);
            this.pcXiPiaoLeiBie.Name = "pcXiPiaoLeiBie";
            this.pcXiPiaoLeiBie.Size = new Size(120, 21);
            this.pcXiPiaoLeiBie.TabIndex = 15;
            this.pcXiPiaoLeiBie.ValueString = "全部";
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new Point(0, 0);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Size = new Size(100, 20);
            this.buttonBondCode.TabIndex = 0;
            // 
            // ckJiChuZhiBiao
            // 
            this.ckJiChuZhiBiao.Location = new Point(0, 0);
            this.ckJiChuZhiBiao.Name = "ckJiChuZhiBiao";
            this.ckJiChuZhiBiao.Size = new Size(75, 14);
            this.ckJiChuZhiBiao.TabIndex = 0;
            // 
            // ckFengXianZhiBiao
            // 
            this.ckFengXianZhiBiao.Location = new Point(0, 0);
            this.ckFengXianZhiBiao.Name = "ckFengXianZhiBiao";
            this.ckFengXianZhiBiao.Size = new Size(75, 14);
            this.ckFengXianZhiBiao.TabIndex = 0;
            // 
            // ckZuiXinChengJiao
            // 
            this.ckZuiXinChengJiao.Location = new Point(0, 0);
            this.ckZuiXinChengJiao.Name = "ckZuiXinChengJiao";
            this.ckZuiXinChengJiao.Size = new Size(75, 14);
            this.ckZuiXinChengJiao.TabIndex = 0;
            // 
            // ckJiaCha
            // 
            this.ckJiaCha.Location = new Point(0, 0);
            this.ckJiaCha.Name = "ckJiaCha";
            this.ckJiaCha.Size = new Size(75, 14);
            this.ckJiaCha.TabIndex = 0;
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.AlwaysShowClose = false;
            this.xtraTabControl2.AlwaysShowMenuGlyph = false;
            this.xtraTabControl2.Dock = DockStyle.Fill;
            this.xtraTabControl2.Font = new Font("Tahoma", 8.25F);
            this.xtraTabControl2.HeaderPosition = TabHeaderPosition.Top;
            this.xtraTabControl2.Location = new Point(0, 0);
            this.xtraTabControl2.LockTabControl = false;
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.SelectedTabPageIndex = -1;
            this.xtraTabControl2.Size = new Size(1111, 279);
            this.xtraTabControl2.TabHeaderStyle = TabHeaderStyle.Flat;
            this.xtraTabControl2.TabIndex = 0;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControl2);
            this.splitContainerControl1.Size = new Size(1111, 628);
            this.splitContainerControl1.SplitterPosition = 344;
            this.splitContainerControl1.TabIndex = 0;
            // 
            // FixedIncomePlatformNeeds
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "FixedIncomePlatformNeeds";
            this.Size = new Size(1111, 648);
            this.Load += new EventHandler(this.FixedIncomePlatformNeeds_Load);
            this.LoadOut += new EventHandler(this.FixedIncomePlatformNeeds_LoadOut);
            this.LoadIn += new EventHandler(this.FixedIncomePlatformNeeds_LoadIn);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiChuZhiBiao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFengXianZhiBiao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckZuiXinChengJiao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiaCha.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region AccessControl相关方法

        /// <summary>
        /// 调入.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FixedIncomePlatformNeeds_LoadIn(object sender, EventArgs e)
        {
            // The null check guards against indexing with -1 when no tab is selected. A selected
            // tab without a child has not been loaded yet.
            if (xtraTabControl1.SelectedTabPage != null && xtraTabControl1.TabPages[xtraTabControl1.SelectedTabPageIndex].Controls.Count > 0)
            {
                // As in the selection handler, a first child that is not a ThreadQueryClass gives
                // null and is left alone.
                ThreadQueryClass qc = xtraTabControl1.TabPages[xtraTabControl1.SelectedTabPageIndex].Controls[0] as ThreadQueryClass;
                if (qc != null)
                {
                    // Only the selected tab resumes when the host is brought back, so the other
                    // loaded tabs stay suspended.
                    qc.ResumeThread();
                }
            }
        }

        /// <summary>
        /// 调出.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FixedIncomePlatformNeeds_LoadOut(object sender, EventArgs e)
        {
            // Only the selected tab needs suspending here, since the selection handler already
            // suspended the others.
            if (xtraTabControl1.SelectedTabPage != null && xtraTabControl1.TabPages[xtraTabControl1.SelectedTabPageIndex].Controls.Count > 0)
            {
                ThreadQueryClass qc = xtraTabControl1.TabPages[xtraTabControl1.SelectedTabPageIndex].Controls[0] as ThreadQueryClass;
                if (qc != null)
                {
                    qc.SuspendThread();
                }
            }
        }

        /// <summary>
        /// load.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FixedIncomePlatformNeeds_Load(object sender, EventArgs e)
        {
            // Tab 0 is selected from the start, so its view is added on load rather than in the
            // selection handler.
            xtraTabPage1.Controls.Add(jinRiBaoJia);

            //查询缓存数据并驱动控件刷新
            jinRiBaoJia.RefreshDataSource += new JinRiBaoJia.RefreshDataSourceDelegate(RefreshDataSource);
            // Only the two "today" views push cached data. The history query tabs do not
            // subscribe.
            jinRiChengJiao.RefreshDataSource += new JinRiChengJiao.RefreshDataSourceDelegate(RefreshDataSource);
        }

        #endregion
        //缓存数据驱动刷新数据表格
        private void RefreshDataSource(int index, DataSet dataSet)
        {
            // Index 0 is today's quotes, which take the whole DataSet. Index 1 is today's trades,
            // which take only the last table, so that DataSet must hold at least one table.
            if (index == 0)
            {
                // The quotes grid takes every table in the DataSet.
                jinRiBaoJia.RefreshDataSourceForGrid(dataSet);
            }

            // Any index other than 0 or 1 is ignored and no grid is refreshed.
            if (index == 1)
            {
                // For example, a DataSet with three tables gives Tables[2] to the trades grid, and
                // its first two tables are not used.
                jinRiChengJiao.RefreshDataSourceForGrid(dataSet.Tables[dataSet.Tables.Count - 1]);
            }

        }
        /// <summary>
        /// 需要过滤掉不显示的列
        /// </summary>
        public static string FilterColumnCaptions = "债券类型,息票类别";



       
    }
}
