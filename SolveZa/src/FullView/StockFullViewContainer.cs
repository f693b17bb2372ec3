/*
 * Lays out eight child quote containers in a grid of three columns and three rows, and passes the
 * data lifecycle calls on to them. The constructor creates the children and registers them in
 * Charts. RequestData, SubscribeData and CancelSubscribeData each forward to the children in one
 * fixed order, and ContainerLoadOut repeats the cancel sequence. OnSizeChanged derives column
 * widths and row heights from the client rectangle, and DrawBackground draws divider lines at
 * those same boundaries, so the two must be changed together.
 */
using System;
using SolveZa.Base;
using LorreNor;
using System.Drawing;

namespace SolveZa.FullView
{
    class StockFullViewContainer : QuoteControlBase
    {
        private ShIndexContainer _shIndexTrend;
        private SzIndexContainer _szIndexTrend;
        private TrendViewContainer _trendViewContainer;
        private StockRankContainer _stockRankContainer;
        private UserStockContainer _userStockContainer;
        private NewsViewContainer _newsViewContainer;
        private BlockViewContainer _blockViewContainer;
        private CapitalFlowContainer _capitalFlowContainer;

        public StockFullViewContainer()
        {
            _shIndexTrend = new ShIndexContainer();
            _szIndexTrend = new SzIndexContainer();
            _trendViewContainer = new TrendViewContainer();

            // Charts receives the same objects the fields reference; the typed fields are kept for
            // the direct calls made in the methods below.
            Charts.Add(_shIndexTrend);
            Charts.Add(_szIndexTrend);
            Charts.Add(_trendViewContainer);

            _stockRankContainer = new StockRankContainer();
            Charts.Add(_stockRankContainer);

            _userStockContainer = new UserStockContainer();
            Charts.Add(_userStockContainer);

            _newsViewContainer = new NewsViewContainer();
            Charts.Add(_newsViewContainer);
            // SetDefault runs right after the news container is registered and before any data is
            // requested from it.
            _newsViewContainer.SetDefault();

            _blockViewContainer = new BlockViewContainer();
            Charts.Add(_blockViewContainer);

            _capitalFlowContainer = new CapitalFlowContainer();
            Charts.Add(_capitalFlowContainer);
        }

        /// <summary>
        /// Asks each child for its initial data, roughly row by row: the top row first, then the
        /// rank list with the block view, then the user stock and news views, and capital flow
        /// last.
        /// </summary>
        public override void RequestData()
        {
            _shIndexTrend.RequestData();
            _szIndexTrend.RequestData();
            _trendViewContainer.RequestData();

            _stockRankContainer.RequestData();
            _blockViewContainer.RequestData();

            _userStockContainer.RequestData();
            _newsViewContainer.RequestData();

            _capitalFlowContainer.RequestData();
        }

        /// <summary>
        /// Uses the same child order as RequestData, so the two stay easy to compare when a child
        /// is added or removed.
        /// </summary>
        public override void SubscribeData()
        {
            _shIndexTrend.SubscribeData();
            _szIndexTrend.SubscribeData();
            _trendViewContainer.SubscribeData();

            _stockRankContainer.SubscribeData();
            _blockViewContainer.SubscribeData();

            _userStockContainer.SubscribeData();
            _newsViewContainer.SubscribeData();

            _capitalFlowContainer.SubscribeData();
        }

        public override void CancelSubscribeData()
        {
            _shIndexTrend.CancelSubscribeData();
            _szIndexTrend.CancelSubscribeData();
            _trendViewContainer.CancelSubscribeData();

            _stockRankContainer.CancelSubscribeData();
            _blockViewContainer.CancelSubscribeData();

            _userStockContainer.CancelSubscribeData();
            _newsViewContainer.CancelSubscribeData();

            _capitalFlowContainer.CancelSubscribeData();
        }

        /// <summary>
        /// Unloading only cancels every child's subscription, the same calls as
        /// CancelSubscribeData; nothing is disposed here.
        /// </summary>
        public override void ContainerLoadOut()
        {
            _shIndexTrend.CancelSubscribeData();
            _szIndexTrend.CancelSubscribeData();
            _trendViewContainer.CancelSubscribeData();

            _stockRankContainer.CancelSubscribeData();
            _blockViewContainer.CancelSubscribeData();

            _userStockContainer.CancelSubscribeData();
            _newsViewContainer.CancelSubscribeData();

            _capitalFlowContainer.CancelSubscribeData();
        }
        //        SH   SZ   Trend
        //        Rank Block       
        //        UStock News  Capital


        private int FirstItemHeight
        {
            get
            {
                // The top row takes 30% of the client height. Convert.ToInt32 rounds the float
                // product to the nearest integer, so a height of 600 gives 180.
                return System.Convert.ToInt32(this.ClientRectangle.Height * 0.30f);
            }
        }

        private int SecondItemHeight
        {
            // The middle row takes 35%, and the bottom row gets whatever remains, so rounding
            // leaves no uncovered strip. For a height of 600 this gives 210 here and 600 - 180 -
            // 210 = 210 for the bottom row.
            get
            {
                return System.Convert.ToInt32(this.ClientRectangle.Height * 0.35f);
            }
        }

        private int ItemWidth
        {
            // This is the width of the first two columns: a third of the client width, but never
            // below 336 pixels. With a width of 900 the third is 300, raised to 336, and the third
            // column then gets 900 - 672 - 2 = 226. Narrow views therefore shrink only the right
            // column, which reaches zero width at 674 pixels and goes below zero under that.
            get
            {
                int itemWidth = this.ClientRectangle.Width / 3;
                if (itemWidth < 336)
                    itemWidth = 336;

                return itemWidth;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Children in the first two columns end up 3 pixels narrower than the column (2 here,
            // 1 more below). This leaves the vertical divider that DrawBackground draws at X +
            // ItemWidth - 2 uncovered.
            int itemWidth = ItemWidth - 2;

            int thirdItemWidth = this.ClientRectangle.Width - ItemWidth * 2 - 2;

            // The bottom row takes the leftover height rather than a percentage, so the three rows
            // always add up to the full client height.
            int thirdItemHeight = this.ClientRectangle.Height - FirstItemHeight - SecondItemHeight;

            // Top-row heights are FirstItemHeight - 2, which keeps the horizontal divider drawn at
            // FirstItemHeight - 1 clear.
            _shIndexTrend.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, itemWidth - 1, FirstItemHeight - 2);
            _szIndexTrend.ClientRectangle = new Rectangle(ClientRectangle.X + ItemWidth, ClientRectangle.Y, itemWidth - 1, FirstItemHeight - 2);
            _trendViewContainer.ClientRectangle = new Rectangle(ClientRectangle.X + ItemWidth * 2, ClientRectangle.Y, thirdItemWidth, FirstItemHeight - 2);

            // The rank list spans both left columns of the middle row, and only the block view
            // sits in the right column.
            _stockRankContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + FirstItemHeight, ItemWidth * 2 - 2, SecondItemHeight - 2);
            _blockViewContainer.ClientRectangle = new Rectangle(ClientRectangle.X + ItemWidth * 2, ClientRectangle.Y + FirstItemHeight, thirdItemWidth, SecondItemHeight - 2);

            // Only the user stock view is shortened by a pixel; the news and capital flow views
            // reach the bottom edge.
            _userStockContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + FirstItemHeight + SecondItemHeight, itemWidth - 1, thirdItemHeight - 1);
            _newsViewContainer.ClientRectangle = new Rectangle(ClientRectangle.X + ItemWidth, ClientRectangle.Y + FirstItemHeight + SecondItemHeight, itemWidth - 1, thirdItemHeight);
            _capitalFlowContainer.ClientRectangle = new Rectangle(ClientRectangle.X + ItemWidth * 2, ClientRectangle.Y + FirstItemHeight + SecondItemHeight, thirdItemWidth, thirdItemHeight);

            // Child rectangles are assigned before the base handler runs. The whole region is then
            // invalidated so the dividers and children repaint at their new sizes.
            base.OnSizeChanged(e);

            InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            // The fill extends one pixel past the width and height so the background reaches the
            // right and bottom edges. The base drawing runs next, and the divider lines are
            // painted after it, on top.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));

            base.DrawBackground(graphics);

            // The vertical dividers sit 2 pixels left of each column boundary, inside the gap left
            // by the narrowed children. The horizontal dividers sit one pixel above the start of
            // the second and third rows.
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, ClientRectangle.X + ItemWidth - 2, ClientRectangle.Y, ClientRectangle.X + ItemWidth - 2, ClientRectangle.Y + ClientRectangle.Height - 1);
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, ClientRectangle.X + ItemWidth * 2 - 2, ClientRectangle.Y, ClientRectangle.X + ItemWidth * 2 - 2, ClientRectangle.Y + ClientRectangle.Height - 1);
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, ClientRectangle.X, ClientRectangle.Y + FirstItemHeight - 1, ClientRectangle.X + ClientRectangle.Width, ClientRectangle.Y + FirstItemHeight - 1);
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, ClientRectangle.X, ClientRectangle.Y + FirstItemHeight + SecondItemHeight - 1, ClientRectangle.X + ClientRectangle.Width, ClientRectangle.Y + FirstItemHeight + SecondItemHeight - 1);
        }

        /// <summary>
        /// Reloads the block view's codes (with false as the argument) and then tells the user
        /// stock view that custom blocks were updated.
        /// </summary>
        public void RefreshBlockView()
        {
            _blockViewContainer.SetContainerCodes(false);
            _userStockContainer.OnCustomBlockUpdated();
        }
        #region Overrides of DisposableObject

        /// <summary>
        /// Disposes child containers and nulls their fields, so a repeated Dispose skips the ones
        /// already released, then runs the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            if (_shIndexTrend != null)
            {
                _shIndexTrend.Dispose();
                _shIndexTrend = null;
            }
            if (_szIndexTrend != null)
            {
                _szIndexTrend.Dispose();
                _szIndexTrend = null;
            }
            if (_trendViewContainer != null)
            {
                _trendViewContainer.Dispose();
                _trendViewContainer = null;
            }

            if (_stockRankContainer != null)
            {
                _stockRankContainer.Dispose();
                _stockRankContainer = null;
            }

            if (_userStockContainer != null)
            {
                _userStockContainer.Dispose();
                _userStockContainer = null;
            }

            if (_newsViewContainer != null)
            {
                _newsViewContainer.Dispose();
                _newsViewContainer = null;
            }

            if (_blockViewContainer != null)
            {
                _blockViewContainer.Dispose();
                _blockViewContainer = null;
            }

            base.Dispose();
        }

        #endregion
    }
}
