/*
 * Builds two side-by-side quote panels, each holding a pair of InfoListContainer lists that the
 * constructor adds to the inherited Charts collection. Resizing splits the client area in half
 * between the pair. RequestData and Dispose forward to both lists, and Dispose nulls the fields so
 * that later RequestData calls do nothing. NewsInfoContainer also retitles its lists whenever the
 * market type changes, while ImportantInfoContainer keeps the titles it was given at construction.
 */
using System;
using System.Drawing;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.NewsReport
{
    // 新闻
    class NewsInfoContainer : QuoteControlBase
    {
        /// <summary>
        /// Created in the constructor and set to null only by Dispose, which is the case the null
        /// checks elsewhere guard against.
        /// </summary>
        private InfoListContainer _left    ; // 个股
        private InfoListContainer _right   ; // 行业

        public NewsInfoContainer()
        {
            // Each list gets a starting title and an InfoMineOrg value. OnMarketChanged later
            // replaces the left title, while the right title gets the same text in every branch.
            _left  = new InfoListContainer("公司新闻", InfoMineOrg.SinaCompany);
            _right = new InfoListContainer("行业新闻", InfoMineOrg.Sina6Forum ); 
            // Adding both lists to Charts registers them with the base control. The fields keep
            // direct references for layout, retitling and disposal.
            this.Charts.Add(_left);
            this.Charts.Add(_right);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The left pane takes half the width minus one pixel, which leaves a one-pixel column
            // before the right pane. For Width 800 the left covers 0..398, column 399 is empty,
            // and the right covers 400..799. For Width 801 the widths are the same, so column 800
            // stays uncovered.
            _left .ClientRectangle = new Rectangle(ClientRectangle.X                 , ClientRectangle.Y, ClientRectangle.Width / 2 - 1   , ClientRectangle.Height);
            _right.ClientRectangle = new System.Drawing.Rectangle(
                ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y, ClientRectangle.Width / 2    , ClientRectangle.Height); 
        }

        protected override void OnMarketChanged()
        {
            // Groups market types by asset class and picks the left pane's title from the group.
            // Every listed group passes true for the left pane and false for the right pane.
            switch (Market)
            {
                case MarketType.ab  :
                case MarketType.ss  :
                case MarketType.se  :
                case MarketType.ka  :
                    _left.SetTitle("公司新闻" , true );
                    _right.SetTitle("行业新闻", false);
                    break;
                case MarketType.of: //开基
                case MarketType.uf://增量基金
                case MarketType.uk://增量基金
                case MarketType.us://增量基金
                case MarketType.ul://增量基金
                case MarketType.cf://场内基金
                    _left.SetTitle("基金新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                case MarketType.bi://银行间 
                case MarketType.bs://银行间
                case MarketType.qb://银行间
                case MarketType.sk://银行间
                case MarketType.su://银行间
                case MarketType.zs://银行间
                case MarketType.sl://银行间
                case MarketType.al://银行间
                case MarketType.su1://银行间
                case MarketType.cb://银行间
                    _left.SetTitle("债券新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                //贵金属
                case MarketType.AU:
                case MarketType.AG:
                case MarketType.GD_AU:
                case MarketType.GD_AG:
                case MarketType.AUT1 :
                case MarketType.AUT12:
                case MarketType.SHFE:
                case MarketType.DCE:
                    _left.SetTitle("商品新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                //股指
                case MarketType.IF:
                    _left.SetTitle("期指新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                //国债
                case MarketType.TP:
                    _left.SetTitle("期债新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                //指数市场：沪深京，新三板
                case MarketType.SHINDEX:
                case MarketType.SHIndexB://上海指数B
                case MarketType.SH_GEM://上海创业板
                case MarketType.SZINDEX://深圳指数
                case MarketType.SZTemp:
                case MarketType.SZIndexB://深圳指数B
                case MarketType.NEEQ_ZSB://新三板指数版
                case MarketType.NEEQ:
                case MarketType.SZGEM://深证创业板
                case MarketType.SH_HKZS://沪港通
                case MarketType.SZ_HKZS://深币港通
                case MarketType.BJZS://北证指数            
                case MarketType.BJ:
                case MarketType.BJ_GEM:
                case MarketType.CSIndex:
                case MarketType.CNIndex:
                case MarketType.SWIndex:
                case MarketType.HSIndex:
                case MarketType.GlobalIndex:
                case MarketType.SH_KCB:
                case MarketType.NEEQ_JCB:
                case MarketType.NEEQ_CXB:
                    _left.SetTitle("指数新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                //银行理财
                case MarketType.BF_CFSearch://银行理财
                case MarketType.BF_NewCl:  //新发产品
                case MarketType.BF_GoodCl: //银行推荐
                case MarketType.BF_YieldCl://最高收益
                case MarketType.BF_HotCl://热销产品
                case MarketType.BF_SafeTc://稳健理财
                    _left.SetTitle("理财新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                //银行间利率债行情--上清所利率债 银行间同业市场利率债行情 银行间同业市场非利率债行情
                case MarketType.XQS_LV:
                case MarketType.LQ_LV:
                case MarketType.LQ_BLV:
                case MarketType.LQ_XYB:
                case MarketType.LQ_IBO:
                case MarketType.LQ_CPN:
                case MarketType.LQ_GRP:
                case MarketType.LQ_ALL:
                    _left.SetTitle("利率新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                // 外汇：hk-境外市场；wm-贵金属市场；pl-PLATINUM(白银)
                case MarketType.HK:
                case MarketType.WM:
                case MarketType.PL:
                    _left.SetTitle("外汇新闻", true);
                    _right.SetTitle("行业新闻", false);
                    break;
                // Any market type not named above lands here. This is the only branch that passes
                // true for the right pane as well.
                default:
                    _left.SetTitle("公司新闻", true);
                    _right.SetTitle("行业新闻", true);
                    break;
            }
            // Runs only after both titles are set, so the base handling sees the new titles.
            base.OnMarketChanged();
        }

        public override void RequestData()
        {
            // Because of the null checks, calling RequestData after Dispose requests nothing and
            // does not throw.
            if (_left != null)
            {
                _left .RequestData();
            }
            if (_right != null)
            {
                _right.RequestData();
            }
        }

        /// <summary>
        /// Disposes each pane once and clears its field. A second Dispose therefore skips the panes
        /// and only repeats base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (_left != null)
            {
                _left .Dispose();
                _left  = null;
            }
            if (_right != null)
            {
                _right.Dispose();
                _right = null;
            }
            base.Dispose();
        }
    }

    // 重大事项
    class ImportantInfoContainer : QuoteControlBase
    {
        private InfoListContainer _left   ;
        private InfoListContainer _right  ;

        public ImportantInfoContainer()
        {
            // These titles are final, because this class does not override OnMarketChanged.
            _left  = new InfoListContainer("重要事项", InfoMineOrg.SinaImportantItem);
            _right = new InfoListContainer("交易信息", InfoMineOrg.Sina_JiaoYiXinXi ); 
            this.Charts.Add(_left);
            this.Charts.Add(_right);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Uses the same half split as NewsInfoContainer, with a one-pixel gap to the left of
            // the right pane and an uncovered last column when the width is odd.
            _left .ClientRectangle = new Rectangle(ClientRectangle.X                 , ClientRectangle.Y, ClientRectangle.Width / 2 - 1   , ClientRectangle.Height);
            _right.ClientRectangle = new System.Drawing.Rectangle(
                ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y, ClientRectangle.Width / 2    , ClientRectangle.Height); 
        }

        /// <summary>
        /// Forwards the request to both panes and skips any field that Dispose has already cleared.
        /// </summary>
        public override void RequestData()
        {
            if (_left != null)
            {
                _left .RequestData();
            }
            if (_right != null)
            {
                _right.RequestData();
            }
        }

        /// <summary>
        /// Follows the same order as NewsInfoContainer: the panes are disposed and nulled first,
        /// then base.Dispose runs. Nulling the fields keeps repeated calls from disposing a pane
        /// twice.
        /// </summary>
        public override void Dispose()
        {
            if (_left != null)
            {
                _left .Dispose();
                _left  = null;
            }
            if (_right != null)
            {
                _right.Dispose();
                _right = null;
            }
            base.Dispose();
        }
    }
}
