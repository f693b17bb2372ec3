/*
 * Hosts one TinyKLineContainer at a time and swaps it by market. Markets in FundFinancingTypeList
 * get a single-area container cached under "MonetaryFund". All other markets reuse the
 * constructor's container, built with the requested area count and cached under "SHALev1". On a
 * swap the old child's subscription is cancelled and the chosen container replaces it in Charts.
 * OnCodeChanged derives Market from the code before the base handler runs, and the Active setter
 * forwards to whichever container is current.
 */
using System;
using System.Collections.Generic;

namespace SolveZa.KlineTinyComponent
{
    public class TinyKlineContainerConstructor : SolveZa.Base.QuoteControlBase
    {
        #region 公共成员

        /// <summary>
        /// 控制是否有横坐标
        /// </summary>
        public bool HasCoordinateX;

        /// <summary>
        /// 控制是否有标题
        /// </summary>
        public bool HasTitle;

        /// <summary>
        /// 控制是否有竖坐标
        /// </summary>
        public bool HasCoordinateY;

        /// <summary>
        /// 控制上边界线是否存在
        /// </summary>
        public bool HasBorder;

        /// <summary>
        /// 控制整个边界线存在
        /// </summary>
        public bool HasFullBorder;

        /// <summary>
        /// 是否订阅数据
        /// </summary>
        public bool FlagSubscribeData;

        /// <summary>
        /// 走势图区域数量
        /// </summary>
        private int _countChart;

        /// <summary>
        /// This is the container that is shown and sized. After a successful swap it is the only
        /// entry in Charts.
        /// </summary>
        public TinyKLineContainer CurrentKlineContainer;

        /// <summary>
        /// Holds containers by layout key so that switching markets back and forth reuses an
        /// instance instead of building a new one.
        /// </summary>
        private Dictionary<string, TinyKLineContainer> _temporaryDic;

        /// <summary>
        /// 是否隐藏集合竞价数据
        /// </summary>
        private bool _hideLastData;

        public bool HideLastData
        {
            get { return _hideLastData; }
            set { _hideLastData = value; }
        }

        #endregion

        #region 公共函数

        public override bool Active
        {
            get
            {
                return base.active;
            }
            set
            {
                if (active != value)
                {
                    // Since active differs from value here, negating it sets it to value. The same
                    // value is then passed on to the current child.
                    active = !active;
                    this.CurrentKlineContainer.Active = value;
                }
            }
        }

        #endregion


        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="count"></param>
        public TinyKlineContainerConstructor(int count)
        {
            this.FlagSubscribeData = true;
            _countChart = count;

            _temporaryDic = new Dictionary<string, TinyKLineContainer>();
            CurrentKlineContainer = new TinyKLineContainer(_countChart);
            CurrentKlineContainer.ParentConstructor = this;
            // The initial container is cached under "SHALev1", so the non-fund branch of
            // OnMarketChanged always finds it.
            _temporaryDic.Add("SHALev1", CurrentKlineContainer);

            this.Charts.Add(CurrentKlineContainer);
        }
        #endregion

        #region 公共函数
        protected override void OnMarketChanged()
        {
            try
            {
                TinyKLineContainer container;
                if (LorreNor.SecurityAttribute.FundFinancingTypeList.Contains(Market))
                {
                    if (_temporaryDic.TryGetValue("MonetaryFund", out container))
                    {
                        // A reused fund container only receives the current rectangle. Its flags
                        // keep the values copied when it was first created.
                        container.ClientRectangle = CurrentKlineContainer.ClientRectangle;
                        CurrentKlineContainer = container;
                    }
                    else
                    {
                        // The fund container always has one area, whatever count the constructor
                        // received. It inherits the current flags, parent and rectangle.
                        container = new TinyKLineContainer(1);
                        container.HasCoordinateY = HasCoordinateY;
                        container.HasCoordinateX = HasCoordinateX;
                        container.HasTitle = HasTitle;
                        container.HasBorder = HasBorder;
                        container.HasFullBorder = HasFullBorder;
                        container.FlagSubscribeData = FlagSubscribeData;
                        container.HideLastData = HideLastData;
                        container.ParentControl = ParentControl;
                        container.ClientRectangle = CurrentKlineContainer.ClientRectangle;
                        container.ParentConstructor = this;
                        CurrentKlineContainer = container;
                        _temporaryDic.Add("MonetaryFund", CurrentKlineContainer);
                    }
                }
                else
                {
                    if (_temporaryDic.TryGetValue("SHALev1", out container))
                    {
                        // Unlike the fund path, the flags are copied again on every switch back,
                        // so changes made in the meantime take effect.
                        container.ParentControl = ParentControl;
                        container.HasCoordinateY = HasCoordinateY;
                        container.HasCoordinateX = HasCoordinateX;
                        container.HasTitle = HasTitle;
                        container.HasBorder = HasBorder;
                        container.HasFullBorder = HasFullBorder;
                        container.FlagSubscribeData = FlagSubscribeData;
                        container.HideLastData = HideLastData;
                        container.ClientRectangle = CurrentKlineContainer.ClientRectangle;
                        CurrentKlineContainer = container;
                    }
                }

                // 解决不刷新的问题
                if (Charts != null && Charts.Count == 1)
                {
                    // The swap happens only when exactly one child is present. The old child's
                    // subscription is cancelled before it is removed, and base.OnMarketChanged
                    // runs only after the new container is in Charts.
                    var quoteControlBase = Charts[0] as SolveZa.Base.QuoteControlBase;
                    if (quoteControlBase != null)
                    {
                        quoteControlBase.CancelSubscribeData();
                    }

                    this.Charts.Remove(quoteControlBase);
                    this.Charts.Add(CurrentKlineContainer);

                    base.OnMarketChanged();
                    this.SetFocuse(CurrentKlineContainer);
                }
            }
            catch (Exception)
            {
            }
            
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (CurrentKlineContainer != null)
            {
                // The current child always fills the whole client area. Containers that are not
                // current get the rectangle when they are swapped in.
                this.CurrentKlineContainer.ClientRectangle = this.ClientRectangle;
            }
        }

        protected override void OnCodeChanged()
        {
            // Market is set from the code first, so the base handler and any market-dependent swap
            // see the new instrument's market.
            Market = Dc.GetMarketType(Code);
            base.OnCodeChanged();
        }
        #endregion
    }
}
