/*
 * A quote control that puts a horizontal scroll strip (set up with scrollNum, 10) across its top
 * and starts a timer that ticks every five seconds. Each key press sends one fixed ReqHKDetail
 * request through Cm.
 */
using System;
using SolveZa.Base;
using LorreNor;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.CommonControls
{
    public class TestControlBase:QuoteControlBase
    {
        private HScrollContainer _hScroll;
        int scrollNum = 10;

        public TestControlBase()
        {
            _hScroll = new HScrollContainer();           
            _hScroll.SetScrollData(scrollNum);
            _hScroll.PositionChanged += new HScrollContainer.PositionChangedHandle(_hScroll_PositionChanged);
            Charts.Add(_hScroll);

            Timer timer = new Timer();
            timer.Interval = 5000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        void timer_Tick(object sender, EventArgs e)
        {     
        }

        void _hScroll_PositionChanged(bool leftorright, int index)
        {
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (_hScroll != null)
            {
                // The strip takes the control's own Left and Top and its full width, with a fixed
                // height of 20 pixels, and is redrawn after each resize.
                _hScroll.ClientRectangle = new Rectangle(Left, Top, Width, 20);
                InvalidateRegion(_hScroll);
            }
        }

        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {

            ReqHKDetail req = new ReqHKDetail();
            req.Code = 1000163972;

            Cm.Request(req);

            // Every key sends the same request with the same code, and true is returned for every
            // key.
            return true;
        }
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            
        }
    }
}
