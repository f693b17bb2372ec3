/*
 * Draws a horizontal bar of sector buttons for a quote view and turns clicks on it into one
 * selected sector, reported through SectorSelected. Setting SectorBarType picks a list of buttons.
 * The list is built once per type from the SectorBarConfigManager descriptions and cached in
 * _SectorBars. ResetSectorBarStates then clears the selection and RefreshAllButtonSize lays the
 * buttons out left to right. Mouse clicks and SetSectorID both move the checked state between
 * buttons and keep _SectorID, _SectorName and _CurrentBtn in step; clicks go through
 * OnSingleButtonClicked and raise the event, while SetSectorID only updates state and repaints.
 * DrawBackground paints from the rectangles the layout pass computed, so layout must run again
 * after any change of size, type or selected name, and an optional ButtonArrowsContainer sits at
 * the right when Has_HideButton is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using LorreNor;
using SolveZa.Base;

using DalsaVexDataCore;

namespace SolveZa.SectorCtrl
{
    internal class SectorBarContainer : QuoteControlBase
    {
        private readonly string _ArrowStr = "▼";

        private SolidBrush ButEffectiveBru = QuoteDrawService.BrushColorSame;//商品名称可使用颜色
        private SolidBrush ButIneffectiveBru = QuoteDrawService.BrushCommonTextColor;//商品名称不可使用颜色
        private SolidBrush ButBGEffectiveBru = QuoteDrawService.BrushColorBackGround;//商品名称可使用背景色
        private SolidBrush ButBGIneffectiveBru = QuoteDrawService.BrushColorBackGround;//商品名称不可使用背景色
        private SolidBrush ButCheckedBru = QuoteDrawService.BrushSelectedTextColor;//按下颜色


        /// <summary>
        /// Font is used both to measure button text in RefreshAllButtonSize and to draw it, so the
        /// computed widths match the drawn text.
        /// </summary>
        private Font Font = QuoteFontManager.CurrentQuoteFont.Font9;
        private Font ArrowFont = QuoteFontManager.CurrentQuoteFont.Font7;

        private SectorBarConfigManager _SectorBarConfigManager;

        /// <summary>
        /// Button lists cached per bar type, so switching back to a type reuses the same buttons
        /// and their event handlers instead of creating new ones; Dispose releases every list held
        /// here, not only the one shown.
        /// </summary>
        private Dictionary<string, List<SectorBarButton>> _SectorBars;

        private string _sectorBarType = string.Empty;
        /// <summary>
        /// Assigning a different value rebuilds or reuses the button list and clears the selection,
        /// unless the bar was fixed by the typed constructor; then only the stored string changes
        /// and the displayed buttons stay as they were.
        /// </summary>
        public string SectorBarType
        {
            get { return _sectorBarType; }
            set
            {
                if (_sectorBarType != value)
                {
                    _sectorBarType = value;

                    //需要根据配置判断是否需要设置
                    if (!_FixedSectorBarType)
                        InitToolBar();
                }
            }
        }

        /// <summary>
        /// The list being shown; it stays null until a type with at least one description has been
        /// set, and the layout, drawing and mouse methods check for that.
        /// </summary>
        private List<SectorBarButton> _CurrentSectorBar;

        /// <summary>
        /// ID and name of the selected sector; OnSingleButtonClicked compares against _SectorID so
        /// that reselecting the same sector does nothing.
        /// </summary>
        private string _SectorID = string.Empty;
        private string _SectorName = string.Empty;

        /// <summary>
        /// Button under the last mouse-down, or the one matched by SetSectorID; a click that lands
        /// outside every button does not clear it.
        /// </summary>
        private SectorBarButton _CurrentBtn;

        private bool _Has_HideButton;
        /// <summary>
        /// Setting true adds ButContainer to Charts once and gives it this control's ParentControl;
        /// false removes it. Its rectangle is assigned only in OnSizeChanged while it is in Charts,
        /// so it gets a position at the next size change after being added.
        /// </summary>
        public bool Has_HideButton
        {
            get { return _Has_HideButton; }

            set
            {
                _Has_HideButton = value;

                if (value == true)
                {
                    if (!Charts.Contains(ButContainer))
                    {
                        ButContainer.ParentControl = ParentControl;
                        Charts.Add(ButContainer);
                    }
                }

                if (value == false)
                {
                    if (Charts.Contains(ButContainer))
                    {
                        Charts.Remove(ButContainer);
                    }
                }
            }
        }

        /// <summary>
        /// Running x offset during layout, and afterwards the total width of all laid-out buttons
        /// including the gaps between them.
        /// </summary>
        private int _SectorBarButtonsWidth;

        /// <summary>
        /// True only after the constructor that takes a type; it stops later SectorBarType changes,
        /// including those made by SetSectorID, from rebuilding the buttons.
        /// </summary>
        private bool _FixedSectorBarType;

        private ButtonArrowsContainer _butContainer;
        public ButtonArrowsContainer ButContainer
        {
            get { return _butContainer; }
            set { _butContainer = value; }
        }

        /// <summary>
        /// Leaves SectorBarType empty, so no buttons exist until the property or SetSectorID
        /// supplies a type.
        /// </summary>
        public SectorBarContainer()
        {
            _SectorBarConfigManager = SectorBarConfigManager.GetInstance();
            _SectorBars = new Dictionary<string, List<SectorBarButton>>(0);
            ButContainer = new ButtonArrowsContainer();
        }

        public SectorBarContainer(string sectorBarType)
        {
            _SectorBarConfigManager = SectorBarConfigManager.GetInstance();
            _SectorBars = new Dictionary<string, List<SectorBarButton>>(0);
            ButContainer = new ButtonArrowsContainer();
            // The type is assigned while _FixedSectorBarType is still false so that the setter
            // builds the bar once; setting the flag first would leave the bar empty.
            // QuoteMainSectorBar cannot be set before this runs, so InitToolBar filters this bar
            // with it false.
            this.SectorBarType = sectorBarType;
            _FixedSectorBarType = true;
        }

        /// <summary>
        /// An empty type does nothing and leaves the old buttons shown. A cached type is reused;
        /// otherwise the type needs a non-empty description list, from which buttons are created
        /// and cached. A type with no descriptions keeps the previous _CurrentSectorBar, yet the
        /// state is still reset.
        /// </summary>
        private void InitToolBar()
        {
            if (!string.IsNullOrEmpty(_sectorBarType))
            {
                if (_SectorBars.ContainsKey(_sectorBarType))
                {
                    _CurrentSectorBar = _SectorBars[_sectorBarType];
                }
                else if (_SectorBarConfigManager.SectorBarDesps.ContainsKey(_sectorBarType)
                    && _SectorBarConfigManager.SectorBarDesps[_sectorBarType].Count > 0)
                {
                    List<SectorBarButton> sectorBars = new List<SectorBarButton>(_SectorBarConfigManager.SectorBarDesps[_sectorBarType].Count);

                    foreach (SectorBarButtonDescription desp in _SectorBarConfigManager.SectorBarDesps[_sectorBarType])
                    {
                        //如果是报价主版面，不显示首页
                        if (!_QuoteMainSectorBar)
                            if (desp.SectorName == "首页")
                                continue;

                        // Descriptions whose SectorName is "首页" were skipped just above when
                        // QuoteMainSectorBar is false; since the list is then cached, changing
                        // QuoteMainSectorBar later does not add or remove that button for a type
                        // already built.
                        SectorBarButton sectorButton = new SectorBarButton(desp);
                        // Each button reports its own selection through this handler, which passes
                        // it to OnSingleButtonClicked.
                        sectorButton.SectorSelected += new SectorSelectedHandler(this.SectorBarButton_SectorSelected);
                        sectorBars.Add(sectorButton);
                    }
                    _SectorBars[_sectorBarType] = sectorBars;
                    _CurrentSectorBar = sectorBars;
                }

                ResetSectorBarStates();
            }
        }

        /// <summary>
        /// Clears the selection fields and each button's own state, then recomputes layout, since a
        /// bar taken from the cache may hold rectangles from an earlier size.
        /// </summary>
        private void ResetSectorBarStates()
        {
            _CurrentBtn = null;
            _SectorID = string.Empty;
            _SectorName = string.Empty;

            if (_CurrentSectorBar != null)
            {
                foreach (SectorBarButton btn in _CurrentSectorBar)
                {
                    btn.ResetSectorBarButtonStates();
                }
            }

            this.RefreshAllButtonSize();
        }

        //响应单个按钮点击
        private void SectorBarButton_SectorSelected(object sender, SectorSelectedEventArgs args)
        {
            this.OnSingleButtonClicked((SectorBarButton)sender, args);
        }

        /// <summary>
        /// A sector ID equal to the current one returns at once, so repeated clicks raise no event.
        /// Otherwise the loop leaves only the clicked button checked.
        /// </summary>
        private void OnSingleButtonClicked(SectorBarButton btnChecked, SectorSelectedEventArgs args)
        {
            if (_SectorID == args.SectorID)
                return;

            foreach (SectorBarButton btn in _CurrentSectorBar)
            {
                btn.IsChecked = (btn == btnChecked);
            }
            
            // Layout is redone only when the name changes, using each button's Text at that
            // moment; with an unchanged name the existing rectangles are kept.
            if (_SectorName != args.SectorName)
                RefreshAllButtonSize();

            _SectorID = args.SectorID;
            _SectorName = args.SectorName;
            this.InvalidateRegion(this);

            //触发事件
            if (SectorSelected != null)
            {
                // Listeners get fresh args copied from the stored fields, with the clicked button
                // as sender, after the state has been updated and a repaint requested.
                SectorSelectedEventArgs myargs = new SectorSelectedEventArgs();
                myargs.SectorID = this._SectorID;
                myargs.SectorName = this._SectorName;
                SectorSelected(btnChecked, myargs);
            }
        }

        /// <summary>
        /// Lays buttons out left to right from ClientRectangle.X, each at full height. A button is
        /// its measured text plus the arrow width plus 5 scaled pixels. One with sub-sector items
        /// takes the arrow width back out of its text area and puts an arrow area of that width
        /// right after it, and a 2 scaled pixel gap follows every button. Taking the scaled values
        /// as 18, 5 and 2 and text measuring 40: with sub items the text is at X+0, width 45, the
        /// arrow at X+45, width 18, and the next button starts at X+65. Without sub items the text
        /// is 63 wide and the next button also starts at X+65.
        /// </summary>
        private void RefreshAllButtonSize()
        {
            if (_CurrentSectorBar == null)
                return;

            _SectorBarButtonsWidth = 0;
            int arrowWidth = QuoteFontManager.Caculate_Dpi_PX(18);
            int textWidth = 0;

            for (int i = 0; i < _CurrentSectorBar.Count; i++)
            {
                int btnWidth = 0;
                btnWidth = TextRenderer.MeasureText(_CurrentSectorBar[i].Text, this.Font).Width + arrowWidth + QuoteFontManager.Caculate_Dpi_PX(5);
                textWidth = _CurrentSectorBar[i].HasSubSectorItem ? (btnWidth - arrowWidth) : btnWidth;

                _CurrentSectorBar[i].TextRectangle = new Rectangle(ClientRectangle.X + _SectorBarButtonsWidth,
                                                                    ClientRectangle.Y,
                                                                    textWidth,
                                                                    ClientRectangle.Height);

                _SectorBarButtonsWidth = textWidth + _SectorBarButtonsWidth;

                if (_CurrentSectorBar[i].HasSubSectorItem)
                {
                    _CurrentSectorBar[i].ArrowRectangle = new Rectangle(ClientRectangle.X + _SectorBarButtonsWidth,
                                                                        ClientRectangle.Y,
                                                                        arrowWidth,
                                                                        ClientRectangle.Height);

                    _SectorBarButtonsWidth = arrowWidth + _SectorBarButtonsWidth;
                }

                _SectorBarButtonsWidth = _SectorBarButtonsWidth + QuoteFontManager.Caculate_Dpi_PX(2);
            }
        }

        /// <summary>
        /// Read by InitToolBar only when a type's buttons are first built.
        /// </summary>
        private bool _QuoteMainSectorBar;
        public bool QuoteMainSectorBar
        {
            get { return _QuoteMainSectorBar; }
            set { _QuoteMainSectorBar = value; }
        }

        #region " 事件 "

        /// <summary>
        /// Raised only from OnSingleButtonClicked; SetSectorID changes the selection without
        /// raising it.
        /// </summary>
        public event SectorSelectedHandler SectorSelected;

        #endregion

        #region " 绘图、鼠标响应，以及相关的辅助代码 "

        /// <summary>
        /// Layout runs before the hide button is placed and before the repaint, so drawing uses
        /// rectangles for the new size. The hide button gets a 44 by 15 scaled pixel box whose
        /// right edge is 2 scaled pixels inside the bar and whose top is 1 below it.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            RefreshAllButtonSize();

            if (Charts.Contains(ButContainer))
                ButContainer.ClientRectangle = new Rectangle(ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(46),
                                                        ClientRectangle.Top + QuoteFontManager.Caculate_Dpi_PX(1),
                                                        QuoteFontManager.Caculate_Dpi_PX(44), QuoteFontManager.Caculate_Dpi_PX(15));

            if (ClientRectangle.Width > 0)
                this.InvalidateRegion(this);
        }

        /// <summary>
        /// Zero width or height draws nothing. The order is base fill, vertical gradient, top
        /// highlight, each button, the bottom line, and finally the hide button, so the hide button
        /// lies above the bar.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            if (ClientRectangle.Height == 0 || ClientRectangle.Width == 0)
                return;

            // The base fill is one scaled pixel wider and taller than the client area.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround,
                new Rectangle(ClientRectangle.X, ClientRectangle.Y,
                                ClientRectangle.Width + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Height + QuoteFontManager.Caculate_Dpi_PX(1)));

            //填充灰色渐进背景颜色
            using (LinearGradientBrush grayBackColorBrush = new LinearGradientBrush(ClientRectangle,
               ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor,
              ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, 90F))
            {
                graphics.FillRectangle(grayBackColorBrush, ClientRectangle);
            }
            // 绘制上侧线
            graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor,
                                        ClientRectangle.Left, 
                                        ClientRectangle.Top,
                                        ClientRectangle.Right,
                                        ClientRectangle.Top);

            if (_CurrentSectorBar != null)
            {
                
                foreach (SectorBarButton btn in _CurrentSectorBar)
                {
                    SolidBrush currentBru = ButIneffectiveBru;

                    if (btn.IsChecked)
                    {
                        // A checked button gets the selected gradient and a border. The first
                        // button's left and top lines start at its own Left, while later buttons
                        // start one scaled pixel further left.
                        using (LinearGradientBrush grayBackColorBrush = new LinearGradientBrush(btn.ButtonRectangle,
                                                                                ColorThemeManager.CurrentColorTheme.SelectedButtonBeginColor,
                                                                                ColorThemeManager.CurrentColorTheme.SelectedButtonEndColor, 90F))
                        {
                            graphics.FillRectangle(grayBackColorBrush, btn.ButtonRectangle);
                        }

                        //  绘制左侧线
                        if (btn != _CurrentSectorBar[0])
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor,
                                                            btn.ButtonRectangle.Left - QuoteFontManager.Caculate_Dpi_PX(1),
                                                            btn.ButtonRectangle.Top,
                                                            btn.ButtonRectangle.Left - QuoteFontManager.Caculate_Dpi_PX(1),
                                                            btn.ButtonRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(2));
                        else
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor,
                                                            btn.ButtonRectangle.Left,
                                                            btn.ButtonRectangle.Top,
                                                            btn.ButtonRectangle.Left,
                                                            btn.ButtonRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(2));
                        //  绘制右侧线
                        graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor,
                                                        btn.ButtonRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(3),
                                                        btn.ButtonRectangle.Top,
                                                        btn.ButtonRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(3),
                                                        btn.ButtonRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));

                        // 绘制上侧线
                        if (btn != _CurrentSectorBar[0])
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonUpHighLightColor,
                                                            btn.ButtonRectangle.Left - QuoteFontManager.Caculate_Dpi_PX(1),
                                                            btn.ButtonRectangle.Top,
                                                            btn.ButtonRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(1),
                                                            btn.ButtonRectangle.Top);
                        else
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonUpHighLightColor,
                                                            btn.ButtonRectangle.Left,
                                                            btn.ButtonRectangle.Top,
                                                            btn.ButtonRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(1),
                                                            btn.ButtonRectangle.Top);
                        //  绘制下侧线
                        graphics.DrawLine(QuoteDrawService.PenSelectedButtonDownLineColor,
                                                        btn.ButtonRectangle.Left,
                                                        btn.ButtonRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(1),
                                                        btn.ButtonRectangle.Right,
                                                        btn.ButtonRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));

                        //  绘制文字
                        Rectangle tempRectangle = new Rectangle(btn.TextRectangle.X,
                                                                btn.TextRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(2),
                                                                btn.TextRectangle.Width,
                                                                btn.TextRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(2));
                        // Text sits 2 scaled pixels lower than its layout rectangle and is
                        // right-aligned against the arrow when there are sub items, centred
                        // otherwise. It is drawn first in the shadow brush, offset one scaled
                        // pixel right and down, then in ButCheckedBru on top.
                        if (btn.HasSubSectorItem)
                        {
                            Rectangle tempRectangleshad = new Rectangle(tempRectangle.Left + QuoteFontManager.Caculate_Dpi_PX(1),
                                                            tempRectangle.Top + QuoteFontManager.Caculate_Dpi_PX(1),
                                                            tempRectangle.Width,
                                                            tempRectangle.Height);

                            graphics.DrawString
                                (
                                    btn.Text, Font, QuoteDrawService.BrushSelectedTextShadowColor, tempRectangleshad, QuoteDrawService.StringFormat_VCenter_HRight
                                );
                            graphics.DrawString
                            (
                                btn.Text, Font, ButCheckedBru,
                                tempRectangle,
                                QuoteDrawService.StringFormat_VCenter_HRight
                            );
                            // The arrow is a downward triangle 8 scaled pixels wide and 4 high,
                            // starting near the left of ArrowRectangle just above its middle. The
                            // shadow copy starts one scaled pixel right of and one below the main
                            // triangle drawn after it.
                            Point[] triPoints = new Point[3];
                            triPoints[0].X = btn.ArrowRectangle.X + QuoteFontManager.Caculate_Dpi_PX(3);
                            triPoints[0].Y = btn.ArrowRectangle.Y + btn.ArrowRectangle.Height / 2 - QuoteFontManager.Caculate_Dpi_PX(1);
                            triPoints[1].X = triPoints[0].X + QuoteFontManager.Caculate_Dpi_PX(4);
                            triPoints[1].Y = triPoints[0].Y + QuoteFontManager.Caculate_Dpi_PX(4);
                            triPoints[2].X = triPoints[0].X + QuoteFontManager.Caculate_Dpi_PX(8);
                            triPoints[2].Y = triPoints[0].Y;

                            graphics.FillPolygon(
                                        QuoteDrawService.BrushSelectedTextShadowColor,
                                            triPoints);

                            triPoints = new Point[3];
                            triPoints[0].X = btn.ArrowRectangle.X + QuoteFontManager.Caculate_Dpi_PX(2);
                            triPoints[0].Y = btn.ArrowRectangle.Y + btn.ArrowRectangle.Height / 2 - QuoteFontManager.Caculate_Dpi_PX(2);
                            triPoints[1].X = triPoints[0].X + QuoteFontManager.Caculate_Dpi_PX(4);
                            triPoints[1].Y = triPoints[0].Y + QuoteFontManager.Caculate_Dpi_PX(4);
                            triPoints[2].X = triPoints[0].X + QuoteFontManager.Caculate_Dpi_PX(8);
                            triPoints[2].Y = triPoints[0].Y;
                            graphics.FillPolygon(
                                        QuoteDrawService.BrushButtonTriangleSelectedColor,
                                            triPoints);
                        }
                        else
                        {

                            Rectangle tempRectangleshad = new Rectangle(tempRectangle.Left + QuoteFontManager.Caculate_Dpi_PX(1),
                                                          tempRectangle.Top + QuoteFontManager.Caculate_Dpi_PX(1),
                                                          tempRectangle.Width,
                                                          tempRectangle.Height);

                            graphics.DrawString
                                (
                                    btn.Text, Font, QuoteDrawService.BrushSelectedTextShadowColor, tempRectangleshad, QuoteDrawService.StringFormat_VCenter_HCenter
                                );
                            graphics.DrawString
                            (
                                btn.Text, Font, ButCheckedBru,
                                tempRectangle,
                                QuoteDrawService.StringFormat_VCenter_HCenter
                            );
                        }
                        
                    }
                    else
                    {
                        //  绘制文字
                        Rectangle tempRectangle = new Rectangle(btn.TextRectangle.X,
                                                                btn.TextRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(2),
                                                                btn.TextRectangle.Width,
                                                                btn.TextRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(2));

                        // Unchecked buttons draw without a shadow: text in ButIneffectiveBru and
                        // the arrow in the normal triangle brush, at the same spot as the checked
                        // main triangle.
                        if (btn.HasSubSectorItem)
                        {
                            graphics.DrawString(btn.Text, Font,
                                btn.IsChecked ? ButCheckedBru : currentBru,
                                tempRectangle, QuoteDrawService.StringFormat_VCenter_HRight);

                            Point[] triPoints = new Point[3];
                            triPoints[0].X = btn.ArrowRectangle.X + QuoteFontManager.Caculate_Dpi_PX(2);
                            triPoints[0].Y = btn.ArrowRectangle.Y + btn.ArrowRectangle.Height / 2 - QuoteFontManager.Caculate_Dpi_PX(2);
                            triPoints[1].X = triPoints[0].X + QuoteFontManager.Caculate_Dpi_PX(4);
                            triPoints[1].Y = triPoints[0].Y + QuoteFontManager.Caculate_Dpi_PX(4);
                            triPoints[2].X = triPoints[0].X + QuoteFontManager.Caculate_Dpi_PX(8);
                            triPoints[2].Y = triPoints[0].Y;
                            graphics.FillPolygon(
                                        QuoteDrawService.BrushButtonTriangleNormalColor,
                                            triPoints);
                        }
                        else
                        {
                            graphics.DrawString(btn.Text, Font,
                                    btn.IsChecked ? ButCheckedBru : currentBru,
                                    tempRectangle, QuoteDrawService.StringFormat_VCenter_HCenter);
                        }

                    }

                    // Every button, checked or not, ends with two separator lines on its last two
                    // pixel columns; these offsets are plain pixels and do not go through
                    // Caculate_Dpi_PX.
                    graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1,
                                    btn.ButtonRectangle.Right - 2,
                                    btn.ButtonRectangle.Top,
                                    btn.ButtonRectangle.Right - 2,
                                    btn.ButtonRectangle.Bottom - 1);
                    graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2,
                                                btn.ButtonRectangle.Right - 1,
                                                btn.ButtonRectangle.Top,
                                                btn.ButtonRectangle.Right - 1,
                                                btn.ButtonRectangle.Bottom - 1);
                }
            }

            //绘制底部线
            
            graphics.DrawLine(QuoteDrawService.PenCommonButtonDownLineColor, ClientRectangle.Left,
                                                ClientRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(1),
                                                ClientRectangle.Right,
                                                ClientRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
            if (_Has_HideButton)
                ButContainer.DrawBackground(graphics);

        }

        /// <summary>
        /// The hand cursor shows over an unchecked button's text or over any arrow. Because
        /// &amp;&amp; binds before ||, arrows count even on the checked button. With the hide
        /// button on, it also shows over the rightmost ButContainer.Width pixels. The first match
        /// returns; everywhere else the cursor is reset to Default.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            if (_CurrentSectorBar != null)
            {

                foreach (SectorBarButton btn in _CurrentSectorBar)
                {
                    if (btn.TextRectangle.Contains(e.Location) && !btn.IsChecked
                        || btn.ArrowRectangle.Contains(e.Location))
                    {
                        this.ParentControl.Cursor = Cursors.Hand;
                        return;
                    }
                }
            }

            if (Has_HideButton)
                if (e.X > this.ClientRectangle.Right - ButContainer.Width)
                {
                    this.ParentControl.Cursor = Cursors.Hand;
                    return;
                }

            this.ParentControl.Cursor = Cursors.Default;
        }

        /// <summary>
        /// ButtonRectangle picks _CurrentBtn, then TextRectangle and ArrowRectangle decide the
        /// action. When no button is hit, _CurrentBtn keeps its old value, but the Contains test
        /// below fails for that point, so nothing further happens.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            if (_CurrentSectorBar != null)
            {
                foreach (SectorBarButton btn in _CurrentSectorBar)
                {
                    if (btn.ButtonRectangle.Contains(e.Location))
                    {
                        this._CurrentBtn = btn;
                        this.ParentControl.Cursor = Cursors.Default;
                        break;
                    }
                }
            }

            if (_CurrentBtn != null)
            {
                if (this._CurrentBtn.ButtonRectangle.Contains(e.Location))
                {
                    // A text click selects the button's own sector when it has no sub items. With
                    // sub items it reselects the remembered CurrentSector, using its MenuValue and
                    // MenuText, or opens the menu when none has been chosen yet.
                    if (this._CurrentBtn.TextRectangle.Contains(e.Location))
                    {
                        if (!_CurrentBtn.HasSubSectorItem)
                        {
                            SectorSelectedEventArgs args = new SectorSelectedEventArgs();
                            args.SectorID = this._CurrentBtn.SectorID;
                            args.SectorName = this._CurrentBtn.Text;
                            OnSingleButtonClicked(this._CurrentBtn, args);
                        }
                        else
                        {
                            if (_CurrentBtn.CurrentSector != null)
                            {
                                SectorSelectedEventArgs args = new SectorSelectedEventArgs();
                                args.SectorID = this._CurrentBtn.CurrentSector.MenuValue;
                                args.SectorName = this._CurrentBtn.CurrentSector.MenuText;

                                OnSingleButtonClicked(this._CurrentBtn, args);
                            }
                            else
                                _CurrentBtn.ShowMenuBox(this.ParentControl,
                                    new Point(_CurrentBtn.ArrowRectangle.Location.X + QuoteFontManager.Caculate_Dpi_PX(15), _CurrentBtn.ArrowRectangle.Location.Y));
                        }
                    }
                    else
                    {
                        if (this._CurrentBtn.HasSubSectorItem)
                            if (this._CurrentBtn.ArrowRectangle.Contains(e.Location))
                            {
                                // A click in the arrow area always opens the menu, placed 15
                                // scaled pixels right of the arrow's left edge at its top.
                                _CurrentBtn.ShowMenuBox(this.ParentControl,
                                    new Point(_CurrentBtn.ArrowRectangle.Location.X + QuoteFontManager.Caculate_Dpi_PX(15), _CurrentBtn.ArrowRectangle.Location.Y));
                            }

                    }
                }
            }
        }

        /// <summary>
        /// 请使用SectorManager的CurrentSectorBarContainer//设置内部板块ID，如果此板块不属于此板块条默认类型，则会自动进行适当调整 
        /// </summary>
        public void SetSectorID(string sectorID)
        {
            // Selects a sector from code, and an unchanged ID returns at once. The ID's bar type
            // is assigned first; for a bar that is not fixed this may switch buttons and clear the
            // selection. Each button's SectorBinded is then searched for the ID.
            if (this._SectorID != sectorID)
            {
                string sectorBarType = GetSectorBarType(sectorID);
                this.SectorBarType = sectorBarType;

                bool findSectorInCurrentBar = false;

                //需要在已创建的板块条中查找对应的匹配项
                if (_CurrentSectorBar != null)
                foreach (SectorBarButton btn in _CurrentSectorBar)
                {
                    MenuListItem item = null;

                    // A matching button is checked, and the stored ID and name come from the bound
                    // item; among that button's items only the matched one stays checked. Buttons
                    // without the ID are unchecked.
                    if (btn.SectorBinded.TryGetValue(sectorID, out item))
                    {
                        findSectorInCurrentBar = true;

                        btn.IsChecked = true;
                        this._CurrentBtn = btn;
                        this._SectorID = item.MenuValue;
                        this._SectorName = item.MenuText;

                        //还需要将这个按钮下的所有子菜单项的选取状态设置为false
                        foreach (MenuListItem child in btn.SectorBinded.Values)
                        {
                            child.IsChecked = (child == item);
                        }
                    }
                    else
                    {
                        btn.IsChecked = false;
                    }
                }

                // Layout is redone on a match; with no match every button was unchecked in the
                // loop and the selection fields are cleared.
                if (findSectorInCurrentBar)
                {
                    RefreshAllButtonSize();
                }

                else
                {
                    this._CurrentBtn = null;
                    this._SectorID = string.Empty;
                    this._SectorName = string.Empty;
                }

                this.InvalidateRegion(this);
            }
        }

        /// <summary>
        /// IDs starting with "sys_" go through a fixed table in which both index-future IDs share
        /// one type and unlisted ones get SB_Default; any other ID is resolved by
        /// DataCenterCore.SectorBarType. sectorID must not be null, because StartsWith is called on
        /// it directly.
        /// </summary>
        private string GetSectorBarType(string sectorID)
        {
            string sectorBarType;
            if (sectorID.StartsWith("sys_"))
            {
                if (sectorID == "sys_usa")
                {
                    sectorBarType = SectorBarConstantDefines.SB_USAStock;
                }
                else if (sectorID == "sys_future")
                {
                    sectorBarType = SectorBarConstantDefines.SB_Future;
                }
                else if (sectorID == "sys_stockindexfuture")
                {
                    sectorBarType = SectorBarConstantDefines.SB_IndexFuture;
                }
                else if (sectorID == "sys_indexfuture")
                {
                    sectorBarType = SectorBarConstantDefines.SB_IndexFuture;
                }
                else if (sectorID == "sys_option")
                {
                    sectorBarType = SectorBarConstantDefines.SB_Option;
                }
                else if (sectorID == "sys_A_H_StockPriceRatio")
                {
                    sectorBarType = SectorBarConstantDefines.SB_HKStock;
                }
                else if (sectorID == "sys_A_B_StockPriceRatio")
                {
                    sectorBarType = SectorBarConstantDefines.SB_AStock;
                }
                else
                {
                    sectorBarType = SectorBarConstantDefines.SB_Default;
                }
            }
            else
            {
                sectorBarType = DataCenterCore.SectorBarType(sectorID);
            }
            return sectorBarType;
        }

        #endregion

        /// <summary>
        /// Detaches all SectorSelected listeners and disposes every cached button of every type
        /// before base disposal, leaving _SectorBars null.
        /// </summary>
        public override void Dispose()
        {
            SectorSelected = null;

            if (_SectorBars != null)
            {
                foreach (List<SectorBarButton> listBtn in _SectorBars.Values)
                {
                    foreach (SectorBarButton btn in listBtn)
                        btn.Dispose();

                    listBtn.Clear();
                }
                _SectorBars.Clear();
                _SectorBars = null;
            }

            base.Dispose();
        }
    }
}
