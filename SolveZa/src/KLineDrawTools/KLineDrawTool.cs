/*
 * Chart drawing objects for a K-line panel. The DrawObject base keeps the key points of one shape
 * in screen coordinates, together with each point's bar index in the parent list's KLineList.
 * Derived tools add drawing and mouse handling on top of it. JudgePointSelected decides whether a
 * handle or the body of the shape is hit; derived MouseMove handlers then shift every point
 * through MoveLine or one point through MoveSpecifiedPoint. RecordPath turns the current outline
 * into a widened GraphicsPath and a Region that JudgePointInPath tests, so it has to run again
 * after points change if hit testing is to follow the shape. Price and Y conversions read the
 * linear or logarithmic scale of ParentList.ParentControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.KLineComponent;
using DalsaVexDataCore;
using SolveZa.Service;
using EmQTCP;
namespace SolveZa.KLineDrawTools
{
    public class DrawObject : IDisposable
    {
        public bool DrawKeyPoint;//是否需要画出关键点
        public ToolType LineType;//绘图工具类型
        /// <summary>
        /// This array runs parallel to KeyPoints: entry i holds the bar index of KeyPoints[i], and
        /// MoveLine and MoveSpecifiedPoint always update both arrays together.
        /// </summary>
        public int[] KeyPointIndexInKLine;//关键点在K线数据列表中的索引
        private TimePriceType[] _arrTimeAndValue;//关键点交易时间和价格的数组

		/// <summary>
		/// LastPoint and this index are the reference for MoveLine: each accepted move measures its
		/// offset from them and then replaces them with the new mouse position.
		/// </summary>
		private int _lastPointIndexInKline;//图形中间点 在content的kline中位置
        
        public int LastPointIndexInKline
        {
            get { return _lastPointIndexInKline; }
            set { _lastPointIndexInKline = value; }
        }


        public TimePriceType[] ArrTimeAndValue
        {
            get { return _arrTimeAndValue; }
            set { _arrTimeAndValue = value; }
        }

        #region 成员变量...

        private KLineContainer _parentContainer;    //父容器
        private Cursor _mouseCursor;
        private Rectangle _clientRectangle;
        private bool _flagFirstPaint = true;        //是否第一次画点
        private bool _flagThirdPoint = false;        //添加第三点标记
        /// <summary>
        /// Defaults to true; the DrawFreeKarlFischerLine constructor clears it, and its MouseUp
        /// sets it again once placement of the third point begins.
        /// </summary>
        public bool FlagThirdPointIntialed = true;

        #endregion

        #region 成员属性...

        public bool FlagFirstPaint
        {
            get
            {
                return _flagFirstPaint;
            }
            set
            {
                _flagFirstPaint = value;
            }
        }

        public bool FlagThirdPoint
        {
            get { return _flagThirdPoint; }
            set { _flagThirdPoint = value; }
        }
        private GraphicsList _parentList;
        public GraphicsList ParentList
        {
            get { return _parentList; }
            set { _parentList = value; }
        }


        private bool _flagSelected = false;
        public bool FlagSelected
        {
            get { return _flagSelected; }
            set { _flagSelected = value; }
        }

        //用于判断是否关键点被选中了
        private bool _flagKeyPointSelect = false;
        public bool FlagKeyPointSelect
        {
            get { return _flagKeyPointSelect; }
            set { _flagKeyPointSelect = value; }
        }

        //将线路径包含在GraphicsPath对象中
        private System.Drawing.Drawing2D.GraphicsPath _gPath;   
        protected System.Drawing.Drawing2D.GraphicsPath GPath
        {
            get { return _gPath; }
            set { _gPath = value; }
        }

        //包含图形路径的区域
        private Region _regPath;    
        protected Region RegPath
        {
            get { return _regPath; }
            set { _regPath = value; }
        }

        //图像的关键点数组
        private Point[] _keyPoints;     
        public Point[] KeyPoints
        {
            get { return _keyPoints; }
            set { _keyPoints = value; }
        }

        //数组成员数
        private int _keyPointsCount;
        /// <summary>
        /// Loops over KeyPoints and KeyPointIndexInKLine use this count rather than the array
        /// lengths, so derived constructors set it before allocating both arrays with it.
        /// </summary>
        public int KeyPointsCount
        {
            get { return _keyPointsCount; }
            set { _keyPointsCount = value; }
        }

		private Point _lastPoint;

		public Point LastPoint
		{
			get
			{
				return _lastPoint;
			}
			set
			{
				_lastPoint = value;
			}
		}


        //起始点
        private Point _startPoint;
        protected Point StartPoint
        {
            get { return _startPoint; }
            set { _startPoint = value; }
        }

        //被选中点的坐标
        private int _selectedPointIndex;
        /// <summary>
        /// Set by JudgePointSelected to the index of the handle that was hit, then passed to
        /// MoveSpecifiedPoint by MouseMove.
        /// </summary>
        public int SelectedPointIndex
        {
            get { return _selectedPointIndex; }
            set { _selectedPointIndex = value; }
        }

        //线的颜色
        private Color _penColor;	
        public Color PenColor
        {
            get { return _penColor; }
            set { _penColor = value; }
        }

        //线的宽度
        private int _penWidth;		
        public int PenWidth
        {
            get { return _penWidth; }
            set { _penWidth = value; }
        }

        protected Cursor MouseCursor
        {
            get { return _mouseCursor; }
            set { _mouseCursor = value; }
        }

        public Rectangle ClientRectangle
        {
            get { return _clientRectangle; }
            set { _clientRectangle = value; }
        }

        protected KLineContainer ParentContainer
        {
            get { return _parentContainer; }
            set { _parentContainer = value; }
        }

        #endregion

        #region 构造函数...

        public GraphicsList GList;

        /// <summary>
        /// GPath is created here so RecordPath overrides can Reset it and append to it; KeyPoints
        /// and the index array stay null until a derived constructor allocates them.
        /// </summary>
        public DrawObject()
        {
            //初始化成员变量
            GPath = new System.Drawing.Drawing2D.GraphicsPath();
            MouseCursor = Cursors.Default;
        }

        #endregion

        #region 虚方法...
		/*
		 * 鼠标事件
		 */
		public virtual void MouseDown(MouseEventArgs e, Point p, int pIndex)
        {
        }
		/*
		 * 鼠标事件
		 */
		public virtual void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
        }
		/*
		 * 鼠标事件
		 */
		public virtual void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
        }
		/*
		 * 鼠标事件
		 */
		public virtual void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

		/*
		 * 绘图
		 */
		public virtual void DrawPath(Graphics graphics)
        {
        }

		#endregion

		#region 函数...
		/// <summary>
        /// 判断当前点(tempPoint)落在哪一个关键点的区域内
        /// </summary>
        /// <param name="tempPoint">当前点击点的坐标</param>
        /// <returns>当前点落在关键点的矩形区域则返回true, 否则返回false</returns>
        public bool JudgePointSelected(Point tempPoint)
        {
            //声明返回值
            bool flag = false;
            
            //初始化该关键点选中标志为假
            this.FlagKeyPointSelect = false;
            // Both selection flags are cleared before testing, so a miss leaves the shape
            // unselected and a hit sets exactly one of them.
            this.FlagSelected = false;
			// While a mouse button is held, the handles are hidden first and shown again only if
			// this shape is hit.
			if (this.ParentList.MouseButtonPressed)
				this.DrawKeyPoint = false;
            //遍历每一个关键点,判断单击哪一个得关键点区域内
            for (int i = 0; i < KeyPointsCount; i++)
            {
                // The 7 by 7 box starts 4 pixels left of and above the key point;
                // RectangleF.Contains includes the left and top edges but not the right and bottom
                // ones, so integer offsets -4 through +2 count as hits.
                RectangleF rectTemp = new RectangleF(this.KeyPoints[i].X - 4, this.KeyPoints[i].Y - 4, 7, 7);
                if (rectTemp.Contains(tempPoint))
                {
                    // The cursor is set on the control three ParentControl levels up: an eraser
                    // while the single-delete tool is active, a pencil otherwise.
                    if (this.ParentList.ActiveTool == ToolType.DeleteSingle)
                    {
                        this.ParentList.ParentControl.ParentControl.ParentControl.Cursor = DataCenterCore.CurRubber;
                    }
                    else
                    {
                        this.ParentList.ParentControl.ParentControl.ParentControl.Cursor = DataCenterCore.CurPencil;
                    }
                    this.FlagKeyPointSelect = true;
                    // The first handle hit wins and the method returns here, so handles take
                    // priority over the path test below and overlapping handles resolve to the
                    // lower index.
                    this.SelectedPointIndex = i;
                   
                    if (this.ParentList.MouseButtonPressed)
                        this.DrawKeyPoint = true;
                    flag = true;
                    
                    return flag;
                }
            }

            //如果选中关键点区域以外的图像部分,则图像区域被选中
            if (JudgePointInPath(tempPoint) == true)
            {
                // Reached only when no handle is hit; a body hit selects the whole shape for
                // MoveLine and shows the move cursor unless the delete tool is active.
                flag = true;
                this.FlagSelected = true;
				if (this.ParentList.MouseButtonPressed)
					this.DrawKeyPoint = true;
				if (this.ParentList.ActiveTool == ToolType.DeleteSingle)
				{
                    this.ParentList.ParentControl.ParentControl.ParentControl.Cursor = DataCenterCore.CurRubber;
				}
                else
                {
                    this.ParentList.ParentControl.ParentControl.ParentControl.Cursor = Cursors.SizeAll;
                }
            }
            return flag;
        }

		/// <summary>
		/// Returns false while RegPath is null, that is before the first RecordPath call, so until
		/// then a new shape can only be picked by its handles.
		/// </summary>
		public bool JudgePointInPath(Point tempPoint)
        {
            //声明返回值
            bool flag = false;

            if ((RegPath != null) && (RegPath.IsVisible(tempPoint) == true))
            {
                flag = true;
            }
            return flag;
        }

		/*
		 * 把绘图的路径写入图形路径
		 */
		public virtual void RecordPath()
        {
            // GraphicsPath.Widen replaces GPath in place with the outline an 8-pixel pen would
            // trace, so the hit region becomes a band about 4 pixels wide on each side of the
            // line; the pen colour has no effect. Callers that rebuild GPath must Reset it first,
            // or each call would widen the already widened outline.
            Pen pen = new Pen(Color.Yellow, 8);
            GPath.Widen(pen);
            pen.Dispose();
            // The old region is disposed before it is replaced, so its GDI+ handle is released.
            if (RegPath != null)
            {
                RegPath.Dispose();
            }
            RegPath = new Region(GPath);
        }

		/*
		 * 移动直线
		 */
		protected void MoveLine(Point oldPoint, int oldIndex, Point newPoint, int newIndex)
        {
			// ParentContainer is read again from two ParentControl levels up on every move, so the
			// bounds check below uses the container's current scroll state.
			this.ParentContainer = (KLineContainer)(this.ParentList.ParentControl.ParentControl);
            
			int offsetX = newPoint.X - oldPoint.X;
			int offsetY = newPoint.Y - oldPoint.Y;
			int offsetIndex = newIndex - oldIndex;
			// The move is all or nothing: if any shifted index would fall below 0 or above
			// CurrentIndex + CurrentNumber + CurrentOffset - 1, nothing changes. Example:
			// CurrentIndex 100, CurrentNumber 50 and CurrentOffset 0 give a limit of 149, so a
			// point at 147 blocks a shift of +3.
			for (int i = 0; i < KeyPointsCount; i++)
				if (KeyPointIndexInKLine[i] + offsetIndex < 0 || KeyPointIndexInKLine[i] + offsetIndex > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + this.ParentContainer.CurrentOffset - 1)
				{
					return;
				}
			for (int i = 0; i < KeyPointsCount; i++)
			{
				KeyPoints[i].X += offsetX;
				KeyPoints[i].Y += offsetY;
				KeyPointIndexInKLine[i] += offsetIndex;
			}
			// LastPoint is updated only when the move is accepted, so after a rejected move the
			// next offset is still measured from the last accepted position.
			LastPoint = newPoint;
			LastPointIndexInKline = newIndex;
        }

		/*
		 * 移动指定点
		 */
		protected void MoveSpecifiedPoint(Point newPoint,int newIndex,int indexInKeyPoints)
        {
            //设定被选点的新坐标
            KeyPoints[indexInKeyPoints] = newPoint;
            // Only the chosen point moves, and its bar index is updated alongside so the two
            // arrays stay in step.
            KeyPointIndexInKLine[indexInKeyPoints] = newIndex;
        }

		/*
		 * 画直线
		 */
		protected void DrawTrendLineByKeyPoints(Graphics graphics, PointF point1, PointF point2, Pen pen)
        {
            // Draws a ray from point1 through point2 to the edge of ParentList.ClientRectangle.
            // Equal X values give a vertical line over the full client height. Otherwise the far
            // end lies on the right edge when point2 is to the right and on the left edge when it
            // is to the left, with its Y scaled by similar triangles. Example: point1 (100,200),
            // point2 (150,180) and a right edge at 400 give distanceY = 20 * (300 / 50) = 120, so
            // the line ends at (400, 80).
            if (point1.X.Equals(point2.X))
            {
                graphics.DrawLine(pen, point1.X, this.ParentList.ClientRectangle.Y, point1.X, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
                return;
            }
            else if (point2.X > point1.X)
            {
                PointF point3 = new PointF();
                point3.X = this.ParentList.ClientRectangle.X + this.ParentList.ClientRectangle.Width;
                float distanceY = Math.Abs(point2.Y - point1.Y) * (Math.Abs(point3.X - point1.X) / Math.Abs(point2.X - point1.X));
                if (point2.Y.Equals(point1.Y))
                {
                    point3.Y = point1.Y;
                }
                else if (point2.Y > point1.Y)
                {
                    point3.Y = distanceY + point1.Y;
                }
                else if (point1.Y > point2.Y)
                {
                    point3.Y = point1.Y - distanceY;
                }
                graphics.DrawLine(pen, point1, point3);
                return;
            }
            else if (point2.X < point1.X)
            {
                PointF point3 = new PointF();
                point3.X = this.ParentList.ClientRectangle.X;
                float distanceY = Math.Abs(point1.Y - point2.Y) * (Math.Abs(point1.X - point3.X) / Math.Abs(point1.X - point2.X));
                if (point2.Y.Equals(point1.Y))
                {
                    point3.Y = point1.Y;
                }
                else if (point2.Y > point1.Y)
                {
                    point3.Y = distanceY + point1.Y;
                }
                else if (point1.Y > point2.Y)
                {
                    point3.Y = point1.Y - distanceY;
                }
                graphics.DrawLine(pen, point1, point3);
                return;
            }
        }

		/*
		 * 添加直线
		 */
		protected void AddTrendLinePathByKeyPoints(System.Drawing.Drawing2D.GraphicsPath gPath, PointF point1, PointF point2)
        {
            // Builds the same ray geometry as DrawTrendLineByKeyPoints but appends it to gPath, so
            // hit testing through RecordPath matches what is drawn; the two methods have to change
            // together.
            if (point1.X.Equals(point2.X))
            {
                gPath.AddLine(point1.X, this.ParentList.ClientRectangle.Y, point1.X, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
            }
            else if (point2.X > point1.X)
            {
                PointF point3 = new PointF();
                point3.X = this.ParentList.ClientRectangle.X + this.ParentList.ClientRectangle.Width;
                float distanceY = Math.Abs(point2.Y - point1.Y) * (Math.Abs(point3.X - point1.X) / Math.Abs(point2.X - point1.X));
                if (point2.Y.Equals(point1.Y))
                {
                    point3.Y = point1.Y;
                }
                else if (point2.Y > point1.Y)
                {
                    point3.Y = distanceY + point1.Y;
                }
                else if (point1.Y > point2.Y)
                {
                    point3.Y = point1.Y - distanceY;
                }
                gPath.AddLine(point1, point3);
            }
            else if (point2.X < point1.X)
            {
                PointF point3 = new PointF();
                point3.X = this.ParentList.ClientRectangle.X;
                float distanceY = Math.Abs(point1.Y - point2.Y) * (Math.Abs(point1.X - point3.X) / Math.Abs(point1.X - point2.X));
                if (point2.Y.Equals(point1.Y))
                {
                    point3.Y = point1.Y;
                }
                else if (point2.Y > point1.Y)
                {
                    point3.Y = distanceY + point1.Y;
                }
                else if (point1.Y > point2.Y)
                {
                    point3.Y = point1.Y - distanceY;
                }
                gPath.AddLine(point1, point3);
            }
        }

		/// <summary>
		/// Rebuilds ArrTimeAndValue with one entry per key point. Date and time come from the bar
		/// at that point's stored index in ParentList.KLineList, and the price is read back from
		/// the point's Y through GetPriceByPosiY. Every stored index must be valid for KLineList.
		/// </summary>
		public void GetTimeValueByIndex()
		{
			this.ArrTimeAndValue = new TimePriceType[this.KeyPointsCount];
			for (int i = 0; i < this.KeyPointsCount; i++)
			{
				TimePriceType tempTimeValue = new TimePriceType();
				int tempIndex = this.KeyPointIndexInKLine[i];
				tempTimeValue.Date = KlineAndTrendCommonTool.CombineKlineDataDate(this.ParentList.KLineList[tempIndex]);
				tempTimeValue.Time = KlineAndTrendCommonTool.CombineKlineDataTime(this.ParentList.KLineList[tempIndex]);
				tempTimeValue.Price = GetPriceByPosiY(this.KeyPoints[i].Y);
				this.ArrTimeAndValue[i] = tempTimeValue;
			}
		}

		/// <summary>
		/// Maps a screen Y to a price. The plot's bottom is at DataArea.Y + DataArea.Height -
		/// SufDivideRightHeight, and it spans DataArea.Height - SufDivideRightHeight pixels upward.
		/// Linear example: min 10, max 20, usable height 200 and bottom 200 give a valueH of 0.05,
		/// so Y 100 maps to 10 + 100 * 0.05 = 15. Any other CorType returns 0.
		/// </summary>
		protected float GetPriceByPosiY(float posiY)
		{
			float tempPrice = 0;
			if (this.ParentList.ParentControl.CorType == CoordType.Normal || 
				this.ParentList.ParentControl.CorType == CoordType.Percentage)
			{
				//根据y坐标位置获取价格
				double valueH = (this.ParentList.ParentControl.AllMaxQuota - this.ParentList.ParentControl.AllMinQuota) /
					(this.ParentList.ParentControl.DataArea.Height - this.ParentList.ParentControl.SufDivideRightHeight);
				tempPrice = (float)(this.ParentList.ParentControl.AllMinQuota + (this.ParentList.ParentControl.DataArea.Y + this.ParentList.ParentControl.DataArea.Height - 
					this.ParentList.ParentControl.SufDivideRightHeight - posiY) * valueH);
			}
			else if (this.ParentList.ParentControl.CorType == CoordType.Logarithmic)
			{
				// On the log scale, the pixels above the bottom become a fraction of log10(max /
				// min) decades. Example: min 10, max 100, usable height 200 and a point 100 pixels
				// above the bottom give valueH = 100 / 200 = 0.5, so the price is 10 * 10^0.5,
				// about 31.6.
				double valueH = (this.ParentList.ParentControl.DataArea.Y + this.ParentList.ParentControl.DataArea.Height - this.ParentList.ParentControl.SufDivideRightHeight - posiY)/
					((this.ParentList.ParentControl.DataArea.Height - this.ParentList.ParentControl.SufDivideRightHeight) / Math.Log10(this.ParentList.ParentControl.AllMaxQuota / this.ParentList.ParentControl.AllMinQuota));
					tempPrice = (float)(this.ParentList.ParentControl.AllMinQuota *
					Math.Pow(10, valueH));
			}    
			return tempPrice;
		}


		/// <summary>
		/// Inverse of GetPriceByPosiY. When max and min are both 0 there is no scale, so 0 is
		/// returned; an exception thrown by that check is ignored and the conversion continues.
		/// </summary>
		public float GetPosiYByPrice(float price)
		{
			float posiY = 0;
			///判空处理
			try
			{
				if (this.ParentList.ParentControl.AllMaxQuota.Equals(0) && this.ParentList.ParentControl.AllMinQuota.Equals(0))
				{
					return posiY;
				}
			}
			catch (Exception)
			{
			}

			// valueH is pixels per price unit on the linear scale and pixels per decade on the log
			// scale; it stays 1 for any other CorType.
			double valueH = 1;
			if (this.ParentList.ParentControl.CorType == CoordType.Normal || 
				this.ParentList.ParentControl.CorType == CoordType.Percentage)
			{//根据价格获取y坐标位置
				valueH = (this.ParentList.ParentControl.DataArea.Height - this.ParentList.ParentControl.SufDivideRightHeight) /
					(this.ParentList.ParentControl.AllMaxQuota - this.ParentList.ParentControl.AllMinQuota);
			}
			if (this.ParentList.ParentControl.CorType == CoordType.Logarithmic)
			{
				valueH = Convert.ToSingle((this.ParentList.ParentControl.DataArea.Height - this.ParentList.ParentControl.SufDivideRightHeight) /
					Math.Log10(this.ParentList.ParentControl.AllMaxQuota / this.ParentList.ParentControl.AllMinQuota));
			}

		    // dsaads is the Y of the scale's bottom edge, and prices are measured upward from it.
		    // Example with the numbers above: price 15 gives 200 - 5 * 20 = 100, the input of the
		    // GetPriceByPosiY example.
		    float dsaads = this.ParentList.ParentControl.DataArea.Y + this.ParentList.ParentControl.DataArea.Height - this.ParentList.ParentControl.SufDivideRightHeight;
			if (this.ParentList.ParentControl.CorType == CoordType.Normal ||
				this.ParentList.ParentControl.CorType == CoordType.Percentage)
			{
				posiY = Convert.ToSingle((dsaads) - 
					((price - this.ParentList.ParentControl.AllMinQuota) * valueH));
			}
			if (this.ParentList.ParentControl.CorType == CoordType.Logarithmic)
			{
				posiY = Convert.ToSingle((dsaads) - (Math.Log10(price / this.ParentList.ParentControl.AllMinQuota)) * valueH);
			}
			return posiY;
		}
        #region IDisposable 成员

        /// <summary>
        /// Clears the references to the parent list, container, path and region, so this shape no
        /// longer reaches them.
        /// </summary>
        public virtual void Dispose()
        {
            ParentList = null;
			GPath = null;
			RegPath = null;
            ParentContainer = null;
            
        }

        #endregion

        #endregion
    }


	/// <summary>
	/// 测距线 
	/// </summary>
    public class DrawMeasuringDistance : DrawObject
    {

	  /// <summary>
		/// 构造测距线
		/// </summary>
		public DrawMeasuringDistance()
		{
			// Two key points, each tied to a bar index, with the cross cursor used while drawing.
			this.KeyPointsCount = 2;
			this.KeyPoints = new Point[this.KeyPointsCount];
			this.KeyPointIndexInKLine = new int[this.KeyPointsCount];
			this.MouseCursor = Cursors.Cross;
		}

		/// <summary>
		/// 构造测距线
		/// </summary>
		/// <param name="x1">第一个点X坐标</param>
		/// <param name="y1">第一个点Y坐标</param>
		/// <param name="x2">第二个点X坐标</param>
		/// <param name="y2">第二个点Y坐标</param>
		/// <param name="pointIndex">点在K线数据列表中的索引</param>
		public DrawMeasuringDistance(int x1, int y1, int x2, int y2, int pointIndex)
			: this()
		{
			// Both index slots start at pointIndex, so a freshly built measure spans a single bar
			// until a point is moved.
			this.StartPoint = new Point(x1, y1);
			this.KeyPoints[0] = this.StartPoint;
			this.KeyPoints[1] = new Point(x2, y2);
			this.KeyPointIndexInKLine[0] = pointIndex;
			this.KeyPointIndexInKLine[1] = pointIndex;
		}

        public override void DrawPath(Graphics graphics)
        {
            #region 画线
			graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[0], this.KeyPoints[1]);
            #endregion

            #region 画距离文字

            //计算距离
            int distance = 0;
            //计算价格差
            double priceOffset = 0;
            //计算幅度
            double rangeOffset = 0;
            string distanceString = "";
            // The bar count includes both ends and keeps the sign of the direction. Example:
            // indexes 10 and 14 give 14 - 10 + 1 = 5, indexes 14 and 10 give 10 - 14 - 1 = -5, and
            // the same bar gives 1.
            distance = this.KeyPointIndexInKLine[1] >= this.KeyPointIndexInKLine[0] ?
                this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0] + 1 :
                    this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0] - 1;
            // The price change and the percentage are both read from the screen Y positions.
            // Example: a start price of 10 and an end price of 11 give a change of 1 and a range
            // of 10.00%.
            priceOffset = this.GetPriceByPosiY(this.KeyPoints[1].Y) - this.GetPriceByPosiY(this.KeyPoints[0].Y);
            rangeOffset = priceOffset / this.GetPriceByPosiY(this.KeyPoints[0].Y) *100;

            distanceString = "距离:" + distance.ToString() + "  涨跌:" + priceOffset.ToString(ParentList.ParentContainer.PriceFormat) + "  幅度:"+ rangeOffset.ToString("F2") + "%";


            // A rise or no change uses the up brush; only a negative change switches to the down
            // brush.
            SolidBrush myBrush = QuoteDrawService.BrushColorUp;
            if (priceOffset < 0)
            {
                myBrush = QuoteDrawService.BrushColorDown;
            }
			// The label box is anchored at the first key point's top-left corner. It is sized to
			// the measured text plus 5 pixels in each direction and filled with the background
			// brush, so the text stays readable over the chart.
			RectangleF rectStart = new RectangleF(this.KeyPoints[0].X, this.KeyPoints[0].Y,
				graphics.MeasureString(distanceString, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 5, QuoteFontManager.CurrentQuoteFont.FontArial9.Height + 5);

			graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rectStart);
			graphics.DrawString(distanceString, QuoteFontManager.CurrentQuoteFont.FontArial9, myBrush, rectStart, QuoteDrawService.StringFormat_VCenter_HCenter);
            #endregion

            #region 画关键点
            // Handles use the same 7 by 7 box as the hit test in JudgePointSelected, so what is
            // drawn matches what can be clicked.
            if (this.DrawKeyPoint == true)
            {
                for (int i = 0; i < this.KeyPointsCount; i++)
                {
                    RectangleF rectTemp = new RectangleF(this.KeyPoints[i].X - 4, this.KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame , rectTemp);
                }
            }
            #endregion


        }

        /// <summary>
        /// 指定鼠标移动操作的具体功能
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p"></param>
        /// <param name="pIndex"></param>
        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            // FlagSelected is checked first; JudgePointSelected never sets it together with
            // FlagKeyPointSelect, so at most one edit runs per move.
            if (this.FlagSelected)  //移动图线
            {
                this.MoveLine(this.LastPoint, this.LastPointIndexInKline, p, pIndex);
            }
            else if (this.FlagKeyPointSelect) //移动关键点
            {
                this.MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);

            }

        }

    }
	/// <summary>
	/// 自由线性卡夫线
	/// </summary>
	public class DrawFreeKarlFischerLine : DrawObject
	{
		/// <summary>
		/// _firstDistance and _secondDistance hold the bar spans from point 0 to points 1 and 2.
		/// GetPosiXOfFreeKarlFischerLine reads them, so DrawPath and RecordPath refresh them before
		/// calling it.
		/// </summary>
		private int _firstDistance;

		private int _secondDistance;


		/// <summary>
		/// 构造自由线性卡夫线
		/// </summary>
		public DrawFreeKarlFischerLine()
		{

			// Three key points. FlagThirdPoint and FlagThirdPointIntialed both start false, which
			// makes the first MouseUp begin placing the third point.
			this.KeyPointsCount = 3;
			this.KeyPoints = new Point[this.KeyPointsCount];
			this.KeyPointIndexInKLine = new int[this.KeyPointsCount];
			this.MouseCursor = Cursors.Cross;
			this.FlagThirdPoint = false;
			this.FlagThirdPointIntialed = false;
		}

		/// <summary>
		/// 构造自由线性卡夫线
		/// </summary>
		/// <param name="x1">第一个点X坐标</param>
		/// <param name="y1">第一个点Y坐标</param>
		/// <param name="x2">第二个点X坐标</param>
		/// <param name="y2">第二个点Y坐标</param>
		/// <param name="pointIndex">点在K线数据列表中的索引</param>
		public DrawFreeKarlFischerLine(int x1, int y1, int x2, int y2, int pointIndex)
			: this()
		{
			this.StartPoint = new Point(x1, y1);
			this.KeyPoints[0] = this.StartPoint;
			this.KeyPoints[1] = new Point(x2, y2);
			// The third point starts at (-1, -1) and is neither drawn nor recorded until
			// FlagThirdPointIntialed is set; its index slot keeps the array default of 0.
			this.KeyPoints[2] = new Point(-1, -1);
			this.KeyPointIndexInKLine[0] = pointIndex;
			this.KeyPointIndexInKLine[1] = pointIndex;
		}

		public override void DrawPath(Graphics graphics)
		{
			// Two vertical lines span the client height at points 0 and 1, and the bar span
			// between them is written at the top of the second line.
			int indexDistance = this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0];
			_firstDistance = this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0];

			graphics.DrawLine(QuoteDrawService.PenVolume,
				this.KeyPoints[0].X, this.ParentList.ClientRectangle.Y, this.KeyPoints[0].X, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
			
			graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[1].X,
				this.ParentList.ClientRectangle.Y, this.KeyPoints[1].X, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
			graphics.DrawString(indexDistance.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume,
				this.KeyPoints[1].X, this.ParentList.ClientRectangle.Y);
			if (this.FlagThirdPointIntialed)
			{
				graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[2].X,
					this.ParentList.ClientRectangle.Y, this.KeyPoints[2].X, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
				int secondDistance = this.KeyPointIndexInKLine[2] - this.KeyPointIndexInKLine[0];
				_secondDistance = this.KeyPointIndexInKLine[2] - this.KeyPointIndexInKLine[0];
				graphics.DrawString(secondDistance.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume,
					this.KeyPoints[2].X, this.ParentList.ClientRectangle.Y);
				for (int i = 3; i <= 13; i++)
				{
					float posiX = 0;
					int iii;
					posiX = GetPosiXOfFreeKarlFischerLine(i,out iii);
					
					graphics.DrawLine(QuoteDrawService.PenVolume, this.KeyPoints[0].X + posiX,
					this.ParentList.ClientRectangle.Y, this.KeyPoints[0].X + posiX, ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
					graphics.DrawString(iii.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, this.KeyPoints[0].X + posiX, this.ParentList.ClientRectangle.Y);
				}
				
			}
			// Handles appear only after the third point is initialised, and then for all three
			// points.
			if (this.DrawKeyPoint == true)
			{
				for (int i = 0; i < this.KeyPointsCount; i++)
				{
					if (this.FlagThirdPointIntialed)
					{
						RectangleF rectTemp = new RectangleF(this.KeyPoints[i].X - 4, this.KeyPoints[i].Y - 4, 7, 7);
						graphics.FillRectangle(QuoteDrawService.BrushColorSame, rectTemp);
					}
				}
			}


		}

		/// <summary>
		/// 指定鼠标移动操作的具体功能
		/// </summary>
		/// <param name="e"></param>
		/// <param name="p"></param>
		/// <param name="pIndex"></param>
		public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
		{
			// While the third point is being placed (FlagThirdPoint), it follows the mouse, and
			// whole-shape moves and handle moves are ignored.
			if (this.FlagSelected && this.FlagThirdPoint == false)  //移动图线
			{
				this.MoveLine(this.LastPoint, this.LastPointIndexInKline, p, pIndex);
			}
			else if (this.FlagKeyPointSelect && this.FlagThirdPoint == false) //移动关键点
			{
				this.MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);
			}
			else if (this.FlagThirdPoint) //画三条线
			{
				this.MoveSpecifiedPoint(p, pIndex, 2);
			}
		}

		/// <summary>
		/// The first MouseUp copies point 1 into point 2 and starts placement without recording a
		/// path. The next one ends placement and records the path, and any later one records the
		/// path again after an edit.
		/// </summary>
		public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
		{
			if (this.FlagThirdPointIntialed == false)
			{
				this.FlagThirdPoint = true;
				this.KeyPoints[2] = this.KeyPoints[1];
				FlagThirdPointIntialed = true;
				return;
			}
			else if (this.FlagThirdPoint)
			{
				this.FlagThirdPoint = false;
				this.RecordPath();
				return;
			}
			this.RecordPath();
		}

		public override void RecordPath()
		{
			// GPath is reset first because base.RecordPath widens it in place; without the reset,
			// old outlines would pile up and the region would grow on every call.
			GPath.Reset();
			_firstDistance = this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0];
			GPath.AddLine(this.KeyPoints[0].X, this.ParentList.ClientRectangle.Y, this.KeyPoints[0].X, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
			GPath.StartFigure();
			GPath.AddLine(this.KeyPoints[1].X, this.ParentList.ClientRectangle.Y, this.KeyPoints[1].X, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
			if (this.FlagThirdPointIntialed == true)
			{
				GPath.StartFigure();
				GPath.AddLine(this.KeyPoints[2].X, this.ParentList.ClientRectangle.Y, this.KeyPoints[2].X, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
				_secondDistance = this.KeyPointIndexInKLine[2] - this.KeyPointIndexInKLine[0];
				// Lines for spans 1 through 13 are added, each started as a new figure so the
				// vertical segments are not joined to one another.
				for (int i = 1; i <= 13; i++)
				{
					float posiX = 0;
					int iii;
					posiX = GetPosiXOfFreeKarlFischerLine(i, out iii);
					GPath.StartFigure();
					GPath.AddLine(this.KeyPoints[0].X + posiX, this.ParentList.ClientRectangle.Y, this.KeyPoints[0].X + posiX, this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);				
				}
				
			}
			base.RecordPath();
		}

		/// <summary>
		/// The span for index 1 is _firstDistance and for index 2 is _secondDistance. Each higher
		/// index is the sum of the two before it, found by recursion, and the X offset is span *
		/// BarWidth * 1.5. Example: spans 3 and 5 give 8 for index 3 and 13 for index 4; with
		/// BarWidth 4, index 3 sits 8 * 4 * 1.5 = 48 pixels right of point 0. A negative span
		/// places the line to the left.
		/// </summary>
		private float GetPosiXOfFreeKarlFischerLine(int index, out int distance)
		{
			float posiX = 0;
			if (index == 1)
			{
				distance = _firstDistance;
			}
			else if (index == 2)
			{
				distance = _secondDistance;
			}
			else
			{
				int tempDistance1 = 0;
				int tempDistance2 = 0;
				GetPosiXOfFreeKarlFischerLine(index - 2, out tempDistance1);
				GetPosiXOfFreeKarlFischerLine(index - 1, out tempDistance2);
				distance = tempDistance1 + tempDistance2;
			}
			posiX = distance * ParentList.ParentContainer.BarWidth * 1.5f;
			return posiX;
		}


	}
}
