/*
 * A tab control that wraps one HTabContainerNew, created in the constructor, registered in
 * ControlBases and given this control as its parent. Nearly every public property and method
 * forwards to that container, so the container holds the real tab state: the active index, the
 * button list, widths and colors. The container's ActiveChangedHandle and ButtonClick events are
 * raised again through this control's events of the same names, and Dispose unhooks them. A resize
 * copies the client rectangle into the container and repaints. SetButtonEnableState walks the
 * container's button list to enable and recolor buttons found by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.SectorCtrl;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// TAB控件
    /// </summary>
    public class HTabControlNew : CtrlCommon
    {
        /// <summary>
        /// Created by InitializeComponent and disposed only when Dispose runs with disposing set to
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            // Unhooks the two handlers wired in the constructor so the container no longer holds
            // delegates pointing back at this control; the check skips this when no container was
            // assigned.
            if (hTabContainer != null)
            {
                hTabContainer.ActiveChangedHandle -= hTabContainer_ActiveChangedHandle;
                hTabContainer.ButtonClick -= hTabContainer_ButtonClick;
            }
            // Clearing both events drops every outside subscriber, so none of them stay reachable
            // through this control after disposal.
            this.ActiveChangedHandle = null;
            this.ButtonClick = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Design

        #region 属性

        /// <summary>
        /// The single inner container; the forwarding members below use it without a null check, so
        /// they depend on the constructor having run to completion.
        /// </summary>
        HTabContainerNew hTabContainer;

        public SolveZa.CommonControls.HTabContainerNew.TABNEWSTYLE TabButtonStyle
        {
            get { return this.hTabContainer.TabButtonStyle; }
            set { this.hTabContainer.TabButtonStyle = value; }
        }

        /// <summary>
        /// 是否绘制底部线条
        /// </summary>
        public bool DrawTheBottomSpliter
        {
            get { return hTabContainer.DrawTheBottomSpliter; }
            set { hTabContainer.DrawTheBottomSpliter = value; }
        }

        /// <summary>
        /// 设置是否具有隐藏按钮
        /// </summary>
        public bool HasHideButton
        {
            get { return hTabContainer.HasHideButton; }
            set { hTabContainer.HasHideButton = value; }
        }

        /// <summary>
        /// TabItem宽度最小值
        /// </summary>
        public int TabItemWidth
        {
            get { return this.hTabContainer.TabItemWidth; }
            set { this.hTabContainer.TabItemWidth = value; }
        }

        /// <summary>
        /// 当前激活项
        /// </summary>
        public int ActiveIndex
        {
            get { return this.hTabContainer.ActiveIndex; }
            set { this.hTabContainer.ActiveIndex = value; }
        }

        #endregion

        /// <summary>
        /// 用于路由的事件
        /// </summary>
        public event ActiveChanged ActiveChangedHandle;

        /// <summary>
        /// 用于路由按钮事件
        /// </summary>
        public event EventHandler<MouseEventArgs> ButtonClick;

        //Designer生成的Code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        #region Property

        /// <summary>
        /// Hands out the container's own list; SetButtonEnableState searches this same list, so
        /// replacing it changes which buttons that method can find.
        /// </summary>
        public List<HButtonItemContainerBase> ListTabButtonContainer
        {
            get { return hTabContainer.ListTabButtonContainer; }
            set { hTabContainer.ListTabButtonContainer = value; }
        }

        /// <summary>
        /// 按钮WIDTH
        /// </summary>
        public int BesidesTextWith
        {
            get { return hTabContainer.BesidesTextWith; }
            set { hTabContainer.BesidesTextWith = value; }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color NormalBorderColor
        {
            get { return hTabContainer.NormalBorderColor; }
            set { hTabContainer.NormalBorderColor = value; }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public Color NormalBackColor
        {
            get { return hTabContainer.NormalBackColor; }
            set { hTabContainer.NormalBackColor = value; }
        }

        /// <summary>
        /// 是否具有更多按钮
        /// </summary>
        public bool HasMoreButton
        {
            get { return hTabContainer.HasMoreButton; }
            set { hTabContainer.HasMoreButton = value; }
        }

        /// <summary>
        /// 是否带下划线
        /// </summary>
        public bool HasDownLine
        {
            get { return hTabContainer.HasDownLine; }
            set { hTabContainer.HasDownLine = value; }
        }

        /// <summary>
        /// Read-only access to the container's HiddenButton.
        /// </summary>
        public ButtonArrowsContainer butContainer
        {
            get { return this.hTabContainer.HiddenButton; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// The order matters: InitializeComponent runs first, then the container is created,
        /// parented and added to ControlBases, its events are wired, and only then is
        /// IsInstanceCreated set to true.
        /// </summary>
        public HTabControlNew()
        {
            InitializeComponent();

            hTabContainer = new HTabContainerNew();
            hTabContainer.ParentControl = this;
            ControlBases.Add(hTabContainer);

            hTabContainer.ActiveChangedHandle += hTabContainer_ActiveChangedHandle;
            hTabContainer.ButtonClick += hTabContainer_ButtonClick;
            IsInstanceCreated = true;
        }

        #endregion

        #region Function

        #region Event Handle Module

        /// <summary>
        /// Passes on the original sender rather than this control, so handlers can tell which inner
        /// element raised the click; nothing happens when there are no subscribers.
        /// </summary>
        private void hTabContainer_ButtonClick(object sender, MouseEventArgs e)
        {
            if (ButtonClick != null)
            {
                this.ButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Raises the event again with the indexes unchanged; for example, switching from tab 0 to
        /// tab 2 delivers (0, 2).
        /// </summary>
        private void hTabContainer_ActiveChangedHandle(int old, int active)
        {
            if (ActiveChangedHandle != null)
            {
                ActiveChangedHandle(old, active);
            }
        }

        #endregion

        /// <summary>
        /// 设置索引，仅仅画一遍
        /// </summary>
        /// <param name="index"></param>
        public void SetIndexOnly(int index)
        {
            hTabContainer.SetIndexOnly(index);
        }

        /// <summary>
        /// 获取宽度
        /// </summary>
        /// <returns></returns>
        public int GetAllColumnWith()
        {
            return hTabContainer.GetAllColumnWith();
        }

        /// <summary>
        /// 设置TAB标题
        /// </summary>
        /// <param name="captions"></param>
        public void SetTabCaption(HButtonItemContainerBase[] captions)
        {
            // Shorter overload that passes true for both isReset and changeWidthBySelf.
            SetTabCaption(captions, true, true);
        }

        /// <summary>
        ///  设置TAB标题
        /// </summary>
        /// <param name="captions"></param>
        /// <param name="isReset">是否重置active index</param>
        /// <param name="changeWidthBySelf">是否需要内部自动更改宽度</param>
        public void SetTabCaption(HButtonItemContainerBase[] captions, bool isReset, bool changeWidthBySelf)
        {
            this.hTabContainer.SetTabCaption(captions, isReset, changeWidthBySelf);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // A zero-width client area is ignored, and so is a call that arrives before the
            // container exists. Otherwise the container takes the full client rectangle and
            // everything is repainted.
            if (this.ClientRectangle.Width == 0 || hTabContainer == null)
                return;
            hTabContainer.ClientRectangle = this.ClientRectangle;
            this.InvalidateAll();
        }

        /// <summary>
        /// 设置一个按钮的可用状态
        /// </summary>
        /// <param name="btnName"></param>
        /// <param name="enableState"></param>
        public void SetButtonEnableState(string btnName, bool enableState)
        {
            // Names are compared ignoring case, so "Save" and "SAVE" both match. Every matching
            // HButtonItemContainer is updated, not just the first one, and items of other types
            // are skipped. When nothing matches, nothing changes.
            foreach (HButtonItemContainerBase item in this.hTabContainer.ListTabButtonContainer)
            {
                if (item is HButtonItemContainer && item.Name.Equals(btnName, StringComparison.OrdinalIgnoreCase))//按钮处理启用和非启用
                {
                    (item as HButtonItemContainer).Enable = enableState;
                    // An enabled button takes the theme's text color as it is at the moment of
                    // this call, and a disabled one turns gray. A later theme change is not
                    // applied by this method.
                    item.NormalTextColor = enableState ? ColorThemeManager.CurrentColorTheme.CommonTextColor : Color.Gray;
                }
            }
        }
        #endregion
    }
}
