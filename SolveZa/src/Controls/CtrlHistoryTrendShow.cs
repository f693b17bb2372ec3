// ------------------------------------------------------------------
// CtrlHistoryTrendShow.cs
// 历史分时图控件
// ------------------------------------------------------------------

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.KLineComponent;
using SolveZa.TrendWidgets;
using DalsaVexDataIO;
using DalsaVexInd;

namespace SolveZa.Controls
{
    /// <summary>
    /// 历史分时图控件。
    /// </summary>
    public class CtrlHistoryTrendShow : CtrlCommon
    {
        /// <summary>
        /// Holds the designer component container; it is created in InitializeComponent and
        /// released in Dispose.
        /// </summary>
        private IContainer components = null;
        private TrendContainer _trendContainer;
        private FormHistoryTrend _parentControl;
        /// <summary>
        /// Backing field for HistoryTradeDate, which reads and writes it through the private
        /// _historyTradeDate property.
        /// </summary>
        private int _historyTradeDateValue;
        private float _preClose;
        private float _high;
        private float _low;
        private long _volume;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        public TrendContainer TrendContainer
        {
            get => _trendContainer;
            set => _trendContainer = value;
        }

        public FormHistoryTrend ParentControl
        {
            get => _parentControl;
            set => _parentControl = value;
        }

        private int _historyTradeDate
        {
            get => _historyTradeDateValue;
            set => _historyTradeDateValue = value;
        }

        /// <summary>
        /// 历史交易日。
        /// </summary>
        public int HistoryTradeDate
        {
            get => _historyTradeDate;
            set => _historyTradeDate = value;
        }

        public float PreClose
        {
            get => _preClose;
            set => _preClose = value;
        }

        public float High
        {
            get => _high;
            set => _high = value;
        }

        public float Low
        {
            get => _low;
            set => _low = value;
        }

        public long Volume
        {
            get => _volume;
            set => _volume = value;
        }

        /// <summary>
        /// Builds the history trend container, registers it in ControlBases, makes the first entry
        /// current, sets the code, then runs InitializeComponent. Any exception is logged by
        /// message only and swallowed, so a failed construction leaves IsInstanceCreated unset and
        /// OnPaint then draws nothing.
        /// </summary>
        public CtrlHistoryTrendShow(int strCode, LorreNor.MarketType marketType)
        {
            try
            {
                _trendContainer = CreateTrendContainerInstance.CreateHistoryTrendInstance(marketType, 2, false, true, true, false, false, false, false, false);
                _trendContainer.ParentControl = this;
                ControlBases.Add(_trendContainer);
                // Takes the first entry of ControlBases as the current one, which is the container
                // added just above when the list started empty.
                CurrentControlBase = ControlBases[0];
                SetCode(strCode, false);
                InitializeComponent();
                // Set last, so it is only true when every earlier step completed without throwing.
                IsInstanceCreated = true;
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
        }

        /// <inheritdoc />
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Insets the container 5 pixels from the top and makes it 8 pixels shorter, leaving a
            // 3 pixel bottom margin; for a control 400 high at Y 0, the container spans Y 5 to
            // 397.
            if (_trendContainer != null)
                _trendContainer.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + 5, this.ClientRectangle.Width, this.ClientRectangle.Height - 8);
        }

        /// <inheritdoc />
        protected override void OnPaint(PaintEventArgs e)
        {
            // Skips painting until construction has finished or while the inherited Graphics is
            // null.
            if (!IsInstanceCreated || Graphics == null) return;
            // The background is filled before base.OnPaint so that the base drawing lands on top
            // of it.
            Graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
            base.OnPaint(e);
        }

        /// <summary>
        /// 切换代码并清空分时数据。
        /// </summary>
        public void ChangeCode(int code)
        {
            // The cast requires that the container is a HistoryTrendFormContainer; if not, it
            // throws InvalidCastException. If construction failed and _trendContainer is null,
            // this line throws instead.
            SetCode(code, false);
            ((HistoryTrendFormContainer)_trendContainer).ClearData();
        }
    }
}
