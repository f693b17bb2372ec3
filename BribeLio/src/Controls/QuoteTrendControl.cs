/*
 * Wraps one trend widget built for the US market, registers it in the inherited control list as
 * the current entry, and keeps its client rectangle equal to this control's own on every resize.
 * Construction errors are logged instead of thrown, so the widget field and the component
 * container may be left null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;

namespace BribeLio.Controls
{
    public class QuoteTrendControl : CtrlCommon
    {
        private QuoteControlBase _trendContainer;
        private IContainer components;

        public QuoteTrendControl()
        {
            try
            {
                _trendContainer = SolveZa.TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.US, 2, true, true, true, false, false, false, true, false);
                _trendContainer.ParentControl = this;
                ControlBases.Add(_trendContainer);
                CurrentControlBase = ControlBases[0];
                InitializeComponent();
            }
            catch (Exception exception)
            {
                LorreNor.LogUtilities.LogMessage(exception.Message);
            }
        }

        /// <summary>
        /// 此控件大小发生变化处理事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The widget is null when its creation threw in the constructor.
            if (_trendContainer != null)
                _trendContainer.ClientRectangle = ClientRectangle;
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null if the constructor failed before InitializeComponent ran.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
