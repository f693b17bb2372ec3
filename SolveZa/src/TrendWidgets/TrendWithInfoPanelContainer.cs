/*
 * Lays out an intraday trend chart beside a fixed-width summary info panel and feeds that panel
 * the chart layout for the current market. The constructor builds the trend container and either
 * the Hong Kong or the standard summary panel, depending on its flag, and registers both in
 * Charts. OnSizeChanged splits the client area between them, and DrawBackground draws the dividing
 * lines. When the code changes, the market is recomputed from it. When the market changes,
 * GetLayoutChartOfMarket maps it to a key in the shared InfoPanelCharts table, and the panel takes
 * the entry that matches its ChartName.
 */
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.InfoPanel;

namespace SolveZa.TrendWidgets {
	/// <summary>
	/// 分时图容器
	/// </summary>
	class TrendWithInfoPanelContainer : QuoteControlBase {
		/// <summary>
		/// Left-hand chart; it receives all client width except the 210 pixels reserved for the
		/// summary panel.
		/// </summary>
		private TrendContainer _trendContainer;
		private InfoPanel.Gaiyao _gaiyaoChart;
		/// <summary>
		/// Only one of this and _gaiyaoChart is created, as chosen by _isHk; the other stays null.
		/// </summary>
		private InfoPanel.HkGaiyao _hkGaiyaoChart;

		/// <summary>
		/// 信息图表
		/// </summary>
		private readonly Dictionary<string, Dictionary<string, InfoPanelChart>> _infoPanelCharts;
		/// <summary>
		/// Set once in the constructor; every later method branches on it so that it only touches
		/// the panel that was created.
		/// </summary>
		private bool _isHk;

		public TrendWithInfoPanelContainer(bool isHK) {
			// The market passed here is only the starting value; OnMarketChanged swaps the panel
			// layout later, once a code sets the real market.
			_trendContainer = CreateTrendContainerInstance.CreateTrendInstance(MarketType.SH, 2, true, true, true, false, false, false, true, false);
			_trendContainer.JumpAfterDoubleClick = true;
			_infoPanelCharts = Dc.InfoPanelCharts;

			// The trend container is added first and the summary panel after it, so Charts holds
			// exactly two entries.
			Charts.Add(_trendContainer);
			_isHk = isHK;

			if (isHK) {
				_hkGaiyaoChart = new SolveZa.InfoPanel.HkGaiyao{IsDynRowHeight = true};

				Charts.Add(_hkGaiyaoChart);
			}
			else {
				_gaiyaoChart = new SolveZa.InfoPanel.Gaiyao {IsDynRowHeight = true};

				Charts.Add(_gaiyaoChart);
			}
		}

		protected override void OnSizeChanged(System.EventArgs e) {
			// The trend chart keeps the full height and all but 210 pixels of width; for example,
			// a client 1000 wide at Left 0 gives a trend chart 790 wide. A client narrower than
			// 210 yields a negative width.
			_trendContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width - 210, ClientRectangle.Height);
			if (_isHk) {
				// The panel starts 2 pixels past the trend chart's right edge, which leaves a
				// 1-pixel column for the divider drawn in DrawBackground.
				_hkGaiyaoChart.ClientRectangle = new Rectangle(_trendContainer.ClientRectangle.Right + 2, ClientRectangle.Top, ClientRectangle.Right - _trendContainer.Right - 2, ClientRectangle.Height);
			}
			else {
				_gaiyaoChart.ClientRectangle = new Rectangle(_trendContainer.ClientRectangle.Right + 2, ClientRectangle.Top, ClientRectangle.Right - _trendContainer.Right - 2, ClientRectangle.Height);
			}

			InvalidateRegion(this);
		}
		#region Idc 相关
		protected override void OnCodeChanged() {
			base.OnCodeChanged();
			// After the base handling, the market is derived from the new code; the info panel
			// layout is then picked from that market.
			Market = Dc.GetMarketType(Code);

		}
		#endregion

		public override void DrawBackground(Graphics graphics) {
			base.DrawBackground(graphics);
			// Vertical divider at trend Right + 1, spanning the full client height and sitting in
			// the 2-pixel gap left by OnSizeChanged.
			graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, _trendContainer.ClientRectangle.Right + 1, ClientRectangle.Top, _trendContainer.ClientRectangle.Right + 1, ClientRectangle.Bottom);
			
			if (_isHk) {
				// Right border line, drawn only over the panel's vertical extent.
				graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, ClientRectangle.Right, _hkGaiyaoChart.ClientRectangle.Top, ClientRectangle.Right, _hkGaiyaoChart.ClientRectangle.Bottom);
			}
			else {
				graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, ClientRectangle.Right, _gaiyaoChart.ClientRectangle.Top, ClientRectangle.Right, _gaiyaoChart.ClientRectangle.Bottom);
			}
		}

		protected override void OnMarketChanged() {
			base.OnMarketChanged();
			// The lookup can return null when the market's key is absent from the table, because a
			// failed TryGetValue overwrites the out variable. The empty fallback turns that case
			// into a "no match" result.
			var marketOfCharts = GetLayoutChartOfMarket() ?? new Dictionary<string, InfoPanelChart>();
			// If no entry matches the panel's ChartName, the panel's Chart keeps its previous
			// value. The else-if cannot run for a Hong Kong instance, because its !_isHk test
			// fails.
			if (_isHk && marketOfCharts.TryGetValue(_hkGaiyaoChart.ChartName, out var chart)) {
				_hkGaiyaoChart.Chart = chart;
			}
			else if (!_isHk && marketOfCharts.TryGetValue(_gaiyaoChart.ChartName, out chart)) {
				_gaiyaoChart.Chart = chart;
			}

			InvalidateRegion(this);
		}
		/// <summary>
		/// Maps the current Market to one layout key in _infoPanelCharts, then returns that key's
		/// name-to-chart dictionary. A market outside every case returns the empty dictionary
		/// created first. A listed market whose key is missing returns null.
		/// </summary>
		private Dictionary<string, InfoPanelChart> GetLayoutChartOfMarket() {
			var marketOfCharts = new Dictionary<string, InfoPanelChart>();
			switch (Market) {
				case MarketType.SH:
				case MarketType.SZ:
				case MarketType.EX:
				case MarketType.SHO:
				case MarketType.SZO:
				case MarketType.SZOForBid:
				case MarketType.SHOForBid:
				case MarketType.CX:
					// Ordinary Shanghai, Shenzhen and related markets share the "Level1WithTrend"
					// layout.
					_infoPanelCharts.TryGetValue("Level1WithTrend", out marketOfCharts);
					break;
				case MarketType.IF:
				case MarketType.HF:
					_infoPanelCharts.TryGetValue("IF", out marketOfCharts);
					break;
				case MarketType.SHINDEX:
				case MarketType.SH_InnerIndex:
				case MarketType.SH_ENGLISH:
				case MarketType.SH_HKIndex:
				case MarketType.SH_GLIndex:
				case MarketType.SZINDEX:
				case MarketType.SZ_BOND:
				case MarketType.SZ_SME:
				case MarketType.SZ_GEM:
				case MarketType.SZ_MAIN:
				case MarketType.SZ_SEP:
				case MarketType.SZ_NCI:
				case MarketType.SZ_CSI:
				case MarketType.SZ_SSE:
				case MarketType.SZ_INDEX_50:
				case MarketType.SZ_INDEX_100:
				case MarketType.SZ_INDEX_300:
				case MarketType.SZ_INDEX_500:
				case MarketType.SZ_INDEX_1000:
				case MarketType.SZ_INDEX_3000:
				case MarketType.SH_OTHERINDEX:
				case MarketType.SZ_OTHERINDEX:
					// All Shanghai and Shenzhen index market types share the single "INDEX"
					// layout.
					_infoPanelCharts.TryGetValue("INDEX", out marketOfCharts);
					break;
				case MarketType.SFC:
				case MarketType.ZJ:
				case MarketType.SHFE:
				case MarketType.INE:
				case MarketType.INENoStock:
				case MarketType.DCE:
				case MarketType.SHI:
					_infoPanelCharts.TryGetValue("Future", out marketOfCharts);
					break;
				case MarketType.Is:
					_infoPanelCharts.TryGetValue("IB", out marketOfCharts);
					break;
				case MarketType.SH_BND_Lev1:
				case MarketType.SZ_BND_Lev1:
					_infoPanelCharts.TryGetValue("ConvertBondLev1", out marketOfCharts);
					break;
				case MarketType.SZ_BND_Lev2:
				case MarketType.SH_BND_Lev2:
					_infoPanelCharts.TryGetValue("ConvertBondLev2", out marketOfCharts);
					break;
				case MarketType.SZ_NBND_Lev1:
				case MarketType.SH_NBND_Lev1:
					_infoPanelCharts.TryGetValue("NonConvertBondLev1", out marketOfCharts);
					break;
				case MarketType.SZ_NBND_Lev2:
				case MarketType.SH_NBND_Lev2:
					_infoPanelCharts.TryGetValue("NonConvertBondLev2", out marketOfCharts);
					break;
				case MarketType.BC:
					_infoPanelCharts.TryGetValue("BC", out marketOfCharts);
					break;
				case MarketType.SZ_CASH:
					_infoPanelCharts.TryGetValue("MonetaryFund", out marketOfCharts);
					break;
				case MarketType.SZ_NONCASH:
					_infoPanelCharts.TryGetValue("NonMonetaryFund", out marketOfCharts);
					break;
				case MarketType.SZ_FUND_Lev1:
				case MarketType.SH_FUND_Lev1:
					_infoPanelCharts.TryGetValue("FundLev1", out marketOfCharts);
					break;
				case MarketType.SZ_FUND_Lev2:
				case MarketType.SH_FUND_Lev2:
					_infoPanelCharts.TryGetValue("FundLev2", out marketOfCharts);
					break;
				case MarketType.SZ_IBC:
				case MarketType.SH_IBC:
					_infoPanelCharts.TryGetValue("IBRepurchase", out marketOfCharts);
					break;
				case MarketType.SZ_BC_Lev1:
				case MarketType.SH_BC_Lev1:
					_infoPanelCharts.TryGetValue("RepurchaseLevel1", out marketOfCharts);
					break;
				case MarketType.SZ_BC_Lev2:
				case MarketType.SH_BC_Lev2:
					_infoPanelCharts.TryGetValue("RepurchaseLevel2", out marketOfCharts);
					break;
				case MarketType.SzCHIBOR:
					_infoPanelCharts.TryGetValue("Chibor", out marketOfCharts);
					break;
				case MarketType.SzInterestRate:
					_infoPanelCharts.TryGetValue("InterestRate", out marketOfCharts);
					break;
				case MarketType.CIP:
					_infoPanelCharts.TryGetValue("CIP", out marketOfCharts);
					break;
				case MarketType.SzCIPMonetary:
					_infoPanelCharts.TryGetValue("CIPMonetary", out marketOfCharts);
					break;
				case MarketType.ISP:
					_infoPanelCharts.TryGetValue("ISP", out marketOfCharts);
					break;
				case MarketType.BFP:
					_infoPanelCharts.TryGetValue("BFP", out marketOfCharts);
					break;
				case MarketType.TRPm:
				case MarketType.TRPd:
					// Both TRPm and TRPd read the "TRPm" entry, so they share one layout.
					_infoPanelCharts.TryGetValue("TRPm", out marketOfCharts);
					break;
				case MarketType.SH_TB:
				case MarketType.SZ_TB:
					_infoPanelCharts.TryGetValue("TB", out marketOfCharts);
					break;
				case MarketType.HK:
					// Hong Kong uses "HKWithTrend", the trend-specific counterpart of
					// "Level1WithTrend".
					_infoPanelCharts.TryGetValue("HKWithTrend", out marketOfCharts);
					break;
				case MarketType.GT:
					_infoPanelCharts.TryGetValue("GT", out marketOfCharts);
					break;
				case MarketType.OSHK:
					_infoPanelCharts.TryGetValue("OS", out marketOfCharts);
					break;
				case MarketType.OSUS:
					_infoPanelCharts.TryGetValue("US", out marketOfCharts);
					break;
				case MarketType.OSCBOT:
				case MarketType.OSCME:
				case MarketType.OSEUREX:
				case MarketType.OSICE:
				case MarketType.OSLIFFE:
					_infoPanelCharts.TryGetValue("OSFutures", out marketOfCharts);
					break;
				case MarketType.ForexSpotIB:
				case MarketType.ForexSpot:
				case MarketType.ForexSpotFT:
					_infoPanelCharts.TryGetValue("ForexSpot", out marketOfCharts);
					break;
				case MarketType.SFOptions:
				case MarketType.INEOptions:
				case MarketType.GZOptions:
				case MarketType.ShOptionFast:
				case MarketType.SzOptionFast:
				case MarketType.SHSecOptions:
				case MarketType.SZSecOptions:
				case MarketType.DCEOptions:
				case MarketType.ZCEOptions:
				case MarketType.WDQOptions:
					_infoPanelCharts.TryGetValue("Option", out marketOfCharts);
					break;
			}
			// The result may be the empty default, a table entry, or null, so the caller must
			// guard against null, as OnMarketChanged does with ??.
			return marketOfCharts;
		}
	}
}
