/*
 * Shows a two-tab header above one of two analysis views: basic quote analysis (tab 0) or deep
 * analysis (any other index). At any moment only one view is kept in Charts, and that membership
 * decides which view receives size changes and supplies request packets. Switching tabs creates
 * the target view on first use and gives it the outgoing view's rectangle. It then removes the
 * outgoing view, sets the target's parent and code, subscribes and requests data, and adds it.
 * Dispose releases both views and the tab.
 */
using System.Collections.Generic;
using System.Drawing;
using SolveZa.Base;
using SolveZa.CommonControls;
using LorreNor;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 深度行情分析和基础行情分析容器
    /// </summary>
    class AnalysisContainer : QuoteControlBase
    {
        private HTabContainer _topTab;
        /// <summary>
        /// Stays null until the first switch to a non-zero tab.
        /// </summary>
        private AnalysisDeeply _analysisDeeply;
        private AnalysisQuote _analysisQuote;

        public AnalysisContainer()
        {
            _topTab = new HTabContainer();
            _topTab.SetTabCaption(new[] { "行情分析", "深度分析" });
            _topTab.ActiveChangedHandle += TopTab_ActiveChangedHandle;

            //初始先创建基础行情分析
            _analysisQuote = new AnalysisQuote();

            Charts.Add(_topTab);
            // The basic view goes into Charts at once, so before any switch it is the view that
            // AddRequestPacket and OnSizeChanged act on.
            Charts.Add(_analysisQuote);
        }

        public override int LayoutMinHeight
        {
            // Minimum height is 23 rows; for example, a RowHeight of 20 gives 460.
            get { return RowHeight * 23; }
        }

        /// <summary>
        /// The old index is not read; only an active index of 0 selects the basic view.
        /// </summary>
        void TopTab_ActiveChangedHandle(int old, int active)
        {
            if (active == 0)
            {
                if (_analysisQuote == null)
                {
                    _analysisQuote = new AnalysisQuote();
                }

                if (_analysisDeeply != null)
                {
                    // Copying the rectangle lets the incoming view occupy the same area without
                    // waiting for the next OnSizeChanged.
                    _analysisQuote.ClientRectangle = _analysisDeeply.ClientRectangle;

                    Charts.Remove(_analysisDeeply);
                }
                // The parent and code are assigned, then subscription and request run, and only
                // then does the view join Charts.
                _analysisQuote.ParentControl = ParentControl;
                _analysisQuote.SetCode(Code, false);
                _analysisQuote.SubscribeData();
                _analysisQuote.RequestData();
                Charts.Add(_analysisQuote);
            }
            else
            {
                if (_analysisDeeply == null)
                {
                    _analysisDeeply = new AnalysisDeeply();
                }

                if (_analysisQuote != null)
                {
                    _analysisDeeply.ClientRectangle = _analysisQuote.ClientRectangle;
                    Charts.Remove(_analysisQuote);
                }
                _analysisDeeply.ParentControl = ParentControl;
                _analysisDeeply.SetCode(Code, false);
                _analysisDeeply.SubscribeData();
                _analysisDeeply.RequestData();
                Charts.Add(_analysisDeeply);
            }
            // Repaints the whole container so the tab header and the swapped view are redrawn
            // together.
            InvalidateRegion(this);
        }

        /// <summary>
        /// 添加请求订阅数据
        /// </summary>
        /// <returns></returns>
        public override List<DataPacket> AddRequestPacket()
        {
            // The basic view is checked first; when neither view is in Charts the method returns
            // null.
            if (_analysisQuote != null && Charts.Contains(_analysisQuote))
            {
                return _analysisQuote.AddSubscribePacket();
            }
            if (_analysisDeeply != null && Charts.Contains(_analysisDeeply))
            {
                return _analysisDeeply.AddSubscribePacket();
            }
            return null;
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // The tab is 19 DPI-scaled pixels tall, plus 2 above 100% scaling; if the scaled value
            // is 24, the tab height is 26.
            int tabHeight = QuoteFontManager.Caculate_Dpi_PX(19);
            if (QuoteFontManager.DpiPercent > 1f)
            {
                tabHeight += 2;
            }

            _topTab.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 1, ClientRectangle.Width, tabHeight);
            // Half the width plus one lets the two tabs cover an odd width: a width of 301 gives
            // tabs of 151, together 302.
            _topTab.TabItemWidth = _topTab.ClientRectangle.Width / 2 + 1;

            if (_analysisDeeply != null && Charts.Contains(_analysisDeeply))
            {
                // The view fills the area below the tab; a height of 400 with a tab of 21 gives a
                // view starting 21 down with a height of 379.
                _analysisDeeply.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + tabHeight, ClientRectangle.Width, ClientRectangle.Height - tabHeight);
            }

            if (_analysisQuote != null && Charts.Contains(_analysisQuote))
            {
                _analysisQuote.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + tabHeight, ClientRectangle.Width, ClientRectangle.Height - tabHeight);
            }
        }

        public void ChangeAnalysis(bool isDeeply)
        {
            // True maps to tab index 1 (deep) and false to index 0 (basic).
            _topTab.ActiveIndex = isDeeply ? 1 : 0;
        }

        /// <summary>
        /// Each child is disposed and set to null so later null checks skip it, and the base is
        /// disposed last.
        /// </summary>
        public override void Dispose()
        {
            if (_analysisDeeply != null)
            {
                _analysisDeeply.Dispose();
                _analysisDeeply = null;
            }
            if (_analysisQuote != null)
            {
                _analysisQuote.Dispose();
                _analysisQuote = null;
                
            }
            if (_topTab != null)
            {
                _topTab.Dispose();
                _topTab = null;
            }
            base.Dispose();
        }
    }
}
