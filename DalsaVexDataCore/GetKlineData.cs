using System;
using System.Collections.Generic;
using System.Drawing;
using DalsaVexInd;
using LorreNor;

namespace DalsaVexDataCore
{
    /// <summary>
    /// 把公式引擎的输出（FmFormulaOutput 中的一条线）转成指标的 QuoteDataStru
    /// </summary>
    public static class GetKlineData
    {
        /// <summary>公式输出为白色时按输出序号取的颜色</summary>
        private static readonly Color[] OutputColors =
        {
            Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 0, 255), Color.FromArgb(0, 255, 0),
            Color.FromArgb(0, 255, 255), Color.FromArgb(255, 128, 0), Color.FromArgb(128, 128, 255), Color.FromArgb(255, 72, 0),
        };

        /// <summary>引擎线型对应的画法</summary>
        public static PicType ToPicType(FORMULA_LINETYPE linetype)
        {
            switch (linetype)
            {
                case FORMULA_LINETYPE.LINETYPE_STICK:
                    // 柱线（如成交量）画成量柱
                    return PicType.ptDrawVolumeLinePillar;
                case FORMULA_LINETYPE.LINETYPE_DOTLINE:
                    return PicType.DottedLine;
                case FORMULA_LINETYPE.LINETYPE_MACD:
                    return PicType.ptDrawMACDLine;
                case FORMULA_LINETYPE.LINETYPE_3D:
                    return PicType.ptColor3D;
                default:
                    return PicType.ptLine;
            }
        }

        private static QuoteDataStru NewLine(FM_FORMULA_OUTPUT output, int outputIndex, int selectedIndex)
        {
            QuoteDataStru dataStru = new QuoteDataStru();
            dataStru.QuoteName = DllImportHelper.ConvertToString(output.name).Trim('\0');
            dataStru.QuotePicType = ToPicType(output.dec.linetype);
            // 白色（引擎未指定颜色）按输出序号换成调色板中的颜色
            Color color = Color.FromArgb(255, Color.FromArgb((int)output.dec.clr));
            dataStru.QuoteColor = color.ToArgb() == Color.White.ToArgb() ? OutputColors[outputIndex % OutputColors.Length] : color;
            // 重新计算前选中的那条线仍保持选中
            dataStru.FlagQuoteDataSelected = selectedIndex == outputIndex;
            return dataStru;
        }

        /// <summary>
        /// 普通输出：normaloutput 指向 count 个 double（每根 K 线一个值）
        /// </summary>
        public static void GetNormalFormulaOutput(Indicator indicator, FM_FORMULA_OUTPUT output, int count, int outputIndex, int selectedIndex, MarketType market, KLineCycle cycle)
        {
            if (indicator == null || output.normaloutput == IntPtr.Zero || count <= 0)
            {
                return;
            }
            QuoteDataStru dataStru = NewLine(output, outputIndex, selectedIndex);
            double[] values = new double[count];
            System.Runtime.InteropServices.Marshal.Copy(output.normaloutput, values, 0, count);
            List<float> data = new List<float>(count);
            foreach (double value in values)
            {
                // 无值点（引擎的 NaN，如周期不足的 MA）给成无穷大：K 线标题跳过无穷大的点，只有 MA 标题把 NaN 显示为 ----
                data.Add(double.IsNaN(value) && indicator.IndicatorName != "MA" ? float.PositiveInfinity : Convert.ToSingle(value));
            }
            dataStru.QuoteDataList = data;
            indicator.QuoteData.Add(dataStru);
        }

        /// <summary>
        /// 画图函数输出（normaloutput 为空）：公式引擎只给出线名和线型，没有逐根数值
        /// </summary>
        public static void GetFunctionFormulaOutput(Indicator indicator, FM_FORMULA_OUTPUT output, int count, int outputIndex, int selectedIndex)
        {
            if (indicator == null)
            {
                return;
            }
            indicator.QuoteData.Add(NewLine(output, outputIndex, selectedIndex));
        }
    }
}
