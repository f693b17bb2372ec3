/*
 * Hosts a panel of quote widgets for the selected security and picks which widgets to show from
 * per-market layout and chart configuration. On a market change it disposes its cached widgets and
 * rebuilds Charts. LoadLayoutCharts takes the market's fixed layout entries plus the active page
 * of each tab strip and passes them to SetChartsOfLayout, which creates or reuses the widgets.
 * AdjustLayoutV2 then stacks them into one or two columns, and their timers are restarted. A tab
 * switch removes only the old page's widgets, brings in the new page's widgets from the
 * _containerControls cache, and merges their request and subscribe packets into one request. Code
 * changes, subscriptions, painting and double-clicks are passed on to the children in Charts.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Controls;
using SolveZa.KlineTinyComponent;
using SolveZa.TrendWidgets;
using DalsaVexDataIO;
namespace SolveZa.InfoPanel
{
    /// <summary>
    /// Charts, inherited from the base, holds the widgets currently shown, sorted by row index.
    /// Each widget is created once per key and kept in _containerControls until the market changes.
    /// Switching tabs back and forth therefore reuses the same instances, with whatever state they
    /// hold, instead of building new ones each time.
    /// </summary>
    public class InfoPanelContainer : QuoteControlBase
    {
        /// <summary>
        /// LoadLayoutCharts creates this strip the first time a market's layout defines a bottom
        /// tab, then keeps it across market changes. It stays null for a panel whose markets never
        /// define one, so every layout pass checks both _layout.BottomTab and this field before
        /// placing it.
        /// </summary>
        private HTabContainer _bottomTab;
        /// <summary>
        /// This is created the same way as _bottomTab. AdjustLayoutV2 gives it no rectangle of its
        /// own. The one-column pass skips every HTabContainer, and the two-column pass stacks it
        /// like an ordinary widget by its row and column index.
        /// </summary>
        private HTabContainer _topTab;
        /// <summary>
        /// These are the bottom tab definitions for the current market's tab id. Entry i matches
        /// caption i of _bottomTab, so _bottomTabDefine[_bottomTab.ActiveIndex].Id names the active
        /// page, which is looked up by Name in _layout.BottomTab.Tabs.
        /// </summary>
        private List<TabData> _bottomTabDefine;
        /// <summary>
        /// These are the top tab definitions, indexed in step with _topTab's captions in the same
        /// way as _bottomTabDefine.
        /// </summary>
        private List<TabData> _topTabDefine;
        /// <summary>
        /// These are all layout entries in effect: the market's fixed entries plus the entries of
        /// each strip's active page. The tab handlers remove the old page's entries by reference
        /// and append the new page's, so the list follows what is on screen.
        /// </summary>
        private List<InfoPanelLayoutChart> _currentLayoutCharts;
        /// <summary>
        /// This holds the widgets of the active bottom page, keyed by layout chart name, so the
        /// next bottom switch can cancel their subscriptions and take them out of Charts. The kline
        /// and zhishu slots are always entered here, whatever their layout location.
        /// </summary>
        private Dictionary<string, QuoteControlBase> _bottomTabCharts;
        /// <summary>
        /// These are the layout entries of the active bottom page, kept so exactly these entries
        /// can be removed from _currentLayoutCharts on the next bottom switch.
        /// </summary>
        private List<InfoPanelLayoutChart> _bottomTabLayoutCharts;
        /// <summary>
        /// This holds the widgets of the active top page, keyed by layout chart name. Only widgets
        /// whose layout location is TopTabChart are entered, and only when they are newly added to
        /// Charts.
        /// </summary>
        private Dictionary<string, QuoteControlBase> _topTabCharts;
        /// <summary>
        /// These are the layout entries of the active top page, removed from _currentLayoutCharts
        /// when the top strip switches.
        /// </summary>
        private List<InfoPanelLayoutChart> _topTabLayoutCharts;
        /// <summary>
        /// This is the cache of every widget built for the current market, keyed by layout name or
        /// by one of the two kline keys. It owns the widgets: OnMarketChanged stops, disposes and
        /// clears all of them, while tab switches only take widgets out of Charts and leave them
        /// here.
        /// </summary>
        private Dictionary<string, QuoteControlBase> _containerControls;
        /// <summary>
        /// This lists the widgets that the latest SetChartsOfLayout call newly added to Charts. The
        /// tab handlers and ResetBottomTab send data requests only to these, so widgets that stay
        /// on screen are not asked again.
        /// </summary>
        private List<QuoteControlBase> _currentControls;
        /// <summary>
        /// This is the backing field for BottomHeight, overwritten by its getter on every read.
        /// </summary>
        private int _bottomHeight;
        /// <summary>
        /// This is the height of the full-width (column 0) rows at the top of a two-column layout.
        /// DrawBackground starts the vertical column divider at this offset.
        /// </summary>
        private int _twoColHeight;
        /// <summary>
        /// This starts false and is set only in BottomTabActiveChangedHandle. Before the first
        /// bottom switch, every trend widget therefore follows the stock code in OnCodeChanged.
        /// </summary>
        private bool _isTrendContainer;
        /// <summary>
        /// This is the current market's layout, or null when InfoPanelLayout has no entry for the
        /// market. Both layout passes return early on null, while the tab handlers read its TopTab
        /// and BottomTab directly.
        /// </summary>
        private InfoPanelLayout _layout;
        /// <summary>
        /// In AdjustLayout this chooses between stacking widgets by minimum height with the last
        /// one stretched (true) and sharing the height among dynamic rows (false).
        /// </summary>
        private bool _topFixed;
        /// <summary>
        /// The layout and chart configs come from the shared Dc store and are read fresh on each
        /// market change.
        /// </summary>
        public InfoPanelContainer()
        {
            // Only AdjustLayout assigns TopHeight, and BottomHeight subtracts it. Starting at zero
            // makes BottomHeight one pixel less than the content height until then.
            TopHeight = 0;
            IsSaveImg = false;
            // The panel starts in k-line mode. The kline slot first builds the tiny k-line widget,
            // and the kxian caption first reads k线, until ResetBottomTab(false) switches them.
            TabIsKLine = true;
            // Both maps are assigned once here. InfoPanelLayout is later looked up by market in
            // LoadLayoutCharts, and InfoPanelCharts by group key in GetLayoutChartOfMarket.
            InfoPanelLayout = Dc.InfoPanelLayout;
            InfoPanelCharts = Dc.InfoPanelCharts;
            // These collections live for the whole life of the panel. They are cleared and
            // refilled in place rather than replaced, until Dispose sets them to null.
            _currentLayoutCharts = new List<InfoPanelLayoutChart>();
            _bottomTabCharts = new Dictionary<string, QuoteControlBase>();
            _bottomTabLayoutCharts = new List<InfoPanelLayoutChart>();
            _topTabCharts = new Dictionary<string, QuoteControlBase>();
            _topTabLayoutCharts = new List<InfoPanelLayoutChart>();
            _containerControls = new Dictionary<string, QuoteControlBase>();
            _currentControls = new List<QuoteControlBase>();
        }

        private bool _tabIsKLine;
        /// <summary>
        /// This chooses which widget the infopanelkline slot shows and which caption the kxian tab
        /// gets. Setting it alone changes nothing on screen; ResetBottomTab sets it and then
        /// rebuilds the active page.
        /// </summary>
        public bool TabIsKLine
        {
            get { return _tabIsKLine; }
            set { _tabIsKLine = value; }
        }

        /// <summary>
        /// This exposes the bottom strip. It is null until a layout with a bottom tab has been
        /// loaded.
        /// </summary>
        public HTabContainer BottomTab
        {
            get { return _bottomTab; }
            set { _bottomTab = value; }
        }

        /// <summary>
        /// The content area is inset one pixel on each side, leaving room for the left border line
        /// drawn in DrawBackground.
        /// </summary>
        protected Rectangle ContentRectangle
        {
            // For a 300 x 500 client rectangle at the origin, this gives X 1, Width 298 and Height
            // 500. The height is not inset, only the width.
            get { return new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y, ClientRectangle.Width - 2, ClientRectangle.Height); }
        }

        private int _topHeight;
        /// <summary>
        /// AdjustLayout sets TopHeight from the layout's TopHalfHeight and may raise it to fit the
        /// top widgets. AdjustLayoutV2 neither reads nor writes it.
        /// </summary>
        public int TopHeight
        {
            get { return _topHeight; }
            set { _topHeight = value; }
        }


        /// <summary>
        /// The getter always recomputes from the content height, so any value written through the
        /// setter is overwritten on the next read. The 1 px gap below TopHeight matches the +1
        /// offset used by the bottom rows.
        /// </summary>
        public int BottomHeight
        {
            // For example, a content height of 500 with TopHeight 300 yields 199.
            get { _bottomHeight = ContentRectangle.Height - TopHeight - 1; return _bottomHeight; }
            set { _bottomHeight = value; }
        }

        private int _leftWidth;
        /// <summary>
        /// Each layout pass writes this: ClientRectangle.Width - 2 in one column, and the full or
        /// half content width in two columns. RightWidth, the right column's x position and the
        /// column divider are all derived from it.
        /// </summary>
        public int LeftWidth
        {
            get { return _leftWidth; }
            set { _leftWidth = value; }
        }

        /// <summary>
        /// For example, with a content width of 298 and LeftWidth 149, the right column is 148 wide
        /// and starts at ContentRectangle.X + 150.
        /// </summary>
        public int RightWidth
        {
            // The extra pixel is the divider between the columns, so the right column starts at
            // LeftWidth + 1.
            get { return ContentRectangle.Width - 1 - LeftWidth; }
        }

        /// <summary>
        /// This rebuilds the panel for a new market. Because the cache is emptied first, no widget
        /// instance survives a market change, and every widget in the new layout is built again.
        /// The two tab strips are not in the cache, so they are kept and reused.
        /// </summary>
        protected override void OnMarketChanged()
        {
            // Timers stop before Dispose so no tick fires on a disposed widget. The cache is then
            // cleared so LoadLayoutCharts builds fresh instances for the new market.
            StopTimer(_containerControls.Values);
            // Disposal happens while the old widgets may still be in Charts. LoadLayoutCharts
            // clears Charts straight afterwards, so none of them stays listed for painting or
            // layout.
            foreach (var item in _containerControls.Values)
            {
                item.Dispose();
            }
            _containerControls.Clear();
            // The steps run in this order: load the layout, size it, then start timers. Charts
            // must exist and have bounds before they tick.
            LoadLayoutCharts();
            AdjustLayoutV2();
            // Right after the rebuild, the cache holds exactly the widgets SetChartsOfLayout has
            // just created. Starting timers over its values therefore starts every new widget's
            // timer once.
            StartTimer(_containerControls.Values);
            // The base handler runs last, after the new widgets exist and have their bounds.
            base.OnMarketChanged();
        }

        protected override void OnCodeChanged()
        {
            // Each child in Charts is treated as a QuoteChartBase here, and each one gets the new
            // code before the single invalidation at the end.
            foreach (QuoteChartBase item in Charts)
            {
                // The trend widget keeps an exchange index code only while the "zhishu" bottom tab
                // is active. In every other case it follows the stock code.
                if (item is TrendContainer && _isTrendContainer)
                {
                    // Only SH and SZ markets have an index key. For other markets the trend widget
                    // is left on its previous code.
                    if (Market == MarketType.SHALev1 || Market == MarketType.SHALev2 || Market == MarketType.SHBLev1 || Market == MarketType.SHBLev2 || Market == MarketType.SHFundLev1 || Market == MarketType.SHFundLev2)
                    {
                        // The key is checked before it is read. If the map holds no SH key, the
                        // trend widget keeps the code it had.
                        if (DetailData.EmCodeToUnicode.ContainsKey("000001.SH"))
                        {
                            item.SetCode(DetailData.EmCodeToUnicode["000001.SH"]);
                        }
                    }
                    else if (Market == MarketType.SZALev1 || Market == MarketType.SZALev2 || Market == MarketType.SZBLev1 || Market == MarketType.SZBLev2 || Market == MarketType.SZFundLev1 || Market == MarketType.SZFundLev2)
                    {
                        // The SZ side uses its own key with the same guard. If that key is
                        // missing, the widget's code is also left as it was.
                        if (DetailData.EmCodeToUnicode.ContainsKey("399001.SZ"))
                        {
                            item.SetCode(DetailData.EmCodeToUnicode["399001.SZ"]);
                        }
                    }
                }
                else
                {
                    // Every other widget takes the panel's Code, and so do trend widgets while any
                    // page other than zhishu is active on the bottom strip.
                    item.SetCode(Code, false);
                }
            }
            // The whole panel is invalidated once, after every child holds its new code.
            InvalidateRegion(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The widgets on screen are laid out again without being created or removed. While
            // _layout is null, as before the first market change, AdjustLayoutV2 does nothing and
            // only the invalidation takes effect.
            AdjustLayoutV2();
            InvalidateRegion(this);
        }

        /// <summary>
        /// Packets are kept in PushDataPacketList so CancelSubscribeData can later send the same
        /// packets back with IsPush cleared.
        /// </summary>
        public override void SubscribeData()
        {
            // AddSubscribePacket merges and de-duplicates the children's subscribe packets. One
            // combined list is therefore recorded and handed to Cm.Request.
            var packets = AddSubscribePacket();
            if (packets != null)
            {
                // AddRange appends. If SubscribeData is called twice with no cancel in between,
                // both sets stay in the list until CancelSubscribeData runs.
                PushDataPacketList.AddRange(packets);
            }
            Cm.Request(packets);
        }

        public override void CancelSubscribeData()
        {
            // Cancelling reuses the original packet objects with IsPush set to false, then empties
            // the list.
            foreach (DataPacket packet in PushDataPacketList)
            {
                // Null entries are skipped when flagging, but they stay in the list passed to
                // Cm.Request.
                if (packet != null)
                {
                    packet.IsPush = false;
                }
            }
            Cm.Request(PushDataPacketList);
            // Clearing afterwards means a second cancel without a new subscribe passes an empty
            // list.
            PushDataPacketList.Clear();
        }

        /// <summary>
        /// This collects subscribe packets from every widget in Charts, in Charts order, which is
        /// row order after SetChartsOfLayout. For example, if two widgets both return a
        /// RealTimeDataPacket with the same RequestType, only the packet from the widget earlier in
        /// Charts is kept.
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            var realtimeDataPackets = new List<DataPacket>();
            foreach (var item in Charts)
            {
                var packets = item.AddSubscribePacket();
                // A widget that returns null contributes no packets and does not stop the loop.
                if (packets == null) continue;
                foreach (var packet in packets)
                {
                    // This removes duplicates by request type across all child widgets, keeping
                    // the first packet of each type. Packets whose type resolves to -1 are never
                    // treated as duplicates, so every one of them is kept.
                    if (!realtimeDataPackets.Exists(a => { var type = GetRequestType(packet); var rType = GetRequestType(a); return type == rType && type >= 0; }))
                    {
                        realtimeDataPackets.Add(packet);
                    }
                }
            }
            // When no widget asks for anything, an empty list is returned, not null.
            return realtimeDataPackets;
        }

        /// <summary>
        /// This maps a packet to an integer key used only for de-duplication. It returns -1 for
        /// packet kinds it does not know.
        /// </summary>
        private int GetRequestType(DataPacket packet)
        {
            // Three packet families are recognised, and their keys share one integer space. A
            // RealTimeDataPacket and an OrgDataPacket whose enum values are equal therefore count
            // as the same type in AddSubscribePacket.
            if (packet is RealTimeDataPacket)
                return (int)(packet as RealTimeDataPacket).RequestType;
            if (packet is OrgDataPacket)
                return (int)(packet as OrgDataPacket).RequestType;
            // InfoOrgBaseDataPacket is keyed by its RequestId rather than by a RequestType.
            if (packet is InfoOrgBaseDataPacket)
                return (int)(packet as InfoOrgBaseDataPacket).RequestId;
            return -1;
        }

        public override void DrawBackground(Graphics graphics)
        {
            // An inactive panel paints nothing, not even its background.
            if (!Active)
            {
                return;
            }
            // The fill covers the whole client area, including the one-pixel side margins that
            // ContentRectangle leaves out.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            // The left border sits at the client's left edge, in the pixel column that
            // ContentRectangle skips.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, ClientRectangle.X, ClientRectangle.Y, ClientRectangle.X, ClientRectangle.Y + ClientRectangle.Height);
            
            // The column divider starts below _twoColHeight, the height of the full-width rows.
            // Only the legacy AdjustLayout sets _twoColHeight.
            if (_layout != null && _layout.Columns == 2)
            {
                graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, this.ContentRectangle.X + this.LeftWidth, this.ContentRectangle.Y + this._twoColHeight, this.ContentRectangle.X + this.LeftWidth, this.ContentRectangle.Y + this.ClientRectangle.Height);
            }

            // Each child paints its own background inside its own rectangle. Saving and restoring
            // the graphics state keeps one child's clip from affecting the next.
            foreach (QuoteChartBase item in Charts)
            {
                GraphicsState state = graphics.Save();
                // The clip is widened by one pixel so each child's right and bottom border lines
                // are not cut off.
                graphics.SetClip(new Rectangle(item.ClientRectangle.X, item.ClientRectangle.Y, item.ClientRectangle.Width + 1, item.ClientRectangle.Height + 1));
                try
                {
                    // If one child throws, its exception message is logged and the remaining
                    // children still paint. The restore in finally runs in both cases.
                    item.DrawBackground(graphics);
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
                finally
                {
                    graphics.Restore(state);
                }
            }
        }

        private Dictionary<MarketType, InfoPanelLayout> _infoPanelLayout;
        /// <summary>
        /// This maps each market to its layout. A market with no entry gets no widgets at all,
        /// because LoadLayoutCharts adds nothing when the lookup fails.
        /// </summary>
        protected Dictionary<MarketType, InfoPanelLayout> InfoPanelLayout
        {
            get { return _infoPanelLayout; }
            set { _infoPanelLayout = value; }
        }

        private Dictionary<string, Dictionary<string, InfoPanelChart>> _infoPanelCharts;
        /// <summary>
        /// Chart configs are grouped by a key such as Level1 or INDEX, and then keyed by a widget's
        /// ChartName inside each group. SetChartsOfLayout attaches the matching entry to each
        /// InfoPanelChartBase.
        /// </summary>
        protected Dictionary<string, Dictionary<string, InfoPanelChart>> InfoPanelCharts
        {
            get { return _infoPanelCharts; }
            set { _infoPanelCharts = value; }
        }

        /// <summary>
        /// This maps the market to a chart-config group key. A market not listed here, or a key
        /// missing from InfoPanelCharts, yields null.
        /// </summary>
        protected Dictionary<string, InfoPanelChart> GetLayoutChartOfMarket()
        {
            // If the market matches no case, the switch leaves this empty dictionary as the
            // result. A matched case replaces it through TryGetValue, which writes null when the
            // group key is missing.
            Dictionary<string, InfoPanelChart> charts = new Dictionary<string, InfoPanelChart>();
            switch (Market)
            {
                // Chart groups do not separate the SH and SZ exchanges. Both SHALev1 and SZALev1
                // use Level1, while GetTabIdFromMarketCode gives them different tab ids.
                case MarketType.SHALev1:
                case MarketType.SZALev1:
                    InfoPanelCharts.TryGetValue("Level1", out charts);
                    break;
                case MarketType.SHBLev1:
                case MarketType.SZBLev1:
                    InfoPanelCharts.TryGetValue("BLevel1", out charts);
                    break;
                case MarketType.SHALev2:
                case MarketType.SZALev2:
                    InfoPanelCharts.TryGetValue("Level2", out charts);
                    break;
                case MarketType.SHBLev2:
                case MarketType.SZBLev2:
                    InfoPanelCharts.TryGetValue("BLevel2", out charts);
                    break;
                // The IF group also covers Option_Conder. CFFEX and Option are handled by the
                // Future case further down.
                case MarketType.IF:
                case MarketType.Option_Conder:
                    InfoPanelCharts.TryGetValue("IF", out charts);
                    break;
                // All index-type markets share the INDEX group, although GetTabIdFromMarketCode
                // gives some of them, such as SHINDEX and CSI, their own tab ids.
                case MarketType.SHINDEX:
                case MarketType.SZINDEX:
                case MarketType.BRIMEVIK:
                case MarketType.CSINDEX:
                case MarketType.CSI:
                case MarketType.INDEX:
                case MarketType.GDUSINDEX:
                case MarketType.HGINDEX:
                case MarketType.FGINDEX:
                case MarketType.SYINDEX:
                case MarketType.HSITECH:
                case MarketType.SHCOMP:
                case MarketType.SSEC900:
                case MarketType.SSE50:
                case MarketType.SSE180:
                case MarketType.SSE380:
                case MarketType.SZCOMP:
                case MarketType.SZCH:
                case MarketType.SZCZ:
                case MarketType.SZT:
                case MarketType.SZS:
                case MarketType.SZSME:
                    InfoPanelCharts.TryGetValue("INDEX", out charts);
                    break;
                // Commodity and financial futures, plus Option, share one Future group, while
                // their tab ids stay separate per exchange.
                case MarketType.SHF:
                case MarketType.CZC:
                case MarketType.DCE:
                case MarketType.CHFCU:
                case MarketType.CHFAG:
                case MarketType.CFFEX:
                case MarketType.Option:
                    InfoPanelCharts.TryGetValue("Future", out charts);
                    break;

                // Each case from here down maps a single market, or a market family, to a group
                // key used only for chart configs.
                case MarketType.IB:
                    InfoPanelCharts.TryGetValue("IB", out charts);
                    break;
                case MarketType.SHConvertBondLev1:
                case MarketType.SZConvertBondLev1:
                    InfoPanelCharts.TryGetValue("ConvertBondLev1", out charts);
                    break;
                case MarketType.SHConvertBondLev2:
                case MarketType.SZConvertBondLev2:
                    InfoPanelCharts.TryGetValue("ConvertBondLev2", out charts);
                    break;
                case MarketType.SHNonConvertBondLev1:
                case MarketType.SZNonConvertBondLev1:
                    InfoPanelCharts.TryGetValue("NonConvertBondLev1", out charts);
                    break;
                case MarketType.SHNonConvertBondLev2:
                case MarketType.SZNonConvertBondLev2:
                    InfoPanelCharts.TryGetValue("NonConvertBondLev2", out charts);
                    break;
                case MarketType.BC:
                    InfoPanelCharts.TryGetValue("BC", out charts);
                    break;
                case MarketType.MonetaryFund:
                    InfoPanelCharts.TryGetValue("MonetaryFund", out charts);
                    break;
                case MarketType.NonMonetaryFund:
                    InfoPanelCharts.TryGetValue("NonMonetaryFund", out charts);
                    break;
                case MarketType.SHFundLev1:
                case MarketType.SZFundLev1:
                    InfoPanelCharts.TryGetValue("FundLev1", out charts);
                    break;
                case MarketType.SHFundLev2:
                case MarketType.SZFundLev2:
                    InfoPanelCharts.TryGetValue("FundLev2", out charts);
                    break;
                case MarketType.IBRepurchase:
                case MarketType.UpdateIBRepurchase:
                    InfoPanelCharts.TryGetValue("IBRepurchase", out charts);
                    break;
                case MarketType.SHRepurchaseLevel1:
                case MarketType.SZRepurchaseLevel1:
                    InfoPanelCharts.TryGetValue("RepurchaseLevel1", out charts);
                    break;
                case MarketType.SHRepurchaseLevel2:
                case MarketType.SZRepurchaseLevel2:
                    InfoPanelCharts.TryGetValue("RepurchaseLevel2", out charts);
                    break;
                case MarketType.Chibor:
                    InfoPanelCharts.TryGetValue("Chibor", out charts);
                    break;
                case MarketType.InterestRate:
                    InfoPanelCharts.TryGetValue("InterestRate", out charts);
                    break;
                case MarketType.CIP:
                    InfoPanelCharts.TryGetValue("CIP", out charts);
                    break;
                case MarketType.CIPMonetary:
                    InfoPanelCharts.TryGetValue("CIPMonetary", out charts);
                    break;
                case MarketType.ISP:
                    InfoPanelCharts.TryGetValue("ISP", out charts);
                    break;
                case MarketType.BFP:
                    InfoPanelCharts.TryGetValue("BFP", out charts);
                    break;
                case MarketType.TRPm:
                case MarketType.TRPm_d:
                    InfoPanelCharts.TryGetValue("TRPm", out charts);
                    break;
                case MarketType.TB:
                case MarketType.TB_Active:
                    InfoPanelCharts.TryGetValue("TB", out charts);
                    break;
                case MarketType.HK:
                    InfoPanelCharts.TryGetValue("HK", out charts);
                    break;
                case MarketType.GT:
                    InfoPanelCharts.TryGetValue("GT", out charts);
                    break;
                case MarketType.OS:
                    InfoPanelCharts.TryGetValue("OS", out charts);
                    break;
                case MarketType.US:
                    InfoPanelCharts.TryGetValue("US", out charts);
                    break;
                case MarketType.OSFutures:
                case MarketType.OSOPTIONS:
                case MarketType.Option_c:
                case MarketType.OSPFUND:
                case MarketType.FTB:
                    InfoPanelCharts.TryGetValue("OSFutures", out charts);
                    break;
                // The three exchange-stock markets share the ForexSpot group, and they share the
                // same tab id as well.
                case MarketType.USAExStk:
                case MarketType.UKExStk:
                case MarketType.EUExStk:
                    InfoPanelCharts.TryGetValue("ForexSpot", out charts);
                    break;
                // Every StockOption variant listed here uses the Option group. A variant without a
                // case gets the empty dictionary.
                case MarketType.StockOption:
                case MarketType.StockOption_1:
                case MarketType.StockOption_3:
                case MarketType.StockOption_5:
                case MarketType.StockOption_0:
                case MarketType.StockOption_9:
                case MarketType.StockOption_8:
                case MarketType.StockOption_7:
                case MarketType.StockOption_10:
                case MarketType.StockOption_13:
                    InfoPanelCharts.TryGetValue("Option", out charts);
                    break;
            }

            // The result can be an empty dictionary, a group, or null, and SetChartsOfLayout
            // checks for null before its lookup.
            return charts;
        }

        /// <summary>
        /// This builds Charts for the current market: first the fixed layout entries, then each tab
        /// strip and its active page, and finally the widgets created and registered through
        /// SetChartsOfLayout. It must run before AdjustLayoutV2, which positions whatever ends up
        /// in Charts.
        /// </summary>
        protected void LoadLayoutCharts()
        {
            // Charts is rebuilt from scratch. The top and bottom tab containers are re-added below
            // only when the market's layout defines them.
            Charts.Clear();
            // The per-strip page lists are cleared further down, and only when the matching active
            // page is found.
            _currentLayoutCharts.Clear();
            // A market with no layout entry leaves Charts empty and _layout null, and every layout
            // pass then does nothing.
            if (InfoPanelLayout.TryGetValue(Market, out _layout))
            {
                // The fixed, non-tab entries of the layout come first, and the tab pages are
                // appended after them.
                _currentLayoutCharts.AddRange(_layout.Charts);
                if (_layout.TopTab != null)
                {
                    // Tab containers are created once and reused across market changes, so the
                    // handler is attached only once.
                    if (_topTab == null)
                    {
                        _topTab = new HTabContainer();
                        _topTab.ActiveChangedHandle += TopTabActiveChangedHandle;
                        _topTab.ParentControl = ParentControl;
                        // The top tab strip is 18 px before DPI scaling, and the bottom strip is
                        // 19 px.
                        _topTab.Height = QuoteFontManager.Caculate_Dpi_PX(18);
                        LogUtilities.LogMessage("kpl _topTab.Height: " + _topTab.Height);
                    }
                    // The same tab id is computed again for the bottom strip below, so both strips
                    // are keyed by one id per market.
                    var id = GetTabIdFromMarketCode(Market);
                    // If the market has no top-tab data, this returns before the bottom tab and
                    // SetChartsOfLayout. The panel is then left with no widgets.
                    if (!Dc.GetInfoPanelTopTabData().ContainsKey(id))
                        return;
                    _topTabDefine = Dc.GetInfoPanelTopTabData()[id];
                    List<string> tabNames = new List<string>();
                    foreach (var tabData in _topTabDefine)
                    {
                        tabNames.Add(tabData.Name);
                    }
                    // The top captions are widened by a BesidesTextWith of 12, whereas the bottom
                    // strip uses a fixed TabItemWidth instead.
                    _topTab.BesidesTextWith = 12;
                    _topTab.IsFixedRowHeight = true;
                    _topTab.LayoutRowIndex = _layout.TopTab.RowIndex;
                    _topTab.LayoutColIndex = _layout.TopTab.ColIndex;
                    _topTab.CoverBackGround = true;
                    _topTab.SetTabCaption(tabNames.ToArray(), true, true);
                    // The strip is itself a member of Charts, so it is painted and laid out like a
                    // widget. The check keeps the reused strip from being added twice.
                    if (!Charts.Contains(_topTab))
                    {
                        Charts.Add(_topTab);
                    }
                    // The widgets of the active tab are looked up by its Id. A tab with no layout
                    // entry contributes no widgets.
                    var infoPanelLayoutTab = _layout.TopTab.Tabs.Find(t => t.Name == _topTabDefine[_topTab.ActiveIndex].Id);
                    if (infoPanelLayoutTab != null)
                    {
                        _currentLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
                        _topTabLayoutCharts.Clear();
                        _topTabLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
                    }
                }
                if (_layout.BottomTab != null)
                {
                    // Like the top strip, the bottom strip is built once, with the handler
                    // attached once, and then kept across market changes.
                    if (_bottomTab == null)
                    {
                        _bottomTab = new HTabContainer();
                        _bottomTab.ActiveChangedHandle += BottomTabActiveChangedHandle;
                        _bottomTab.ParentControl = ParentControl;
                        _bottomTab.Height = QuoteFontManager.Caculate_Dpi_PX(19);
                        LogUtilities.LogMessage("kpl _bottomTab.Height: " + _bottomTab.Height);
                    }
                    var id = GetTabIdFromMarketCode(Market);
                    // Missing bottom-tab data also returns early, skipping SetChartsOfLayout.
                    if (!Dc.GetInfoPanelBottomTabData().ContainsKey(id))
                        return;
                    _bottomTabDefine = Dc.GetInfoPanelBottomTabData()[id];
                    List<string> tabNames = new List<string>();
                    foreach (var tabData in _bottomTabDefine)
                    {
                        // The shared TabData objects are renamed in place, so the "kxian" label
                        // follows TabIsKLine everywhere that definition list is read.
                        if (TabIsKLine && tabData.Id == "kxian")
                        {
                            // The names are set before the captions are built, so the first
                            // display matches TabIsKLine. ResetBottomTab later edits ListTabString
                            // directly instead.
                            tabData.Name = "k线";
                        }

                        if (!TabIsKLine && tabData.Id == "kxian")
                        {
                            tabData.Name = "分时";
                        }
                        tabNames.Add(tabData.Name);
                    }
                    // The bottom tab items have a fixed DPI-scaled width of 34.
                    _bottomTab.SetTabCaption(tabNames.ToArray(), true, false);
                    _bottomTab.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(34);
                    _bottomTab.IsFixedRowHeight = true;
                    // The row and column of the strip come from the layout. In two columns
                    // AdjustLayoutV2 gives it LeftWidth, so it sits under the left column only.
                    _bottomTab.LayoutRowIndex = _layout.BottomTab.RowIndex;
                    _bottomTab.LayoutColIndex = _layout.BottomTab.ColIndex;
                    _bottomTab.CoverBackGround = true;
                    if (!Charts.Contains(_bottomTab))
                    {
                        Charts.Add(_bottomTab);
                    }
                    // The active bottom page is resolved the same way as the top page, by the Id
                    // of the definition at the strip's ActiveIndex.
                    var infoPanelLayoutTab = _layout.BottomTab.Tabs.Find(t => t.Name == _bottomTabDefine[_bottomTab.ActiveIndex].Id);
                    if (infoPanelLayoutTab != null)
                    {
                        _currentLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
                        _bottomTabLayoutCharts.Clear();
                        _bottomTabLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
                    }
                }
                // This is reached only when the tab data exists for every strip the layout
                // configures. The full list of fixed entries plus active pages is passed in.
                SetChartsOfLayout(_currentLayoutCharts);
            }
        }

        /// <summary>
        /// Each layout entry is resolved to a widget, reusing cached instances and creating missing
        /// ones. The entry's row, column, height and chart config are applied, and widgets not yet
        /// in Charts are added. On a market change the full list is passed in; on a tab switch only
        /// one page's entries are, so widgets already shown are updated but not added again.
        /// </summary>
        protected void SetChartsOfLayout(IEnumerable<InfoPanelLayoutChart> layoutCharts)
        {
            // GetLayoutChartOfMarket returns null when its key is missing, because TryGetValue
            // overwrites the new dictionary with null.
            Dictionary<string, InfoPanelChart> charts = GetLayoutChartOfMarket();
            // Timers are stopped on the previous tab's widgets before the list is rebuilt. They
            // are restarted by the caller once the layout is rebuilt.
            StopTimer(_currentControls);
            // _currentControls is refilled below only with widgets that this call adds to Charts.
            _currentControls.Clear();
            foreach (var layoutChart in layoutCharts)
            {
                QuoteControlBase control = null;
                // The kline slot caches two different widgets under separate keys, one for k-line
                // and one for intraday trend. Toggling TabIsKLine therefore reuses the earlier
                // instance instead of building a new one.
                if (layoutChart.Name.Equals("infopanelkline", StringComparison.OrdinalIgnoreCase))
                {
                    if (!TabIsKLine)
                    {
                        if (!_containerControls.TryGetValue("infopanelkline-notkline", out control))
                        {
                            // The trend widget is built for the panel's current market.
                            // SetPreSufWidth(5, 5) is applied once at creation and stays with the
                            // cached instance.
                            control = TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(Market);

                            ((TrendContainer)control).SetPreSufWidth(5, 5);
                            _containerControls.Add("infopanelkline-notkline", control);
                        }
                    }
                    else
                    {
                        if (!_containerControls.TryGetValue("infopanelkline-kline", out control))
                        {
                            // The k-line widget is built with argument 2, with no X or Y axis and
                            // with HideLastData off. These settings are applied once and kept with
                            // the cached instance.
                            control = new TinyKlineContainerConstructor(2) { HasCoordinateX = false, HasCoordinateY = false, HideLastData = false };
                            _containerControls.Add("infopanelkline-kline", control);
                        }
                    }
                    // Remove then Add replaces any earlier widget under this name without throwing
                    // on a duplicate key.
                    _bottomTabCharts.Remove(layoutChart.Name);
                    _bottomTabCharts.Add(layoutChart.Name, control);
                }
                else if (layoutChart.Name.Equals("infopanelzhishu", StringComparison.OrdinalIgnoreCase))
                {
                    if (!_containerControls.TryGetValue("infopanelzhishu", out control))
                    {
                        // The index trend is always created for the SH index market, whatever the
                        // current market. Its code is set just below from the market's exchange.
                        control = TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(MarketType.SHINDEX);
                        ((TrendContainer)control).SetPreSufWidth(5, 5);
                        _containerControls.Add("infopanelzhishu", control);
                    }
                    // SH-side markets show the SH key, and SZ-side markets show the SZ key. For
                    // other markets the widget keeps its previous code. The code is looked up only
                    // when the key exists in EmCodeToUnicode.
                    if (Market == MarketType.SHALev1 || Market == MarketType.SHALev2 || Market == MarketType.SHBLev1 || Market == MarketType.SHBLev2 || Market == MarketType.SHFundLev1 || Market == MarketType.SHFundLev2)
                    {
                        if (DetailData.EmCodeToUnicode.ContainsKey("000001.SH"))
                        {
                            control.SetCode(DetailData.EmCodeToUnicode["000001.SH"]);
                        }
                    }
                    else if (Market == MarketType.SZALev1 || Market == MarketType.SZALev2 || Market == MarketType.SZBLev1 || Market == MarketType.SZBLev2 || Market == MarketType.SZFundLev1 || Market == MarketType.SZFundLev2)
                    {
                        if (DetailData.EmCodeToUnicode.ContainsKey("399001.SZ"))
                        {
                            ((TrendContainer)control).SetCode(DetailData.EmCodeToUnicode["399001.SZ"]);
                        }
                    }
                    // The zhishu slot is registered as a bottom-tab widget on every call, so the
                    // next bottom switch cancels it and removes it from Charts.
                    _bottomTabCharts.Remove(layoutChart.Name);
                    _bottomTabCharts.Add(layoutChart.Name, control);
                }
                else
                {
                    // Any other name is first looked up in the cache. A widget created earlier for
                    // this market is reused with its state.
                    if (!_containerControls.TryGetValue(layoutChart.Name, out control))
                    {
                        // Other widgets are created by name through ReflectService. A name it
                        // cannot resolve returns null, and that layout entry is then skipped.
                        object obj = ReflectService.GetService(layoutChart.Name);
                        if (obj != null)
                        {
                            // The resolved service object is cast to QuoteControlBase and cached
                            // under its layout name. Later tab switches therefore get the same
                            // instance.
                            control = (QuoteControlBase)obj;
                            _containerControls.Add(layoutChart.Name, control);
                        }
                    }
                }
                if (control != null)
                {
                    // These assignments run for every resolved widget, new or reused. A reused
                    // widget therefore picks up the row, column and height of the entry being
                    // applied now.
                    control.ParentControl = ParentControl;
                    if (control is InfoPanelChartBase)
                    {
                        // 部件按市场选请求与画法（如分时成交），取面板的当前市场
                        control.Market = Market;
                    }
                    control.LayoutRowIndex = layoutChart.RowIndex;
                    control.LayoutColIndex = layoutChart.ColIndex;
                    // LayoutRowHeight keeps the raw layout Height. AdjustLayoutV2 treats a value
                    // in (0, 1] as relative sizing for the whole column, and only MaimaidangSZLv2
                    // turns that fraction into pixels.
                    control.LayoutRowHeight = layoutChart.Height;
                    if (layoutChart.Location == InfoPanelLayoutChartLocation.BottomTabChart ||
                        layoutChart.Location == InfoPanelLayoutChartLocation.TopTabChart)
                    {
                        // This method sets IsTabChart but never clears it.
                        control.IsTabChart = true;
                    }
                    InfoPanelChart infoPanelChart;
                    // The per-market chart config is attached only when the widget's ChartName has
                    // an entry for this market.
                    if (control is InfoPanelChartBase && charts != null && charts.TryGetValue(((InfoPanelChartBase)control).ChartName, out infoPanelChart))
                    {
                        ((InfoPanelChartBase)control).Chart = infoPanelChart;
                    }
                    // A widget already in Charts keeps its code and tab-map entry. Only newly
                    // added widgets are initialised here.
                    if (!Charts.Contains(control))
                    {
                        // The index widget is excluded so the current stock code does not
                        // overwrite its fixed index code. Code 0 means no stock is selected yet.
                        if (Code != 0 && !layoutChart.Name.Equals("infopanelzhishu"))
                        {
                            control.SetCode(Code);
                        }
                        // Widgets of either strip are recorded by name, so the next switch of that
                        // strip cancels and removes exactly these.
                        if (layoutChart.Location == InfoPanelLayoutChartLocation.TopTabChart)
                        {
                            _topTabCharts.Remove(layoutChart.Name);
                            _topTabCharts.Add(layoutChart.Name, control);
                        }
                        else if (layoutChart.Location == InfoPanelLayoutChartLocation.BottomTabChart)
                        {
                            _bottomTabCharts.Remove(layoutChart.Name);
                            _bottomTabCharts.Add(layoutChart.Name, control);
                        }
                        if (!_currentControls.Contains(control))
                        {
                            _currentControls.Add(control);
                        }
                        // Adding the widget to Charts is what makes it painted, laid out, given
                        // code changes and asked for subscribe packets.
                        Charts.Add(control);
                    }
                }
            }
            // The layout passes stack widgets in Charts order, so this sort by row index fixes the
            // vertical order.
            Charts.Sort((chart, chart1) => chart.LayoutRowIndex.CompareTo(chart1.LayoutRowIndex));
            // Newly added children inherit this container's inactive state.
            if (!Active)
            {
                // Only deactivation is passed on. When this panel is active, children keep
                // whatever Active value they already have.
                foreach (QuoteChartBase chart in Charts)
                {
                    chart.Active = false;
                }
            }
        }

        /// <summary>
        /// This is the older layout pass, which splits each column at row index 20 into a top part
        /// of TopHeight and a bottom part. The live path calls AdjustLayoutV2.
        /// </summary>
        protected void AdjustLayout()
        {
            // Nothing is positioned when no layout is loaded, and the earlier rectangles stay.
            if (_layout != null)
            {
                // TopHalfHeight above 1 counts rows of RowHeight, while 1 or less is a fraction of
                // the client height. For example, 0.5 of 600 px gives a TopHeight of 300.
                if (_layout.TopHalfHeight > 1.0f)
                {
                    _topFixed = true;
                    // For example, with RowHeight 20 and a TopHalfHeight of 12, the top part is
                    // 240 px tall.
                    TopHeight = Convert.ToInt32(RowHeight * _layout.TopHalfHeight);
                }
                else if (_layout.TopHalfHeight == 1.0f)
                {
                    _topFixed = true;
                    // A value of exactly 1.0 gives the whole client height to the top part, and
                    // BottomHeight then reads -1.
                    TopHeight = Convert.ToInt32(ClientRectangle.Height * _layout.TopHalfHeight);
                }
                else
                {
                    _topFixed = true;
                    TopHeight = Convert.ToInt32(ClientRectangle.Height * _layout.TopHalfHeight);
                }
                //以下是按照列来分
                if (_layout.Columns == 1)
                {
                    if (_layout.BottomTab != null && _bottomTab != null)
                    {
                        // The bottom tab is 19 px tall and anchored to the panel bottom.
                        _bottomTab.ClientRectangle = new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y + ClientRectangle.Height - 19, ClientRectangle.Width - 2, 19);
                    }
                    //上部
                    int height = 0;
                    //下部
                    int bottomHeight = 0;
                    //左侧宽度
                    LeftWidth = ClientRectangle.Width - 2;
                    // Widgets are split by row index into a top stack and a bottom stack. Tab
                    // strips are left out and placed separately.
                    List<QuoteControlBase> topControlBases = new List<QuoteControlBase>();
                    List<QuoteControlBase> bottomControlBases = new List<QuoteControlBase>();
                    for (int i = 0; i < Charts.Count; i++)
                    {
                        if (!(Charts[i] is HTabContainer))
                        {
                            var quoteControl = Charts[i] as QuoteControlBase;
                            if (quoteControl != null)
                            {
                                // Row indexes up to 20 belong to the top part, and higher ones to
                                // the bottom.
                                if (quoteControl.LayoutRowIndex <= 20)
                                {
                                    topControlBases.Add(quoteControl);
                                }
                                else
                                {
                                    bottomControlBases.Add(quoteControl);
                                }
                            }
                        }
                    }
                    // Each top widget gets its LayoutMinHeight, and the last one stretches to
                    // TopHeight unless it is a LineSplitter. For example, TopHeight 240 with
                    // minimum heights 40 and 60 gives 40 and 200.
                    if (_topFixed)
                    {
                        for (int i = 0; i < topControlBases.Count; i++)
                        {
                            if (i == topControlBases.Count - 1)
                            {
                                if (topControlBases[i] is LineSplitter)
                                {
                                    topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, topControlBases[i].LayoutMinHeight);
                                }
                                else
                                {
                                    topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, TopHeight - height);
                                }
                            }
                            else
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, topControlBases[i].LayoutMinHeight);
                            }
                            height += topControlBases[i].ClientRectangle.Height;
                        }
                        // Bottom widgets start one pixel below TopHeight, and the last one fills
                        // the rest of BottomHeight. For example, BottomHeight 199 with a 50 px
                        // widget above leaves 149 px, or 130 px when the 19 px tab is present.
                        for (int i = 0; i < bottomControlBases.Count; i++)
                        {
                            if (i == bottomControlBases.Count - 1)
                            {
                                if (_layout.BottomTab == null)
                                {
                                    bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, ContentRectangle.Width, BottomHeight - bottomHeight);
                                }
                                else
                                {
                                    // The last bottom widget leaves 19 px free for the tab strip.
                                    bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, ContentRectangle.Width, BottomHeight - bottomHeight - 19);
                                }
                            }
                            else
                            {
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, ContentRectangle.Width, bottomControlBases[i].LayoutMinHeight);
                            }
                            bottomHeight += bottomControlBases[i].ClientRectangle.Height;
                        }
                    }
                    else
                    {
                        // The top part grows to the sum of its minimum heights when it is smaller.
                        // For example, widgets of 100 and 150 raise a TopHeight of 200 to 250.
                        int topContainerHeight = 0;
                        for (int i = 0; i < topControlBases.Count; i++)
                        {
                            topContainerHeight += topControlBases[i].LayoutMinHeight;
                        }
                        //设定上部高度
                        if (topContainerHeight > TopHeight)
                        {
                            TopHeight = topContainerHeight;
                        }

                        int rowAverageHeight = RowHeight;
                        int topFixedRowAllHeight = 0;
                        int topDynaRowCount = 0;
                        // Fixed widgets count their minimum height. Dynamic widgets count only
                        // their margin, plus their row count toward the divisor.
                        for (int i = 0; i < topControlBases.Count; i++)
                        {
                            if (topControlBases[i].IsFixedRowHeight)
                            {
                                topFixedRowAllHeight += topControlBases[i].LayoutMinHeight;
                            }
                            else
                            {
                                topFixedRowAllHeight += topControlBases[i].LayoutChartMargin;
                                topDynaRowCount += topControlBases[i].LayoutRowCount;
                            }
                        }
                        if (topDynaRowCount != 0)
                        {
                            // The space left after fixed rows and margins is shared per dynamic
                            // row. For example, (300 - 100) / 10 = 20.
                            rowAverageHeight = (TopHeight - topFixedRowAllHeight) / topDynaRowCount;
                        }
                        for (int i = 0; i < topControlBases.Count; i++)
                        {
                            if (topControlBases[i].IsFixedRowHeight)
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, topControlBases[i].LayoutMinHeight);
                                height += topControlBases[i].LayoutMinHeight;
                            }
                            else
                            {
                                // RowHeight is assigned before LayoutDynamicHeight is read, and
                                // the stack then advances by that dynamic height.
                                topControlBases[i].RowHeight = rowAverageHeight;
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, topControlBases[i].LayoutDynamicHeight);
                                height += topControlBases[i].LayoutDynamicHeight;
                            }
                        }
                        // In this branch bottomHeight advances only past fixed widgets, so each
                        // dynamic bottom widget is sized to the height left after the fixed ones
                        // above it.
                        for (int i = 0; i < bottomControlBases.Count; i++)
                        {
                            if (bottomControlBases[i].IsFixedRowHeight)
                            {
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, ContentRectangle.Width, bottomControlBases[i].LayoutMinHeight);
                                bottomHeight += bottomControlBases[i].LayoutMinHeight;
                            }
                            else
                            {
                                if (_layout.BottomTab == null)
                                    bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, ContentRectangle.Width, BottomHeight - bottomHeight);
                                else
                                    bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, ContentRectangle.Width, BottomHeight - bottomHeight - 19);
                            }
                        }
                    }
                }
                else
                {
                    // For example, with a content width of 298, LeftWidth is 298 in the Half
                    // buy/sell state and 149 otherwise.
                    LeftWidth = StatusBuySell == CtrlQuoteStock.BuySellPanleStatus.Half ? ContentRectangle.Width : ContentRectangle.Width / 2;

                    List<QuoteControlBase> leftTopControlBases = new List<QuoteControlBase>();
                    List<QuoteControlBase> leftBottomControlBases = new List<QuoteControlBase>();
                    List<QuoteControlBase> rightTopControlBases = new List<QuoteControlBase>();
                    List<QuoteControlBase> rightBottomControlBases = new List<QuoteControlBase>();
                    for (int i = 0; i < Charts.Count; i++)
                    {
                        var quoteControl = Charts[i] as QuoteControlBase;
                        if (quoteControl != null)
                        {
                            // Column 0 spans both columns and column 1 is the left column. Both go
                            // into the left stacks, and row index 20 again splits top from bottom.
                            if (quoteControl.LayoutColIndex == 1 || quoteControl.LayoutColIndex == 0)
                            {
                                if (quoteControl.LayoutRowIndex <= 20)
                                {
                                    leftTopControlBases.Add(quoteControl);
                                }
                                else
                                {
                                    leftBottomControlBases.Add(quoteControl);
                                }
                            }
                            else if (quoteControl.LayoutColIndex == 2)
                            {
                                if (quoteControl.LayoutRowIndex <= 20)
                                {
                                    rightTopControlBases.Add(quoteControl);
                                }
                                else
                                {
                                    rightBottomControlBases.Add(quoteControl);
                                }
                            }
                        }
                    }
                    // The full-width rows are measured into _twoColHeight, so the right top stack
                    // starts below them.
                    if (_topFixed)
                    {
                        int leftTopHeight = 0;
                        _twoColHeight = 0;
                        int rightTopHeight = 0;
                        for (int i = 0; i < leftTopControlBases.Count; i++)
                        {
                            if (i == leftTopControlBases.Count - 1)
                            {
                                if (leftTopControlBases[i] is LineSplitter)
                                {
                                    leftTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + leftTopHeight, leftTopControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, leftTopControlBases[i].LayoutMinHeight);
                                }
                                else
                                {
                                    leftTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + leftTopHeight, leftTopControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, TopHeight - leftTopHeight);
                                }
                            }
                            else
                            {
                                leftTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + leftTopHeight, leftTopControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, leftTopControlBases[i].LayoutMinHeight);
                            }
                            if (leftTopControlBases[i].LayoutColIndex == 0)
                            {
                                this._twoColHeight += leftTopControlBases[i].ClientRectangle.Height;
                            }
                            leftTopHeight += leftTopControlBases[i].ClientRectangle.Height;
                        }
                        // The right top widgets start at _twoColHeight, and the last one fills
                        // what is left. For example, TopHeight 240, _twoColHeight 40 and a 60 px
                        // widget above it leave 140 px.
                        for (int i = 0; i < rightTopControlBases.Count; i++)
                        {
                            if (i == rightTopControlBases.Count - 1)
                            {
                                if (rightTopControlBases[i] is LineSplitter)
                                {
                                    rightTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + _twoColHeight + rightTopHeight, RightWidth, rightTopControlBases[i].LayoutMinHeight);
                                }
                                else
                                {
                                    rightTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + _twoColHeight + rightTopHeight, RightWidth, TopHeight - rightTopHeight - _twoColHeight);
                                }
                            }
                            else
                            {
                                rightTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + _twoColHeight + rightTopHeight, RightWidth, rightTopControlBases[i].LayoutMinHeight);
                            }
                            rightTopHeight += rightTopControlBases[i].ClientRectangle.Height;
                        }

                        int y0 = 0;
                        int y1 = 0;
                        // y0 and y1 track the left and right bottom stacks separately. Dynamic
                        // widgets in the right column take BottomHeight - y1 with no tab
                        // reduction.
                        for (int i = 0; i < leftBottomControlBases.Count; i++)
                        {
                            if (leftBottomControlBases[i].IsFixedRowHeight)
                            {
                                leftBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + y0, LeftWidth, leftBottomControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                if (_layout.BottomTab == null)
                                    leftBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + y0, LeftWidth, BottomHeight - y0);
                                else
                                    leftBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + y0, LeftWidth, BottomHeight - y0 - 19);
                            }
                            y0 += leftBottomControlBases[i].ClientRectangle.Height;
                        }
                        for (int i = 0; i < rightBottomControlBases.Count; i++)
                        {
                            if (rightBottomControlBases[i].IsFixedRowHeight)
                            {
                                rightBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + TopHeight + 1 + y1, RightWidth, rightBottomControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                rightBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + TopHeight + 1 + y1, RightWidth, BottomHeight - y1);
                            }
                            y1 += rightBottomControlBases[i].ClientRectangle.Height;
                        }
                    }
                    else
                    {
                        // height1 sums the whole left stack, including the full-width rows.
                        // height2 sums the right stack alone, which is why it is compared together
                        // with _twoColHeight.
                        int height1 = 0;
                        int height2 = 0;
                        int height = 0;
                        _twoColHeight = 0;
                        int rowAverageHeight = RowHeight;
                        for (int i = 0; i < leftTopControlBases.Count; i++)
                        {
                            if (leftTopControlBases[i].LayoutColIndex == 0)
                            {
                                _twoColHeight += leftTopControlBases[i].LayoutMinHeight;
                            }
                            height1 += leftTopControlBases[i].LayoutMinHeight;
                        }
                        for (int i = 0; i < rightTopControlBases.Count; i++)
                        {
                            height2 += rightTopControlBases[i].LayoutMinHeight;
                        }
                        // The top part grows to fit whichever is taller: the left stack, or the
                        // right stack plus the full-width rows.
                        if (TopHeight < Math.Max(height1, (height2 + this._twoColHeight)))
                        {
                            TopHeight = Math.Max(height1, (height2 + this._twoColHeight));
                        }
                        int topFixedRowAllHeight = 0;
                        int topDynaRowCount = 0;
                        for (int i = 0; i < leftTopControlBases.Count; i++)
                        {
                            if (leftTopControlBases[i].IsFixedRowHeight)
                            {
                                topFixedRowAllHeight += leftTopControlBases[i].LayoutMinHeight;
                            }
                            else
                            {
                                topFixedRowAllHeight += leftTopControlBases[i].LayoutChartMargin;
                                topDynaRowCount += leftTopControlBases[i].LayoutRowCount;
                            }
                        }
                        if (topDynaRowCount != 0)
                        {
                            // The left column shares TopHeight without subtracting _twoColHeight,
                            // because the full-width rows belong to the left stack and were
                            // counted in the loop above.
                            rowAverageHeight = (TopHeight - topFixedRowAllHeight) / topDynaRowCount;
                        }
                        for (int i = 0; i < leftTopControlBases.Count; i++)
                        {
                            if (leftTopControlBases[i].IsFixedRowHeight)
                            {
                                leftTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, leftTopControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, leftTopControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                leftTopControlBases[i].RowHeight = rowAverageHeight;
                                // Dynamic left widgets stretch to TopHeight minus the height above
                                // them, rather than using LayoutDynamicHeight.
                                leftTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, leftTopControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, TopHeight - height);
                            }
                            height += leftTopControlBases[i].ClientRectangle.Height;
                        }
                        height = 0;
                        topFixedRowAllHeight = 0;
                        topDynaRowCount = 0;
                        for (int i = 0; i < rightTopControlBases.Count; i++)
                        {
                            if (rightTopControlBases[i].IsFixedRowHeight)
                            {
                                topFixedRowAllHeight += rightTopControlBases[i].LayoutMinHeight;
                            }
                            else
                            {
                                topFixedRowAllHeight += rightTopControlBases[i].LayoutChartMargin;
                                topDynaRowCount += rightTopControlBases[i].LayoutRowCount;
                            }
                        }
                        if (topDynaRowCount != 0)
                        {
                            // The right column's share leaves out the full-width rows. For
                            // example, (240 - 60 - 40) / 7 = 20.
                            rowAverageHeight = (TopHeight - topFixedRowAllHeight - _twoColHeight) / topDynaRowCount;
                        }
                        else
                        {
                            rowAverageHeight = RowHeight;
                        }
                        for (int i = 0; i < rightTopControlBases.Count; i++)
                        {
                            if (rightTopControlBases[i].IsFixedRowHeight)
                            {
                                rightTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + _twoColHeight + height, RightWidth, rightTopControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                rightTopControlBases[i].RowHeight = rowAverageHeight;
                                rightTopControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + _twoColHeight + height, RightWidth, TopHeight - height - _twoColHeight);
                            }
                            height += rightTopControlBases[i].ClientRectangle.Height;
                        }

                        int bottomHeight = 0;
                        topFixedRowAllHeight = 0;
                        topDynaRowCount = 0;
                        for (int i = 0; i < leftBottomControlBases.Count; i++)
                        {
                            if (leftBottomControlBases[i].IsFixedRowHeight)
                            {
                                topFixedRowAllHeight += leftBottomControlBases[i].LayoutMinHeight;
                            }
                            else
                            {
                                topFixedRowAllHeight += leftBottomControlBases[i].LayoutChartMargin;
                                topDynaRowCount += leftBottomControlBases[i].LayoutRowCount;
                            }
                        }
                        // The bottom share is used only while BottomHeight exceeds the fixed
                        // total. Otherwise RowHeight is kept, so the average is never computed
                        // from a negative remainder.
                        if (topDynaRowCount != 0 && BottomHeight > topFixedRowAllHeight)
                        {
                            rowAverageHeight = (BottomHeight - topFixedRowAllHeight) / topDynaRowCount;
                        }
                        else
                        {
                            rowAverageHeight = RowHeight;
                        }
                        for (int i = 0; i < leftBottomControlBases.Count; i++)
                        {
                            if (leftBottomControlBases[i].IsFixedRowHeight)
                            {
                                leftBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, LeftWidth, leftBottomControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                leftBottomControlBases[i].RowHeight = rowAverageHeight;
                                if (_layout.BottomTab == null)
                                    leftBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, LeftWidth, BottomHeight - bottomHeight);
                                else
                                    leftBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + TopHeight + 1 + bottomHeight, LeftWidth, BottomHeight - bottomHeight - 19);
                            }
                            bottomHeight += leftBottomControlBases[i].ClientRectangle.Height;
                        }
                        int bottomRightHeight = 0;
                        topFixedRowAllHeight = 0;
                        topDynaRowCount = 0;
                        for (int i = 0; i < rightBottomControlBases.Count; i++)
                        {
                            if (rightBottomControlBases[i].IsFixedRowHeight)
                            {
                                topFixedRowAllHeight += rightBottomControlBases[i].LayoutMinHeight;
                            }
                            else
                            {
                                topFixedRowAllHeight += rightBottomControlBases[i].LayoutChartMargin;
                                topDynaRowCount += rightBottomControlBases[i].LayoutRowCount;
                            }
                        }
                        if (topDynaRowCount != 0 && BottomHeight > topFixedRowAllHeight)
                        {
                            rowAverageHeight = (BottomHeight - topFixedRowAllHeight) / topDynaRowCount;
                        }
                        else
                        {
                            rowAverageHeight = RowHeight;
                        }
                        for (int i = 0; i < rightBottomControlBases.Count; i++)
                        {
                            if (rightBottomControlBases[i].IsFixedRowHeight)
                            {
                                rightBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + TopHeight + 1 + bottomRightHeight, RightWidth, rightBottomControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                rightBottomControlBases[i].RowHeight = rowAverageHeight;
                                // Dynamic widgets in the right column fill BottomHeight minus the
                                // stack above them, with no tab reduction.
                                rightBottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + TopHeight + 1 + bottomRightHeight, RightWidth, BottomHeight - bottomRightHeight);
                            }
                            bottomRightHeight += rightBottomControlBases[i].ClientRectangle.Height;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is the current layout pass. It stacks widgets top-down in each column, gives the
        /// last one the remaining height, and uses the DPI-scaled tab height.
        /// </summary>
        protected void AdjustLayoutV2()
        {
            // Nothing is positioned without a loaded layout, and widgets keep their earlier
            // rectangles.
            if (_layout != null)
            {
                List<QuoteControlBase> topControlBases = new List<QuoteControlBase>(0);
                List<QuoteControlBase> bottomControlBases = new List<QuoteControlBase>(0);
                // The tab height is scaled for DPI, so 19 px at 100% becomes larger on high-DPI
                // displays.
                int mHTabContainerDefaultHeight = QuoteFontManager.Caculate_Dpi_PX(19);
                //以下是按照列来分
                if (_layout.Columns == 1)
                {
                    LeftWidth = ClientRectangle.Width - 2;

                    int height = 0;
                    // In one column the height budget starts at the full client height, which
                    // equals the content height because ContentRectangle insets only the width.
                    int totalHeight = ClientRectangle.Height;

                    if (_layout.BottomTab != null && _bottomTab != null)
                    {

                        // The strip is anchored to the client's bottom edge, with the same x and
                        // width as ContentRectangle.
                        _bottomTab.ClientRectangle = new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y + ClientRectangle.Height - mHTabContainerDefaultHeight, ClientRectangle.Width - 2, mHTabContainerDefaultHeight);
                        // This subtracts a literal 20 rather than the DPI-scaled tab height. The
                        // gap above the tab is therefore one pixel only at 100% scaling.
                        totalHeight -= 20;
                        
                    }

                    // Every HTabContainer is left out here, so in one column the top strip, if
                    // present, gets no rectangle from this pass.
                    for (int i = 0; i < Charts.Count; i++)
                    {
                        if (!(Charts[i] is HTabContainer))
                        {
                            var quoteControl = Charts[i] as QuoteControlBase;
                            if (quoteControl != null)
                            {
                                topControlBases.Add(quoteControl);
                            }
                        }
                    }

                    // The last entry of this list is the one that absorbs the remaining height in
                    // both sizing modes.
                    int chartsCount = topControlBases.Count;
                    bool hasRelative = false;

                    foreach (var topControlBase in topControlBases)
                    {
                        // A LayoutRowHeight in (0, 1] is a relative share, so the whole column
                        // switches to the average-row-height path. Zero, negatives and values
                        // above 1 leave the column on the fixed min-height path.
                        if (topControlBase.LayoutRowHeight > 0 && topControlBase.LayoutRowHeight <= 1)
                        {
                            hasRelative = true;
                            break;
                        }
                    }

                    if (hasRelative)
                    {
                        //本控件内固定行的总高度
                        int fixedRowAllHeight = 0;
                        //本控件内动态行的总个数
                        int dynamicRowCount = 0;
                        int rowAverageHeight = 0;
                        //计算动态行平均高度
                        foreach (var control in topControlBases)
                        {
                            // Fixed widgets add their minimum height. Dynamic ones add their
                            // margin, plus their row count toward the divisor.
                            if (control.IsFixedRowHeight)
                            {
                                fixedRowAllHeight += control.LayoutMinHeight;
                            }
                            else
                            {
                                fixedRowAllHeight += control.LayoutChartMargin;
                                dynamicRowCount += control.LayoutRowCount;
                            }
                        }

                        if (dynamicRowCount != 0)
                        {
                            // The dynamic row height never drops below RowHeight. So when the
                            // panel is too short, the rows overflow the bottom instead of
                            // shrinking. For example, (400 - 120) / 20 = 14 is raised to RowHeight
                            // if RowHeight is 18.
                            rowAverageHeight = Math.Max(RowHeight, (totalHeight - fixedRowAllHeight) / dynamicRowCount);
                        }

                        for (int i = 0; i < chartsCount; i++)
                        {
                            // A LineSplitter always keeps its minimum height, even as the last
                            // entry, so it never absorbs the remaining height.
                            if (topControlBases[i] is LineSplitter)
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, topControlBases[i].LayoutMinHeight);
                            }
                            else if (i == chartsCount - 1)
                            {
                                // The last non-splitter widget absorbs whatever height is left, so
                                // the column always ends exactly at totalHeight. If earlier
                                // widgets already overflowed, this height comes out zero or
                                // negative.
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, totalHeight - height);
                                if (topControlBases[i].LayoutRowCount > 0)
                                {
                                    // The row height is re-derived from the stretched height. For
                                    // example, a 300 px widget with 12 rows gets RowHeight 25.
                                    topControlBases[i].RowHeight = topControlBases[i].Height / topControlBases[i].LayoutRowCount;
                                }
                            }
                            else if (topControlBases[i].IsFixedRowHeight)
                            {
                                // Fixed-height rows here use LeftWidth, which in one column is
                                // ClientRectangle.Width - 2. That is the same as the content
                                // width.
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, LeftWidth, topControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                topControlBases[i].RowHeight = rowAverageHeight;
                                // Dynamic widgets are given the shared RowHeight first, and then
                                // report LayoutDynamicHeight for their height.
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, topControlBases[i].LayoutDynamicHeight);
                            }

                            height += topControlBases[i].ClientRectangle.Height;
                        }
                    }
                    else
                    {
                        // Without relative entries, every widget but the last keeps its
                        // LayoutMinHeight. For example, minimum heights 60 and 80 in a 500 px
                        // panel with a bottom strip leave 480 - 140 = 340 px for the last widget.
                        for (int i = 0; i < chartsCount; i++)
                        {
                            if (topControlBases[i] is LineSplitter)
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, topControlBases[i].LayoutMinHeight);
                            }
                            else if (i == chartsCount - 1)
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, totalHeight - height);
                                if (topControlBases[i].LayoutRowCount > 0)
                                {
                                    topControlBases[i].RowHeight = topControlBases[i].Height / topControlBases[i].LayoutRowCount;
                                }
                            }
                            else
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + height, ContentRectangle.Width, topControlBases[i].LayoutMinHeight);
                            }

                            height += topControlBases[i].ClientRectangle.Height;
                        }
                    }
                }
                else
                {
                    // For two columns, topControlBases is the left stack and bottomControlBases
                    // the right stack.
                    topControlBases = new List<QuoteControlBase>(0);
                    bottomControlBases = new List<QuoteControlBase>(0);

                    // In the Half buy/sell state the left column takes the full width, so
                    // RightWidth becomes -1 and the right column has no room.
                    LeftWidth = StatusBuySell == CtrlQuoteStock.BuySellPanleStatus.Half ? ContentRectangle.Width : ContentRectangle.Width / 2;
                    //上部
                    int topPageHeight = 0;
                    //下部
                    int bottomPageHeight = 0;
                 
               
                    // The loop keeps Charts order, which SetChartsOfLayout sorted by row index, so
                    // each stack runs top-down.
                    for (int i = 0; i < Charts.Count; i++)
                    {
                        var quoteControl = Charts[i] as QuoteControlBase;
                        if (quoteControl != null)
                        {
                            // Column indexes 0 and 1 both go into the left stack, and 2 goes into
                            // the right. Widgets with any other index are never positioned.
                            if (quoteControl.LayoutColIndex == 1 || quoteControl.LayoutColIndex == 0)
                            {
                                // The bottom tab is placed separately, after this loop. Keeping it
                                // out of the list stops it from being stacked like a widget.
                                if (quoteControl.Equals(_bottomTab))
                                    continue;
                                topControlBases.Add(quoteControl);

                                if (quoteControl.LayoutColIndex == 0)
                                {
                                    // Column 0 spans both columns. Its height is pre-added to
                                    // bottomPageHeight so the right column starts below the
                                    // full-width rows.
                                    bottomPageHeight += quoteControl.LayoutMinHeight;
                                }
                            }
                            else if (quoteControl.LayoutColIndex == 2)
                            {
                                bottomControlBases.Add(quoteControl);
                            }
                        }
                    }
                    //上部框的数量
                    int chartsCount = topControlBases.Count;
                    bool hasRelative = false;
                    // userAbleHeight is the left column's height budget, and the last left widget
                    // ends exactly at it.
                    int userAbleHeight = ClientRectangle.Height;

                    foreach (var topControlBase in topControlBases)
                    {
                        if (topControlBase.LayoutRowHeight > 0 && topControlBase.LayoutRowHeight <= 1)
                        {
                            hasRelative = true;
                            break;
                        }
                    }

                    //上部可用高度从控件区域高度中排除底部可能存在的Tab高度
                    if (_layout.BottomTab != null && _bottomTab != null)
                    {

                        // In two columns the strip is only LeftWidth wide and sits under the left
                        // column.
                        _bottomTab.ClientRectangle = new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y + ClientRectangle.Height - mHTabContainerDefaultHeight, LeftWidth, mHTabContainerDefaultHeight);
                        // Here the reserved tab space is DPI-scaled. Only the left column gets
                        // this reduction; the right column keeps the full client height.
                        userAbleHeight -= QuoteFontManager.Caculate_Dpi_PX(20);
                        
                    }
                    if (hasRelative)
                    {
                        //本控件内固定行高度
                        int fixedRowAllHeight = 0;
                        //本控件内动态行的总个数
                        int dynamicRowCount = 0;

                        int rowAverageHeight = 0;
                        //计算动态行平均高度
                        foreach (var control in topControlBases)
                        {
                            if (control.IsFixedRowHeight)
                            {
                                fixedRowAllHeight += control.LayoutMinHeight;
                            }
                            else
                            {
                                fixedRowAllHeight += control.LayoutChartMargin;
                                dynamicRowCount += control.LayoutRowCount;
                            }
                        }

                        if (dynamicRowCount != 0)
                        {
                            // For example, 600 px of usable height with 120 px fixed and 24
                            // dynamic rows gives (600 - 120) / 24 = 20.
                            rowAverageHeight = (userAbleHeight - fixedRowAllHeight) / dynamicRowCount;
                        }
                        // The same RowHeight floor applies here. It also covers dynamicRowCount ==
                        // 0, which leaves rowAverageHeight at 0 before the Max.
                        rowAverageHeight = Math.Max(RowHeight, rowAverageHeight);

                        // The chosen dynamic row height is logged on every two-column relative
                        // layout pass.
                        LogUtilities.LogMessage("kpl dyn Height : "+rowAverageHeight+" rowheight : "+RowHeight);

                        for (int i = 0; i < chartsCount; i++)
                        {
                            if (topControlBases[i] is LineSplitter)
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, topControlBases[i].LayoutMinHeight);
                            }
                            else if (i == chartsCount - 1)
                            {
                                // Unless it is a LineSplitter, the last left widget spans
                                // userAbleHeight - topPageHeight. A column 0 entry gets the full
                                // content width and the others get LeftWidth.
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, userAbleHeight - topPageHeight);
                                if (topControlBases[i].LayoutRowCount > 0)
                                {
                                    topControlBases[i].RowHeight = topControlBases[i].Height / topControlBases[i].LayoutRowCount;
                                }
                            }
                            else if (topControlBases[i] is MaimaidangSZLv2)
                            {
                                // LayoutRowHeight is a fraction of the usable height. For example,
                                // 0.4 of 600 px gives 240 px. That value is then capped at 45 rows
                                // of RowHeight.
                                int height = Convert.ToInt32(topControlBases[i].LayoutRowHeight * userAbleHeight);  //对应的高度值 
                                //10行数据值(行高) 因为要保证麦买单九条数据一致
                                height = Math.Min(height, RowHeight * 45);
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, height);

                                // An odd count after subtracting 5 means the order book shows an
                                // odd number of rows, such as 9. The height is then reset to
                                // (VisibleDataRowCount - 1) rows. For example, 9 visible rows at
                                // RowHeight 18 gives 8 * 18 = 144.
                                if ((topControlBases[i].VisibleDataRowCount - 5) % 2 != 0)//如果9条(或者数据项是奇数条),整个麦买单的高度要修改
                                {
                                    height = (topControlBases[i].VisibleDataRowCount - 1) * RowHeight;
                                    topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, height);
                                }

                                //修改的原因是,当10档时.真实显示要求为9档时的大小，固定值为标准显示比例
                                if (topControlBases[i].Height > (topControlBases[i].VisibleDataRowCount * RowHeight))
                                {
                                    // For example, 10 visible rows at RowHeight 18 cut a 200 px
                                    // height down to 180.
                                    height = (topControlBases[i].VisibleDataRowCount * RowHeight);
                                    topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, height);
                                }
                            }
                            else if (topControlBases[i].IsFixedRowHeight)
                            {
                                // Fixed widgets in the left stack keep their minimum height, with
                                // the width chosen by column as above.
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, topControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                //数量均分之后的动态行高度
                                topControlBases[i].RowHeight = rowAverageHeight;
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, topControlBases[i].LayoutDynamicHeight);
                            }

                            topPageHeight += topControlBases[i].ClientRectangle.Height;
                        }


                    }
                    else
                    {
                        //固定高度行的高度设置
                        for (int i = 0; i < chartsCount; i++)
                        {
                            // The non-relative left stack follows the one-column rule, with
                            // userAbleHeight as its budget.
                            if (topControlBases[i] is LineSplitter)
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, topControlBases[i].LayoutMinHeight);
                            }
                            else if (i == chartsCount - 1)
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, userAbleHeight - topPageHeight);
                                if (topControlBases[i].LayoutRowCount > 0)
                                {
                                    topControlBases[i].RowHeight = topControlBases[i].Height / topControlBases[i].LayoutRowCount;
                                }
                            }
                            else
                            {
                                topControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X, ContentRectangle.Y + topPageHeight, topControlBases[i].LayoutColIndex == 0 ? ContentRectangle.Width : LeftWidth, topControlBases[i].LayoutMinHeight);
                            }

                            topPageHeight += topControlBases[i].ClientRectangle.Height;
                        }
                    }

                    //底部框的数量
                    int bottomCount = bottomControlBases.Count;
                    // hasRelative is reset, so the right column chooses its own sizing mode
                    // independently of the left.
                    hasRelative = false;

                    // The right column always uses the full client height, because the bottom tab
                    // sits only under the left column.
                    var userableBottomHeight = ClientRectangle.Height;
                    //下部
                    foreach (var topControlBase in bottomControlBases)
                    {
                        if (topControlBase.LayoutRowHeight > 0 && topControlBase.LayoutRowHeight <= 1)
                        {
                            hasRelative = true;
                            break;
                        }
                    }
                    if (hasRelative)
                    {
                        //本控件内固定行的总高度
                        int fixedRowAllHeight = 0;
                        //本控件内动态行的总个数
                        int dynamicRowCount = 0;
                        int rowAverageHeight = 0;
                        //计算动态行平均高度
                        foreach (var control in bottomControlBases)
                        {
                            if (control.IsFixedRowHeight)
                            {
                                fixedRowAllHeight += control.LayoutMinHeight;
                            }
                            else
                            {
                                fixedRowAllHeight += control.LayoutChartMargin;
                                dynamicRowCount += control.LayoutRowCount;
                            }
                        }

                        if (dynamicRowCount != 0)
                        {
                            // For example, 600 px with 100 px fixed and 25 dynamic rows gives (600
                            // - 100) / 25 = 20.
                            rowAverageHeight = (userableBottomHeight - fixedRowAllHeight) / dynamicRowCount;
                        }
                        // The same RowHeight floor applies to the right column. Integer division
                        // truncates, so any leftover pixels go to the last widget, which takes all
                        // remaining height.
                        rowAverageHeight = Math.Max(RowHeight, rowAverageHeight);

                        for (int i = 0; i < bottomCount; i++)
                        {
                            if (bottomControlBases[i] is LineSplitter)
                            {
                                // Right widgets start at bottomPageHeight, which already holds the
                                // full-width rows' minimum heights, at x = ContentRectangle.X +
                                // LeftWidth + 1.
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + bottomPageHeight, RightWidth, bottomControlBases[i].LayoutMinHeight);
                            }
                            else if (i == bottomCount - 1)
                            {
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + bottomPageHeight, RightWidth, userableBottomHeight - bottomPageHeight);
                                if (bottomControlBases[i].LayoutRowCount > 0)
                                {
                                    bottomControlBases[i].RowHeight = bottomControlBases[i].Height / bottomControlBases[i].LayoutRowCount;
                                }
                            }
                            else if (bottomControlBases[i].IsFixedRowHeight)
                            {
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + bottomPageHeight, RightWidth, bottomControlBases[i].LayoutMinHeight);
                            }
                            else
                            {
                                //数量均分之后的动态行高度
                                bottomControlBases[i].RowHeight = rowAverageHeight;
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + bottomPageHeight, RightWidth, bottomControlBases[i].LayoutDynamicHeight);
                            }

                            bottomPageHeight += bottomControlBases[i].ClientRectangle.Height;
                        }
                    }
                    else
                    {
                        //固定高度行的高度设置
                        for (int i = 0; i < bottomCount; i++)
                        {
                            if (bottomControlBases[i] is LineSplitter)
                            {
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + bottomPageHeight, RightWidth, bottomControlBases[i].LayoutMinHeight);
                            }
                            else if (i == bottomCount - 1)
                            {
                                // Without relative entries, the last right widget fills the client
                                // height below the stack, and every other right widget keeps its
                                // minimum height.
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + bottomPageHeight, RightWidth, userableBottomHeight - bottomPageHeight);
                                if (bottomControlBases[i].LayoutRowCount > 0)
                                {
                                    bottomControlBases[i].RowHeight = bottomControlBases[i].Height / bottomControlBases[i].LayoutRowCount;
                                }
                            }
                            else
                            {
                                bottomControlBases[i].ClientRectangle = new Rectangle(ContentRectangle.X + LeftWidth + 1, ContentRectangle.Y + bottomPageHeight, RightWidth, bottomControlBases[i].LayoutMinHeight);
                            }

                            bottomPageHeight += bottomControlBases[i].ClientRectangle.Height;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switching top tabs cancels and removes only the old tab's widgets. The other widgets
        /// stay in Charts and keep their subscriptions.
        /// </summary>
        protected void TopTabActiveChangedHandle(int old, int active)
        {
            // Only widgets recorded in _topTabCharts are cancelled and removed from Charts. They
            // stay in _containerControls for reuse.
            foreach (var control in _topTabCharts)
            {
                control.Value.CancelSubscribeData();
                Charts.Remove(control.Value);
            }
            // Removing by reference drops exactly the old page's entries from
            // _currentLayoutCharts.
            foreach (var layoutChart in _topTabLayoutCharts)
            {
                _currentLayoutCharts.Remove(layoutChart);
            }
            _topTabCharts.Clear();
            _topTabLayoutCharts.Clear();
            // The lookup is by the Id of the newly active tab, not by index into the layout's
            // Tabs.
            var infoPanelLayoutTab = _layout.TopTab.Tabs.Find(t => t.Name == _topTabDefine[_topTab.ActiveIndex].Id);
            if (infoPanelLayoutTab != null)
            {
                _currentLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
                _topTabLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
            }
            // Only the tab's own layout charts are passed in, so _currentControls ends up holding
            // just the tab widgets that the requests below go to.
            SetChartsOfLayout(_topTabLayoutCharts);
            // The relayout covers all of Charts, so fixed widgets move if the new page's heights
            // differ from the old page's.
            AdjustLayoutV2();
            // Timers are started for everything in Charts, not only the new page's widgets.
            // StartTimer skips any widget that is not an InfoPanelChartBase.
            StartTimer(Charts.OfType<QuoteControlBase>());
            // Data is requested only when a code is selected (Code != 0).
            if (Code != 0)
            {
                var packets = new List<DataPacket>(0);
                foreach (var control in _currentControls)
                {
                    // AddRequestPacket supplies one-off request packets, and a null result is
                    // skipped.
                    var datapackets = control.AddRequestPacket();

                    if (datapackets != null)
                    {
                        foreach (var packet in datapackets)
                        {
                            // Only RealTimeDataPacket duplicates are dropped here. Every other
                            // packet kind is always added, even when repeated.
                            if (!packets.Exists(a => packet is RealTimeDataPacket && a is RealTimeDataPacket && (packet as RealTimeDataPacket).RequestType == (a as RealTimeDataPacket).RequestType))
                            {
                                packets.Add(packet);
                            }
                        }
                    }
                }

                // Subscribe packets go into the same list as the one-off requests, so a single
                // Cm.Request sends both.
                foreach (var control in _currentControls)
                {
                    var realtimeDataPackets = control.AddSubscribePacket();
                    if (realtimeDataPackets != null)
                    {
                        foreach (var packet in realtimeDataPackets)
                        {
                            if (!packets.Exists(a => packet is RealTimeDataPacket && a is RealTimeDataPacket && (packet as RealTimeDataPacket).RequestType == (a as RealTimeDataPacket).RequestType))
                            {
                                packets.Add(packet);
                            }
                        }
                    }
                }
                // Every packet goes out in one call. For example, two new widgets asking for the
                // same RealTimeDataPacket type produce a single packet.
                Cm.Request(packets);
            }
            InvalidateRegion(this);
        }

        /// <summary>
        /// This does the same swap as the top tab, and also records whether the index-trend tab is
        /// showing, for OnCodeChanged.
        /// </summary>
        protected void BottomTabActiveChangedHandle(int old, int active)
        {
            // The removal matches the top handler's and includes the kline and zhishu widgets,
            // which SetChartsOfLayout always registers here.
            foreach (var control in _bottomTabCharts)
            {
                control.Value.CancelSubscribeData();
                Charts.Remove(control.Value);
            }

            foreach (var layoutChart in _bottomTabLayoutCharts)
            {
                _currentLayoutCharts.Remove(layoutChart);
            }
            _bottomTabCharts.Clear();
            _bottomTabLayoutCharts.Clear();
            // If no layout page matches the new tab's Id, _isTrendContainer keeps its previous
            // value and no new widgets are added.
            var infoPanelLayoutTab = _layout.BottomTab.Tabs.Find(t => t.Name == _bottomTabDefine[_bottomTab.ActiveIndex].Id);
            if (infoPanelLayoutTab != null)
            {
                // The match is exact and case-sensitive against "zhishu".
                if (infoPanelLayoutTab.Name.Equals("zhishu"))
                {
                    _isTrendContainer = true;
                }
                else
                {
                    _isTrendContainer = false;
                }
                _currentLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
                _bottomTabLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
            }

            // Only the new page's entries are passed in, so _currentControls holds just the
            // widgets that the requests below go to.
            SetChartsOfLayout(_bottomTabLayoutCharts);
            AdjustLayoutV2();
            StartTimer(Charts.OfType<QuoteControlBase>());
            if (Code != 0)
            {
                var packets = new List<DataPacket>(0);
                foreach (var control in _currentControls)
                {
                    // K-line and trend widgets fetch their own data. They are skipped in the
                    // packet merge below so their requests are not sent twice.
                    if (control is TinyKlineContainerConstructor)
                    {
                        (control as TinyKlineContainerConstructor).CurrentKlineContainer.SetCodeChangeData();
                        // SetCodeChangeData runs before RequestData so the k-line container treats
                        // the switch like a new code and reloads its history.
                        control.RequestData();
                    }

                    else if (control is TrendContainer)
                    {
                        // Trend widgets request their own data and are not asked for packets.
                        control.RequestData();
                    }
                    else
                    {
                        var datapackets = control.AddRequestPacket();

                        if (datapackets != null)
                        {
                            foreach (var packet in datapackets)
                            {
                                if (!packets.Exists(a => packet is RealTimeDataPacket && a is RealTimeDataPacket && (packet as RealTimeDataPacket).RequestType == (a as RealTimeDataPacket).RequestType))
                                {
                                    packets.Add(packet);
                                }
                            }
                        }
                    }
                }

                foreach (var control in _currentControls)
                {
                    // The subscribe pass skips the same two kinds, so only the remaining widgets
                    // share the merged request.
                    if (!(control is TinyKlineContainerConstructor) && !(control is TrendContainer))
                    {
                        var realtimeDataPackets = control.AddSubscribePacket();
                        if (realtimeDataPackets != null)
                        {
                            foreach (var packet in realtimeDataPackets)
                            {
                                if (!packets.Exists(a => packet is RealTimeDataPacket && a is RealTimeDataPacket && (packet as RealTimeDataPacket).RequestType == (a as RealTimeDataPacket).RequestType))
                                {
                                    packets.Add(packet);
                                }
                            }
                        }
                    }
                }
                // Requests and subscriptions from the remaining widgets go out together in one
                // call.
                Cm.Request(packets);
            }
            InvalidateRegion(this);
        }

        /// <summary>
        /// This relabels the "kxian" tab and, if that tab is active, swaps its widget between
        /// k-line and intraday. Any exception is logged and swallowed.
        /// </summary>
        public void ResetBottomTab(bool isKline)
        {
            try
            {
                if (_bottomTab != null)
                {
                    // TabIsKLine is set before the rebuild, so SetChartsOfLayout picks the
                    // matching cached widget for the kline slot.
                    TabIsKLine = isKline;
                    var id = GetTabIdFromMarketCode(Market);
                    // A market with no bottom tab data returns here, before captions, analysis
                    // widgets or the invalidation are touched.
                    if (!Dc.GetInfoPanelBottomTabData().ContainsKey(id))
                        return;
                    _bottomTabDefine = Dc.GetInfoPanelBottomTabData()[id];
                    for (int i = 0; i < _bottomTabDefine.Count && i < _bottomTab.ListTabString.Count; i++)
                    {
                        // The "kxian" caption follows TabIsKLine, and other tabs keep their
                        // defined name. The loop stops at the shorter of the two lists.
                        _bottomTab.ListTabString[i] = _bottomTabDefine[i].Id == "kxian" ? (TabIsKLine ? "k线" : "分时") : _bottomTabDefine[i].Name;
                    }
                    // A rebuild is needed only when the active tab is the "kxian" tab, because
                    // only that tab's widget changes between k-line and intraday. Other tabs just
                    // get their captions relabelled.
                    if (_bottomTabDefine[_bottomTab.ActiveIndex].Id == "kxian")
                    {

                        // The removal mirrors BottomTabActiveChangedHandle. _isTrendContainer is
                        // left unchanged because the active page is kxian.
                        foreach (var control in _bottomTabCharts)
                        {
                            control.Value.CancelSubscribeData();
                            Charts.Remove(control.Value);
                        }
                        foreach (var layoutChart in _bottomTabLayoutCharts)
                        {
                            _currentLayoutCharts.Remove(layoutChart);
                        }
                        _bottomTabCharts.Clear();
                        _bottomTabLayoutCharts.Clear();
                        var infoPanelLayoutTab = _layout.BottomTab.Tabs.Find(t => t.Name == _bottomTabDefine[_bottomTab.ActiveIndex].Id);
                        if (infoPanelLayoutTab != null)
                        {
                            _currentLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
                            _bottomTabLayoutCharts.AddRange(infoPanelLayoutTab.TabCharts);
                        }
                        SetChartsOfLayout(_bottomTabLayoutCharts);
                        AdjustLayoutV2();
                        StartTimer(Charts.OfType<QuoteControlBase>());
                        if (Code != 0)
                        {
                            foreach (var control in _currentControls)
                            {
                                // The k-line container is marked as having a new code before its
                                // request, as in the bottom tab handler.
                                if (control is TinyKlineContainerConstructor)
                                {
                                    (control as TinyKlineContainerConstructor).CurrentKlineContainer.SetCodeChangeData();
                                }
                                control.RequestData();
                                // Here each widget subscribes itself, unlike the tab handlers,
                                // which merge all packets into one request.
                                control.SubscribeData();
                            }
                        }
                    }
                }

                // Analysis widgets are told the mode even when the active tab is not "kxian".
                foreach (var item in Charts)
                {
                    if (item is AnalysisContainer)
                    {
                        ((AnalysisContainer) item).ChangeAnalysis(isKline);
                    }
                }

                InvalidateRegion(this);
            }
            catch (Exception e)
            {
                LogUtilities.LogMessage("infoPnaelContainer ResetBottomTab error :" + e.Message);
            }
        }

        /// <summary>
        /// This starts the timer of each InfoPanelChartBase in the sequence and skips every other
        /// type. OnMarketChanged and SetChartsOfLayout stop timers before the matching start.
        /// </summary>
        private void StartTimer(IEnumerable<QuoteControlBase> controlBases)
        {
            foreach (var control in controlBases)
            {
                if (control is InfoPanelChartBase)
                {
                    (control as InfoPanelChartBase).StartTimer();
                }
            }
        }

        /// <summary>
        /// This is the counterpart of StartTimer, stopping each InfoPanelChartBase timer and
        /// skipping other types.
        /// </summary>
        private void StopTimer(IEnumerable<QuoteControlBase> controlBases)
        {
            foreach (var control in controlBases)
            {
                if (control is InfoPanelChartBase)
                {
                    (control as InfoPanelChartBase).StopTimer();
                }
            }
        }

        /// <summary>
        /// This returns the tab-data key for a market. Unlisted markets fall back to "SHLv1",
        /// unlike GetLayoutChartOfMarket, which yields null.
        /// </summary>
        protected string GetTabIdFromMarketCode(MarketType marketCode)
        {
            string tabId;
            // Unlike the chart groups, most tab ids keep the exchanges apart. For example,
            // SHConvertBondLev1 and SZConvertBondLev1 map to different tab ids.
            switch (marketCode)
            {
                case MarketType.SHALev1:
                case MarketType.SHBLev1:
                    // Basic (B) markets share the tab set of the matching level market.
                    tabId = "SHLv1";
                    break;
                case MarketType.SHALev2:
                case MarketType.SHBLev2:
                    tabId = "SHLv2";
                    break;
                case MarketType.SZALev1:
                case MarketType.SZBLev1:
                    tabId = "SZLv1";
                    break;
                case MarketType.SZALev2:
                case MarketType.SZBLev2:
                    tabId = "SZLv2";
                    break;
                case MarketType.SHINDEX:
                    tabId = "SHINDEX";
                    break;
                case MarketType.SZINDEX:
                    tabId = "SZINDEX";
                    break;
                case MarketType.BRIMEVIK:
                    tabId = "BRIMEVIK";
                    break;
                case MarketType.CSINDEX:
                    tabId = "CSINDEX";
                    break;
                case MarketType.CSI:
                    // The CSI market uses the key "CSIINDEX", not its enum name.
                    tabId = "CSIINDEX";
                    break;
                case MarketType.INDEX:
                    // The generic INDEX market maps to "GLOBAL".
                    tabId = "GLOBAL";
                    break;
                case MarketType.IF:
                case MarketType.Option_Conder:
                // CFFEX and Option share the IF tabs here, but they map to "Future" in
                // GetLayoutChartOfMarket.
                case MarketType.CFFEX:
                case MarketType.Option:
                    tabId = "IF";
                    break;
                // Each commodity futures exchange gets its own tab id, although they all share the
                // Future chart group.
                case MarketType.SHF:
                    tabId = "SHF";
                    break;
                case MarketType.CZC:
                    tabId = "CZC";
                    break;
                case MarketType.DCE:
                    tabId = "DCE";
                    break;
                case MarketType.CHFAG:
                    tabId = "CHFAG";
                    break;
                case MarketType.CHFCU:
                    tabId = "CHFCU";
                    break;
                case MarketType.IB:
                    tabId = "IB";
                    break;
                case MarketType.SHConvertBondLev1:
                    tabId = "SHConvertBondLev1";
                    break;
                case MarketType.SZConvertBondLev1:
                    tabId = "SZConvertBondLev1";
                    break;
                case MarketType.SHConvertBondLev2:
                    tabId = "SHConvertBondLev2";
                    break;
                case MarketType.SZConvertBondLev2:
                    tabId = "SZConvertBondLev2";
                    break;
                case MarketType.SHNonConvertBondLev1:
                    tabId = "SHNonConvertBondLev1";
                    break;
                case MarketType.SZNonConvertBondLev1:
                    tabId = "SZNonConvertBondLev1";
                    break;
                case MarketType.SHNonConvertBondLev2:
                    tabId = "SHNonConvertBondLev2";
                    break;
                case MarketType.SZNonConvertBondLev2:
                    tabId = "SZNonConvertBondLev2";
                    break;
                case MarketType.BC:
                    tabId = "BC";
                    break;
                case MarketType.MonetaryFund:
                    tabId = "MonetaryFund";
                    break;
                case MarketType.NonMonetaryFund:
                    tabId = "NonMonetaryFund";
                    break;
                case MarketType.SHFundLev1:
                    tabId = "SHFundLev1";
                    break;
                case MarketType.SHFundLev2:
                    tabId = "SHFundLev2";
                    break;
                case MarketType.SZFundLev1:
                    tabId = "SZFundLev1";
                    break;
                case MarketType.SZFundLev2:
                    tabId = "SZFundLev2";
                    break;
                case MarketType.IBRepurchase:
                case MarketType.UpdateIBRepurchase:
                    tabId = "IBRepurchase";
                    break;
                case MarketType.SHRepurchaseLevel1:
                    tabId = "SHRepurchaseLevel1";
                    break;
                case MarketType.SZRepurchaseLevel1:
                    tabId = "SZRepurchaseLevel1";
                    break;
                case MarketType.SHRepurchaseLevel2:
                    tabId = "SHRepurchaseLevel2";
                    break;
                case MarketType.SZRepurchaseLevel2:
                    tabId = "SZRepurchaseLevel2";
                    break;
                case MarketType.Chibor:
                    tabId = "Chibor";
                    break;
                case MarketType.InterestRate:
                    tabId = "InterestRate";
                    break;
                case MarketType.CIP:
                    tabId = "CIP";
                    break;
                case MarketType.CIPMonetary:
                    tabId = "CIPMonetary";
                    break;
                case MarketType.ISP:
                    tabId = "ISP";
                    break;
                case MarketType.BFP:
                    tabId = "BFP";
                    break;
                case MarketType.TRPm:
                    tabId = "TRPm";
                    break;
                case MarketType.TB:
                case MarketType.TB_Active:
                    tabId = "TB";
                    break;
                case MarketType.HK:
                    tabId = "HK";
                    break;
                case MarketType.GT:
                    tabId = "GT";
                    break;
                case MarketType.OS:
                    tabId = "OS";
                    break;
                case MarketType.US:
                    tabId = "US";
                    break;
                case MarketType.OSFutures:
                case MarketType.OSOPTIONS:
                case MarketType.Option_c:
                case MarketType.OSPFUND:
                case MarketType.FTB:
                    tabId = "OSFutures";
                    break;
                case MarketType.USAExStk:
                case MarketType.UKExStk:
                case MarketType.EUExStk:
                    tabId = "ForexSpot";
                    break;
                case MarketType.StockOption:
                case MarketType.StockOption_1:
                case MarketType.StockOption_3:
                case MarketType.StockOption_5:
                case MarketType.StockOption_0:
                case MarketType.StockOption_9:
                case MarketType.StockOption_8:
                case MarketType.StockOption_7:
                case MarketType.StockOption_10:
                case MarketType.StockOption_13:
                    tabId = "Option";
                    break;
                // The default also catches index markets such as SSE50 or SZCOMP, which have no
                // case here even though they belong to the INDEX chart group.
                default:
                    tabId = "SHLv1";
                    break;
            }
            return tabId;
        }

        /// <summary>
        /// A double-click on a trend widget opens the full trend view for that widget's own code,
        /// which can be an index code. Elsewhere the click falls through to the base handler.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            bool handle = false;
            for (int i = 0; i < Charts.Count; i++)
            {
                QuoteControlBase item = Charts[i] as QuoteControlBase;
                if (item is TrendContainer)
                {
                    // The hit test compares the mouse location directly with each trend widget's
                    // rectangle in this panel's coordinates.
                    if (item.ClientRectangle.Contains(e.Location))
                    {
                        handle = true;
                        // The widget's own Code fills the code parameter of the trend view request
                        // passed to GotoPage.
                        var url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", item.Code);
                        GotoPage(url);
                    }
                }
            }
            if (!handle)
            {
                // The base handler runs only when no trend widget was hit.
                base.OnMouseDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// The collections are nulled but the cached child widgets are not disposed here. Any call
        /// after Dispose that touches them throws.
        /// </summary>
        public override void Dispose()
        {
            // _layout is also set to null, so a later AdjustLayoutV2 call returns early instead of
            // positioning widgets.
            _currentLayoutCharts = null;
            _bottomTabCharts= null;
            _bottomTabLayoutCharts = null;
            _topTabCharts = null;
            _topTabLayoutCharts = null;
            _containerControls = null;
            _currentControls = null;
            _layout = null;
            _bottomTabDefine = null;
            _topTabDefine = null;
            // The base Dispose runs last, after the panel's own references have been cleared.
            base.Dispose();
        }

    }
}
