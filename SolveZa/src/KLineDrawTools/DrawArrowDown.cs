/*
 * A chart marker that draws a down-arrow image centred on one key point. DrawPath paints the
 * image, plus an outline box when its key point is shown. MouseMove either moves the whole marker
 * or its one point. MouseUp calls RecordPath, which stores the image's bounding rectangle in GPath
 * before the base class records it.
 */
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using DalsaVexDataIO;
using DalsaVexDataCore;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 
    /// </summary>
    public class DrawArrowDown : DrawObject
    {
        private Image _downArrow;

        /// <summary>
        /// 
        /// </summary>
        private Image DownArrow
        {
            get { return _downArrow; }
            set { _downArrow = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public DrawArrowDown()
        {
            // The image comes from the DataCenterCore instance; its Width and Height set the size
            // of everything drawn and recorded here.
            DownArrow = DataCenterCore.CreateInstance().Down;
            KeyPointsCount = 1;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = System.Windows.Forms.Cursors.Cross;
        }

        public DrawArrowDown(int x1, int y1, int pointIndex)
            : this()
        {
            // StartPoint and the single key point start at the same position, tied to the given
            // K-line index.
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPointIndexInKLine[0] = pointIndex;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawPath(Graphics graphics)
        {
            // Centred on the key point: a 16 × 16 image at (100, 50) is drawn from (92, 42).
            graphics.DrawImage(DownArrow, KeyPoints[0].X - DownArrow.Width / 2f, KeyPoints[0].Y - DownArrow.Height / 2f,
                DownArrow.Width,
                DownArrow.Height);



            if (DrawKeyPoint)
            {
                graphics.DrawRectangle(QuoteDrawService.PenSame, KeyPoints[0].X - DownArrow.Width / 2f,
                KeyPoints[0].Y - DownArrow.Height / 2f, DownArrow.Width, DownArrow.Height);

            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p"></param>
        /// <param name="pIndex"></param>
        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            // Moving the whole marker takes priority; a key-point drag is only handled when the
            // marker is not selected as a whole.
            if (FlagSelected)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                return;
            }
            if (FlagKeyPointSelect)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p"></param>
        /// <param name="pIndex"></param>
        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            RecordPath();
        }

        public override void RecordPath()
        {
            // GPath is rebuilt from scratch as the same rectangle DrawPath covers, so the stored
            // shape always matches what is on screen.
            GPath.Reset();
            GPath.AddRectangle(new RectangleF(KeyPoints[0].X - DownArrow.Width / 2f,
                KeyPoints[0].Y - DownArrow.Height / 2f, DownArrow.Width, DownArrow.Height));
            base.RecordPath();
        }

        /// <summary>
        /// 
        /// </summary>
        public override void Dispose()
        {
            // Drops the reference to the shared image before base disposal.
            DownArrow = null;
            base.Dispose();
        }
    }
}
