/*
 * Draws one indicator series from DrawData.QuoteDataList as a polyline over the visible window of
 * a TinyKLineContainer, using the same scale and bar columns as the candle chart. DrawQuote calls
 * DrawLine. DrawLine picks a pen from PType, maps each in-range value to pixel Y with a linear or
 * logarithmic scale, and joins each plotted point to the one plotted before it. The pen is created
 * on each call and disposed at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using LorreNor.QuoteEntity;
using SolveZa.Service;
using System.Drawing.Drawing2D;
using DalsaVexInd;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// 绘制趋势线类。
    /// </summary>
    public class DrawTrendLine : DrawBase
    {
        #region 构造函数。
        /// <summary>
        /// 无参数构造函数
        /// </summary>
        public DrawTrendLine()
        {

        }
        #endregion
   
        /// <summary>
        /// 绘制指标图表。通过指标图表绘制类型。
        /// </summary>
        public override void DrawQuote(Graphics graphics)
        {
            DrawLine(graphics);
        }

        /// <summary>
        /// 绘制指标线。
        /// </summary>
        private void DrawLine(Graphics graph)
        {
            //参数设置
            ParentContainer = (TinyKLineContainer)ParentControl.ParentControl;
            //如果当前索引位置小于0就不需要绘图了。
            if (ParentContainer.CurrentIndex < 0)
            {
                return;
            }

            // The adjusted bar width is used only to centre each point on its candle, so the line
            // passes through the wick columns.
            int i_barWidth = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);
            //创建一只画笔用于画线
            Pen pgx_line = null;
            // PType selects a 1-pixel solid, 1-pixel dotted or 2-pixel pen; any other type leaves
            // the pen null, and points are still computed but no segment is drawn.
            if (this.PType == PicType.TrendLine)
            {
                pgx_line = new Pen(DrawData.QuoteColor, 1);
            }
            else if (this.PType == PicType.DotLine)
            {
                pgx_line = new Pen(DrawData.QuoteColor, 1);
                pgx_line.DashStyle = DashStyle.Dot;
            }
            else if (this.PType == PicType.ThickLine)
            {
                pgx_line = new Pen(DrawData.QuoteColor, 2);
            }

            //计算出缩放比 
            float f_scale = 0f;
            if (ParentControl.CorType == CoordType.Normal || ParentControl.CorType == CoordType.Percentage)
            {
                // With equal AllMaxQuota and AllMinQuota, this and the log formula give an
                // infinite or undefined scale, and the checks inside the loop then draw nothing.
                f_scale = ParentControl.DataArea.Height * 1.0f / (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
            }
            if (ParentControl.CorType == CoordType.Logarithmic)
            {
                f_scale = Convert.ToSingle(ParentControl.DataArea.Height / Math.Log10((double)(ParentControl.AllMaxQuota / ParentControl.AllMinQuota)));
            }
            //坐标原点-Y方向,就是底部Y坐标值。
            float f_originalPointY = ParentControl.DataArea.Y + ParentControl.DataArea.Height;
            //计算出线上各点的相关数据。
            PointF point = PointF.Empty;
            PointF dchig_point = PointF.Empty;
            for (int i = ParentContainer.CurrentIndex; i < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; i++)
            {
                // Only indexes inside QuoteDataList are plotted; indexes past its end are skipped.
                if (DrawData.QuoteDataList.Count > i)
                {
                    if (!float.IsInfinity(f_scale))
                    {
                        float value = DrawData.QuoteDataList[i];
                        // Values of these two volume-average series are truncated to long and
                        // passed through DrawTools.ConvertVolForKlineHand with the container's
                        // market and cycle before the range check.
                        if (DrawData.QuoteName == "MAVOL1" || DrawData.QuoteName == "MAVOL2")
                        {
                            value = DrawTools.ConvertVolForKlineHand((long)DrawData.QuoteDataList[i], ParentContainer.Market, ParentContainer.KLineCycle);
                        }
                        // An out-of-range value is skipped without resetting dchig_point, so the
                        // line joins the last in-range point directly to the next one.
                        if (ParentControl.AllMinQuota > value || value > ParentControl.AllMaxQuota)
                        {
                            continue;
                        }
                       
                        {
                            //x轴位置-需要横移一个柱体
                            int i_ePX = Convert.ToInt32(Math.Floor(ParentControl.DataArea.X + (i - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f + 0.5 * i_barWidth));
                            //y轴位置。
                            float f_ePY = 0;
                            // Same Y mapping as the candle chart: bottom - (value - min) × scale,
                            // or bottom - log10(value / min) × scale in log mode; a value at or
                            // below zero in log mode yields NaN or infinity and is dropped by the
                            // check below.
                            if (ParentControl.CorType == CoordType.Normal || ParentControl.CorType == CoordType.Percentage)
                            {
                                f_ePY = Convert.ToSingle(f_originalPointY - (value - ParentControl.AllMinQuota) * f_scale);
                            }
                            else if (ParentControl.CorType == CoordType.Logarithmic)
                            {
                                f_ePY = Convert.ToSingle(f_originalPointY - Math.Log10((double)(value / ParentControl.AllMinQuota)) * f_scale);
                            }

                            if (!float.IsInfinity(f_ePY) && !float.IsNaN(f_ePY))
                            {
                                point.X = i_ePX;
                                point.Y = f_ePY;
                                // The first valid point only seeds dchig_point, since it is still
                                // Empty; every later valid point draws a segment from the previous
                                // one.
                                if (dchig_point != PointF.Empty && pgx_line != null)
                                {
                                    graph.DrawLine(pgx_line, dchig_point, point);
                                }
                                dchig_point = point;
                            }
                        }
                    }
                }
            }
            //释放资源
            if (pgx_line != null)
            {
                // The pen is created on each call, so it is disposed here.
                pgx_line.Dispose();
            }
        }
    }
}
