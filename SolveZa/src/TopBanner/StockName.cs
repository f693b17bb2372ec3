/*
 * Shows the top quote banner for one security: favourite toggle, previous and next arrows, code,
 * name, price figures and a tag icon. OnCodeChanged reads the name and code from Dc and calls
 * LayOut. LayOut measures the text and, by market, calls SetRectangle, which places every
 * rectangle right to left from the client's right edge and updates TotalWidth. DrawBackground
 * paints into those rectangles in a format chosen by the same market grouping. The mouse handlers
 * swap the image fields for hover and pressed states and act on clicks. The block-service
 * subscription made in the constructor refreshes the favourite image and is removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using LanraVel;

using CyriTo;

using DalsaVexDataCore;

using LorreNor;

using SolveZa.Base;
using SolveZa.Controls;

namespace SolveZa.TopBanner
{
    /// <summary>
    /// 顶部行情条 - 股票名称
    /// </summary>
    public class StockName : QuoteControlBase
    {
        /// <summary>
        /// 上箭头
        /// </summary>
        private Rectangle _leftArrowRect;
        /// <summary>
        /// 下箭头
        /// </summary>
        private Rectangle _rightArrowRect;
        /// <summary>
        /// 证券代码
        /// </summary>
        private Rectangle _codeRect;
        /// <summary>
        /// 证券名称
        /// </summary>
        private Rectangle _nameRect;
        /// <summary>
        /// 自选股
        /// </summary>
        private Rectangle _userSecurityRect;
        /// <summary>
        /// 现价
        /// </summary>
        private Rectangle _priceRect;
        /// <summary>
        /// 涨跌
        /// </summary>
        private Rectangle _diffRect;
        /// <summary>
        /// 涨跌幅
        /// </summary>
        private Rectangle _diffRangeRect;
        /// <summary>
        /// 标记
        /// </summary>
        private Rectangle _tipImgRect;
        /// <summary>
        /// 价格宽度
        /// </summary>
        private readonly int _priceWidth;
        /// <summary>
        /// 自选图片
        /// </summary>
        private Image _userSecurityImage;
        /// <summary>
        /// 上箭头图片
        /// </summary>
        private Image _leftArrowImage;
        /// <summary>
        /// 下箭头图片
        /// </summary>
        private Image _rightArrowImage;
        /// <summary>
        /// 板块服务
        /// </summary>
        private IBlockService _blockService;

        /// <summary>
        /// 弹出提示
        /// </summary>
        private PopupInfoTipHost _popupInfoTipHost;
        /// <summary>
        /// 提示界面
        /// </summary>
        private UCInfoTip _ucInfoTip;

        /// <summary>
        /// 名称的宽度
        /// </summary>
        private int _widthName;
        /// <summary>
        /// 代码的宽度
        /// </summary>
        private int _widthCode;
        /// <summary>
        /// 代码字符串
        /// </summary>
        private string _codeStr;
        /// <summary>
        /// 名称字符串
        /// </summary>
        private string _nameStr;

        /// <summary>
        /// 宽度发生变化
        /// </summary>
        public event EventHandler TotalWidthChanged;
        /// <summary>
        /// 总宽度
        /// </summary>
        private int _totalWidth;
        /// <summary>
        /// 总宽度
        /// </summary>
        public int TotalWidth
        {
            get
            {
                return _totalWidth;
            }
            set
            {
                // TotalWidthChanged is raised only when the value actually changes, so relayouts
                // that land on the same width stay silent.
                if (_totalWidth != value)
                {
                    _totalWidth = value;
                    if (TotalWidthChanged != null)
                    {
                        TotalWidthChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// 默认构造
        /// </summary>
        public StockName()
        {
            // The handler attached here is detached again in Dispose.
            _blockService = ServiceHelper.GetService<IBlockService>();
            _blockService.OnBlockElementUpdated += BlockServiceOnBlockElementUpdated;
            // The favourite image has to be set before any layout, because SetRectangle takes the
            // favourite rectangle's size from it.
            SetUserSecurityImage();
            // These starting widths match the caps that LayOut applies to measured text.
            _widthName = 450;
            _widthCode = 150;
            // The price column width is a DPI-scaled 130, fixed for the control's lifetime.
            _priceWidth = QuoteFontManager.Caculate_Dpi_PX(130);
        }

        /// <summary>
        /// 接收到板块成员发生变化时的消息
        /// </summary>
        /// <param name="blockCd">板块代码</param>
        /// <param name="lstUpdCodes">更新的代码</param>
        /// <param name="lstDelCodes">删除的代码</param>
        private void BlockServiceOnBlockElementUpdated(string blockCd, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Any block update triggers a refresh. The changed codes are not inspected, since only
            // the current security's favourite state matters here.
            SetUserSecurityImage();
            InvalidateRegion(this);
        }

        /// <summary>
        /// 大小改变
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Layout waits until OnCodeChanged has supplied both strings and the market is known.
            // Before that, a resize only moves the tag icon.
            if (Market != MarketType.Null && _codeStr != null      //证券代码字符串
                && _nameStr != null)            //证券名称字符串
            {
                // When the client rectangle's left edge is at 0 or less, the existing rectangles
                // are kept.
                if (ClientRectangle.Left > 0)
                {
                    LayOut();
                }
            }
            // The tag icon is a DPI-scaled 11-pixel square at a fixed offset of 323 from the
            // client's left edge. It is placed independently of the right-to-left layout.
            var size = QuoteFontManager.Caculate_Dpi_PX(11);
            _tipImgRect = new Rectangle(ClientRectangle.X + 323, ClientRectangle.Y, size, size);
        }

        /// <summary>
        /// 布局
        /// </summary>
        private void LayOut()
        {
            // The text is measured with the same fonts DrawCodeAndName uses, YhFont20 for the name
            // and YhFont17 for the code, so each rectangle fits its text.
            _widthName = (int)Math.Ceiling(QuoteFontManager.GraphicsMeasure.MeasureString(_nameStr, QuoteFontManager.CurrentQuoteFont.YhFont20).Width);
            _widthCode = (int)Math.Ceiling(QuoteFontManager.GraphicsMeasure.MeasureString(_codeStr, QuoteFontManager.CurrentQuoteFont.YhFont17).Width);
            // If either string measures zero wide, the rectangles from the previous layout stay in
            // place.
            if (_widthCode == 0 || _widthName == 0)
            {
                return;
            }
            // Widths over the cap snap to the default. For example, a code measuring 149 becomes
            // 150, while 148 is kept.
            if (_widthCode > 148)
            {
                _widthCode = 150;
            }
            if (_widthName > 448)
            {
                _widthName = 450;
            }
            // For these markets the columns have minimum widths: the code is at least 92 and the
            // name at least 125.
            if (Market == MarketType.SHALev1 || Market == MarketType.SZALev1 || Market == MarketType.qh || Market == MarketType.HK || Market == MarketType.SHBLev1 || Market == MarketType.SZBLev1 || Market == MarketType.HKEquity ||
                Market == MarketType.HKII || Market == MarketType.SHINDEX || Market == MarketType.SZINDEX || Market == MarketType.HKCBBC || Market == MarketType.HKWarrant || Market == MarketType.HKIndex)
            {
                if (_widthCode < 92)
                {
                    _widthCode = 92;
                }
                if (_widthName < 125)
                {
                    _widthName = 125;
                }
            }

            // size0 is a wide single column, size1 is a larger overlap, and size2 is the default
            // width of both figure columns.
            int size0 = QuoteFontManager.Caculate_Dpi_PX(120);
            int size1 = QuoteFontManager.Caculate_Dpi_PX(40);
            int size2 = QuoteFontManager.Caculate_Dpi_PX(76);

            // Fund-style markets get only the change-range column, and money funds get only the
            // change column. Rate markets get both at size0 with a size1 overlap, and all other
            // markets get both at size2. The Null market leaves the layout untouched.
            switch (Market)
            {
                case MarketType.海外指数__境内:
                case MarketType.QH_TZXHG:
                case MarketType.股票型基金:
                case MarketType.债券型基金:
                case MarketType.混合型基金:
                    SetRectangle(0, size0, size1);
                    break;
                case MarketType.货币基金:
                case MarketType.场外货币基金:
                    SetRectangle(size0, 0, size1);
                    break;
                case MarketType.债券质押式报价回购:
                case MarketType.SGE_PT:
                case MarketType.SGE_G:
                case MarketType.SGE_AGT:
                case MarketType.SGE_AG:
                case MarketType.SGE_WG:
                case MarketType.SGE_IG:
                case MarketType.SGE_TD:
                    SetRectangle(size0, size0, size1);
                    break;
                case MarketType.Null:
                    break;
                default:
                    SetRectangle(size2, size2);
                    break;
            }
        }
        /// <summary>
        /// 布局现价、涨跌、涨跌幅的范围
        /// </summary>
        /// <param name="widthDiff">涨跌范围的宽度</param>
        /// <param name="widthDiffrange">涨跌幅范围的宽度</param>
        /// <param name="overlapWidth">重叠宽度</param>
        private void SetRectangle(int widthDiff, int widthDiffrange, int overlapWidth = 2)
        {
            // With one column in use, it fills the full height at the right edge. The price column
            // sits to its left and extends overlapWidth pixels into it.
            if (widthDiff == 0 && widthDiffrange != 0)
            {
                _diffRangeRect = new Rectangle(ClientRectangle.Right - widthDiffrange, ClientRectangle.Y + 2, widthDiffrange, ClientRectangle.Height - 2);
                _priceRect = new Rectangle(_diffRangeRect.Left + overlapWidth - _priceWidth, ClientRectangle.Y + 2, _priceWidth, ClientRectangle.Height - 2);
            }
            else if (widthDiff != 0 && widthDiffrange == 0)
            {
                _diffRect = new Rectangle(ClientRectangle.Right - widthDiff, ClientRectangle.Y + 2, widthDiff, ClientRectangle.Height - 2);
                _priceRect = new Rectangle(_diffRect.Left + overlapWidth - _priceWidth, ClientRectangle.Y + 2, _priceWidth, ClientRectangle.Height - 2);
            }
            else if (widthDiff * widthDiffrange != 0)
            {
                _diffRect = new Rectangle(ClientRectangle.Right - widthDiff, ClientRectangle.Y + 2, widthDiff, ClientRectangle.Height / 2);
                _diffRangeRect = new Rectangle(ClientRectangle.Right - widthDiffrange, ClientRectangle.Y + ClientRectangle.Height / 2, widthDiffrange, ClientRectangle.Height / 2);
                _priceRect = new Rectangle(_diffRect.Left + overlapWidth - _priceWidth, ClientRectangle.Y + 2, _priceWidth, ClientRectangle.Height - 2);
            }
            else
            {
                // When both widths are zero, the method returns before TotalWidth is touched.
                return;
            }
            // The rest of the row is laid out leftwards from the price. The right arrow sits 10
            // pixels left of it, the name 16 pixels further left, and the code directly left of
            // the name. The left arrow is 26 pixels left of the code, and the favourite icon 80
            // pixels left of the left arrow. Both arrows are 8 by 15 and vertically centred.
            _rightArrowRect = new Rectangle(_priceRect.Left - 10, ClientRectangle.Y + ClientRectangle.Height / 2 - 8, 8, 15);
            _nameRect = new Rectangle(_rightArrowRect.Left - 16 - _widthName, ClientRectangle.Y + 2, _widthName, ClientRectangle.Height - 2);
            _codeRect = new Rectangle(_nameRect.Left - _widthCode, ClientRectangle.Y + 2, _widthCode, ClientRectangle.Height - 2);
            _leftArrowRect = new Rectangle(_codeRect.Left - 26, ClientRectangle.Y + ClientRectangle.Height / 2 - 8, 8, 15);
            _userSecurityRect = new Rectangle(_leftArrowRect.Left - 80, ClientRectangle.Y + ClientRectangle.Height / 2 - 11, _userSecurityImage.Width, _userSecurityImage.Height);
            // The total adds the column widths to the fixed gaps 80, 16, 26 and 10. Only one
            // figure column is counted, because stacked columns share a width. Example: 76 + 130 +
            // 125 + 92 + 132 = 555.
            TotalWidth = (widthDiff == 0 ? _diffRangeRect.Width : _diffRect.Width) + _priceRect.Width + _nameRect.Width + _codeRect.Width + 80 + 16 + 26 + 10;
        }
        /// <summary>
        /// 用户是否已经曾添加过自选股/是否自选股
        /// </summary>
        private bool IsUserSecurity
        {
            get
            {
                // A Code of 0 means no security is shown, so Dc is not queried.
                if (Code == 0)
                {
                    return false;
                }
                return Dc.GetFieldDataBoolean(Code, FieldIndex.Quote_UserSecurity);
            }
        }
        /// <summary>
        /// 是否有提示文本
        /// </summary>
        private bool HasTipText
        {
            get
            {
                if (Code == 0)
                {
                    return false;
                }
                // Any non-empty OwnerTag counts as a text tag.
                var tipContent = Dc.GetFieldDataString(Code, FieldIndex.OwnerTag);
                if (!String.IsNullOrEmpty(tipContent))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 是否有提示数字
        /// </summary>
        private bool HasTipNum
        {
            get
            {
                if (Code == 0)
                {
                    return false;
                }
                // Only a positive Flag counts as a numeric tag.
                var tip = Dc.GetFieldDataInt32(Code, FieldIndex.Flag);
                if (tip > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 设置自选股图片
        /// </summary>
        private void SetUserSecurityImage()
        {
            // An existing favourite shows the remove image, and any other security shows the add
            // image.
            _userSecurityImage = IsUserSecurity ? Dc.TopBannerRemoveUserStock : Dc.TopBannerAddUserStock;
        }
        /// <summary>
        /// 返回左箭头图片
        /// </summary>
        private Image LftArrowImage
        {
            get
            {
                // The arrow images are loaded the first time they are read and cached in the
                // fields until a handler replaces them.
                return _leftArrowImage ?? (_leftArrowImage = Dc.TopBannerLeftArrow);
            }
        }
        /// <summary>
        /// 返回右箭头图片
        /// </summary>
        private Image RightArrowImage
        {
            get
            {
                return _rightArrowImage ?? (_rightArrowImage = Dc.TopBannerRightArrow);
            }
        }
        /// <summary>
        /// 代码发生变化
        /// </summary>
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            //重新设置自选图片
            SetUserSecurityImage();
            // Resetting the arrows clears any hover or pressed image left over from the previous
            // security.
            _leftArrowImage = Dc.TopBannerLeftArrow;
            _rightArrowImage = Dc.TopBannerRightArrow;
            _nameStr = Dc.GetFieldDataString(Code, FieldIndex.Quote_Name);
            _codeStr = Dc.GetFieldDataString(Code, FieldIndex.SecurityCode);
            // LayOut runs after both strings are set, because it measures them.
            LayOut();
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graphics">画板</param>
        public override void DrawBackground(Graphics graphics)
        {
            // Nothing is painted, not even the background, while no security is shown.
            if (Code == 0)
            {
                return;
            }
            //代码、名称、自选股
            DrawCodeAndName(graphics);
            // This grouping mirrors LayOut, so each format only draws into the rectangles
            // SetRectangle sized for that market.
            switch (Market)
            {
                case MarketType.货币基金:
                case MarketType.场外货币基金:
                    DrawMonetaryFund(graphics);
                    break;
                case MarketType.海外指数__境内:
                case MarketType.QH_TZXHG:
                case MarketType.股票型基金:
                case MarketType.债券型基金:
                case MarketType.混合型基金:
                    DrawNonMonetaryFund(graphics);
                    break;
                case MarketType.债券质押式报价回购:
                case MarketType.SGE_PT:
                case MarketType.SGE_G:
                case MarketType.SGE_AGT:
                case MarketType.SGE_AG:
                case MarketType.SGE_WG:
                case MarketType.SGE_IG:
                case MarketType.SGE_TD:
                    DrawRate(graphics);
                    break;
                default:
                    DrawNormal(graphics);
                    break;
            }
            //标记
            #region
            if (HasTipText)
            {
                graphics.DrawImage(Dc.StockTag_Text_Image, _tipImgRect);
                return;
            }
            if (HasTipNum)
            {
                // The flag value is cast to StockTag to pick the icon for this security.
                var tag = (StockTag)Dc.GetFieldDataInt32(Code, FieldIndex.Flag);
                graphics.DrawImage(Dc.GetStockFlagImage(Code, tag), _tipImgRect);
                return;
            }
            #endregion
        }
        /// <summary>
        /// 绘制代码、名称和自选股
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawCodeAndName(Graphics graphics)
        {
            // The whole client area is filled first, so earlier frames do not show through the
            // text.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            graphics.DrawImage(RightArrowImage, _rightArrowRect);
            graphics.DrawString(_nameStr, QuoteFontManager.CurrentQuoteFont.YhFont20, QuoteDrawService.BrushColorName, _nameRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString(_codeStr, QuoteFontManager.CurrentQuoteFont.YhFont17, QuoteDrawService.BrushColorCode, _codeRect, QuoteDrawService.StringFormat_VCenter_HCenter);
            graphics.DrawImage(LftArrowImage, _leftArrowRect);
            graphics.DrawImage(_userSecurityImage, _userSecurityRect);
        }
        /// <summary>
        /// 绘制通用格式
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawNormal(Graphics graphics)
        {
            string priceStr = string.Empty;
            SolidBrush color = QuoteDrawService.BrushColorNormal;
            // The initial string and brush are replaced by the out values. Prices longer than six
            // characters are drawn with YhFont20 instead of YhFont24 so they fit the price column.
            ReadFieldInfo.GetFieldInfo(Code, "Now", out priceStr, out color);
            //现价
            graphics.DrawString(priceStr, priceStr.Length > 6 ? QuoteFontManager.CurrentQuoteFont.YhFont20 : QuoteFontManager.CurrentQuoteFont.YhFont24, color, _priceRect, QuoteDrawService.StringFormat_VCenter_HCenter);
            //涨跌
            ReadFieldInfo.GetFieldInfo(Code, "DifferenceDetail", out priceStr, out color);
            // The normal format left-aligns the change figures. DrawRate draws the same fields
            // right-aligned.
            graphics.DrawString(priceStr, QuoteFontManager.CurrentQuoteFont.YhFont13, color, _diffRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            //涨跌幅
            ReadFieldInfo.GetFieldInfo(Code, "DifferRangeDetail", out priceStr, out color);
            graphics.DrawString(priceStr, QuoteFontManager.CurrentQuoteFont.YhFont13, color, _diffRangeRect, QuoteDrawService.StringFormat_VCenter_HLeft);
        }
        /// <summary>
        /// 绘制利率格式
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawRate(Graphics graphics)
        {
            string priceStr = string.Empty;
            SolidBrush color = QuoteDrawService.BrushColorNormal;
            ReadFieldInfo.GetFieldInfo(Code, "Now", out priceStr, out color);
            //现价
            graphics.DrawString(priceStr, priceStr.Length > 6 ? QuoteFontManager.CurrentQuoteFont.YhFont20 : QuoteFontManager.CurrentQuoteFont.YhFont24, color, _priceRect, QuoteDrawService.StringFormat_VCenter_HCenter);
            //涨跌
            ReadFieldInfo.GetFieldInfo(Code, "DifferenceDetail", out priceStr, out color);
            graphics.DrawString(priceStr, QuoteFontManager.CurrentQuoteFont.YhFont13, color, _diffRect, QuoteDrawService.StringFormat_VCenter_HRight);
            //涨跌幅
            ReadFieldInfo.GetFieldInfo(Code, "DifferRangeDetail", out priceStr, out color);
            graphics.DrawString(priceStr, QuoteFontManager.CurrentQuoteFont.YhFont13, color, _diffRangeRect, QuoteDrawService.StringFormat_VCenter_HRight);
        }
        /// <summary>
        /// 绘制货币基金
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawMonetaryFund(Graphics graphics)
        {
            string priceStr = string.Empty;
            SolidBrush color = QuoteDrawService.BrushColorNormal;
            //万份收益
            ReadFieldInfo.GetFieldInfo(Code, "FundIncome10K", out priceStr, out color);
            // Money funds draw two figures, both in the small centred font: one in the price
            // rectangle and one in the change rectangle, which LayOut created for this market.
            graphics.DrawString(priceStr, QuoteFontManager.CurrentQuoteFont.YhFont13, color, _priceRect, QuoteDrawService.StringFormat_VCenter_HCenter);
            //年化7日收益率
            ReadFieldInfo.GetFieldInfo(Code, "FundIncomeYear7DDetail", out priceStr, out color);
            graphics.DrawString(priceStr, QuoteFontManager.CurrentQuoteFont.YhFont13, color, _diffRect, QuoteDrawService.StringFormat_VCenter_HCenter);
        }
        /// <summary>
        /// 绘制非货币式基金
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawNonMonetaryFund(Graphics graphics)
        {
            string priceStr = string.Empty;
            SolidBrush color = QuoteDrawService.BrushColorNormal;
            //净值
            ReadFieldInfo.GetFieldInfo(Code, "FundPernav", out priceStr, out color);
            graphics.DrawString(priceStr, QuoteFontManager.CurrentQuoteFont.YhFont13, color, _priceRect, QuoteDrawService.StringFormat_VCenter_HCenter);
            //涨跌幅
            ReadFieldInfo.GetFieldInfo(Code, "FundDecZdf", out priceStr, out color);
            graphics.DrawString(priceStr, QuoteFontManager.CurrentQuoteFont.YhFont13, color, _diffRangeRect, QuoteDrawService.StringFormat_VCenter_HCenter);
        }
        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            // A press swaps in the pressed image for whichever button is under the pointer, and
            // the region is repainted.
            if (_userSecurityRect.Contains(e.Location))
            {
                _userSecurityImage = IsUserSecurity ? Dc.TopBannerRemoveUserStockMouseDown : Dc.TopBannerAddUserStockMouseDown;
            }

            if (_leftArrowRect.Contains(e.Location))
            {
                _leftArrowImage = Dc.TopBannerLeftArrowMouseDown;
            }
            if (_rightArrowRect.Contains(e.Location))
            {
                _rightArrowImage = Dc.TopBannerRightArrowMouseDown;
            }
            InvalidateRegion(this);
        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // includeCnt counts the buttons under the pointer and decides between the hand cursor
            // and the default cursor.
            int includeCnt = 0;
            //自选股
            if (_userSecurityRect.Contains(e.Location))
            {
                _userSecurityImage = IsUserSecurity ? Dc.TopBannerRemoveUserStockMouseOn : Dc.TopBannerAddUserStockMouseOn;
                includeCnt++;
            }
            else
            {
                // Outside the favourite icon, the image falls back to the one that reflects the
                // current favourite state.
                SetUserSecurityImage();
            }
            //左箭头
            if (_leftArrowRect.Contains(e.Location))
            {
                _leftArrowImage = Dc.TopBannerLeftArrowMouseOn;
                includeCnt++;
            }
            else
            {
                _leftArrowImage = Dc.TopBannerLeftArrow;
            }
            //右箭头
            if (_rightArrowRect.Contains(e.Location))
            {
                _rightArrowImage = Dc.TopBannerRightArrowMouseOn;
                includeCnt++;
            }
            else
            {
                _rightArrowImage = Dc.TopBannerRightArrow;
            }
            ParentControl.Cursor = includeCnt > 0 ? Cursors.Hand : Cursors.Default;
            //提示
            if (_tipImgRect.Contains(e.Location) && HasTipText)
            {
                CreateTip();
                var stockName = Dc.GetFieldDataString(Code, FieldIndex.Quote_Name);
                var tipContent = Dc.GetFieldDataString(Code, FieldIndex.OwnerTag);
                _ucInfoTip.TipName = stockName;
                _ucInfoTip.TipContent = tipContent;
                _popupInfoTipHost.Show(ParentControl, e.X + 5, e.Y + 5);
            }
            // The region is repainted on every move so hover images follow the pointer.
            InvalidateRegion(this);
        }
        /// <summary>
        /// 鼠标点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
            //自选股
            if (_userSecurityRect.Contains(e.Location))
            {
                // The favourite toggle works on the list "0.U". Removal always switches the image,
                // but adding switches it only when AddUserSecurity returns true.
                if (IsUserSecurity)
                {
                    Dc.DeleteUserSecurity("0.U", Code);
                    _userSecurityImage = Dc.TopBannerAddUserStock;
                    InvalidateRegion(this);
                }
                else
                {
                    if (Dc.AddUserSecurity("0.U", Code))
                    {
                        _userSecurityImage = Dc.TopBannerRemoveUserStock;
                        InvalidateRegion(this);
                    }
                }
            }
            //上箭头
            if (_leftArrowRect.Contains(e.Location) && ParentControl is CtrlQuoteStock)
            {
                ((CtrlQuoteStock)ParentControl).GotoNext(true, false);
                // The left arrow passes false as the second argument to GotoNext, and the right
                // arrow passes true. Both act only when the parent is a CtrlQuoteStock.
                InvalidateRegion(this);
            }
            //下箭头
            if (_rightArrowRect.Contains(e.Location) && ParentControl is CtrlQuoteStock)
            {
                ((CtrlQuoteStock)ParentControl).GotoNext(true, true);
                InvalidateRegion(this);
            }
        }
        /// <summary>
        /// 鼠标移出
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            // The tip popup is closed only if it exists and is showing.
            if (_popupInfoTipHost != null && _popupInfoTipHost.Visible)
            {
                _popupInfoTipHost.Close();
            }
            // Leaving the control restores the favourite image to the one for its current state.
            SetUserSecurityImage();
            InvalidateRegion(this);
        }

        /// <summary>
        /// 生成提示窗
        /// </summary>
        private void CreateTip()
        {
            // The tip control and its host are built once and reused for later hovers.
            if (_popupInfoTipHost == null)
            {
                _ucInfoTip = new UCInfoTip();
                _popupInfoTipHost = new PopupInfoTipHost(_ucInfoTip);
            }
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Dispose()
        {
            // Detaching the handler stops the block service from calling back into this control
            // after disposal.
            _blockService.OnBlockElementUpdated -= BlockServiceOnBlockElementUpdated;
            _blockService = null;
            _popupInfoTipHost = null;
            _ucInfoTip = null;
            base.Dispose();
        }
    }
}
