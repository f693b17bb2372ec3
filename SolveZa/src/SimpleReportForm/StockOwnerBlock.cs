/*
 * Shows a two-pane panel under a 20-pixel title band. The left pane lists the sector indices the
 * current security belongs to; the right pane lists the members of the sector chosen on the left.
 * When the code changes, OnCodeChanged loads the left list, selects the code's merge sector and
 * marks it blue, and marks the security itself red in the right pane. Selecting a row on the left
 * raises CodeSelectChanged, which retargets the right pane at that sector's publish code. Both
 * panes run their own worker threads, which RequestData and CancelSubscribeData start and stop.
 * DrawBackground paints the titles and the divider that match the layout set in OnSizeChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.ReportForm;
using DalsaVexDataCore;

namespace SolveZa.SimpleReportForm
{
    internal class StockOwnerBlock : QuoteControlBase
    {
        #region 字段
        /// <summary>
        /// Caption prefix for the left title, refreshed on each code change.
        /// </summary>
        private string _CodeName;
        /// <summary>
        /// Caption prefix for the right title. It stays null until a left-pane row is selected;
        /// null concatenation then leaves only the suffix text.
        /// </summary>
        private string _BlockName;
        private CodeListMarketQuoteReportContainer _SectorIndexReport;
        private MarketQuoteReportContainer _SectorElementReport;
        #endregion

        #region 构造函数
        public StockOwnerBlock()
        {
            _SectorIndexReport = new CodeListMarketQuoteReportContainer(MarketType.AStock, ReportConfigDefines.ST_Index, ReportConfigDefines.Rep_MarketQuoteSimple, false, false);
            _SectorIndexReport.CodeSelectChanged += _SectorIndexReport_CodeSelectChanged;
            _SectorIndexReport.SetFieldIndexList(ReportFormRequestFieldMananger.ReqIndexFields);
            _SectorIndexReport.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);

            _SectorElementReport = new MarketQuoteReportContainer(MarketType.AStock, ReportConfigDefines.ST_AStock, ReportConfigDefines.Rep_MarketQuoteSimple, false, false);
            _SectorElementReport.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);

            Charts.Add(_SectorIndexReport);
            Charts.Add(_SectorElementReport);
        }
        #endregion

        #region 方法
        /// <summary>
        /// Retargets the right pane at the chosen sector. The work runs only when the sector's
        /// publish code differs from the current SectorID, so selecting the same sector again does
        /// not reset or re-request it.
        /// </summary>
        private void _SectorIndexReport_CodeSelectChanged(int codeSelect)
        {
            var codes = new List<int>(1);
            codes.Add(codeSelect);

            _BlockName = Dc.GetFieldDataString(codeSelect, FieldIndex.CodeName);

            string blockCode = Dc.GetEmIndexPublishCode(codeSelect);

            if (_SectorElementReport.SectorID != blockCode)//板块ID变化了
            {
                _SectorElementReport.SectorID = blockCode;
                // The current security stays selected and marked red in the new member list.
                _SectorElementReport.SelectedCode = Code;
                var redCode = new List<int>(1);
                redCode.Add(Code);
                _SectorElementReport.SetGridRedCode(redCode);
                // Data is requested immediately only when the hosting CtrlCommon is active;
                // otherwise the pane waits for a later RequestData.
                if (ParentControl is CtrlCommon
                    && ((CtrlCommon)ParentControl).Active)
                {
                    _SectorElementReport.RequestData();
                }
            }

            InvalidateRegion(this);
        }

        /// <summary>
        /// Lays out the panes. With X=0, Y=0, width 800 and height 400, the left pane is (0, 20,
        /// 315, 380) and the right pane starts at 317 with width 800 − 315 − 2 = 483, leaving a
        /// 2-pixel gap where the divider is drawn.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (_SectorIndexReport != null)
            {
                // When the panel is collapsed, both panes keep their positions but get zero size,
                // which avoids negative widths and heights.
                if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
                {
                    _SectorIndexReport.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 20, 0, 0);
                    _SectorElementReport.ClientRectangle = new Rectangle(_SectorIndexReport.Right + 2, _SectorIndexReport.Top, 0, 0);
                    return;
                }
                _SectorIndexReport.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 20, 315, ClientRectangle.Height - 20);
                _SectorElementReport.ClientRectangle = new Rectangle(_SectorIndexReport.Right + 2, _SectorIndexReport.Top, ClientRectangle.Right - _SectorIndexReport.Right - 2, _SectorIndexReport.Height);
            }
        }

        public override void RequestData()
        {
            base.RequestData();

            _SectorIndexReport.StartWorkThread();
            _SectorElementReport.StartWorkThread();
        }

        public override void CancelSubscribeData()
        {
            _SectorIndexReport.StopWorkThread();
            _SectorElementReport.StopWorkThread();

            base.CancelSubscribeData();
        }
        #endregion

        #region override
        /// <summary>
        /// Loads the left list from the code's SectorIndex field, clearing it with null when the
        /// field is absent. It then preselects the sector stored in BrisaLiaElementMergeId and
        /// highlights it blue.
        /// </summary>
        protected override void OnCodeChanged()
        {
            _CodeName = Dc.GetFieldDataString(Code, FieldIndex.CodeName);

            List<int> blockCodeList = Dc.GetFieldDataListInt(Code, FieldIndex.SectorIndex);
            if (blockCodeList != null)
                _SectorIndexReport.SetReportSectorElement(blockCodeList);
            else
                _SectorIndexReport.SetReportSectorElement(null);

            int blockCode = Dc.GetFieldDataInt32(Code, LorreNor.FieldIndex.BrisaLiaElementMergeId);

            _SectorIndexReport.SelectedCode = blockCode;

            List<int> blueCode = new List<int>(1);
            blueCode.Add(blockCode);
            _SectorIndexReport.SetGridBlueCode(blueCode);

            _SectorElementReport.SelectedCode = Code;
            List<int> redCode = new List<int>(1);
            redCode.Add(Code);
            _SectorElementReport.SetGridRedCode(redCode);
        }

        public override void DrawBackground(Graphics graphics)
        {
            // The saved state is restored in the finally block, so the clip set here does not leak
            // into drawing done after this method.
            var state = graphics.Save();
            try
            {
                // The clip and fill are one pixel larger than the client area so that lines drawn
                // at Right and Bottom are not cut off.
                graphics.SetClip(new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
                //背景
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));

                //标题背景
                var rectTitle = new RectangleF(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, 19);
                var brushTitle = new LinearGradientBrush(rectTitle, ColorThemeManager.CurrentColorTheme.NewsTitleBackBeginColor, ColorThemeManager.CurrentColorTheme.NewsTitleBackEndColor, 90f);
                graphics.FillRectangle(brushTitle, rectTitle);
                brushTitle.Dispose();

                //上边线
                graphics.DrawLine(QuoteDrawService.PenNewsTitleBackUpLightColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Top);
                // Both titles are split at 316 pixels, aligned with the divider drawn below.
                graphics.DrawString(this._CodeName + "所属板块", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushNewsTitleTextColor, new Rectangle(ClientRectangle.X, ClientRectangle.Y + 2, 316, 18), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString(this._BlockName + "板块个股", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushNewsTitleTextColor, new Rectangle(ClientRectangle.X + 316, ClientRectangle.Y + 2, ClientRectangle.Width - 316, 18), QuoteDrawService.StringFormat_VCenter_HCenter);

                _SectorIndexReport.DrawBackground(graphics);
                _SectorElementReport.DrawBackground(graphics);

                //中间的分隔线
                using (var penBar = new Pen(ColorThemeManager.CurrentColorTheme.BarBackGroundColor))
                {
                    // The divider sits at X+316, inside the 2-pixel gap between the panes, and
                    // runs from just under the title band to the bottom.
                    graphics.DrawLine(penBar, ClientRectangle.X + 316, ClientRectangle.Y + 20, ClientRectangle.X + 316, ClientRectangle.Bottom);
                }
            }
            catch (Exception ex)
            {
                // Painting errors are logged by message only, and the graphics state is still
                // restored.
                LogUtilities.LogMessage(ex.Message);
            }
            finally
            {
                graphics.Restore(state);
            }
        }
        #endregion
    }
}
