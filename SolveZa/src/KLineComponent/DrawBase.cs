/*
 * Base class for the chart's indicator drawers. It holds the data series, the line style, the
 * owning chart and its container, the plot rectangle and a reusable GraphicsPath. Subclasses
 * override DrawQuote, and before plotting they call CalculateIndexDistince, which reaches the
 * container through ParentControl.ParentControl and turns the Distince pixel spacing into a bar
 * count used to place highlight markers. Dispose drops every reference and releases TempPath, so
 * an instance should not draw after it.
 */
using LorreNor;
using DalsaVexInd;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 指标线
    /// </summary>
    public class DrawBase
    {
        #region 属性


        private QuoteDataStru _drawData;
        /// <summary>
        /// 内容数据
        /// </summary>
        public QuoteDataStru DrawData
        {
            get { return _drawData; }
            set { _drawData = value; }
        }

        private PicType _pType;
        /// <summary>
        /// 线段类型
        /// </summary>
        public PicType PType
        {
            get { return _pType; }
            set { _pType = value; }
        }

        private KLineQuoteChartBase _parentControl;
        /// <summary>
        /// 父控件
        /// </summary>
        public KLineQuoteChartBase ParentControl
        {
            get { return _parentControl; }
            set { _parentControl = value; }
        }

        private KLineContainer _parentContainer;
        /// <summary>
        /// 父容器
        /// </summary>
        public KLineContainer ParentContainer
        {
            get { return _parentContainer; }
            set { _parentContainer = value; }
        }

        /// <summary>
        /// Bar count between highlighted points, written only by CalculateIndexDistince; subclasses
        /// treat 0 as no highlighting, which also keeps the modulo from dividing by zero.
        /// </summary>
        private int _selectedIndexDistince;
        /// <summary>
        /// 选中点之间的间隔
        /// </summary>
        public int SelectedIndexDistince
        {
            get { return _selectedIndexDistince; }
            set { _selectedIndexDistince = value; }
        }

        private Rectangle _clientRectangle;
        /// <summary>
        /// 显示区域
        /// </summary>
        public Rectangle ClientRectangle
        {
            get { return _clientRectangle; }
            set { _clientRectangle = value; }
        }

        private GraphicsPath _tempPath;
        /// <summary>
        /// 临时GraphicsPath
        /// </summary>
        public GraphicsPath TempPath
        {
            get { return _tempPath; }
            set { _tempPath = value; }
        }

        /// <summary>
        /// 距离
        /// </summary>
        public int Distince = 50; //选中点之间的距离 (以像素为单位)

        #endregion

        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        protected DrawBase()
        {
            // Dispose releases this path without a null check, so every instance creates one here.
            TempPath = new GraphicsPath();
        }

        /// <summary>
        /// 绘制指标
        /// </summary>
        /// <param name="graphics"></param>
        public virtual void DrawQuote(Graphics graphics)
        { }

        /// <summary>
        /// 计算选中点间隔
        /// <remarks>选中点按distince进行间隔，比如distince=50,则为有50个点显示一次加亮，保证
        /// 分笔图和K线图做到同步滚动</remarks>
        /// </summary>
        protected void CalculateIndexDistince()
        {
            // Before layout gives a positive width, nothing is updated: the container reference
            // and the previous interval are left as they were.
            if (ClientRectangle.Width <= 0) return;
            // ParentControl must be set, and its own parent must be a KLineContainer, or this cast
            // throws.
            ParentContainer = (KLineContainer)ParentControl.ParentControl;
            // Example: Distince 50 and a bar width of 10 give an interval of 5, so every fifth
            // visible bar is highlighted.
            _selectedIndexDistince = Convert.ToInt32(Distince / ParentContainer.BarWidth);
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        public virtual void Dispose()
        {
            DrawData = null;
            ParentControl = null;
            ParentContainer = null;
            TempPath.Dispose();
        }
        #endregion
    }
}
