using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using DalsaVexDataCore;
using DalsaVexInd;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// 分时图上一种指标线的画法：当天的部分画在 DrawImageCurrent，多日分时的前几日画在 DrawImagePrevious
    /// </summary>
    public class DrawBase : IDisposable
    {
        /// <summary>
        /// 公式输出为白色时按输出序号取的颜色
        /// </summary>
        public static readonly List<Color> ColorList = new List<Color>
        {
            Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 0, 255), Color.FromArgb(0, 255, 0),
            Color.FromArgb(0, 255, 255), Color.FromArgb(255, 128, 0), Color.FromArgb(128, 128, 255), Color.FromArgb(255, 72, 0),
        };

        /// <summary>
        /// 所在的分时图
        /// </summary>
        public TrendQuoteChart ParentChart { get; set; }

        /// <summary>
        /// 所在的分时容器
        /// </summary>
        public TrendContainer ParentContainer { get; set; }

        /// <summary>
        /// 所画的指标
        /// </summary>
        public Indicator ParentIndicator { get; set; }

        /// <summary>
        /// 数据中心
        /// </summary>
        protected DataCenterCore Dc = DataCenterCore.CreateInstance();

        /// <summary>
        /// 画当天的部分
        /// </summary>
        public virtual void DrawImageCurrent(Graphics graphics, QuoteDataStru quoteData)
        {
        }

        /// <summary>
        /// 画前几日的部分
        /// </summary>
        public virtual void DrawImagePrevious(Graphics graphics, QuoteDataStru quoteData)
        {
        }

        public virtual void Dispose()
        {
            ParentChart = null;
            ParentContainer = null;
            ParentIndicator = null;
        }
    }
}
