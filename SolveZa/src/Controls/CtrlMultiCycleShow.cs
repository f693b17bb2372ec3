// ------------------------------------------------------------------
// CtrlMultiCycleShow.cs
// 多周期图容器控件
// namespace: SolveZa.Controls
// ------------------------------------------------------------------

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.TrendWidgets;
using DalsaVexInd;

namespace SolveZa.Controls
{
    /// <summary>
    /// 多周期图容器控件。
    /// </summary>
    public class CtrlMultiCycleShow : CtrlCommon
    {
        /// <summary>
        /// Designer component container, created in InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Public field holding the multi-period container, which the constructor adds to
        /// ControlBases and makes current.
        /// </summary>
        public MultiPeriodContainer _multiPeriodContainer = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        /// <summary>
        /// Runs InitializeComponent first, then registers the multi-period container and makes the
        /// first ControlBases entry current.
        /// </summary>
        public CtrlMultiCycleShow()
        {
            InitializeComponent();
            _multiPeriodContainer = new MultiPeriodContainer();
            ControlBases.Add(_multiPeriodContainer);
            CurrentControlBase = ControlBases[0];
        }

        /// <inheritdoc />
        protected override void OnActive()
        {
            // Data is reset before base activation, and the redraw timer starts only after base
            // activation completes.
            _multiPeriodContainer.ReSetCurrentData();
            base.OnActive();
            _multiPeriodContainer.invalidatetimer.Start();
        }

        /// <inheritdoc />
        protected override void OnDeactive()
        {
            // Stops the redraw timer before base deactivation, so the container does not keep
            // refreshing while inactive.
            _multiPeriodContainer.invalidatetimer.Stop();
            base.OnDeactive();
        }

        /// <inheritdoc />
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_multiPeriodContainer == null)
                return;
            // The container takes the whole client area with no inset. SetContainerRectangle then
            // lays it out from that rectangle, so the order of these two calls matters.
            _multiPeriodContainer.ClientRectangle = this.ClientRectangle;
            _multiPeriodContainer.SetContainerRectangle();
            InvalidateAll();
        }

        /// <summary>
        /// 标的变化时调用，按代码设置市场类型。
        /// </summary>
        public void ReplaceTrendContainer(int code)
        {
            // A code of 0 leaves the market unchanged. Any other code passes the market type from
            // Dc.GetMarketType to SetMarket.
            if (code != 0)
                SetMarket(Dc.GetMarketType(code));
        }
    }
}
