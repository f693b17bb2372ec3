using System.Drawing;
using DalsaVexInd;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// 行情绘图基类
    /// </summary>
    public class DrawBase
    {
        /// <summary>
        /// 绘制的数据
        /// </summary>
        private QuoteDataStru _drawData;
        /// <summary>
        /// K线图类型
        /// </summary>
        private PicType _pType;
        /// <summary>
        /// 父控件
        /// </summary>
        private KLineQuoteChartBase _parentControl;
        /// <summary>
        /// 绘图工具容器
        /// </summary>
        private TinyKLineContainer _parentContainer;
        /// <summary>
        /// 客户区域
        /// </summary>
        private Rectangle _clientRectangle;
        /// <summary>
        /// 绘制的数据
        /// </summary>        
        public QuoteDataStru DrawData
        {
            get { return _drawData; }
            set { _drawData = value; }
        }
        /// <summary>
        /// K线图类型
        /// </summary>
        public PicType PType
        {
            get { return _pType; }
            set { _pType = value; }
        }
        /// <summary>
        /// 父控件
        /// </summary>        
        public KLineQuoteChartBase ParentControl
        {
            get { return _parentControl; }
            set { _parentControl = value; }
        }
        /// <summary>
        /// 父级容器
        /// </summary>
        protected TinyKLineContainer ParentContainer
        {
            get { return _parentContainer; }
            set { _parentContainer = value; }
        }
        /// <summary>
        /// 矩形区域
        /// </summary>        
        public Rectangle ClientRectangle
        {
            get { return _clientRectangle; }
            set { _clientRectangle = value; }
        }

        /// <summary>
        /// 绘制行情
        /// </summary>
        public virtual void DrawQuote(System.Drawing.Graphics graphics)
        {

        }

        /// <summary>
        /// 资源释放
        /// </summary>
        public virtual void Dispose()
        {
            this._drawData = null;
            this._parentControl = null;
            // Drops the references to data and parents so the chart objects can be collected. The
            // client rectangle and picture type are left as they are.
            this.ParentContainer = null;
        }
    }
}
