/*
 * Combines a title bar (NewsListViewTitle) stacked above a NewsListMiniViewContainer. It routes
 * layout, code and block settings, button clicks and incoming data to these two parts. The "more"
 * button opens the full list through the data container. The hide button is only re-raised to the
 * owner, which decides whether to call HideOrShowNewsListView. Hiding removes the data container
 * from Charts, which also stops it receiving data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.CommonControls;
using SolveZa.Base;
using EmQTCP;

namespace SolveZa.NewsReport
{
    /// <summary>
    /// 滚动资讯容器
    /// </summary>
    internal class NewsListViewWithTitleContainer : QuoteControlBase
    {
        #region 字段
        private NewsListViewTitle _TitleContainer;
        /// <summary>
        /// Title bar height is the 10-point Chinese font height rounded up.
        /// </summary>
        private int _TitleHeight = Convert.ToInt32(Math.Ceiling((double)QuoteFontManager.CurrentQuoteFont.SzChsFont10.Height));
        private NewsListMiniViewContainer _NewsListMiniViewContainer;
        public event EventHandler OnHideBtnClick;
        #endregion

        #region 属性
        public int TitleHeight
        {
            get
            {
                return _TitleHeight;
            }
        }
        /// <summary>
        /// 滚动资讯信息类型设置属性
        /// </summary>
        public List<InfoMineOrg> InfoMineTypes
        {
            get
            {
                return _NewsListMiniViewContainer.InfoMineTypes;
            }
            set
            {
                _NewsListMiniViewContainer.InfoMineTypes = value;
            }
        }
        /// <summary>
        /// Returns the data container's Active value.
        /// </summary>
        public bool NewsListDataRegionHidden
        {
            get
            {
                return _NewsListMiniViewContainer.Active;
            }
        }
        #endregion
        #region 构造函数与初始化
        public NewsListViewWithTitleContainer(string title, bool moreBtn, bool hideBtn, params NewsListColumn[] columns)
        {
            //标题栏
            _TitleContainer = new NewsListViewTitle(title, moreBtn, hideBtn);
            _TitleContainer.OnMoreBtnClick += new EventHandler(_TitleContainer_OnMoreBtnClick);
            _TitleContainer.OnHideBtnClick += new EventHandler(_TitleContainer_OnHideBtnClick);
            // The title bar is added first, then the data container, so data replies reach them in
            // that order.
            Charts.Add(_TitleContainer);
            //数据区
            _NewsListMiniViewContainer = new NewsListMiniViewContainer(columns);
            Charts.Add(_NewsListMiniViewContainer);
        }

        void _TitleContainer_OnMoreBtnClick(object sender, EventArgs e)
        {
            _NewsListMiniViewContainer.OpenNewsListMoreView();
        }

        void _TitleContainer_OnHideBtnClick(object sender, EventArgs e)
        {
            // Forwards the title bar's sender, so handlers see the title bar rather than this
            // container as the source.
            if (OnHideBtnClick != null)
            {
                OnHideBtnClick(sender, e);
            }
        }
        #endregion

        #region 基类成员重写
        protected override void OnSizeChanged(EventArgs e)
        {
            _TitleContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, _TitleHeight);
            // The data area fills everything below the title bar. Its height is the client bottom
            // minus the title bar's bottom.
            _NewsListMiniViewContainer.ClientRectangle = new Rectangle(ClientRectangle.X, _TitleContainer.Bottom, ClientRectangle.Width, ClientRectangle.Bottom - _TitleContainer.Bottom);
            this.InvalidateRegion(this);
        }
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            this.InvalidateRegion(this);
        }
        #endregion
        /// <summary>
        /// 清除显示
        /// </summary>
        public void ClearView()
        {
            _NewsListMiniViewContainer.ClearView();
        }
        #region 数据请求及更新
        public void SetCode(int code, bool isRequest)
        {
            // The code goes to both parts, but a block id goes only to the data container.
            _TitleContainer.SetCode(code, isRequest);
            _NewsListMiniViewContainer.SetCode(code, isRequest);   
        }

        public void SetBlockID(string blockID, bool enforceRefreshBlockElement, bool isRequest)
        {
            _NewsListMiniViewContainer.SetBlockID(blockID, enforceRefreshBlockElement, isRequest);
        }

        public void HideOrShowNewsListView(bool hide)
        {
            if (hide)
            {
                // Removing the container hides it and also cuts it off from Cm_DoCMReceiveData,
                // which forwards only to members of Charts. Its layout rectangle is kept for when
                // it is added back.
                Charts.Remove(_NewsListMiniViewContainer);
            }
            else
            {
                Charts.Add(_NewsListMiniViewContainer);
            }
        }
        #endregion

        public override void Dispose()
        {
            OnHideBtnClick = null;
            // A hidden data container is no longer in Charts, so it is disposed here explicitly.
            if (!Charts.Contains(_NewsListMiniViewContainer))
            {
                _NewsListMiniViewContainer.Dispose();
            }
            base.Dispose();
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Each reply is passed to every QuoteControlBase child. Each child does its own
            // filtering by packet type and message id.
            for (int i = 0; i < Charts.Count; i++)
            {
                if (this.Charts[i] is QuoteControlBase)
                {
                    (Charts[i] as QuoteControlBase).Cm_DoCMReceiveData(sender, e);
                }
            }
        }
    }
}
