/*
 * Splits a control's client area into stacked horizontal bands, held in HArrayPanels, and
 * side-by-side columns, held in VArrayPanels, and lets the user drag the boundaries between them.
 * Each band or column has a fractional share of the space, and SetPanelSize turns these shares
 * into rectangles that sit between a top and a bottom reserved strip. A left press within
 * SplitWidth pixels of a boundary marks that boundary's Split record as being dragged. Mouse moves
 * then update the preview line that DrawBackground paints. Release moves the two neighbouring
 * rectangles, recomputes their shares and calls the virtual OnPanelSizeChanged hook.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LorreNor;

namespace SolveZa.Base
{
    public class SplitControlBase : QuoteControlBase
    {
        #region data

        /// <summary>
        /// Thickness of the drag-preview pen, and also the pixel tolerance on either side of a
        /// boundary within which hover and press count as hitting it.
        /// </summary>
        private const int SplitWidth = 2;
        protected Rectangle[] HArrayPanels;
        /// <summary>
        /// One Split per boundary between adjacent bands, so the array has band count minus one
        /// entries. It is only allocated when there are at least two bands.
        /// </summary>
        private Split[] _hArraySplit;

        protected Rectangle[] VArrayPanels;
        private Split[] _vArraySplit;

        protected Rectangle ReserveRect { get { return RcReserve; } }

        protected Rectangle TopReserveRect { get { return TopRcReserve; } }

        /// <summary>
        /// Takes the theme's board colour once, at construction. Only the SplitColor setter changes
        /// it after that.
        /// </summary>
        private readonly Pen _SplitPen = new Pen(ColorThemeManager.CurrentColorTheme.ColorBoard, SplitWidth);
        private int _activePanel;

        /// <summary>
        /// 当前激活包含有光标的panel
        /// </summary>
        public int ActivePanel
        {
            get
            {
                return _activePanel;
            }
        }

        /// <summary>
        /// Index of the band under the pointer, updated by OnMouseMove. It stays -1 until the
        /// pointer has been strictly inside some band.
        /// </summary>
        int currentPanel = -1;
        public int CurrentPanel
        {
            get
            {
                return this.currentPanel;
            }
        }
        private int _hNumPanels;

        protected Rectangle RcReserve;
        /// <summary>
        /// Setting this does not re-lay out the panels. The new height takes effect at the next
        /// SetPanelSize, for example on resize or when the band count changes.
        /// </summary>
        private int _rcReserveHeight;
        /// <summary>
        /// 控件底部向上的预留区域的高度
        /// </summary>
        public int ReserveRectHeight
        {
            get
            {
                return this._rcReserveHeight;
            }
            set
            {
                this._rcReserveHeight = value;
            }
        }

        protected Rectangle TopRcReserve;
        private int _topRcReserveHeight;

        public int TopReserveRectHeight
        {
            get
            {
                return this._topRcReserveHeight;
            }
            set
            {
                this._topRcReserveHeight = value;
            }
        }

        private double[] _hRatioPanels;
        private Color _splitColor;
        private int _vNumPanels;
        private double[] _vRatioPanels;

        /// <summary>
        /// Y of the most recent left press on a horizontal boundary. OnMouseUp compares it with the
        /// release Y to tell a click from a drag.
        /// </summary>
        private int _downHMouseY;

        public int HNumPanels
        {
            get { return this._hNumPanels; }
            // Always rebuilds the bands, even when the value is unchanged, so any user-dragged
            // proportions go back to the SetPanelRatio defaults.
            set
            {
                this._hNumPanels = value;
                this.HPanelsCountChanged();
            }
        }

        public int VNumPanels
        {
            get
            {
                return this._vNumPanels;
            }
            // Unlike HNumPanels, this returns early when the count is unchanged, so existing
            // column shares survive. It also does not call OnPanelSizeChanged.
            set
            {
                if (value == this._vNumPanels)
                {
                    return;
                }
                this._vNumPanels = value;
                VArrayPanels = new Rectangle[value];
                this._vRatioPanels = new double[value];
                // Every column starts with an equal share, for example 0.25 each for four columns.
                double ratio = 1.0 / value;
                for (int i = 0; i < this._vRatioPanels.Length; i++)
                {
                    this._vRatioPanels[i] = ratio;
                }
                if (value > 1)
                {
                    // Each boundary starts idle, with -1 coordinates, so no preview line is drawn
                    // until a press sets IsDrawSplit.
                    this._vArraySplit = new Split[value - 1];
                    for (int i = 0; i < _vArraySplit.Length; i++)
                    {
                        this._vArraySplit[i].IsDrawSplit = false;
                        this._vArraySplit[i].XBegin = -1;
                        this._vArraySplit[i].XEnd = -1;
                        this._vArraySplit[i].XSplit = -1;
                    }
                }
                this.SetPanelSize();
            }
        }

        protected double[] HRatioPanels
        {
            get
            {
                return this._hRatioPanels;
            }
            // SetPanelSize reads indexes 0 through HNumPanels-1 from this array. A shorter array
            // makes the layout throw, and that exception is caught and logged.
            set
            {
                this._hRatioPanels = value;
            }
        }

        public Rectangle[] Panels
        {
            get
            {
                return HArrayPanels;
            }
        }

        protected Color SplitColor
        {
            // Compares against the last colour set through this property, so repeated assignments
            // of the same colour leave the pen untouched.
            set
            {
                if (this._splitColor != value)
                {
                    this._splitColor = value;
                    _SplitPen.Color = value;
                }
            }
        }
        #endregion data
        /// <summary>
        /// Default band shares indexed by position, used whenever the band count is set. The
        /// presets for two to six bands give the first band the largest share. Each preset adds up
        /// to 1, for example 0.6 + 0.12 + 0.14 + 0.14 for four bands. Overrides may write only into
        /// the already allocated _hRatioPanels, which has exactly _hNumPanels entries.
        /// </summary>
        protected virtual void SetPanelRatio()
        {
            switch (_hNumPanels)
            {
                case 1:
                    _hRatioPanels[0] = 1;
                    break;
                case 2:
                    _hRatioPanels[0] = 0.7;
                    _hRatioPanels[1] = 0.3;
                    break;
                case 3:
                    _hRatioPanels[0] = 0.65;
                    _hRatioPanels[1] = 0.15;
                    _hRatioPanels[2] = 0.2;
                    break;
                case 4:
                    _hRatioPanels[0] = 0.6;
                    _hRatioPanels[1] = 0.12;
                    _hRatioPanels[2] = 0.14;
                    _hRatioPanels[3] = 0.14;
                    break;
                case 5:
                    _hRatioPanels[0] = 0.55;
                    _hRatioPanels[1] = 0.09;
                    _hRatioPanels[2] = 0.12;
                    _hRatioPanels[3] = 0.12;
                    _hRatioPanels[4] = 0.12;
                    break;
                case 6:
                    _hRatioPanels[0] = 0.48;
                    _hRatioPanels[1] = 0.08;
                    _hRatioPanels[2] = 0.11;
                    _hRatioPanels[3] = 0.11;
                    _hRatioPanels[4] = 0.11;
                    _hRatioPanels[5] = 0.11;
                    break;
                default:
                    // For seven or more bands every share is equal, for example 1/8 = 0.125 each
                    // for eight.
                    for (int i = 0; i < _hNumPanels; i++)
                    {
                        _hRatioPanels[i] = 1.0 / _hNumPanels;
                    }
                    break;
            }
        }

        private void HPanelsCountChanged()
        {
            try
            {
                // The ratio array must be allocated before SetPanelRatio runs, because that method
                // writes into it by index.
                HArrayPanels = new Rectangle[_hNumPanels];
                _hRatioPanels = new double[_hNumPanels];
                SetPanelRatio();
                // With one or zero bands, _hArraySplit is not reassigned. The mouse loops never
                // touch it, because they run only while i + 1 < _hNumPanels.
                if (_hNumPanels > 1)
                {
                    _hArraySplit = new Split[_hNumPanels - 1];
                    for (int i = 0; i < _hArraySplit.Length; i++)
                    {
                        _hArraySplit[i].IsDrawSplit = false;
                        _hArraySplit[i].YBegin = -1;
                        _hArraySplit[i].YEnd = -1;
                        _hArraySplit[i].YSplit = -1;
                    }
                }
                // Lays out the new rectangles before notifying, so OnPanelSizeChanged overrides
                // see final geometry.
                this.SetPanelSize();
                OnPanelSizeChanged();
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
        }

        #region Event Handler

        protected override void OnSizeChanged(EventArgs e)
        {
            // Recomputes the rectangles from the stored shares, so user-dragged proportions scale
            // with the control.
            base.OnSizeChanged(e);
            SetPanelSize();
            OnPanelSizeChanged();
        }

        private bool setDefaultOnlyOnce = true;
        protected bool ExcuteMouseMoveFlag = true;

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // Derived classes can clear ExcuteMouseMoveFlag to suppress cursor changes, drag
            // previews and current-band tracking. The base handler still runs.
            if (!this.ExcuteMouseMoveFlag)
            {
                return;
            }
            try
            {
                // setDefaultOnlyOnce lets the cursor be reset to Default once after a resize
                // cursor was shown. The hover test below can then immediately set it back if the
                // pointer is still on a boundary.
                if (this.ParentControl != null && this.setDefaultOnlyOnce)
                {
                    this.ParentControl.Cursor = System.Windows.Forms.Cursors.Default;
                    this.setDefaultOnlyOnce = false;
                }
                if (HArrayPanels != null)
                {
                    for (int i = 1; i < _hNumPanels; i++)
                    {
                        // A band's top edge counts as hit within ±SplitWidth. For a band starting
                        // at Y = 265, pointer Y from 263 to 267 shows the SizeNS cursor.
                        if (e.Y + SplitWidth >= HArrayPanels[i].Y && HArrayPanels[i].Y + SplitWidth >= e.Y)
                        {
                            if (this.ParentControl != null)
                            {
                                ParentControl.Cursor = Cursors.SizeNS;
                                this.setDefaultOnlyOnce = true;
                            }
                        }
                    }

                    for (int i = 0; i + 1 < _hNumPanels; i++)
                    {
                        // Only the first boundary being dragged is updated. Its preview Y is
                        // clamped strictly inside the two bands it separates, to the range [Top+1,
                        // Bottom-1] across bands i and i+1.
                        if (_hArraySplit[i].IsDrawSplit)
                        {
                            if (ParentControl != null)
                            {
                                ParentControl.Cursor = Cursors.SizeNS;
                                this.setDefaultOnlyOnce = true;
                            }
                            int y = e.Y;
                            if (y >= HArrayPanels[i + 1].Bottom)
                            {
                                y = HArrayPanels[i + 1].Bottom - 1;
                            }
                            if (y <= HArrayPanels[i].Top)
                            {
                                y = HArrayPanels[i].Top + 1;
                            }
                            _hArraySplit[i].YSplit = y;
                            InvalidateRegion(this);
                            break;
                        }
                    }

                    for (int i = 0; i < _hNumPanels; i++)
                    {
                        // Strict comparisons mean a pointer exactly on a band edge leaves
                        // currentPanel at its previous value.
                        if (HArrayPanels[i].Top < e.Y && e.Y < HArrayPanels[i].Bottom)
                        {
                            currentPanel = i;
                            break;
                        }
                    }
                }

                if (VArrayPanels != null)
                {
                    for (int i = 1; i < _vNumPanels; i++)
                    {
                        // Same ±SplitWidth hover test as for bands, applied to each column's left
                        // edge. This branch does not re-arm setDefaultOnlyOnce.
                        if (e.X + SplitWidth >= VArrayPanels[i].X && VArrayPanels[i].X + SplitWidth >= e.X)
                        {
                            if (this.ParentControl != null)
                            {
                                ParentControl.Cursor = Cursors.SizeWE;
                            }
                        }
                    }

                    for (int i = 0; i + 1 < _vNumPanels; i++)
                    {
                        if (_vArraySplit[i].IsDrawSplit)
                        {
                            if (ParentControl != null)
                            {
                                ParentControl.Cursor = Cursors.SizeWE;
                            }
                            int x = e.X;
                            if (x >= VArrayPanels[i + 1].Right)
                            {
                                x = VArrayPanels[i + 1].Right - 1;
                            }
                            if (x <= VArrayPanels[i].Left)
                            {
                                x = VArrayPanels[i].Left + 1;
                            }
                            _vArraySplit[i].XSplit = x;
                            InvalidateRegion(this);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
        }

        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);

            // Only the horizontal bands are hit-tested. A point strictly inside a band makes it
            // the active panel, and a point outside every band leaves ActivePanel unchanged.
            for (int i = 0; i < Panels.Length; i++)
            {
                if (Panels[i].Left < e.X && e.X < Panels[i].Right && Panels[i].Top < e.Y && e.Y < Panels[i].Bottom)
                {
                    _activePanel = i;
                    return;
                }
            }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            // Band boundaries are tested before column boundaries, and the first hit starts a drag
            // and returns, so at most one boundary is dragged at a time.
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i + 1 < _hNumPanels; i++)
                {
                    System.Drawing.Point pt = e.Location;

                    // Together with the next test, this accepts a press within ±SplitWidth of band
                    // i's bottom edge, which is the boundary shared with band i+1.
                    if (pt.Y + SplitWidth >= HArrayPanels[i].Bottom)
                    {
                        if (HArrayPanels[i].Bottom + SplitWidth >= e.Location.Y)
                        {
                            // YBegin records the press position rather than the exact edge, so on
                            // release the boundary moves by the pointer's displacement.
                            _downHMouseY = e.Y;
                            _hArraySplit[i].YBegin = e.Y;
                            _hArraySplit[i].IsDrawSplit = true;
                            if (ParentControl != null)
                            {
                                ParentControl.Cursor = Cursors.SizeNS;
                            }
                            return;
                        }
                    }
                }

                for (int i = 0; i + 1 < _vNumPanels; i++)
                {
                    System.Drawing.Point pt = e.Location;

                    if (pt.X + SplitWidth >= VArrayPanels[i].Right)
                    {
                        if (VArrayPanels[i].Right + SplitWidth >= e.Location.X)
                        {
                            // Column presses do not update _downHMouseY, so the click check in
                            // OnMouseUp still compares against the last band press.
                            _vArraySplit[i].XBegin = e.X;
                            _vArraySplit[i].IsDrawSplit = true;
                            if (ParentControl != null)
                            {
                                ParentControl.Cursor = Cursors.SizeWE;
                            }
                            return;
                        }
                    }
                }
            }

        }
        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);

            // A release at the same Y as the last band press counts as a click and cancels every
            // drag without resizing. A column drag released at that same Y is cancelled as well.
            if (this._downHMouseY == e.Y)
            {
                for (int i = 0; i + 1 < _hNumPanels; i++)
                {
                    this._hArraySplit[i].IsDrawSplit = false;
                }

                for (int i = 0; i + 1 < _vNumPanels; i++)
                {
                    this._vArraySplit[i].IsDrawSplit = false;
                }
                return;
            }

            for (int i = 0; i + 1 < _hNumPanels; i++)
            {
                if (_hArraySplit[i].IsDrawSplit)
                {
                    // The end point is clamped exactly as the move preview was, so the final
                    // boundary matches the last line drawn.
                    int y = e.Y;
                    if (y >= HArrayPanels[i + 1].Bottom)
                    {
                        y = HArrayPanels[i + 1].Bottom - 1;
                    }
                    if (y <= HArrayPanels[i].Top)
                    {
                        y = HArrayPanels[i].Top + 1;
                    }
                    _hArraySplit[i].YEnd = y;
                    _hArraySplit[i].IsDrawSplit = false;
                    if (ParentControl != null)
                    {
                        ParentControl.Cursor = Cursors.Default;
                    }
                    // Moves the shared edge by the drag distance. For example, with YBegin = 265
                    // and release at 300, band i grows by 35 while band i+1 moves down 35 and
                    // shrinks by 35, so their combined height is unchanged.
                    HArrayPanels[i].Height += _hArraySplit[i].YEnd - _hArraySplit[i].YBegin;
                    HArrayPanels[i + 1].Y += _hArraySplit[i].YEnd - _hArraySplit[i].YBegin;
                    HArrayPanels[i + 1].Height += _hArraySplit[i].YBegin - _hArraySplit[i].YEnd;
                    // The new shares are measured against client height minus only the bottom
                    // reserve. With height 400 and a bottom reserve of 30, a 280-pixel band gets
                    // 280 / 370 ≈ 0.757.
                    _hRatioPanels[i] = HArrayPanels[i].Height / Convert.ToDouble((ClientRectangle.Height - _rcReserveHeight));
                    _hRatioPanels[i + 1] = HArrayPanels[i + 1].Height / Convert.ToDouble((ClientRectangle.Height - _rcReserveHeight));
                    OnPanelSizeChanged();
                    InvalidateRegion(this);
                    return;
                }
            }

            for (int i = 0; i + 1 < _vNumPanels; i++)
            {
                if (_vArraySplit[i].IsDrawSplit)
                {
                    int x = e.X;
                    if (x >= VArrayPanels[i + 1].Right)
                    {
                        x = VArrayPanels[i + 1].Right - 1;
                    }
                    if (x <= VArrayPanels[i].Left)
                    {
                        x = VArrayPanels[i].Left + 1;
                    }
                    _vArraySplit[i].XEnd = x;
                    _vArraySplit[i].IsDrawSplit = false;
                    if (ParentControl != null)
                    {
                        ParentControl.Cursor = Cursors.Default;
                    }
                    VArrayPanels[i].Width += _vArraySplit[i].XEnd - _vArraySplit[i].XBegin;
                    VArrayPanels[i + 1].X += _vArraySplit[i].XEnd - _vArraySplit[i].XBegin;
                    VArrayPanels[i + 1].Width += _vArraySplit[i].XBegin - _vArraySplit[i].XEnd;
                    // Column shares are measured against the full client width, the same base
                    // SetPanelSize multiplies by.
                    _vRatioPanels[i] = VArrayPanels[i].Width / Convert.ToDouble(ClientRectangle.Width);
                    _vRatioPanels[i + 1] = VArrayPanels[i + 1].Width / Convert.ToDouble(ClientRectangle.Width);
                    OnPanelSizeChanged();
                    return;
                }
            }
        }
        #endregion EventHandler
        #region function
        /// <summary>
        /// Returns the first band whose bottom is at or below mouseY. A point above the first band,
        /// such as in the top reserve, still gives 0. A point below the last band gives -1.
        /// </summary>
        public int GetListIndex(int mouseY)
        {
            for (int i = 0; i < Panels.Length; i++)
            {
                if (Panels[i].Bottom >= mouseY)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Lays out the reserves and then stacks bands and columns from their stored shares. It
        /// does nothing while there are no bands, even if columns exist. Convert.ToInt32 rounds
        /// each share to the nearest pixel, with halves going to the even value.
        /// </summary>
        public void SetPanelSize()
        {
            try
            {
                if (this._hNumPanels == 0)
                {
                    return;
                }
                //顶部预留区域
                TopRcReserve.Y = ClientRectangle.Top;
                TopRcReserve.X = ClientRectangle.Left;
                TopRcReserve.Width = ClientRectangle.Width;
                TopRcReserve.Height = _topRcReserveHeight;

                //底部预留区域
                RcReserve.Y = ClientRectangle.Top + ClientRectangle.Height - _rcReserveHeight;
                RcReserve.X = ClientRectangle.Left;
                // X equals ClientRectangle.Left, so this is simply the client width.
                RcReserve.Width = ClientRectangle.Left + ClientRectangle.Width - RcReserve.X;
                RcReserve.Height = _rcReserveHeight;
                if (HArrayPanels != null)
                {
                    HArrayPanels[0].X = ClientRectangle.Left;
                    HArrayPanels[0].Y = TopRcReserve.Y + TopRcReserve.Height;
                    HArrayPanels[0].Width = ClientRectangle.Width;
                    if (_hNumPanels == 1)
                    {
                        HArrayPanels[0].Height = ClientRectangle.Height - _rcReserveHeight - _topRcReserveHeight;
                    }
                    else if (_hNumPanels > 1)
                    {
                        // Band heights share the client height left after both reserves. For
                        // example, with height 400, top reserve 20, bottom reserve 30 and shares
                        // 0.7/0.3, band 0 is round(350 × 0.7) = 245 pixels tall, starting at Y =
                        // 20.
                        HArrayPanels[0].Height = Convert.ToInt32((ClientRectangle.Height - _rcReserveHeight - _topRcReserveHeight) * _hRatioPanels[0]);
                        int y = TopRcReserve.Y + TopRcReserve.Height;
                        int i = 0;
                        do
                        {
                            // y accumulates the heights placed so far, so each band starts where
                            // the previous one ends, with no gap between bands.
                            y += HArrayPanels[i++].Height;
                            HArrayPanels[i].X = ClientRectangle.Left;
                            HArrayPanels[i].Y = y;
                            HArrayPanels[i].Width = ClientRectangle.Width;
                            HArrayPanels[i].Height = Convert.ToInt32((ClientRectangle.Height - _rcReserveHeight - _topRcReserveHeight) * _hRatioPanels[i]);
                        } while (i + 1 != _hNumPanels);
                        // The last band's height is recomputed so it absorbs rounding error and
                        // ends one pixel above the bottom reserve. Continuing the example, band 1
                        // starts at 265 and gets 400 − (30 + 265 − 0) − 1 = 104 pixels, ending at
                        // 369 with the reserve at 370.
                        HArrayPanels[i].Height = ClientRectangle.Height - (_rcReserveHeight + y - TopRcReserve.Y) - 1;
                    }
                }

                if (VArrayPanels != null)
                {
                    VArrayPanels[0].X = ClientRectangle.Left;
                    VArrayPanels[0].Y = TopRcReserve.Y + TopRcReserve.Height;
                    // Columns run from below the top reserve to the bottom of the client area,
                    // overlapping the bottom reserve.
                    VArrayPanels[0].Height = ClientRectangle.Height - _topRcReserveHeight;
                    if (_vNumPanels == 1)
                    {
                        VArrayPanels[0].Width = ClientRectangle.Width;
                    }
                    else if (_vNumPanels > 1)
                    {
                        VArrayPanels[0].Width = Convert.ToInt32(ClientRectangle.Width * _vRatioPanels[0]);
                        // Columns are separated by a one-pixel gap, and the last column is not
                        // adjusted for rounding. For example, width 300 with two 0.5 shares gives
                        // columns at X = 0 and X = 151, each 150 pixels wide.
                        int x = ClientRectangle.Left + VArrayPanels[0].Width + 1;
                        int i = 0;
                        do
                        {
                            ++i;
                            VArrayPanels[i].X = x;
                            VArrayPanels[i].Y = TopRcReserve.Y + TopRcReserve.Height;
                            VArrayPanels[i].Width = Convert.ToInt32(ClientRectangle.Width * _vRatioPanels[i]);
                            VArrayPanels[i].Height = ClientRectangle.Height - _topRcReserveHeight;
                            x += VArrayPanels[i].Width + 1;
                        } while (i + 1 != _vNumPanels);
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
        }

        /// <summary>
        /// Called when any of the panel sizes changes
        /// </summary>
        protected virtual void OnPanelSizeChanged()
        {

        }
        #endregion

        #region function
        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            // Paints the preview line of the first boundary being dragged. The line is invalidated
            // on each mouse move, so it follows the pointer until release clears IsDrawSplit.
            if (_hArraySplit != null)
            {
                for (int i = 0; i < _hArraySplit.Length; i++)
                {
                    if (_hArraySplit[i].IsDrawSplit)
                    {
                        int y = _hArraySplit[i].YSplit;
                        graphics.DrawLine(_SplitPen, RcReserve.X, y, Right, y);
                        break;
                    }
                }
            }
            if (_vArraySplit != null)
            {
                for (int i = 0; i < _vArraySplit.Length; i++)
                {
                    if (_vArraySplit[i].IsDrawSplit)
                    {
                        int x = _vArraySplit[i].XSplit;
                        // The vertical preview runs from ClientRectangle.Y to a Y equal to
                        // ClientRectangle.Height.
                        graphics.DrawLine(_SplitPen, x, ClientRectangle.Y, x, ClientRectangle.Height);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Drag state for one boundary. Band boundaries use only the Y fields and column boundaries
        /// only the X fields. It is a mutable struct updated through array indexing such as
        /// _hArraySplit[i].YEnd = y, which writes into the array element itself. Copying an element
        /// into a local and changing that copy would not affect the stored state.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Split
        {
            public bool IsDrawSplit;
            public int XBegin;
            public int XEnd;
            public int XSplit;
            public int YBegin;
            public int YEnd;
            public int YSplit;
        }
        #endregion function
    }
}
