/*
 * Draws a black strip of market index figures, one column per code in IndexCodes. Assigning
 * IndexCodes rebuilds a code-to-rectangle map, lays the columns out across the width, and replaces
 * the IndexDetailData subscription, whose DataReceived events invalidate the control. OnPaint
 * draws each code's label and three fields read from DataCenterCore into an off-screen buffer.
 * OnSizeChanged recomputes the column layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using BribeLio.Data;
using SolveZa.Service;
using LorreNor;
using DalsaVexDataCore;

namespace BribeLio.Controls
{
    public class QuoteIndexDetailBar : UserControl
    {
        /// <summary>
        /// Maps each index code to the label drawn before the colon; its keys also set the layout,
        /// subscription and paint order.
        /// </summary>
        Dictionary<int, string> _IndexCodes;
        /// <summary>
        /// Keyed by the same codes as _IndexCodes and rebuilt each time IndexCodes is set, so paint
        /// lookups by code find an entry.
        /// </summary>
        Dictionary<int, RectangleF> _IndexShowRec;
        /// <summary>
        /// Current data subscription; it is replaced on each non-null IndexCodes assignment and
        /// stopped in Dispose.
        /// </summary>
        IndexDetailData _IndexDetailData;
        /// <summary>
        /// Captured once when the control is created and used for every measure and draw call.
        /// </summary>
        readonly Font _WriteFont = QuoteFontManager.CurrentQuoteFont.Font10B;
        StringFormat _WriteFormat;
        DataCenterCore _dc;
        public Dictionary<int, string> IndexCodes
        {
            get
            {
                return _IndexCodes;
            }
            set
            {
                // Assigning null leaves the old rectangles and subscription in place, because
                // InitIndexShowRec does nothing for null, and OnPaint then draws nothing.
                _IndexCodes = value;
                InitIndexShowRec();
            }
        }

        /// <summary>
        /// 大盘指标：基础架构
        /// </summary>
        public QuoteIndexDetailBar()
        {

            #region 扩充

            this.InitializeComponent();
            // The text is left-aligned, vertically centred, single-line and untrimmed, so each
            // measured rectangle holds its string unchanged.
            this._WriteFormat = new StringFormat();
            this._WriteFormat.Alignment = StringAlignment.Near;
            this._WriteFormat.LineAlignment = StringAlignment.Center;
            this._WriteFormat.Trimming = StringTrimming.None;
            this._WriteFormat.FormatFlags = StringFormatFlags.NoWrap;

            var defaultIndex = new Dictionary<int, string>();

            // Created before IndexCodes is assigned, so _dc already exists once the subscription
            // starts and paints can read field data.
            this._dc = DataCenterCore.CreateInstance();
            // An empty map still runs InitIndexShowRec: no rectangles are made, and a subscription
            // is started with an empty code list.
            this.IndexCodes = defaultIndex;
            #endregion

        }

        #region 基类

        #region Methods

        #region Non-Public

        /// <summary>
        /// 初始化指标显示矩形数据
        /// </summary>
        void InitIndexShowRec()
        {
            if (_IndexCodes != null)
            {
                // A fresh map means codes dropped from the new IndexCodes keep no stale
                // rectangles.
                _IndexShowRec = new Dictionary<int, RectangleF>();
                List<int> indexCodesSubscribe = new List<int>();
                foreach (var code in _IndexCodes.Keys)
                {
                    _IndexShowRec[code] = new RectangleF();
                    //订阅数据
                    indexCodesSubscribe.Add(code);
                }

                // Layout runs before the new subscription starts, so rectangles are placed by the
                // time a data event can trigger a repaint.
                ResizeIndexShowRec();
               
                if (_IndexDetailData != null)
                {
                    // The handler is detached before Stop, so the old subscription can no longer
                    // invalidate this control.
                    _IndexDetailData.DataReceived -= this.IndexDataReceived;
                    _IndexDetailData.Stop();
                }
                _IndexDetailData = new IndexDetailData(indexCodesSubscribe);
                _IndexDetailData.DataReceived += this.IndexDataReceived;
                _IndexDetailData.Start();
            }
        }

        /// <summary>
        /// 执行大小变换：设置各指标的显示矩形区域。
        /// </summary>
        void ResizeIndexShowRec()
        {
            //间隔
            if (this.Width > IndexInterval && _IndexCodes != null && _IndexCodes.Count > 0)
            {
                // Layout runs only when Width exceeds IndexInterval and there is at least one
                // code. Otherwise the rectangles keep their previous values. Example: Width 590,
                // Height 162 and three codes give (590-10)/3 = 193 by integer division. The
                // columns then sit at X = 10, 203 and 396, all at Y = 10, each 193 wide and 162
                // tall.
                PointF purchaingPoint = new PointF(IndexInterval, IndexInterval);
                var widthForShow = (this.Width - IndexInterval) / _IndexCodes.Count;
                foreach (var code in _IndexCodes.Keys)
                {
                    var rect = _IndexShowRec[code];
                    rect.Location = purchaingPoint;
                    rect.Size = new Size(widthForShow, this.Height);
                    // This stored rectangle is the one paint reads; the next column starts at this
                    // X plus widthForShow.
                    _IndexShowRec[code] = new RectangleF(purchaingPoint, new SizeF(widthForShow, this.Height));
                    purchaingPoint = new PointF(purchaingPoint.X + widthForShow, purchaingPoint.Y);
                }

            }
        }

        /// <summary>
        /// 指标数据触发
        /// </summary>
        /// <param name="code"></param>
        void IndexDataReceived(int code)
        {
            // The code argument is ignored; any update repaints the whole control and its
            // children.
            if (_IndexShowRec != null)
                Invalidate(true);
        }

        #endregion

        #region Override & Event Handler

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Only recomputes the rectangles; nothing here forces a repaint.
            ResizeIndexShowRec();
        }

        /// <summary>
        /// 开始绘制指标数据
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_IndexShowRec != null && _IndexCodes != null)
            {
                // Drawing goes into a buffer sized to the clip rectangle and cleared to black,
                // which Render copies to the screen at the end.
                var context = System.Drawing.BufferedGraphicsManager.Current;
                var buffer = context.Allocate(e.Graphics, e.ClipRectangle);
                var g = buffer.Graphics;
                g.Clear(Color.Black);


                string toShowStr = string.Empty;
                SizeF toShowDimension;
                foreach (var code in this._IndexCodes.Keys)
                {
                    toShowStr = this._IndexCodes[code] + ":";
                    toShowDimension = g.MeasureString(toShowStr, _WriteFont);
                    // Only the Location of the stored rectangle is read; the text size comes from
                    // MeasureString, so the column width does not clip the text.
                    var toShowRect = new RectangleF(_IndexShowRec[code].Location, toShowDimension);
                    var brushToDraw = QuoteDrawService.BrushColorNormal;
                    g.DrawString(toShowStr, _WriteFont, brushToDraw, toShowRect, this._WriteFormat);

                    // DifferRange, Difference and Now follow the label in that order. Each starts 10
                    // pixels after the previous text and gets the DrawTools brush for its field.
                    toShowStr = DrawTools.ObjectValueToString(code, FieldIndex.DifferRange, _dc.GetFieldDataSingle(code, FieldIndex.DifferRange));
                    toShowDimension = g.MeasureString(toShowStr, _WriteFont);
                    toShowRect = new RectangleF((new PointF(toShowRect.Right + 10, toShowRect.Y)), toShowDimension);
                    brushToDraw = DrawTools.GetBrush(code, FieldIndex.DifferRange);
                    g.DrawString(toShowStr, _WriteFont, brushToDraw, toShowRect, this._WriteFormat);

                    toShowStr = DrawTools.ObjectValueToString(code, FieldIndex.Difference, _dc.GetFieldDataSingle(code, FieldIndex.Difference));
                    toShowDimension = g.MeasureString(toShowStr, _WriteFont);
                    toShowRect = new RectangleF((new PointF(toShowRect.Right + 10, toShowRect.Y)), toShowDimension);
                    brushToDraw = DrawTools.GetBrush(code, FieldIndex.Difference);
                    g.DrawString(toShowStr, _WriteFont, brushToDraw, toShowRect, this._WriteFormat);

                    toShowStr = DrawTools.ObjectValueToString(code, FieldIndex.Now, _dc.GetFieldDataSingle(code, FieldIndex.Now));
                    toShowDimension = g.MeasureString(toShowStr, _WriteFont);
                    toShowRect = new RectangleF((new PointF(toShowRect.Right + 10, toShowRect.Y)), toShowDimension);
                    brushToDraw = DrawTools.GetBrush(code, FieldIndex.Now);
                    g.DrawString(toShowStr, _WriteFont, brushToDraw, toShowRect, this._WriteFormat);
                }

                buffer.Render();
                g.Dispose();
                buffer.Dispose();
            }
        }
        #endregion

        #region 常量

        /// <summary>
        /// Pixel margin to the left of and above the first column, and the width at or below which
        /// layout is skipped.
        /// </summary>
        const int IndexInterval = 10;

        #endregion

        #endregion

        #endregion

        private System.ComponentModel.IContainer components;
        

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaches and stops the data subscription so no further events reach a disposed
            // control.
            if (disposing && _IndexDetailData != null)
            {
                _IndexDetailData.DataReceived -= this.IndexDataReceived;
                _IndexDetailData.Stop();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QuoteIndexDetailBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;

            this.Name = "QuoteIndexDetailBar";
            this.Size = new System.Drawing.Size(590, 162);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
