/*
 * A tab page host for fixed-rate, floating-rate and option-embedded bond pricing, each tab holding
 * one analysis control. Load creates only the fixed-rate control. The floating-rate and
 * option-embedded controls are created when first needed and are placed on their pages when that
 * tab is selected while empty. Each control's BondTypeChanged event goes to one method that
 * switches to the tab matching the bond's coupon kind and passes the bond info on. Load must run
 * before that method handles a fixed-rate bond, because the fixed-rate control is null until then.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 定价分析页面
    /// </summary>
    public partial class PricingAnalysisMainForm : CyriTo.ControlBase
    {
        /// <summary>
        /// 债券类型改变的委托
        /// </summary>
        /// <param name="bondInfo"></param>
        public delegate void BondTypeChangedHandler(BondPrimaryInfo bondInfo);

        public PricingAnalysisMainForm()
        {
            InitializeComponent();
        }

        #region 属性/变量

        /// <summary>
        /// 固息债Control
        /// </summary>
        private PricingAnalysisFixed pricingAnalysisFixed = null;
        /// <summary>
        /// 浮息债Control
        /// </summary>
        private PricingAnalysisFloated pricingAnalysisFloated = null;
        /// <summary>
        /// 含权债Control
        /// </summary>
        private PricingAnalysisIncluded pricingAnalysisIncluded = null;
        #endregion

        /// <summary>
        /// 帮助信息link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void linkLabel_Click(object sender, EventArgs e)
        {
            string helpPath = "http://help.example/Help/综合分析使用帮助.pdf";
            CommonHelper.ShowHelpFile(helpPath);
        }

        /// <summary>
        /// 窗体的加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PricingAnalysisMainForm_Load(object sender, EventArgs e)
        {
            // The handler is attached before InitData, so a BondTypeChanged raised while the data
            // loads is already routed to PricingAnalysis_BondTypeChanged.
            pricingAnalysisFixed = new PricingAnalysisFixed();
            pricingAnalysisFixed.BondTypeChanged += new PricingAnalysisFixed.BondTypeChangedHandler(pricingAnalysisFixed_BondTypeChanged);
            pricingAnalysisFixed.Dock = DockStyle.Fill;
            //数据初始加载
            pricingAnalysisFixed.InitData();
            this.xtraTabPage1.Controls.Add(pricingAnalysisFixed);
        }

        /// <summary>
        /// 债券类型改变后，相关联的处理
        /// </summary>
        /// <param name="bondInfo"></param>
        void pricingAnalysisFixed_BondTypeChanged(BondPrimaryInfo bondInfo)
        {
            // All three control handlers forward to the same method, so switching tabs does not
            // depend on which control raised the event.
            PricingAnalysis_BondTypeChanged(bondInfo);
        }

        /// <summary>
        /// 债券类型改变后，相关联的处理
        /// </summary>
        /// <param name="bondInfo"></param>
        void pricingAnalysisFloated_BondTypeChanged(BondPrimaryInfo bondInfo)
        {
            PricingAnalysis_BondTypeChanged(bondInfo);
        }

        /// <summary>
        /// 债券类型改变后，相关联的处理
        /// </summary>
        /// <param name="bondInfo"></param>
        void pricingAnalysisIncluded_BondTypeChanged(BondPrimaryInfo bondInfo)
        {
            PricingAnalysis_BondTypeChanged(bondInfo);
        }

        /// <summary>
        /// 定价分析改变联动
        /// </summary>
        /// <param name="bondInfo"></param>
        private void PricingAnalysis_BondTypeChanged(BondPrimaryInfo bondInfo)
        {
            // A null bond, or a coupon kind with no case here, changes nothing.
            if (bondInfo != null)
            {
                switch (bondInfo.BondType)
                {
                    case CouponKind.Fixed:
                        xtraTabControl1.SelectedTabPage = xtraTabControl1.TabPages[0];
                        pricingAnalysisFixed.ModifyCurrentBondInfo(bondInfo);
                        break;
                    case CouponKind.Float:
                        // A control created here gets no InitData call and is not added to its
                        // page; the tab selection handler does that when the page is empty and
                        // skips InitData because the field is already set.
                        if (pricingAnalysisFloated == null)
                        {
                            pricingAnalysisFloated = new PricingAnalysisFloated();
                        }
                        xtraTabControl1.SelectedTabPage = xtraTabControl1.TabPages[1];
                        pricingAnalysisFloated.ModifyCurrentBondInfo(bondInfo);
                        break;
                    case CouponKind.FixedExercise:
                    case CouponKind.FloatExercise:
                        // Both exercise kinds, fixed and floating, go to the option-embedded tab
                        // at index 2.
                        if (pricingAnalysisIncluded == null)
                        {
                            pricingAnalysisIncluded = new PricingAnalysisIncluded();
                        }
                        xtraTabControl1.SelectedTabPage = xtraTabControl1.TabPages[2];
                        pricingAnalysisIncluded.ModifyCurrentBondInfo(bondInfo);
                        break;
                }
            }
        }

        /// <summary>
        /// 页面的页签改变时，加载相应的窗体
        /// </summary>
        /// <param name="e"></param>
        private void xtraTabControl1_TabPageSelectionChanged(CyriTo.EMTabPageChangedEventArgs e)
        {
            //如果是浮息债
            if (xtraTabControl1.SelectedTabPageIndex == 1 && xtraTabControl1.SelectedTabPage.Controls.Count == 0)
            {
                // The empty-page check means the attach block runs at most once per page, which
                // also keeps BondTypeChanged from being subscribed twice; InitData is called only
                // when the control is created here.
                if (pricingAnalysisFloated == null)
                {
                    pricingAnalysisFloated = new PricingAnalysisFloated();
                    pricingAnalysisFloated.InitData();
                }
                // The event is subscribed here instead of at creation, so a control created in
                // PricingAnalysis_BondTypeChanged is also wired up.
                pricingAnalysisFloated.BondTypeChanged += new PricingAnalysisFloated.BondTypeChangedHandler(pricingAnalysisFloated_BondTypeChanged);
                this.pricingAnalysisFloated.Dock = DockStyle.Fill;
                this.xtraTabPage2.Controls.Add(pricingAnalysisFloated);
            }
            //如果是含权债
            if (xtraTabControl1.SelectedTabPageIndex == 2 && xtraTabControl1.SelectedTabPage.Controls.Count == 0)
            {
                if (pricingAnalysisIncluded == null)
                {
                    pricingAnalysisIncluded = new PricingAnalysisIncluded();
                    pricingAnalysisIncluded.InitData();
                }
                pricingAnalysisIncluded.BondTypeChanged += new PricingAnalysisIncluded.BondTypeChangedHandler(pricingAnalysisIncluded_BondTypeChanged);
                this.pricingAnalysisIncluded.Dock = DockStyle.Fill;
                this.xtraTabPage3.Controls.Add(pricingAnalysisIncluded);
            }
        }
    }
}
