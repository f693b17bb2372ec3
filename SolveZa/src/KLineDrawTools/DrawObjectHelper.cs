/*
 * Draws chart annotation tools, each a DrawObject subclass defined by pixel key points and the bar
 * index under each point. The shapes are symmetric vertical lines, nine horizontal lines at
 * eighths of a vertical span, one full-width horizontal line, and half-circle arcs at fixed ratios
 * of a horizontal span. Each constructor sizes KeyPoints and KeyPointIndexInKLine from
 * KeyPointsCount. DrawPath paints the shape and RecordPath rebuilds GPath with the same geometry
 * after each mouse release, so the two must change together. A drag moves the whole shape when
 * FlagSelected is set, otherwise the selected key point.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using SolveZa.KLineComponent;

namespace SolveZa.KLineDrawTools
{
	/// <summary>
	/// Two vertical lines at the key points, labelled with their distance in bars, plus a third
	/// line mirrored to the left of the first by that same distance.
	/// </summary>
	public class DrawSymmetricalLine : DrawObject 
	{
		public DrawSymmetricalLine() 
		{
			// KeyPointsCount must be set before the two arrays, which are sized from it.
			KeyPointsCount = 2;
			KeyPoints = new Point[KeyPointsCount];
			KeyPointIndexInKLine = new int[KeyPointsCount];
			MouseCursor = Cursors.Cross;
		}

		public DrawSymmetricalLine(int x1 , int y1 , int x2 , int y2 , int pointIndex)
			: this()
		{
			StartPoint = new Point(x1 , y1);
			KeyPoints[0] = StartPoint;
			KeyPoints[1] = new Point(x2 , y2);
            // Both points start on the clicked bar, so deltaIndex is zero until one of them is
            // moved.
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
		}
	
		public override void DrawPath(Graphics graphics)
		{
			// ParentContainer is looked up again on every paint because the range check below
			// reads its CurrentIndex, CurrentNumber and CurrentOffset.
			this.ParentContainer = ParentList.ParentControl.ParentControl as KLineContainer;
			float Delta = this.KeyPoints[1].X - this.KeyPoints[0].X;
			int deltaIndex = this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0];
			graphics.DrawLine(LorreNor.QuoteDrawService.PenVolume,this.KeyPoints[0].X,ParentList.ClientRectangle.Y,this.KeyPoints[0].X,ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
			// The label uses the absolute bar count, so it stays positive when the second point
			// lies left of the first.
			graphics.DrawString(Math.Abs(deltaIndex).ToString() , LorreNor.QuoteFontManager.CurrentQuoteFont.FontArial9 , LorreNor.QuoteDrawService.BrushColorKlineTrendVolume,this.KeyPoints[0].X + 1,ParentList.ClientRectangle.Y + 1);
			graphics.DrawLine(LorreNor.QuoteDrawService.PenVolume,this.KeyPoints[1].X,ParentList.ClientRectangle.Y,this.KeyPoints[1].X,ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
			// Example: points at x 300 and 400 on bars 50 and 60 give Delta 100 and deltaIndex 10,
			// so the mirrored line falls on bar 40 at x 200.
			int leftIndex = this.KeyPointIndexInKLine[0] - deltaIndex;
			float leftPointX = this.KeyPoints[0].X - Delta;
			// The mirrored bar and the second point must both lie between 0 and CurrentIndex +
			// CurrentNumber + CurrentOffset - 1; otherwise the method returns here, and neither
			// the mirror line nor the key point markers are painted.
			if(leftIndex < 0 || leftIndex > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + this.ParentContainer.CurrentOffset - 1 || this.KeyPointIndexInKLine[1] < 0 || this.KeyPointIndexInKLine[1] > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + this.ParentContainer.CurrentOffset - 1){return;}
			graphics.DrawLine(LorreNor.QuoteDrawService.PenVolume,leftPointX,ParentList.ClientRectangle.Y,leftPointX,ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
			
			if(this.DrawKeyPoint)
			{
				for(int i = 0; i < this.KeyPointsCount; ++i)
				{
					// Each marker is a 7-pixel square whose corner sits 4 pixels left of and above
					// the key point.
					RectangleF keyRect = new RectangleF(this.KeyPoints[i].X - 4,this.KeyPoints[i].Y - 4,7,7);
					graphics.FillRectangle(LorreNor.QuoteDrawService.BrushColorSame,keyRect);
				}
			}	
		}

		/// <summary>
		/// A whole-shape drag from LastPoint and its bar takes precedence over moving one key
		/// point; with neither flag set the move does nothing.
		/// </summary>
		public override void MouseMove(MouseEventArgs e, Point p,int pIndex)
		{
			if(this.FlagSelected)
			{
				this.MoveLine(this.LastPoint , this.LastPointIndexInKline , p , pIndex);
			}
			else if(this.FlagKeyPointSelect)
			{
				this.MoveSpecifiedPoint(p , pIndex , this.SelectedPointIndex);
			}
		}

		/// <summary>
		/// Rebuilding on release keeps GPath in step with the key points as they stand after the
		/// drag.
		/// </summary>
		public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
		{
			this.RecordPath();
		}

		public override void RecordPath()
		{
			// Same container lookup and range rule as DrawPath, so the mirror segment enters the
			// path only under the conditions where it is painted.
			this.ParentContainer = this.ParentList.ParentControl.ParentControl as KLineContainer;
			this.GPath.Reset();
			float Delta = this.KeyPoints[1].X - this.KeyPoints[0].X;
			int deltaIndex = this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0];
			this.GPath.AddLine(this.KeyPoints[0].X,ParentList.ClientRectangle.Y,this.KeyPoints[0].X,ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
			this.GPath.AddLine(this.KeyPoints[1].X,ParentList.ClientRectangle.Y,this.KeyPoints[1].X,ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
			int leftIndex = this.KeyPointIndexInKLine[0] - deltaIndex;
			float leftPointX = this.KeyPoints[0].X - Delta;
			if(leftIndex < 0 || leftIndex > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + this.ParentContainer.CurrentOffset - 1 || this.KeyPointIndexInKLine[1] < 0 || this.KeyPointIndexInKLine[1] > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + this.ParentContainer.CurrentOffset - 1){return;}
			this.GPath.AddLine(leftPointX,ParentList.ClientRectangle.Y,leftPointX,ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
			base.RecordPath();
		}
	}

	/// <summary>
	/// 水平间隔线
	/// </summary>
	public class DrawHorizonSpaceLine : DrawObject 
	{
		/// <summary>
		/// Fractions of the span from the first key point's Y to the second's, in eighths, giving
		/// nine lines including both ends.
		/// </summary>
		float [] _arrHorizonSpaceValue = new float[]{0.0F,0.125F,0.25F,0.375F,0.5F,0.625F,0.75F,0.875F,1.0F};
		public DrawHorizonSpaceLine() 
		{
			this.KeyPointsCount = 2;
			this.KeyPoints = new Point[KeyPointsCount];
			this.KeyPointIndexInKLine = new int[KeyPointsCount];
			this.MouseCursor = Cursors.Cross;
		}

		public DrawHorizonSpaceLine(int x1 , int y1 , int x2 , int y2, int pointIndex)
			: this()
		{
			StartPoint = new Point(x1 , y1);
			this.KeyPoints[0] = this.StartPoint;
			this.KeyPoints[1] = new Point(x2 , y2);
			this.KeyPointIndexInKLine[0] = pointIndex;
			this.KeyPointIndexInKLine[1] = pointIndex;
		}
	
		public override void DrawPath(Graphics graphics)
		{
			// delta is signed, so the lines always step from the first point toward the second.
			// Example: Y 100 and 180 give delta 80, and fraction 0.25 puts a line at Y 120
			// labelled "25.00%" plus the price GetPriceByPosiY gives for 120.
			float delta = this.KeyPoints[1].Y - this.KeyPoints[0].Y;
			for(int i = 0; i < this._arrHorizonSpaceValue.Length; ++i)
			{
				float tmpY = this.KeyPoints[0].Y + this._arrHorizonSpaceValue[i] * delta ;
				graphics.DrawLine(LorreNor.QuoteDrawService.PenVolume,this.KeyPoints[0].X,tmpY,this.KeyPoints[1].X,tmpY);
				double price = this.GetPriceByPosiY(tmpY);
				// The label starts at whichever key point has the smaller X, one font height above
				// its line, so it sits at the left end for either drag direction.
				if(this.KeyPoints[0].X <= this.KeyPoints[1].X)
					graphics.DrawString((this._arrHorizonSpaceValue[i]*100).ToString("F2") +"%  " + price.ToString(ParentList.ParentContainer.PriceFormat) , LorreNor.QuoteFontManager.CurrentQuoteFont.FontArial9 , LorreNor.QuoteDrawService.BrushColorKlineTrendVolume,this.KeyPoints[0].X,tmpY - LorreNor.QuoteFontManager.CurrentQuoteFont.SzCharFont9.Height);
				else
					graphics.DrawString((this._arrHorizonSpaceValue[i]*100).ToString("F2") +"%  " + price.ToString(ParentList.ParentContainer.PriceFormat) , LorreNor.QuoteFontManager.CurrentQuoteFont.FontArial9 , LorreNor.QuoteDrawService.BrushColorKlineTrendVolume,this.KeyPoints[1].X,tmpY - LorreNor.QuoteFontManager.CurrentQuoteFont.SzCharFont9.Height);
				
			}
			if(this.DrawKeyPoint)
			{
				for(int i = 0; i < this.KeyPointsCount; ++i)
				{
					RectangleF keyRect = new RectangleF(this.KeyPoints[i].X - 4,this.KeyPoints[i].Y - 4,7,7);
					graphics.FillRectangle(LorreNor.QuoteDrawService.BrushColorSame,keyRect);
				}
			}	
		}

		public override void MouseMove(MouseEventArgs e, Point p,int pIndex)
		{
			if(this.FlagSelected)
			{
				this.MoveLine(this.LastPoint , this.LastPointIndexInKline , p , pIndex);
			}
			else if(this.FlagKeyPointSelect)
			{
				this.MoveSpecifiedPoint(p , pIndex , this.SelectedPointIndex);
			}
		}

		public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
		{
			this.RecordPath();
		}

		public override void RecordPath()
		{
			// Only the nine segments are recorded; labels and markers are not part of the path.
			this.GPath.Reset();
			float delta = this.KeyPoints[1].Y - this.KeyPoints[0].Y;
			for(int i = 0; i < this._arrHorizonSpaceValue.Length; ++i)
			{
				float tmpY = this.KeyPoints[0].Y + this._arrHorizonSpaceValue[i] * delta ;
				this.GPath.AddLine(this.KeyPoints[0].X,tmpY,this.KeyPoints[1].X,tmpY);
			}
			base.RecordPath();
		}
	}

	/// <summary>
	/// 水平线
	/// </summary>
	public class DrawHorizonLine : DrawObject 
	{
		public DrawHorizonLine() 
		{
			// A single key point: its Y places the line, its X places only the marker.
			this.KeyPointsCount = 1;
			this.KeyPoints = new Point[KeyPointsCount];
			this.KeyPointIndexInKLine = new int[KeyPointsCount];
			this.MouseCursor = Cursors.Cross;
		}

		public DrawHorizonLine(int x1 , int y1,int pointIndex)
			: this()
		{
			StartPoint = new Point(x1 , y1);
			this.KeyPoints[0] = this.StartPoint;
			this.KeyPointIndexInKLine[0] = pointIndex;
		}
	
		public override void DrawPath(Graphics graphics)
		{
			// The line spans the object's own ClientRectangle width, whatever the key point's X.
			graphics.DrawLine(LorreNor.QuoteDrawService.PenVolume,this.ClientRectangle.X,this.KeyPoints[0].Y,this.ClientRectangle.X + this.ClientRectangle.Width,this.KeyPoints[0].Y);
			if(this.DrawKeyPoint)
			{
				for(int i = 0; i < this.KeyPointsCount; ++i)
				{
					RectangleF keyRect = new RectangleF(this.KeyPoints[i].X - 4,this.KeyPoints[i].Y - 4,7,7);
					graphics.FillRectangle(LorreNor.QuoteDrawService.BrushColorSame,keyRect);
				}
			}	
		}

		public override void MouseMove(MouseEventArgs e, Point p,int pIndex)
		{
			if(this.FlagSelected)
			{
				this.MoveLine(this.LastPoint , this.LastPointIndexInKline , p , pIndex);
			}
			else if(this.FlagKeyPointSelect)
			{
				this.MoveSpecifiedPoint(p , pIndex , this.SelectedPointIndex);
			}
		}

		public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
		{
			this.RecordPath();
		}

		public override void RecordPath()
		{
			this.GPath.Reset();
			this.GPath.AddLine(this.ClientRectangle.X,this.KeyPoints[0].Y,this.ClientRectangle.X + this.ClientRectangle.Width,this.KeyPoints[0].Y);
			base.RecordPath();
		}
	}

	/// <summary>
	/// 黄金分割弧形
	/// </summary>
	public class DrawArc : DrawObject 
	{
		/// <summary>
		/// Radius ratios applied to the horizontal distance between the two key points.
		/// </summary>
		float [] _arcArrValue = new float[]{0.236F,0.382F,0.500F,0.618F};

		public DrawArc() 
		{
			this.KeyPointsCount = 2;
			this.KeyPoints = new Point[KeyPointsCount];
			this.KeyPointIndexInKLine = new int[KeyPointsCount];
			this.MouseCursor = Cursors.Cross;
		}

		public DrawArc(int x1 , int y1 , int x2 , int y2, int pointIndex)
			: this()
		{
			StartPoint = new Point(x1 , y1);
			this.KeyPoints[0] = this.StartPoint;
			this.KeyPoints[1] = new Point(x2 , y2);
			this.KeyPointIndexInKLine[0] = pointIndex;
			this.KeyPointIndexInKLine[1] = pointIndex;
		}
	
		public override void DrawPath(Graphics graphics)
		{
			// The straight segment joins the two key points; the arcs below are sized from its
			// horizontal extent only.
			graphics.DrawLine(LorreNor.QuoteDrawService.PenVolume,this.KeyPoints[0],this.KeyPoints[1]);
			float deltaX = this.KeyPoints[1].X - this.KeyPoints[0].X;
			float deltaY = this.KeyPoints[1].Y - this.KeyPoints[0].Y;
			float startAngle = 0;
			float sweepAngle = 180;
			for(int i = 0; i < this._arcArrValue.Length; ++i)
			{
				// Each square is centred on the first key point with half-side ratio times
				// |deltaX|, so all arcs share that centre; deltaX 200 gives radii 47.2, 76.4, 100
				// and 123.6.
				RectangleF arcRect = new RectangleF(KeyPoints[0].X  - _arcArrValue[i] * Math.Abs(  deltaX ),KeyPoints[0].Y  - _arcArrValue[i] * Math.Abs(  deltaX ),2 * _arcArrValue[i] * Math.Abs(  deltaX ),2 * Math.Abs(_arcArrValue[i] * deltaX));
				// GDI+ measures angles clockwise from the positive x-axis, so sweeping 180 from 0
				// draws the lower half; when the second point is above the first, starting at 180
				// draws the upper half.
				if(deltaY < 0)
					startAngle = 180;
				// Every ratio is nonzero, so the square is empty only when both points share an X;
				// the method then returns on the first pass, skipping all arcs and the key point
				// markers.
				if(arcRect.Width ==  0 || arcRect.Height == 0) return;
				graphics.DrawArc(LorreNor.QuoteDrawService.PenVolume,arcRect,startAngle,sweepAngle);
				// The percentage label sits at the arc's right end, level with the first key
				// point.
				graphics.DrawString((this._arcArrValue[i]*100).ToString("F2") +"%" , LorreNor.QuoteFontManager.CurrentQuoteFont.FontArial9 , LorreNor.QuoteDrawService.BrushColorKlineTrendVolume,KeyPoints[0].X  +  _arcArrValue[i] * Math.Abs(  deltaX ),KeyPoints[0].Y);
			}
			if(this.DrawKeyPoint)
			{
				for(int i = 0; i < this.KeyPointsCount; ++i)
				{
					RectangleF keyRect = new RectangleF(this.KeyPoints[i].X - 4,this.KeyPoints[i].Y - 4,7,7);
					graphics.FillRectangle(LorreNor.QuoteDrawService.BrushColorSame,keyRect);
				}
			}	
		}

		public override void MouseMove(MouseEventArgs e, Point p,int pIndex)
		{
			if(this.FlagSelected)
			{
				this.MoveLine(this.LastPoint , this.LastPointIndexInKline , p , pIndex);
			}
			else if(this.FlagKeyPointSelect)
			{
				this.MoveSpecifiedPoint(p , pIndex , this.SelectedPointIndex);
			}
		}

		public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
		{
			this.RecordPath();
		}

		public override void RecordPath()
		{
			this.GPath.Reset();
			this.GPath.AddLine(this.KeyPoints[0],this.KeyPoints[1]);
			float deltaX = this.KeyPoints[1].X - this.KeyPoints[0].X;
			float deltaY = this.KeyPoints[1].Y - this.KeyPoints[0].Y;
			float startAngle = 0;
			float sweepAngle = 180;
			for(int i = 0; i < this._arcArrValue.Length; ++i)
			{
				RectangleF arcRect = new RectangleF(KeyPoints[0].X  - _arcArrValue[i] * Math.Abs(  deltaX ),KeyPoints[0].Y  - _arcArrValue[i] * Math.Abs(  deltaX ),2 * _arcArrValue[i] * Math.Abs(  deltaX ),2 * Math.Abs(_arcArrValue[i] * deltaX));
				if(deltaY < 0)
					startAngle = 180;
				// Same zero-width case as in DrawPath; break leaves the straight segment in the
				// path and still reaches base.RecordPath.
				if(arcRect.Width ==  0 || arcRect.Height == 0) break;
				this.GPath.AddArc(arcRect,startAngle,sweepAngle);
			}
			base.RecordPath();
		}
	}
}
