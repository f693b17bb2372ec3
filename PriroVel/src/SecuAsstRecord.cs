/*
 * Draws one row of a security lookup list as a custom-painted panel. The row shows a string split
 * into prefix, middle and suffix fragments, with fragments flagged as matches painted in a
 * highlight color. A stock code and name follow at a fixed column. OnPaint picks the selected or
 * normal look from IsSelect, or paints one blank frame after Clear. Both drawing paths move a
 * running x coordinate from left to right. The flags are read only at paint time, so a change
 * shows when the control next repaints.
 */
using System.Drawing;
using System.Windows.Forms;
using PriroVel.Data;

namespace PriroVel
{
    public class SecuAsstRecord : Panel
    {
        private bool _isSelect;
        private bool _isClear;
        private object _data;
        private SecuAsstDrawData _drawData;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Setting this only stores the flag; the new look appears on the next paint.
        /// </summary>
        public bool IsSelect
        {
            set { _isSelect = value; }
            get { return _isSelect; }
        }

        /// <summary>
        /// Holds an arbitrary object for callers; setting it does not replace the draw data used
        /// for painting.
        /// </summary>
        public object Data
        {
            set { _data = value; }
            get { return _data; }
        }

        #region 定义UI实现所需参数

        /// <summary>
        /// 用于辅助函数提示框标题的普通字体
        /// </summary>
        private Font FNormal = new Font("SimSun", 11, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        /// <summary>
        /// 用于辅助函数提示框字符的普通字体
        /// </summary>
        private Font FNormalChar = new Font("System", 10, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

        /// <summary>
        /// 匹配字符颜色
        /// </summary>
        private Color CMatch = Color.FromArgb(255, 51, 0);

        /// <summary>
        /// 普通字符颜色
        /// </summary>
        private Color CNormal = Color.FromArgb(0, 0, 0);

        /// <summary>
        /// 选择字符颜色
        /// </summary>
        private Color CSelect = Color.FromArgb(5, 153, 255);

        /// <summary>
        /// 选择字符颜色
        /// </summary>
        private Color CStringSelect = Color.White;

        /// <summary>
        /// 绘图字符纵坐标
        /// </summary>
        private float VerticalPosition = 6;

        /// <summary>
        /// 绘图字符开始横坐标
        /// </summary>
        private float HorizontalStartPosition = 10;

        /// <summary>
        /// 标准情况下按排列位置3个字符加空格的宽度
        /// </summary>
        private float SeparateInterval = 42;

        #endregion

        /// <summary>
        /// Leaves _drawData null, so painting fills the background and draws no text.
        /// </summary>
        public SecuAsstRecord()
        {
            InitializeComponent();
            // User painting with double buffering draws each frame off-screen before showing it,
            // which keeps the row from flickering when its selection changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        public SecuAsstRecord(SecuAsstDrawData drawData)
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            _drawData = drawData;
            // The same draw data serves as the row's Data value until a caller replaces it.
            _data = drawData;
        }

        /// <summary>
        /// 重载绘图事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics dcSetbgk = e.Graphics;//绘图对象
            // A pending Clear overrides selection for exactly one paint. The flag is reset here so
            // the following paint draws text again.
            if (_isClear)
            {
                dcSetbgk.FillRectangle(new SolidBrush(Color.Transparent), 0, 0, Width, Height);
                _isClear = false;
                return;
            }
            if (_isSelect)
            {
                dcSetbgk.FillRectangle(new SolidBrush(CSelect), 0, 0, Width, Height);
                DrawSelectText(dcSetbgk);//绘制股票代码和股票名称
            }
            else
            {
                dcSetbgk.FillRectangle(new SolidBrush(Color.Transparent), 0, 0, Width, Height);
                DrawNormalText(dcSetbgk);//绘制股票代码和股票名称
            }
        }

        /// <summary>
        /// Draws one fragment at startPosition and returns the x where the next fragment begins, so
        /// calls can be chained. A null fragment or an empty StrValue draws nothing and returns
        /// startPosition unchanged. Matched fragments use CMatch instead of fontColor.
        /// </summary>
        private float DrawString(Graphics g,SecuAsstDrawSingleData data, Color fontColor, float startPosition)
        {
            if (data != null && !"".Equals(data.StrValue))
            {
                if (data.IsMatchWord)
                {
                    g.DrawString(data.StrValue, FNormalChar, new SolidBrush(CMatch), new PointF(startPosition, VerticalPosition));
                }
                else
                {
                    g.DrawString(data.StrValue, FNormalChar, new SolidBrush(fontColor), new PointF(startPosition, VerticalPosition));
                }
                // Width is measured with the typographic format, which omits the default padding,
                // so adjacent fragments sit flush. The measurement is limited to the control's
                // size.
                SizeF sizeF = g.MeasureString(data.StrValue, FNormalChar, Size, StringFormat.GenericTypographic);
                startPosition += sizeF.Width;
            }
            return startPosition;
        }

        /// <summary>
        /// 绘制非选中状态时的对象
        /// </summary>
        /// <param name="g"></param>
        private void DrawNormalText(Graphics g)
        {
            if (_drawData == null)
            {
                return;
            }
            float widthPosition = HorizontalStartPosition;//绘图开始位置

            widthPosition = DrawString(g, _drawData.PreData, CNormal, widthPosition);

            widthPosition = DrawString(g, _drawData.MiddleData, CNormal, widthPosition);

            widthPosition = DrawString(g, _drawData.PostData, CNormal, widthPosition);

            // The code column restarts from the left edge instead of following the fragments, so
            // codes line up across rows whatever the fragment length.
            widthPosition = HorizontalStartPosition;

            // The column starts after the width of a fixed sample string plus SeparateInterval.
            // For example, a sample measured at 80 places the code at 10 + 80 + 42 = 132.
            SizeF sizeF = g.MeasureString("ABCDEFG9999", FNormalChar, Size, StringFormat.GenericTypographic);
            widthPosition += sizeF.Width;
            widthPosition += SeparateInterval;//用于阻挡的空格
            if (!"".Equals(_drawData.StockCode))
            {
                g.DrawString(_drawData.StockCode, FNormalChar, new SolidBrush(CNormal), new PointF(widthPosition, VerticalPosition));
            }
            // Measured even when the code is empty, so the name's position always follows the
            // code's measured width.
            sizeF = g.MeasureString(_drawData.StockCode, FNormalChar, Size, StringFormat.GenericTypographic);
            widthPosition += sizeF.Width;
            if (!"".Equals(_drawData.StockName))
            {
                // The name uses the larger regular font and a leading space to set it apart from
                // the code.
                g.DrawString(" " + _drawData.StockName, FNormal, new SolidBrush(CNormal), new PointF(widthPosition, VerticalPosition));
            }
        }

        /// <summary>
        /// 绘制选中状态时的对象,同非选中唯一的区别是字体颜色
        /// </summary>
        /// <param name="g"></param>
        private void DrawSelectText(Graphics g)
        {
            if (_drawData == null)
            {
                return;
            }
            float widthPosition = HorizontalStartPosition;//绘图开始位置

            // The fragments keep their normal and match colors on the blue background; only the
            // code and name switch to white.
            widthPosition = DrawString(g, _drawData.PreData, CNormal, widthPosition);

            widthPosition = DrawString(g, _drawData.MiddleData, CNormal, widthPosition);

            widthPosition = DrawString(g, _drawData.PostData, CNormal, widthPosition);

            widthPosition = HorizontalStartPosition;

            SizeF sizeF = g.MeasureString("ABCDEFG9999", FNormalChar, Size, StringFormat.GenericTypographic);
            widthPosition += sizeF.Width;
            widthPosition += SeparateInterval;//用于阻挡的空格
            if (!"".Equals(_drawData.StockCode))
            {
                g.DrawString(_drawData.StockCode, FNormalChar, new SolidBrush(CStringSelect), new PointF(widthPosition, VerticalPosition));
            }
            sizeF = g.MeasureString(_drawData.StockCode, FNormalChar, Size, StringFormat.GenericTypographic);
            widthPosition += sizeF.Width;
            if (!"".Equals(_drawData.StockName))
            {
                g.DrawString(" " + _drawData.StockName, FNormal, new SolidBrush(CStringSelect), new PointF(widthPosition, VerticalPosition));
            }
        }

        /// <summary>
        /// Only sets the flag; the blank frame is drawn when the control next repaints.
        /// </summary>
        public void Clear()
        {
            _isClear = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ResumeLayout(false);
        }
    }
}
