/*
 * Acts as a tab button whose caption is the name of a chosen watch-list category, with a small
 * arrow drawn in the right 18 pixels. A context menu built in the constructor lists the category
 * IDs. Choosing one sets the ID, which also sets the display name, then resizes the button, asks
 * the owning HTabContainerNew to re-lay out its buttons, and raises OnBlockCategoryChanged with
 * the ID and name. HTable must be set, through ShowMenu or directly, before any category change,
 * because ChangeBlockCategoryOnly calls it. DrawBackground paints one of two looks depending on
 * Selected, and the arrow and text areas come from OnSizeChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Drawing.Imaging;
using LorreNor;
using SolveZa.SectorCtrl;
namespace SolveZa.CommonControls
{
    /// <summary>
    /// 横向Button &amp; 切换器窗口控件,自选股按钮
    /// </summary>
    public class HButtonItemTabCustHoldStockContainer : HButtonItemTabContainer
    {
        #region 成员
        /// <summary>
        /// 文字矩形区域
        /// </summary>
        public Rectangle TextRectangle;
        /// <summary>
        /// 菜单触发区域
        /// </summary>
        public Rectangle ArrowRectangle;
        /// <summary>
        /// 菜单内容
        /// </summary>
        private ContextMenuStrip _MenuBox;
        /// <summary>
        /// 隶属的TAB容器
        /// </summary>
        public HTabContainerNew HTable;
        /// <summary>
        /// 自选股分类ID
        /// </summary>
        public string CustHoldStockCategoryID
        {
            get { return _CustHoldStockCategoryID; }
            set
            {
                // The display name is derived here and nowhere else, so setting the ID always
                // keeps the name in step. Any ID not listed, including an empty string, falls back
                // to the generic name.
                switch (value)
                {
                    case "0.U":
                        _CustHoldStockCategoryName = "我的自选股";
                        break;
                    case "QT_Module_AStock.U":
                        _CustHoldStockCategoryName = "自选股票";
                        break;
                    case "QT_Module_CloseFund.U":
                        _CustHoldStockCategoryName = "场内基金";
                        break;
                    case "QT_Module_OpenFund.U":
                        _CustHoldStockCategoryName = "开放式基金";
                        break;
                    case "QT_Module_MoneyFund.U":
                        _CustHoldStockCategoryName = "货币式基金";
                        break;
                    case "QT_Module_Bond.U":
                        _CustHoldStockCategoryName = "自选债券";
                        break;
                    case "QT_Module_Future.U":
                        _CustHoldStockCategoryName = "自选期货";
                        break;
                    case "QT_Module_Option.U":
                        _CustHoldStockCategoryName="自选期权";
                        break;
                    case "QT_Module_Exchange.U":
                        _CustHoldStockCategoryName = "自选外汇";
                        break;
                    default:
                        _CustHoldStockCategoryName = "自选股";
                        break;
                }
                _CustHoldStockCategoryID = value;
            }
        }
        /// <summary>
        /// 股票板块分类名称
        /// </summary>
        public string CustHoldStockCategoryName
        {
            // There is no setter, so the name changes only through CustHoldStockCategoryID.
            get { return _CustHoldStockCategoryName; }
        }
        /// <summary>
        /// 股票板块分类ID
        /// </summary>
        private string _CustHoldStockCategoryID = string.Empty;
        /// <summary>
        /// 股票板块分类名称
        /// </summary>
        private string _CustHoldStockCategoryName = string.Empty;

        /// <summary>
        /// 分类按钮被点击事件
        /// </summary>
        public event SectorSelectedHandler OnBlockCategoryChanged;
        #endregion
        #region 公共方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public HButtonItemTabCustHoldStockContainer()
        {
            // The menu is built once and reused for every ShowMenu call. Dispose releases it.
            InitMenuBox();
        }
        /// <summary>
        /// 初始化菜单弹出框
        /// </summary>
        private void InitMenuBox()
        {
            _MenuBox = new ContextMenuStrip();

            // Each item's Tag holds the category ID that MenuItem_Click reads back. The tags match
            // the cases of the CustHoldStockCategoryID setter, so every menu choice gets its own
            // name rather than the fallback.
            ToolStripMenuItem zxg = new ToolStripMenuItem("我的自选股");
            zxg.Tag = "0.U";
            zxg.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(zxg);

            ToolStripMenuItem zxgp = new ToolStripMenuItem("自选股票");
            zxgp.Tag = "QT_Module_AStock.U";
            zxgp.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(zxgp);

            ToolStripMenuItem cnjj = new ToolStripMenuItem("场内基金");
            cnjj.Tag = "QT_Module_CloseFund.U";
            cnjj.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(cnjj);

            ToolStripMenuItem kfsjj = new ToolStripMenuItem("开放式基金");
            kfsjj.Tag = "QT_Module_OpenFund.U";
            kfsjj.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(kfsjj);

            ToolStripMenuItem hbsjj = new ToolStripMenuItem("货币式基金");
            hbsjj.Tag = "QT_Module_MoneyFund.U";
            hbsjj.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(hbsjj);

            ToolStripMenuItem zxzq = new ToolStripMenuItem("自选债券");
            zxzq.Tag = "QT_Module_Bond.U";
            zxzq.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(zxzq);

            ToolStripMenuItem zxqh = new ToolStripMenuItem("自选期货");
            zxqh.Tag = "QT_Module_Future.U";
            zxqh.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(zxqh);

            ToolStripMenuItem zxqq = new ToolStripMenuItem("自选期权");
            zxqq.Tag = "QT_Module_Option.U";
            zxqq.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(zxqq);

            ToolStripMenuItem zxhh = new ToolStripMenuItem("自选外汇");
            zxhh.Tag = "QT_Module_Exchange.U";
            zxhh.Click += new EventHandler(MenuItem_Click);
            _MenuBox.Items.Add(zxhh);
        }
        /// <summary>
        /// 菜单子项目的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            string newUserCategoryID = mi.Tag.ToString();
            // Picking the category that is already shown on a selected button does nothing. When
            // the button is not selected, even the same ID goes through, so choosing from the menu
            // also activates the button.
            if (!this.Selected || newUserCategoryID != this.CustHoldStockCategoryID)
            {
                BlockCategoryChanged(newUserCategoryID);
            }
        }
        /// <summary>
        /// 尺寸改变事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A zero size occurs during layout, and computing the areas then would give a negative
            // text width.
            if (Width == 0 || Height == 0)
            {
                return;
            }
            // The rectangles use Left/Top, the button's position in its parent. The text area
            // takes the width minus the 18-pixel arrow and a 2-pixel gap. Example: Left 100, Width
            // 80 gives text x 100 with width 60 and arrow x 162 with width 18, ending at 180.
            TextRectangle = new Rectangle(this.Left, this.Top, Width - 18 - 2, Height);
            ArrowRectangle = new Rectangle(TextRectangle.Right + 2, Top, 18, Height);
        }
        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(Graphics graphics)
        {
            if (Selected == false)
            {
                //整体显示效果【
                SolidBrush textBrush = new SolidBrush(NormalTextColor);
                Rectangle ClientRectangleNot = ClientRectangle;
                LinearGradientBrush upBrush = new LinearGradientBrush(ClientRectangle, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor, ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, 90);
                // The fill stops one pixel short of the bottom, leaving that row for the bottom
                // line drawn last.
                Rectangle rectAreaNormal = new Rectangle(ClientRectangleNot.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height - 1);
                graphics.FillRectangle(upBrush, rectAreaNormal);
                upBrush.Dispose();
                graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Top);
                Rectangle textLocation2 = new Rectangle(TextRectangle.X, TextRectangle.Y +1, TextRectangle.Width, TextRectangle.Height);
                // The text is drawn right-aligned in the text area and one pixel lower, so it sits
                // right beside the arrow.
                graphics.DrawString(Text, TextFont, textBrush, textLocation2, QuoteDrawService.StringFormat_VCenter_HRight);
                Point[] TriPoints2 = new Point[3];
                TriPoints2[0].X = ArrowRectangle.X + 2;
                // The triangle points upward, 8 pixels wide and 4 high, with its base 2 pixels
                // below the arrow area's middle. Example: height 24 gives a base at y 14 from x+2
                // to x+10 and the apex at y 10, x+6.
                TriPoints2[0].Y = ArrowRectangle.Y + ArrowRectangle.Height / 2 - 2 + 4;
                TriPoints2[1].X = TriPoints2[0].X + 4;
                TriPoints2[1].Y = TriPoints2[0].Y - 4;
                TriPoints2[2].X = TriPoints2[0].X + 8;
                TriPoints2[2].Y = TriPoints2[0].Y;
                graphics.FillPolygon(QuoteDrawService.BrushButtonTriangleNormalColor, TriPoints2);
                //左右线
                if (DrawForeSpliterLine)
                {
                    // The two-pixel splitters on each edge come in two colours, drawn only when
                    // the corresponding flag is set.
                    graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Left, ClientRectangle.Bottom - 1);
                    graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2, ClientRectangle.Left + 1, ClientRectangle.Top, ClientRectangle.Left + 1, ClientRectangle.Bottom - 1);
                }
                if (DrawBackSpliterLine)
                {
                    graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1, ClientRectangle.Right - 2, ClientRectangle.Top, ClientRectangle.Right - 2, ClientRectangle.Bottom - 1);
                    graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2, ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
                }
                //下线
                graphics.DrawLine(QuoteDrawService.PenCommonButtonDownLineColor, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
                textBrush.Dispose();
            }
            else
            {
                SolidBrush textBrush = new SolidBrush(Color.White);
                LinearGradientBrush upBrush = new LinearGradientBrush(ClientRectangle, ColorThemeManager.CurrentColorTheme.SelectedButtonBeginColor, ColorThemeManager.CurrentColorTheme.SelectedButtonEndColor, 90);
                var ClientRectangleNot = ClientRectangle;
                Rectangle rectAreaSelected = new Rectangle(ClientRectangleNot.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height - 1);
                graphics.FillRectangle(upBrush, rectAreaSelected);
                upBrush.Dispose();
                Rectangle textLocation2 = new Rectangle(TextRectangle.X, TextRectangle.Y+1, TextRectangle.Width, TextRectangle.Height);
                // The selected look draws a dark copy one pixel right and one pixel down under the
                // white text, giving a shadow. The arrow below is drawn the same way: shadow at
                // x+3 and one row lower, then the real triangle at the unselected position.
                Rectangle textLocation1 = new Rectangle(textLocation2.X + 1, textLocation2.Y + 1, textLocation2.Width, textLocation2.Height);
                graphics.DrawString(Text, TextFont, QuoteDrawService.BrushSelectedTextShadowColor, textLocation1, QuoteDrawService.StringFormat_VCenter_HRight);
                graphics.DrawString(Text, TextFont, textBrush, textLocation2, QuoteDrawService.StringFormat_VCenter_HRight);
                Point[] TriPoints2 = new Point[3];
                TriPoints2[0].X = ArrowRectangle.X + 3;
                TriPoints2[0].Y = ArrowRectangle.Y + ArrowRectangle.Height / 2 - 1 + 4;
                TriPoints2[1].X = TriPoints2[0].X + 4;
                TriPoints2[1].Y = TriPoints2[0].Y - 4;
                TriPoints2[2].X = TriPoints2[0].X + 8;
                TriPoints2[2].Y = TriPoints2[0].Y;
                graphics.FillPolygon(QuoteDrawService.BrushSelectedTextShadowColor, TriPoints2);
                TriPoints2 = new Point[3];
                TriPoints2[0].X = ArrowRectangle.X + 2;
                TriPoints2[0].Y = ArrowRectangle.Y + ArrowRectangle.Height / 2 - 2 + 4;
                TriPoints2[1].X = TriPoints2[0].X + 4;
                TriPoints2[1].Y = TriPoints2[0].Y - 4;
                TriPoints2[2].X = TriPoints2[0].X + 8;
                TriPoints2[2].Y = TriPoints2[0].Y;
                graphics.FillPolygon(QuoteDrawService.BrushButtonTriangleSelectedColor, TriPoints2);
                //左右两边的边线
                if (Index != 0)
                {
                    // Buttons after the first draw their left edge one pixel to the left, over the
                    // neighbour's edge. The first button keeps its edge inside its own area.
                    graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, ClientRectangle.Left - 1, ClientRectangle.Top, ClientRectangle.Left - 1, ClientRectangle.Bottom - 2);
                }
                else
                {
                    graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Left, ClientRectangle.Bottom - 2);
                }

                // With a back splitter, the right edge moves to Right-3 so the two splitter
                // columns at Right-2 and Right-1 stay visible.
                graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, (DrawBackSpliterLine) ? ClientRectangle.Right - 3 : ClientRectangle.Right - 1, ClientRectangle.Top, (DrawBackSpliterLine) ? ClientRectangle.Right - 3 : ClientRectangle.Right - 1, ClientRectangle.Bottom - 2);
                //上边线
                if (Index != 0)
                {
                    graphics.DrawLine(QuoteDrawService.PenSelectedButtonUpHighLightColor, ClientRectangle.Left - 1, ClientRectangle.Top, (DrawBackSpliterLine) ? ClientRectangle.Right - 3 : ClientRectangle.Right - 1, ClientRectangle.Top);
                }
                else
                {
                    graphics.DrawLine(QuoteDrawService.PenSelectedButtonUpHighLightColor, ClientRectangle.Left, ClientRectangle.Top, (DrawBackSpliterLine) ? ClientRectangle.Right - 3 : ClientRectangle.Right - 1, ClientRectangle.Top);
                }
                if (DrawBackSpliterLine)
                {
                    graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1, ClientRectangle.Right - 2, ClientRectangle.Top, ClientRectangle.Right - 2, ClientRectangle.Bottom - 2);
                    graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2, ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Bottom - 2);
                }

                //下边线
                graphics.DrawLine(QuoteDrawService.PenSelectedButtonDownLineColor, (Index != 0) ? ClientRectangle.Left - 1 : ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
                textBrush.Dispose();
            }
        }
        /// <summary>
        /// 鼠标移动时的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (ParentControl != null)
            {
                // The last pixel column, when it holds the back splitter, always shows the default
                // cursor. Elsewhere, a hand shows over the arrow, or anywhere on an unselected
                // button, since a click there does something.
                if (e.Location.X < ClientRectangle.Right - 1 || !DrawBackSpliterLine)
                {
                    if (ParentControl != null)
                    {
                        if (ArrowRectangle.Contains(e.Location) || !Selected)
                        {
                            ParentControl.Cursor = Cursors.Hand;
                        }
                        else
                        {
                            ParentControl.Cursor = Cursors.Default;
                        }
                    }
                }
                else
                {
                    ParentControl.Cursor = Cursors.Default;
                }
            }
        }
        /// <summary>
        /// 激活按钮，是其处于被选中状态
        /// </summary>
        public void DoActive()
        {
            // Raises the change event for the current category without changing it, so listeners
            // can load the category already shown.
            if (OnBlockCategoryChanged != null)
            {
                SectorSelectedEventArgs args = new SectorSelectedEventArgs();
                args.SectorID = CustHoldStockCategoryID;
                args.SectorName = CustHoldStockCategoryName;
                OnBlockCategoryChanged(this, args);
            }
        }
        /// <summary>
        /// 弹出菜单框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ShowMenu(HTabContainerNew sender, MouseEventArgs e)
        {
            // The sender becomes HTable, which later category changes need. The menu opens above
            // and to the right of the button's position in ParentControl.
            if (sender != null)
            {
                if (sender != null)
                {
                    HTable = sender;
                    _MenuBox.Show(ParentControl, this.Location, System.Windows.Forms.ToolStripDropDownDirection.AboveRight);
                }
            }
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// 激活新的股票板块分类
        /// </summary>
        /// <param name="categoryID"></param>
        private void BlockCategoryChanged(string categoryID)
        {
            // The state is updated first, so the event arguments carry the new ID and name.
            ChangeBlockCategoryOnly(categoryID);

            if (OnBlockCategoryChanged != null)
            {
                SectorSelectedEventArgs args = new SectorSelectedEventArgs();
                args.SectorID = CustHoldStockCategoryID;
                args.SectorName = CustHoldStockCategoryName;
                OnBlockCategoryChanged(this, args);
            }
        }
        /// <summary>
        /// 更改股票板块分类，但不触发任何改变事件
        /// </summary>
        /// <param name="categoryID"></param>
        public void ChangeBlockCategoryOnly(string categoryID)
        {
            // Setting the ID also sets CustHoldStockCategoryName through the setter.
            CustHoldStockCategoryID = categoryID;
            Text = CustHoldStockCategoryName;
            // Adds 22 pixels to the measured caption: 18 for the arrow, the 2-pixel gap, and 2
            // pixels of spare text width. Example: a 60-pixel caption gives Width 82 and a text
            // area of 62.
            Width = TextRenderer.MeasureText(Text, TextFont).Width + 22;
            // The container re-lays out its buttons, since this one's width may have changed.
            HTable.RefreshButtonSize();
            if (!Selected)
            {
                // Without raising any events, an unselected button moves the container's selection
                // to index 0 through SetIndexOnly.
                HTable.SetIndexOnly(0);
            }
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Dispose()
        {
            // The event is cleared so the disposed button no longer holds its subscribers. The
            // menu and its items are released before the base clean-up.
            _MenuBox.Items.Clear();
            _MenuBox.Dispose();
            OnBlockCategoryChanged = null;
            base.Dispose();
        }
        #endregion
    }
}
