/*
 * Lays out the current market's menu entries as columns of two captions, one above and one below
 * the vertical middle, and turns clicks into page opens. OnMarketChanged loads the pairs from
 * Dc.TopBannerMenu and reruns OnSizeChanged, which fills each item's ContentRectangle, sets
 * VisibleIndex to the last column that fits and sets IsShowMore on overflow. Painting, hover and
 * click handling walk columns 0 to VisibleIndex only. Later columns are reached through a context
 * menu opened from the more button, whose tagged items ContextMenuClick decodes. URL templates are
 * filled from the current Code's fields at click time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using SolveZa.Base;
using LorreNor;
using System.Windows.Forms;

namespace SolveZa.TopBanner
{
    public class TopMenu : QuoteControlBase
    {
        /// <summary>
        /// Each pair forms one column; null when the current market has no menu entry.
        /// </summary>
        private List<TopBannerMenuItemPair> _itemPairs;
        /// <summary>
        /// The client area less 18 pixels at the left; columns are placed inside it.
        /// </summary>
        private Rectangle _contentRect;
        /// <summary>
        /// Position of the more button; hover and click tests read it.
        /// </summary>
        private Rectangle _moreButtonRect;
        /// <summary>
        /// Swapped between the normal and hover image by OnMouseMove.
        /// </summary>
        private Image _moreButtonImg;
        /// <summary>
        /// Created on the first click on the more button and reused, with its items rebuilt on each
        /// click.
        /// </summary>
        private ContextMenuStrip _moreMenu;

        /// <summary>
        /// Index of the last column placed inside the banner; set to -1 on a market change before
        /// layout runs.
        /// </summary>
        private int _visibleIndex;
        private int VisibleIndex
        {
            get
            {
                return _visibleIndex;
            }
            set
            {
                _visibleIndex = value;
            }
        }

        /// <summary>
        /// Set when at least one column did not fit, which makes DrawBackground paint the more
        /// button.
        /// </summary>
        private bool _isShowMore;
        private bool IsShowMore
        {
            get
            {
                return _isShowMore;
            }
            set
            {
                _isShowMore = value;
            }
        }

        public TopMenu()
            : base()
        {
            _itemPairs = new List<TopBannerMenuItemPair>();
            this._moreButtonImg = Dc.TopBannerMenuExpand;
            IsShowMore = false;
        }

        protected override void OnMarketChanged()
        {
            base.OnMarketChanged();
            // TryGetValue sets _itemPairs to null when the market has no menu, which is why every
            // handler checks for null.
            Dc.TopBannerMenu.TryGetValue(Market, out _itemPairs);
            // Reset first because layout only advances VisibleIndex as columns fit.
            VisibleIndex = -1;
            IsShowMore = false;
            // Calls the size handler directly so the new items get rectangles without an actual
            // resize.
            OnSizeChanged(EventArgs.Empty);
            InvalidateRegion(this);
        }

        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            // Only a repaint is needed: captions do not depend on the code, and URLs read the code
            // when clicked.
            InvalidateRegion(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            _contentRect = new Rectangle(this.ClientRectangle.X + 18, this.ClientRectangle.Y, this.ClientRectangle.Width - 18, this.ClientRectangle.Height);
            if (_itemPairs == null)
            {
                return;
            }
            int tmpPointX = 0;
            int tmpWidth = 0;
            for (int i = 0; i < _itemPairs.Count; i++)
            {
                // A column is as wide as the wider of its two captions.
                int maxWidth = Math.Max(_itemPairs[i].Item1.Width, _itemPairs[i].Item2.Width);
                // Example: content width 300 and column widths 100, 80, 120 place columns at 0 and
                // 111 (width plus an 11-pixel gap), leaving x at 202. Width 120 does not fit in
                // the remaining 98, so VisibleIndex is 1 and the more button goes at 202.
                if (maxWidth < _contentRect.Width - tmpPointX)
                {
                    // The upper caption ends 2 pixels above the middle and the lower one starts 2
                    // pixels below it.
                    _itemPairs[i].Item1.ContentRectangle = new Rectangle(_contentRect.X + tmpPointX, _contentRect.Y + _contentRect.Height / 2 - _itemPairs[i].Item1.Height - 2, maxWidth, _itemPairs[i].Item1.Height);
                    _itemPairs[i].Item2.ContentRectangle = new Rectangle(_contentRect.X + tmpPointX, _contentRect.Y + _contentRect.Height / 2 + 2, maxWidth, _itemPairs[i].Item2.Height);
                    tmpPointX += maxWidth + 11;
                    tmpWidth = maxWidth;
                    VisibleIndex = i;
                    IsShowMore = false;
                }
                else
                {
                    // If the remaining gap cannot hold the button image plus 18 pixels, the last
                    // placed column is hidden. tmpPointX loses only that column's width, not its
                    // gap, so the button starts 11 pixels right of where the hidden column began.
                    if (VisibleIndex >= 0 && _contentRect.Width - tmpPointX < _moreButtonImg.Width + 18)
                    {
                        VisibleIndex--;
                        tmpPointX -= tmpWidth;
                    }
                    _moreButtonRect = new Rectangle(_contentRect.X + tmpPointX, _contentRect.Y + _contentRect.Height / 2 - _moreButtonImg.Height / 2, _moreButtonImg.Width, _moreButtonImg.Height);
                    IsShowMore = true;
                    // Layout stops at the first column that does not fit; later columns get no new
                    // rectangle and are reached only through the more menu.
                    return;
                }
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            if (_itemPairs == null)
            {
                return;
            }
            // The count check guards against a VisibleIndex larger than the current list.
            for (int i = 0; i <= VisibleIndex; i++)
            {
                if (i >= _itemPairs.Count)
                {
                    return;
                }
                // A caption flagged IsSelected by hover is painted with the "on" brush.
                graphics.DrawString(_itemPairs[i].Item1.Caption, QuoteFontManager.CurrentQuoteFont.Font9, _itemPairs[i].Item1.IsSelected ? QuoteDrawService.BrushColorTopBannerMenuOn : QuoteDrawService.BrushColorTopBannerMenuNormal, _itemPairs[i].Item1.ContentRectangle, QuoteDrawService.StringFormat_VCenter_HLeft);
                graphics.DrawString(_itemPairs[i].Item2.Caption, QuoteFontManager.CurrentQuoteFont.Font9, _itemPairs[i].Item2.IsSelected ? QuoteDrawService.BrushColorTopBannerMenuOn : QuoteDrawService.BrushColorTopBannerMenuNormal, _itemPairs[i].Item2.ContentRectangle, QuoteDrawService.StringFormat_VCenter_HLeft);
            }
            if (IsShowMore)
            {
                graphics.DrawImage(_moreButtonImg, _moreButtonRect);
            }
        }

        public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            int cursorTmp = 0;
            // cursorTmp counts hits on the button or any visible caption; any hit switches to the
            // hand cursor.
            if (_moreButtonRect.Contains(e.Location))
            {
                _moreButtonImg = Dc.TopBannerMenuExpandOn;
                cursorTmp++;
            }
            else
            {
                _moreButtonImg = Dc.TopBannerMenuExpand;
            }
            for (int i = 0; i <= VisibleIndex; i++)
            {
                if (_itemPairs == null || i >= _itemPairs.Count)
                {
                    return;
                }
                Rectangle upRect = _itemPairs[i].Item1.ContentRectangle;
                if (upRect.Contains(e.Location))
                {
                    // Hover state lives on the item, and DrawBackground reads it after the
                    // invalidate below.
                    _itemPairs[i].Item1.IsSelected = true;
                    cursorTmp++;
                }
                else
                {
                    _itemPairs[i].Item1.IsSelected = false;
                }
                if (_itemPairs[i].Item2.ContentRectangle.Contains(e.Location))
                {
                    _itemPairs[i].Item2.IsSelected = true;
                    cursorTmp++;
                }
                else
                {
                    _itemPairs[i].Item2.IsSelected = false;
                }
            }
            this.ParentControl.Cursor = cursorTmp > 0 ? Cursors.Hand : Cursors.Default;
            // Repainting on every move lets the button image and caption highlights follow the
            // pointer.
            InvalidateRegion(this);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            if (_moreButtonRect.Contains(e.Location))
            {
                if (_moreMenu == null)
                {
                    _moreMenu = new ContextMenuStrip();
                }
                // Each pair after VisibleIndex becomes two items tagged "A" or "B" plus its index,
                // such as "B12" for the lower caption of pair 12; ContextMenuClick decodes the
                // tag.
                _moreMenu.Items.Clear();
                for (int i = VisibleIndex + 1; _itemPairs != null && i < _itemPairs.Count; i++)
                {
                    ToolStripMenuItem subItem1 = new ToolStripMenuItem((_itemPairs[i].Item1.Caption), null, this.ContextMenuClick);
                    subItem1.Tag = "A" + i;
                    ToolStripMenuItem subItem2 = new ToolStripMenuItem((_itemPairs[i].Item2.Caption), null, this.ContextMenuClick);
                    subItem2.Tag = "B" + i;
                    _moreMenu.Items.Add(subItem1);
                    _moreMenu.Items.Add(subItem2);
                }
                _moreMenu.Show(this.ParentControl, e.Location);
            }
            // Only visible columns are tested, and this runs even when the click was on the more
            // button.
            for (int i = 0; i <= VisibleIndex; i++)
            {
                if (_itemPairs == null || i >= _itemPairs.Count)
                {
                    return;
                }
                Rectangle upRect = _itemPairs[i].Item1.ContentRectangle;
                if (upRect.Contains(e.Location))
                {
                    // With no URL, the click only shows a message naming the caption.
                    if (string.IsNullOrEmpty(_itemPairs[i].Item1.Url))
                    {
                        MessageBox.Show("You Clicked " + _itemPairs[i].Item1.Caption);
                    }
                    else if (_itemPairs[i].Item1.Url.Contains("{0}"))
                    {
                        string tmpUrl = string.Empty;
                        // Valuation templates take the stock name as {0} and domain as {1}. Other
                        // templates take the name, but the caption equal to that literal is
                        // refilled with the stock code instead.
                        if (_itemPairs[i].Item1.Url.StartsWith("EM://Valuation?modType"))
                        {
                            tmpUrl = string.Format(_itemPairs[i].Item1.Url, Dc.GetFieldDataString(Code, FieldIndex.F1201_TOP_BANNER_STK_NAME), Dc.GetFieldDataString(Code, FieldIndex.F1202_TOP_BANNER_STK_DOMAIN));
                        }
                        else
                        {
                            tmpUrl = string.Format(_itemPairs[i].Item1.Url, Dc.GetFieldDataString(Code, FieldIndex.F1201_TOP_BANNER_STK_NAME));
                            if (_itemPairs[i].Item1.Caption.Equals("千股千评"))
                            {
                                tmpUrl = string.Format(_itemPairs[i].Item1.Url, Dc.GetFieldDataString(Code, FieldIndex.F1200_TOP_BANNER_STK_CODE));
                            }
                        }
                        _AppControlBase.OpenPage(_itemPairs[i].Item1.UrlTitle, tmpUrl, false);
                    }
                    else
                    {
                        _AppControlBase.OpenPage(_itemPairs[i].Item1.UrlTitle, _itemPairs[i].Item1.Url, false);
                    }
                }
                // The lower caption follows the same URL rules as the upper one.
                if (_itemPairs[i].Item2.ContentRectangle.Contains(e.Location))
                {
                    if (string.IsNullOrEmpty(_itemPairs[i].Item2.Url))
                    {
                        MessageBox.Show("You Clicked " + _itemPairs[i].Item2.Caption);
                    }
                    else if (_itemPairs[i].Item2.Url.Contains("{0}"))
                    {
                        string tmpUrl = string.Empty;
                        if (_itemPairs[i].Item2.Url.StartsWith("EM://Valuation?modType"))
                        {
                            tmpUrl = string.Format(_itemPairs[i].Item2.Url, Dc.GetFieldDataString(Code, FieldIndex.F1201_TOP_BANNER_STK_NAME), Dc.GetFieldDataString(Code, FieldIndex.F1202_TOP_BANNER_STK_DOMAIN));
                        }
                        else
                        {
                            tmpUrl = string.Format(_itemPairs[i].Item2.Url, Dc.GetFieldDataString(Code, FieldIndex.F1201_TOP_BANNER_STK_NAME));
                            if (_itemPairs[i].Item2.Caption.Equals("千股千评"))
                            {
                                tmpUrl = string.Format(_itemPairs[i].Item2.Url, Dc.GetFieldDataString(Code, FieldIndex.F1200_TOP_BANNER_STK_CODE));
                            }
                        }
                        _AppControlBase.OpenPage(_itemPairs[i].Item2.UrlTitle, tmpUrl, false);
                    }
                    else
                    {
                        _AppControlBase.OpenPage(_itemPairs[i].Item2.UrlTitle, _itemPairs[i].Item2.Url, false);
                    }
                }
            }
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            if (_itemPairs != null)
            {
                for (int i = 0; i < _itemPairs.Count; i++)
                {
                    // Clears every pair, hidden ones included, so no highlight remains after the
                    // pointer leaves.
                    _itemPairs[i].Item1.IsSelected = false;
                    _itemPairs[i].Item2.IsSelected = false;
                }
            }
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        /// <summary>
        /// Handles a pick from the overflow menu. As with a click in the banner, the URL is filled
        /// with the name, the name and domain for valuation links, or the code for the same
        /// special caption; an empty URL does nothing.
        /// </summary>
        public void ContextMenuClick(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)sender;
                // The letter picks the caption and the rest is the pair index, so "A3" selects
                // Item1 of pair 3 in the list as it is when the item is clicked.
                string tag = menu.Tag.ToString();
                int tagInt = Convert.ToInt32(tag.Substring(1, tag.Length - 1));
                TopBannerMenuItem tmp = null;
                if (tag.StartsWith("A"))
                {
                    tmp = _itemPairs[tagInt].Item1;
                }
                else if (tag.StartsWith("B"))
                {
                    tmp = _itemPairs[tagInt].Item2;
                }
                if (tmp != null && !string.IsNullOrEmpty(tmp.Url))
                {
                    if (tmp.Url.Contains("{0}"))
                    {
                        string tmpUrl = tmp.Url.StartsWith("EM://Valuation?modType")
                            ? string.Format(tmp.Url, Dc.GetFieldDataString(Code, FieldIndex.F1201_TOP_BANNER_STK_NAME), Dc.GetFieldDataString(Code, FieldIndex.F1202_TOP_BANNER_STK_DOMAIN))
                            : string.Format(tmp.Url, Dc.GetFieldDataString(Code, FieldIndex.F1201_TOP_BANNER_STK_NAME));
                        // This check follows either template choice, so that caption always gets a
                        // URL filled with the stock code.
                        if (tmp.Caption.Equals("千股千评"))
                        {
                            tmpUrl = string.Format(tmp.Url, Dc.GetFieldDataString(Code, FieldIndex.F1200_TOP_BANNER_STK_CODE));
                        }
                        _AppControlBase.OpenPage(tmp.UrlTitle, tmpUrl, false);
                    }
                    else
                    {
                        _AppControlBase.OpenPage(tmp.UrlTitle, tmp.Url, false);
                    }
                }
            }
        }
    }
}
