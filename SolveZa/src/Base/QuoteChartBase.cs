/*
 * Serves as the abstract base for quote charts. Each instance takes a sequential ID from a counter
 * shared by all charts and obtains a data-center handle when it is constructed. It holds the
 * chart's market, contract code, client rectangle and active flag, and calls virtual hooks when
 * the market or the activation changes. It supplies empty virtual stages (set rect, set data,
 * draw, request and subscribe packets) for subclasses to fill. Row layout values are derived from
 * the current quote font, so row height, visible row count and layout heights follow that font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SolveZa.Base;
using LorreNor;
using DalsaVexDataCore;

namespace SolveZa.Base
{
    /// <summary>
    /// 图形库中所有图标的基类 
    /// </summary>
    public abstract class QuoteChartBase : IDisposable
    {
        #region 变量定义
        /// <summary>
        /// 市场类型
        /// </summary>
        private MarketType _market;

        /// <summary>
        /// 图表ID
        /// </summary>
        public uint ChartID;

        /// <summary>
        /// 图形ID
        /// </summary>
        private static uint _chartID;

        /// <summary>
        /// 激活状态
        /// </summary>
        protected bool au;

        /// <summary>
        /// 客户区域
        /// </summary>
        private Rectangle _clientRectangle;

        /// <summary>
        /// 合约代码
        /// </summary>
        private int _code;

        /// <summary>
        /// 缓存代理
        /// </summary>
        private DataCenterCore _dc;

        /// <summary>
        /// 标志是否为选项卡(用于水平缩放)
        /// </summary>
        private bool _isTabChart;

        /// <summary>
        /// 列数，用于缩放
        /// </summary>
        private int _layoutColIndex;

        /// <summary>
        /// 行高，用于缩放
        /// </summary>
        private float _layoutRowHeight;

        /// <summary>
        /// 所占行数，用于缩放
        /// </summary>
        private int _layoutRowIndex;

        /// <summary>
        /// 标示分割时是否固定每行高度
        /// </summary>
        private bool _isFixedRowHeight;

        /// <summary>
        /// 行数
        /// </summary>
        private int _layoutRowCount;

        /// <summary>
        /// 排版边界
        /// </summary>
        private int _layoutChartMargin;

        /// <summary>
        /// 每行行高度
        /// </summary>				
        private int _rowHeight = (int) QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height;
        #endregion 	

        #region 属性定义
        /// <summary>
        /// 客户区域
        /// </summary>
        public Rectangle ClientRectangle
        {
            get { return _clientRectangle; }
            set { _clientRectangle = value; }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        public int Code
        {
            get { return _code; }
            // The setter is private, so subclasses and callers change the code only through
            // SetCode.
            private set { _code = value; }
        }
        /// <summary>
        /// 获取/设置市场类型
        /// </summary>
        public MarketType Market
        {
            get { return _market; }
            set
            {
                // OnMarketChanged fires only when the value actually differs; assigning the same
                // market again does nothing.
                if (_market != value)
                {
                    this._market = value;
                    OnMarketChanged();
                }
            }
        }

        /// <summary>
        /// Unlike Market, every assignment fires a hook, even when the value is unchanged: true
        /// calls OnActive and false calls OnDeactive, after the field is updated so the hooks see
        /// the new state.
        /// </summary>
        public virtual bool Active
        {
            get { return au; }
            set
            {
                this.au = value;
                if (au)
                {
                    OnActive();
                }
                else
                {
                    OnDeactive();
                }
            }
        }
		#endregion		
		#region 私有函数
        /// <summary>
        /// 生成图形ID
        /// </summary>
        private void CreateChartID()
        {
            // The shared counter is reset before it is read, so uint.MaxValue is never handed out:
            // after a chart receives MaxValue - 1 the counter holds MaxValue, and the next chart
            // gets 0.
            if (_chartID == uint.MaxValue) _chartID = 0;
            // The post-increment gives this chart the current counter value and advances the
            // shared counter for the next chart.
            this.ChartID = _chartID++;
        }
		#endregion

        #region 虚函数
        /// <summary>
        /// 激活时执行
        /// </summary>
        public virtual void OnActive()
        {
        }
        /// <summary>
        /// 失焦时执行
        /// </summary>
        public virtual void OnDeactive()
        {
        }
        #endregion
        #region 构造析构函数
        public QuoteChartBase()
        {
            // The ID is assigned first, so a chart has one before any subclass constructor body
            // runs.
            CreateChartID();
            this.Dc = DataCenterCore.CreateInstance();
        }
        #endregion
        #region 公共函数
        public virtual void SetCode(int code)
        {
            // Delegates with isRequest false, so overriding the two-argument overload covers both
            // entry points.
            SetCode(code, false);
        }

        public virtual void SetCode(int code, bool isRequest)
        {
            // The base stores the code and ignores isRequest.
            this.Code = code;
        }

        /// <summary>
        /// 市场发生变化时执行
        /// </summary>
        protected virtual void OnMarketChanged()
        {
        }
        /// <summary>
        /// 设置图形显示区域
        /// </summary>
        public virtual void SetChartRect()
        {
        }
        /// <summary>
        /// 获得代理
        /// </summary>
        protected DataCenterCore Dc
        {
            get { return _dc; }
            set { _dc = value; }
        }
        /// <summary>
        /// 设置图形数据
        /// </summary>
        public virtual void SetChartData()
        {
        }

        /// <summary>
        /// 重画背景
        /// </summary>
        /// <param name="graphics"></param>
        public virtual void DrawBackground(Graphics graphics)
        {
        	// The fill is one pixel wider and taller than ClientRectangle, so it also covers the
        	// pixel column and row just past its right and bottom edges.
        	graphics.FillRectangle(QuoteDrawService.BrushColorBackGround,
	                                       new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
        }

        /// <summary>
        /// 重画前排
        /// </summary>
        /// <param name="graphics"></param>
        public virtual void DrawForeground(Graphics graphics)
        {
        }
        /// <summary>
        /// 添加请求数据包
        /// </summary>
        /// <returns></returns>
        public virtual List<DataPacket> AddRequestPacket()
        {
            // The base contributes no request packets and returns null rather than an empty list,
            // so callers must check for null.
            return null;
        }

        /// <summary>
        /// 添加要订阅推送的数据包
        /// </summary>
        /// <returns></returns>
        public virtual List<DataPacket> AddSubscribePacket()
        {
            // Follows the same null convention as AddRequestPacket: there are no subscriptions
            // unless a subclass overrides this.
            return null;
        }
        #endregion


        #region 属性定义
        /// <summary>
        /// 行索引
        /// </summary>
        public int LayoutRowIndex
        {
            get { return _layoutRowIndex; }
            set { _layoutRowIndex = value; }
        }
        /// <summary>
        /// 行高
        /// </summary>
        public float LayoutRowHeight
        {
            get { return _layoutRowHeight; }
            set { _layoutRowHeight = value; }
        }
        /// <summary>
        /// 列
        /// </summary>
        public int LayoutColIndex
        {
            get { return _layoutColIndex; }
            set { _layoutColIndex = value; }
        }

        /// <summary>
        /// 是否为选项卡
        /// </summary>
        public bool IsTabChart
        {
            get { return _isTabChart; }
            set { _isTabChart = value; }
        }

        /// <summary>
        /// 标示分割时是否固定每行高度
        /// </summary>
        public bool IsFixedRowHeight
        {
            get { return _isFixedRowHeight; }
            set { _isFixedRowHeight = value; }
        }
        /// <summary>
        /// 每行行高度
        /// </summary>
        public virtual int RowHeight
        {
            // The initial value truncates the font height to int, while MinRowHeight rounds it up,
            // so the two can differ before the first assignment.
            get { return _rowHeight; }
            set
            {
                // Assignments are ignored while IsFixedRowHeight is true. Otherwise values below
                // MinRowHeight are raised to it: with a font height of 13.2, MinRowHeight is 14,
                // so setting 10 stores 14 and setting 20 stores 20.
                if (IsFixedRowHeight)
                {
                    return;
                }
                if (value < MinRowHeight)
                {
                    _rowHeight = MinRowHeight;
                    return;
                }
                _rowHeight = value;
            }
        }

        /// <summary>
        /// 行绘制高度
        /// </summary>
        public int RowCharHeight
        {
			// Font metrics are floats; Math.Ceiling rounds up so that the pixel size is never
			// understated.
			get { return Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzCharFont10B.Height)); }
        }
        /// <summary>
        /// 字体宽度
        /// </summary>
        public int FontWidth
        {
			get { return Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Width)); }
        }
	
        /// <summary>
        /// 英文字体宽度
        /// </summary>
        public int FontCharWidth
        {
			get { return Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzCharFont10B.Width)); }
        }
        /// <summary>
        ///屏幕可见行数 
        /// </summary>
        public virtual int VisibleRowCount
        {
            get
            {
                int i;
                // A zero or negative height yields no visible rows.
                if (ClientRectangle.Height <= 0)
                {
                    return 0;
                }
                // Subtracting the remainder before dividing gives the whole number of rows that
                // fit: for a height of 100 and a RowHeight of 14, the remainder is 2 and 98 / 14 =
                // 7 rows.
                i = (ClientRectangle.Height % RowHeight);
                return (ClientRectangle.Height - i) / RowHeight;
            }
        }

        /// <summary>
        /// 屏幕可显示数据行数
        /// </summary>
        public virtual int VisibleDataRowCount
        {
            get { return VisibleRowCount; }
        }
        /// <summary>
        /// 表格最小高度(动态排版)
        /// </summary>
        public virtual int LayoutMinHeight
        {
            // This is the height when every layout row takes the minimum; for example, 5 rows at
            // MinRowHeight 14 give 70.
            get { return MinRowHeight*LayoutRowCount; }
        }
        /// <summary>
        /// 表格高度(动态排版)
        /// </summary>
        public virtual int LayoutDynamicHeight
        {
            // Multiplies the same row count by the current RowHeight, so it grows when RowHeight
            // is set above the minimum.
            get { return RowHeight*LayoutRowCount; }
        }

        /// <summary>
        /// 行数
        /// </summary>
        public virtual int LayoutRowCount
        {
            get { return _layoutRowCount; }
            set { _layoutRowCount = value; }
        }

        /// <summary>
        /// 排版边界
        /// </summary>
        public virtual int LayoutChartMargin
        {
            get { return _layoutChartMargin; }
            set { _layoutChartMargin = value; }
        }

        public int MinRowHeight
        {
			// Recomputed from the current quote font on every read and rounded up; RowHeight's
			// setter uses it as its lower bound.
			get { return Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height)); }
        }
        #endregion
        #region IDisposable 成员
        /// <summary>
        /// The base holds nothing to release; overrides such as KLineBase's clear their own
        /// references and then call this.
        /// </summary>
        public virtual void Dispose()
        { 
        }
        #endregion
    }
}
