/*
 * Holds one or more KLineContainer instances keyed by string and shows the current one,
 * CurrentKlineContainer, as the first entry of Charts. The constructor creates the container under
 * the key "SHALev1". When the market changes, OnMarketChanged switches to a container stored under
 * "MonetaryFund" for markets in FundFinancingTypeList, creating it on first use, or back to
 * "SHALev1" otherwise. The public Has* fields feed into the chosen container during that switch,
 * and active state, size and focus follow the current container.
 */
namespace SolveZa.KLineComponent
{
    using LorreNor;
    using SolveZa.Base;
    using System;
    using System.Collections.Generic;

    public class KlineContainerConstructor : QuoteControlBase
    {
        /// <summary>
        /// Display options that are copied into containers in OnMarketChanged. The constructor does
        /// not apply them, so changes take effect on the next market change.
        /// </summary>
        public bool HasTopReRec;
        public bool HasCoordinateX;
        public bool HasTitle;
        public bool HasAction;
        public bool HasCoordinateY;
        public bool HasHTabFlag;
        public bool HasNoticeFlag;
        public bool HasDataTitle;
        private int _countChart;
        public KLineContainer CurrentKlineContainer;
        /// <summary>
        /// Cache of created containers, so a switch reuses an earlier instance instead of building
        /// a new one.
        /// </summary>
        private Dictionary<string, KLineContainer> _temporaryDic;

        public override bool Active
        {
            get
            {
                return base.active;
            }
            set
            {
                // Changes only on a real transition, and the new state is passed to the current
                // container.
                if (base.active != value)
                {
                    base.active = !base.active;
                    this.CurrentKlineContainer.Active = base.active;
                }
            }
        }

        public KlineContainerConstructor(int count)
        {
            this._countChart = count;
            this._temporaryDic = new Dictionary<string, KLineContainer>();
            // The first container gets the count passed in and this object as ParentConstructor,
            // and it becomes the current chart at once.
            KLineContainer item = new KLineContainer(this._countChart) {
                ParentConstructor = this
            };
            this._temporaryDic.Add("SHALev1", item);
            this.CurrentKlineContainer = item;
            base.Charts.Add(this.CurrentKlineContainer);
        }

        protected override void OnMarketChanged()
        {
            try
            {
                if ((base.Charts == null) || (base.Charts.Count == 0))
                {
                    return;
                }
                // Active state is read from the chart being replaced, and the old current
                // container is deactivated before the swap.
                bool flag = base.Charts[0].Active;
                this.CurrentKlineContainer.Active = false;
                if (SecurityAttribute.FundFinancingTypeList.Contains(base.Market))
                {
                    KLineContainer item;
                    if (this._temporaryDic.TryGetValue("MonetaryFund", out item))
                    {
                        // A cached fund container only gets Active and ClientRectangle updated;
                        // its Has* options stay as they were when it was created.
                        item.Active = flag;
                        item.ClientRectangle = this.CurrentKlineContainer.ClientRectangle;
                        this.CurrentKlineContainer = item;
                    }
                    else
                    {
                        // The fund container shows a single chart (count 1) with HasHTabFlag and
                        // HasNoticeFlag off. Its other options come from this object and its size
                        // from the previous container.
                        item = new KLineContainer(1) {
                            HasTopReRec = this.HasTopReRec,
                            HasHTabFlag = false,
                            HasCoordinateY = this.HasCoordinateY,
                            HasCoordinateX = this.HasCoordinateX,
                            HasTitle = this.HasTitle,
                            HasAction = this.HasAction,
                            HasNoticeFlag = false,
                            HasDataTitle = this.HasDataTitle,
                            ParentControl = base.ParentControl,
                            ClientRectangle = this.CurrentKlineContainer.ClientRectangle,
                            ParentConstructor = this,
                            Active = flag
                        };
                        this.CurrentKlineContainer = item;
                        this._temporaryDic.Add("MonetaryFund", this.CurrentKlineContainer);
                    }
                }
                else
                {
                    KLineContainer item;
                    if (this._temporaryDic.TryGetValue("SHALev1", out item))
                    {
                        // The default container is reconfigured from the current Has* fields on
                        // every switch back to it.
                        item.ParentControl = base.ParentControl;
                        item.HasTopReRec = this.HasTopReRec;
                        item.HasHTabFlag = this.HasHTabFlag;
                        item.HasCoordinateY = this.HasCoordinateY;
                        item.HasCoordinateX = this.HasCoordinateX;
                        item.HasTitle = this.HasTitle;
                        item.HasAction = this.HasAction;
                        item.HasNoticeFlag = this.HasNoticeFlag;
                        item.HasDataTitle = this.HasDataTitle;
                        item.Active = flag;
                        item.ClientRectangle = this.CurrentKlineContainer.ClientRectangle;
                        this.CurrentKlineContainer = item;
                    }
                }
                // The chosen container replaces slot 0. Then every chart that is a
                // QuoteControlBase drops its data subscription before the base handler runs, and
                // focus moves to the new container.
                base.Charts[0] = this.CurrentKlineContainer;
                foreach (QuoteChartBase item2 in base.Charts)
                {
                    if (item2 is QuoteControlBase)
                    {
                        (item2 as QuoteControlBase).CancelSubscribeData();
                    }
                }
                base.OnMarketChanged();
                base.SetFocuse(this.CurrentKlineContainer);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (this.CurrentKlineContainer != null)
            {
                // Only the current container is resized; a cached one receives the size when it is
                // switched in.
                this.CurrentKlineContainer.ClientRectangle = base.ClientRectangle;
            }
        }

        public override void SystemMenuLoad()
        {
            if ((base.Charts != null) && (base.Charts.Count > 0))
            {
                // Menu loading is passed to each chart that is a QuoteControlBase before the base
                // implementation runs.
                foreach (QuoteChartBase item in base.Charts)
                {
                    if (item is QuoteControlBase)
                    {
                        (item as QuoteControlBase).SystemMenuLoad();
                    }
                }
            }
            base.SystemMenuLoad();
        }
    }
}
