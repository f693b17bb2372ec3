/*
 * Builds a tabbed bond-quote view with seven panels, each held in a field from construction; only
 * the first is placed on its tab page in the constructor, and the others are attached the first
 * time their tab is selected. Whenever the selection changes, the panel on the selected page has
 * its query thread resumed and every other attached panel is suspended, while the LoadIn and
 * LoadOut events resume or suspend just the selected one. The constructor also fills five static
 * lookup tables from XML files under the configured directory, shared by all instances until
 * Dispose clears them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LanraVel;
using CyriTo;
using ZenraBex;
using SolveZa;

namespace RenmeDor
{
    public class CashBond : ControlBase
    {
        /// <summary>
        /// These tables are static, so each constructor reloads them for every instance and any
        /// instance's Dispose disposes and nulls them for all; a table stays null if loading fails
        /// before its assignment.
        /// </summary>
        public static DataTable ZhaiquanpingjiDataTable = null;//债券评级枚举表
        public static DataTable ZhaiquanleixingDataTable = null;//债券类型枚举表
        public static DataTable ZhutipingjiDataTable = null;//主体评级枚举表
        public static DataTable XipiaoleibieDataTable = null;//息票类别枚举表
        public static DataTable BaojiajigouDataTable = null;//报价机构枚举表

        /// <summary>
        /// Two panel classes are reused with different CashBondType arguments, giving seven panels
        /// from three classes; all seven are created with the control even though six are attached
        /// only on demand.
        /// </summary>
        private ZuiYouBaoJia zuiYouBaoJia = new ZuiYouBaoJia(CashBondType.ZuiYouBaoJia);//最优报价 
        private ShuangBianBaoJia shuangBianBaoJia = new ShuangBianBaoJia(CashBondType.ShanBianBaoJia);//双边报价  
        private ZuiXinHangQing zuiXinHangQing = new ZuiXinHangQing(CashBondType.ZuiXinHangQing);//最新行情 
        private ZuiXinHangQing ruiNeiHangQing = new ZuiXinHangQing(CashBondType.RiNeiHangQing);//日内行情   
        private LiShiBaoJia liShiBaoJia = new LiShiBaoJia(CashBondType.LiShiBaoJia);//历史报价
        private LiShiBaoJia liShHangQing = new LiShiBaoJia(CashBondType.LiShHangQing);//历史行情 
        private LiShiBaoJia lishiRiNeiHangQing = new LiShiBaoJia(CashBondType.LishiRiNeiHangQing);//历史日内行情

        #region 应用程序接口
        /// <summary>
        /// 应用程序接口
        /// </summary>
        public CyriTo.IApp App
        {
            get
            {
                // Resolved through the service helper on every read rather than cached;
                // LoadPupopData reads ConfigDir through it.
                return CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
            }
        }
        #endregion

        public CashBond()
        {
            InitializeComponent();

            // Only this panel gets Fill docking here, before it is added to the first tab page.
            this.zuiYouBaoJia.Dock = DockStyle.Fill;
            // Called after InitializeComponent; failures inside are swallowed there, so
            // construction continues with whichever tables did load.
            LoadPupopData();
            // An exception while attaching the first panel is ignored, which leaves the first tab
            // without a panel.
            try
            {
                this.xtraTabPage1.Controls.Add(this.zuiYouBaoJia);
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// 切换选项卡
        /// </summary>
        private void xtraTabControl1_TabPageSelectionChanged(CyriTo.EMTabPageChangedEventArgs e)
        {
            // Each check attaches a panel only when its page has no child control yet, so
            // revisiting a tab never adds a second copy; index n maps to page n+1, e.g. selecting
            // index 2 for the first time puts zuiXinHangQing on xtraTabPage3.
            if (xtraTabControl1.SelectedTabPageIndex == 1 && xtraTabPage2.Controls.Count == 0)
            {
                xtraTabPage2.Controls.Add(shuangBianBaoJia);
            }
            if (xtraTabControl1.SelectedTabPageIndex == 2 && xtraTabPage3.Controls.Count == 0)
            {
                xtraTabPage3.Controls.Add(zuiXinHangQing);
            }
            if (xtraTabControl1.SelectedTabPageIndex == 3 && xtraTabPage4.Controls.Count == 0)
            {
                xtraTabPage4.Controls.Add(ruiNeiHangQing);
            }
            if (xtraTabControl1.SelectedTabPageIndex == 4 && xtraTabPage5.Controls.Count == 0)
            {
                xtraTabPage5.Controls.Add(liShiBaoJia);
            }
            if (xtraTabControl1.SelectedTabPageIndex == 5 && xtraTabPage6.Controls.Count == 0)
            {
                xtraTabPage6.Controls.Add(liShHangQing);
            }
            if (xtraTabControl1.SelectedTabPageIndex == 6 && xtraTabPage7.Controls.Count == 0)
            {
                xtraTabPage7.Controls.Add(lishiRiNeiHangQing);
            }
            // Runs after the attach step so a just-attached panel is resumed in the same pass;
            // with pages 1 and 3 attached and index 2 selected, page 3's thread is resumed and
            // page 1's suspended, while empty pages are skipped.
            for (int i = 0; i < xtraTabControl1.TabPages.Count; i++)
            {
                if (xtraTabControl1.TabPages[i].Controls.Count == 0)
                {
                    continue;
                }
               
                // Only the first child control is examined, so each panel must stay at position 0
                // on its page; pages whose first control is not a ThreadQueryClass are left alone.
                ThreadQueryClass dlg = xtraTabControl1.TabPages[i].Controls[0] as ThreadQueryClass;
                if (dlg == null)
                    continue;
                if (i == xtraTabControl1.SelectedTabPageIndex)
                {
                    dlg.ResumeThread();
                }
                else
                {
                    dlg.SuspendThread();
                }
            }
        }
        #region 加载弹出数据
        /// <summary>
        /// 加载弹出数据
        /// </summary>
        private void LoadPupopData()
        {
            //债券评级
            try
            {
                // ConfigDir is concatenated directly, so it must end with a path separator; only
                // the first table read from each file is kept.
                string filename = App.ConfigDir + "CashBond\\zhaiquanpingji.xml";
                DataSet dataSet = new DataSet();
                dataSet.ReadXml(filename);
                // All five loads share one try block, so a failure on one file skips the rest and
                // leaves those tables with their earlier values, which are null on the first load.
                ZhaiquanpingjiDataTable = dataSet.Tables[0];

                //债券类型
                DataTable tmpTable = DataHelper.GetPopupData(null, null);
                // The bond-type table starts from the table returned by
                // DataHelper.GetPopupData(null, null), which must have EMCODE, ID and PID columns,
                // and gets one row per BondTypeDict entry: EMCODE holds the dictionary value, ID
                // the integer key and PID a fixed string, so a dictionary with three keys adds
                // three rows.
                DataRow dataRow;
                foreach (int flag in DataConst.BondTypeDict.Keys)
                {
                    dataRow = tmpTable.NewRow();
                    dataRow["EMCODE"] = DataConst.BondTypeDict[flag];
                    dataRow["ID"] = flag;
                    dataRow["PID"] = "全部";
                    tmpTable.Rows.Add(dataRow);
                }
                ZhaiquanleixingDataTable = tmpTable;

                //主体评级
                filename = App.ConfigDir + "CashBond\\zhutipingji.xml";
                dataSet = new DataSet();
                dataSet.ReadXml(filename);
                ZhutipingjiDataTable = dataSet.Tables[0];

                //息票类别
                filename = App.ConfigDir + "CashBond\\xipiaoleibie.xml";
                dataSet = new DataSet();
                dataSet.ReadXml(filename);
                XipiaoleibieDataTable = dataSet.Tables[0];

                //报价机构
                filename = App.ConfigDir + "CashBond\\baojiajigou.xml";
                dataSet = new DataSet();
                dataSet.ReadXml(filename);
                BaojiajigouDataTable = dataSet.Tables[0];
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 停止、开始线程
        /// <summary>
        /// 卸载页面
        /// </summary>
        private void CashBond_LoadOut(object sender, EventArgs e)
        {
            // Handles LoadOut by suspending only the selected page's panel, after checking that a
            // page is selected and has a child control; unselected attached panels were already
            // suspended by the tab handler when they lost selection.
            if (xtraTabControl1.SelectedTabPage != null && xtraTabControl1.TabPages[xtraTabControl1.SelectedTabPageIndex].Controls.Count > 0)
            {
                ThreadQueryClass dlg = xtraTabControl1.TabPages[xtraTabControl1.SelectedTabPageIndex].Controls[0] as ThreadQueryClass;
                if (dlg != null)
                {
                    dlg.SuspendThread();
                }
            }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        private void CashBond_LoadIn(object sender, EventArgs e)
        {
            // Mirrors CashBond_LoadOut for LoadIn, resuming the selected page's panel under the
            // same guards.
            if (xtraTabControl1.SelectedTabPage != null && xtraTabControl1.TabPages[xtraTabControl1.SelectedTabPageIndex].Controls.Count > 0)
            {
                ThreadQueryClass dlg = xtraTabControl1.TabPages[xtraTabControl1.SelectedTabPageIndex].Controls[0] as ThreadQueryClass;
                if (dlg != null)
                {
                    dlg.ResumeThread();
                }
            }
        }
        #endregion

        #region 释放内存
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Each panel is disposed and its field nulled, so a later pass skips it. Everything
            // runs in one try block, so an exception stops the remaining steps, base.Dispose
            // included, and is only logged.
            try
            {
                //最优报价
                if (zuiYouBaoJia != null)
                {
                    zuiYouBaoJia.Dispose();
                    zuiYouBaoJia = null;
                }

                //双边报价
                if (shuangBianBaoJia != null)
                {
                    shuangBianBaoJia.Dispose();
                    shuangBianBaoJia = null;
                }

                //最新行情
                if (zuiXinHangQing != null)
                {
                    zuiXinHangQing.Dispose();
                    zuiXinHangQing = null;
                }

                //日内行情
                if (ruiNeiHangQing != null)
                {
                    ruiNeiHangQing.Dispose();
                    ruiNeiHangQing = null;
                }

                //历史报价
                if (liShiBaoJia != null)
                {
                    liShiBaoJia.Dispose();
                    liShiBaoJia = null;
                }

                //历史行情
                if (liShHangQing != null)
                {
                    liShHangQing.Dispose();
                    liShHangQing = null;
                }

                //历史日内行情
                if (lishiRiNeiHangQing != null)
                {
                    lishiRiNeiHangQing.Dispose();
                    lishiRiNeiHangQing = null;
                }

                //债券评级
                if (ZhaiquanpingjiDataTable != null)
                {
                    // These tables are static, so disposing them here also empties them for any
                    // other CashBond instance still open, until another constructor reloads them.
                    ZhaiquanpingjiDataTable.Dispose();
                    ZhaiquanpingjiDataTable = null;
                }

                //债券类型
                if (ZhaiquanleixingDataTable != null)
                {
                    ZhaiquanleixingDataTable.Dispose();
                    ZhaiquanleixingDataTable = null;
                }

                //最优报价
                if (zuiYouBaoJia != null)
                {
                    zuiYouBaoJia.Dispose();
                    zuiYouBaoJia = null;
                }

                //主体评级
                if (ZhutipingjiDataTable != null)
                {
                    ZhutipingjiDataTable.Dispose();
                    ZhutipingjiDataTable = null;
                }

                //息票类别
                if (XipiaoleibieDataTable != null)
                {
                    XipiaoleibieDataTable.Dispose();
                    XipiaoleibieDataTable = null;
                }

                //报价机构
                if (BaojiajigouDataTable != null)
                {
                    BaojiajigouDataTable.Dispose();
                    BaojiajigouDataTable = null;
                }
                // The tab control and pages are disposed directly, and their fields keep their
                // references afterward.
                if (xtraTabControl1 != null)
                {
                    xtraTabControl1.Dispose();
                }
                if (xtraTabPage1 != null)
                {
                    xtraTabPage1.Dispose();
                }
                if (xtraTabPage2 != null)
                {
                    xtraTabPage2.Dispose();
                }
                if (xtraTabPage3 != null)
                {
                    xtraTabPage3.Dispose();
                }
                if (xtraTabPage4 != null)
                {
                    xtraTabPage4.Dispose();
                }
                if (xtraTabPage5 != null)
                {
                    xtraTabPage5.Dispose();
                }
                if (xtraTabPage6 != null)
                {
                    xtraTabPage6.Dispose();
                }
                if (xtraTabPage7 != null)
                {
                    xtraTabPage7.Dispose();
                }
                // Designer components are released only on the disposing path, while every step
                // above runs regardless of the disposing flag.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                // Writes the message and stack trace at error scope; the exception is not
                // rethrown, so callers of Dispose never see it.
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// Designer-created tab control and pages; the tab handler depends on TabPages holding
        /// xtraTabPage1 through xtraTabPage7 in that order, as InitializeComponent adds them.
        /// </summary>
        private CyriTo.EMTabControl xtraTabControl1;
        private CyriTo.EMTabPage xtraTabPage1;
        private CyriTo.EMTabPage xtraTabPage2;
        private CyriTo.EMTabPage xtraTabPage3;
        private CyriTo.EMTabPage xtraTabPage4;
        private CyriTo.EMTabPage xtraTabPage5;
        private CyriTo.EMTabPage xtraTabPage6;
        private CyriTo.EMTabPage xtraTabPage7;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.xtraTabPage3 = new CyriTo.EMTabPage();
            this.xtraTabPage4 = new CyriTo.EMTabPage();
            this.xtraTabPage5 = new CyriTo.EMTabPage();
            this.xtraTabPage6 = new CyriTo.EMTabPage();
            this.xtraTabPage7 = new CyriTo.EMTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.Size = new System.Drawing.Size(864, 489);
            this.xtraTabControl1.TabHeaderStyle = CyriTo.TabHeaderStyle.Button;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.xtraTabPage6,
            this.xtraTabPage7});
            this.xtraTabControl1.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabControl1_TabPageSelectionChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(864, 469);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "最优报价";
            this.xtraTabPage1.Title = "最优报价";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(864, 469);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "双边报价";
            this.xtraTabPage2.Title = "双边报价";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(864, 469);
            this.xtraTabPage3.TabIndex = 2;
            this.xtraTabPage3.Text = "最新行情";
            this.xtraTabPage3.Title = "最新行情";
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(864, 469);
            this.xtraTabPage4.TabIndex = 3;
            this.xtraTabPage4.Text = "日内行情";
            this.xtraTabPage4.Title = "日内行情";
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage5.IsDrawn = true;
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(864, 469);
            this.xtraTabPage5.TabIndex = 4;
            this.xtraTabPage5.Text = "历史报价";
            this.xtraTabPage5.Title = "历史报价";
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage6.IsDrawn = true;
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Size = new System.Drawing.Size(864, 469);
            this.xtraTabPage6.TabIndex = 5;
            this.xtraTabPage6.Text = "历史行情";
            this.xtraTabPage6.Title = "历史行情";
            // 
            // xtraTabPage7
            // 
            this.xtraTabPage7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage7.IsDrawn = true;
            this.xtraTabPage7.Name = "xtraTabPage7";
            this.xtraTabPage7.Size = new System.Drawing.Size(864, 469);
            this.xtraTabPage7.TabIndex = 6;
            this.xtraTabPage7.Text = "历史日内行情";
            this.xtraTabPage7.Title = "历史日内行情";
            // 
            // CashBond
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "CashBond";
            this.Size = new System.Drawing.Size(864, 489);
            this.LoadOut += new System.EventHandler(this.CashBond_LoadOut);
            this.LoadIn += new System.EventHandler(this.CashBond_LoadIn);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
