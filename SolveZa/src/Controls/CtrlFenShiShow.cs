/*
 * Hosts one deal-detail container inside a CtrlCommon. The constructor and CtrlMarketChanged both
 * register that container in ControlBases and make ControlBases[0] the current one. A market
 * change rebuilds it through a factory keyed by CtrlMarketType, and each resize stretches every
 * registered container over the full client area.
 */
using System;
using System.Windows.Forms;
using SolveZa.DealDetail;

namespace SolveZa.Controls
{
    /// <summary>
    /// MarketTickCtrl，沪市，深市，港股‘明细’界面
    /// </summary>
    public class CtrlFenShiShow : SolveZa.Base.CtrlCommon
    {      
        /// <summary>
        /// Holds the live detail container; CtrlMarketChanged replaces it, so other references to
        /// the old instance go stale.
        /// </summary>
        private SolveZa.Base.QuoteControlBase DealDatail; //成交明细        
        private System.ComponentModel.IContainer components = null;

        #region 构造、析构及初始化
        public CtrlFenShiShow()
        {
            InitializeComponent();            
            DealDatail = new DealDatailContainer();
            DealDatail.ParentControl = this;
            ControlBases.Add(DealDatail); 
            CurrentControlBase = ControlBases[0];
        }

        /// <summary>
        /// Every entry gets the whole client rectangle because this screen shows one detail view
        /// and does not split the space.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {            
            base.OnSizeChanged(e);
            foreach (var itmeControlBase in ControlBases)
            {
                itmeControlBase.ClientRectangle = this.ClientRectangle;
            }            
        }

        /// <summary>
        /// 各个类型控件的选择，集中在这里
        /// </summary>
        protected override void CtrlMarketChanged()
        {
            // The factory picks the container type from CtrlMarketType, so it can return a
            // different class per market.
            DealDatail = CreateDealDeatilContainerInstance.CreateDealDetailInstance(this.CtrlMarketType);
            DealDatail.ParentControl = this;
            // The old current entry is still reachable here, so the new container takes over its
            // bounds before the list is cleared and no resize is needed.
            DealDatail.ClientRectangle = CurrentControlBase.ClientRectangle;
            ControlBases.Clear();
            ControlBases.Add(DealDatail);
            CurrentControlBase = ControlBases[0];            
        }

        #region Disposable
        /// <summary>
        /// Releases only the designer container; the detail containers are left to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }                
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 部件初始化
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // 
            // CtrlFenShiShow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        #endregion
    }
}
