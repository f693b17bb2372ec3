/*
 * Shows order-queue detail in a borderless popup window that stays out of the taskbar, and sizes
 * the window to whole rows. The constructor hosts the detail control and wires its close click and
 * resize request. SetInfo loads side, price and code, then subscribes for data. A resize request
 * runs ResizeExecute on the Owner's thread and gets back the number of rows that fit. Closing
 * cancels the subscription before hiding, and Owner must be set before any resize request arrives.
 */
namespace SolveZa.InfoPanel
{
	using System.Drawing;

    public class frmOrderQueueDetail : System.Windows.Forms.Form
    {
        #region fileds

        private System.ComponentModel.IContainer components;
        private Controls.CtrlOrderQueueDetail _detail;
        private Size _screensize;

        #endregion

        public delegate int ResizeFormDelegate(int rowcount);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(222, 36);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOrderQueueDetail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmOrderDetail";
            this.ResumeLayout(false);

        }
        #region ctor

        public frmOrderQueueDetail()
        {
            InitializeComponent();
            this._detail = new Controls.CtrlOrderQueueDetail();
            _detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(_detail);
            _detail.TitlePanel.AfterCloseMouseClick += TitlePanel_AfterCloseMouseClick;
            _detail.Detail.OnCallResize += Detail_OnCallResize;
        }
        /// <summary>
        /// Fetched from the main form's working area on first use and cached; IsEmpty is true only
        /// while both width and height are zero.
        /// </summary>
        private Size ScreenSize
        {
            get
            {
                if (_screensize.IsEmpty)
                {
                    var serv = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                    _screensize = System.Windows.Forms.Screen.GetWorkingArea(serv.MainForm).Size;
                }
                return _screensize;
            }
        }
        /// <summary>
        /// If the pixel helper returns 26 and 18 and the screen height is 200, rowcount 10 gives
        /// 278, which is capped to 180. The remainder is (180-18)%26=6, so the form is 174 high and
        /// 6 rows are returned.
        /// </summary>
        public int ResizeExecute(int rowcount)
        {
            int _tSpace = LorreNor.QuoteFontManager.Caculate_Dpi_PX(26), _hSpace = LorreNor.QuoteFontManager.Caculate_Dpi_PX(18), _totalh = rowcount * _tSpace + _hSpace;
            if (_totalh > ScreenSize.Height - 20) _totalh = ScreenSize.Height - 20;
            // Moves the form up so that it ends at the screen height.
            if (this.Top + _totalh > ScreenSize.Height - 20) Location = new Point(Location.X, ScreenSize.Height - _totalh);
            int _overh = (_totalh - _hSpace) % (_tSpace);
            var _resultrow = (_totalh - _hSpace - _overh) / (_tSpace);
            Height = _totalh - _overh;
            return _resultrow;
        }
        private int Detail_OnCallResize(int rowcount)
        {
            ResizeFormDelegate _resize = ResizeExecute;
            // Invoke runs ResizeExecute on the thread that owns Owner's handle and returns its row
            // count boxed.
            var _tresult = Owner.Invoke(_resize, new object[] { rowcount });
            _detail.InvalidateAll();
            if (_tresult != null)
                return System.Convert.ToInt32(_tresult);
            // Falls back to one row when Invoke yields null.
            return 1;
        }
        #endregion

        #region Events

        private void TitlePanel_AfterCloseMouseClick(object sender, System.EventArgs e) { this.CancelSubscribe(); this.Hide(); }

        #endregion

        #region Method
        public void SetInfo(bool isbuy, float price, float preclose, int code)
        {
            if (_detail != null && _detail.TitlePanel != null)
            {
                _detail.TitlePanel.IsBuy = isbuy;
                _detail.TitlePanel.Price = price;
                _detail.TitlePanel.PreClose = preclose;
                _detail.Detail.Code = code;
                _detail.Detail.Price = price;
                _detail.Detail.IsBuy = isbuy;
                _detail.Detail.HasExpanded = false;
                // Subscribes only after the code, price and side are set.
                _detail.Detail.SubscribeData();
                _detail.InvalidateAll();
            }
        }
        public void CancelSubscribe()
        {
            if (_detail != null)
            {
                _detail.Detail.CancelSubscribeData();
            }
        }
        #endregion
    }
}
