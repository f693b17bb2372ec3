/*
 * Offers a date that steps up or down with a spin button. The text editor holds the date as text.
 * Each spin parses that text with the current format, asks DateTimeHelper for the next date in
 * that format, and writes it back only if it lies within the range. Load applies the default
 * "yyyy-MM-dd" format to the editor. ReSetCustomSpin replaces the format, the shown date and the
 * range, and it stores the format in _currFormat, so a later Load applies that same format.
 */
using System;
using System.Windows.Forms;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.CustomUserControl
{
    /// <summary>
    /// 自定义控件(数字选择加减，日期加减)
    /// </summary>
    public partial class SetCustomSpin : UserControl
    {
        private string _currFormat = "yyyy-MM-dd";
        
        public SetCustomSpin()
        {
            InitializeComponent();
            this.Load += new EventHandler(SetCustomSpin_Load);
        }

        public string DisplayText
        {
            get { return this.txtDate.Text; }
            set { this.txtDate.Text = value; }
        }

        public System.DateTime SelectValue
        {
            get
            {
                // An empty editor yields the current time instead of a parsed value.
                if (String.IsNullOrEmpty(this.txtDate.Text))
                {
                    return DateTime.Now;
                }
                return DateTimeHelper.DateTimeSmartConvet(this.txtDate.Text, this._currFormat);
            }
        }

        private void SetCustomSpin_Load(object sender, EventArgs e)
        {
            this.txtDate.Properties.DisplayFormat.FormatString = this._currFormat;
            this.txtDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtDate.Properties.EditFormat.FormatString = this._currFormat;
            this.txtDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtDate.Properties.Mask.EditMask = this._currFormat;
            this.txtDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
        }

        /// <summary>
        /// Both stay DateTime.MinValue until ReSetCustomSpin sets them. Before that, every computed
        /// date above MinValue fails the range check, so spinning does nothing.
        /// </summary>
        private DateTime _minDate;
        private DateTime _maxDate;

        public void ReSetCustomSpin(DateTime displayDate, string dateFormat, DateTime minDate, DateTime maxDate)
        {
            this._currFormat = dateFormat;
            this.txtDate.Properties.DisplayFormat.FormatString = this._currFormat;
            this.txtDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtDate.Properties.EditFormat.FormatString = this._currFormat;
            this.txtDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtDate.Properties.Mask.EditMask = this._currFormat;
            this.txtDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;

            this.DisplayText = displayDate.ToString();
            this._minDate = minDate;
            this._maxDate = maxDate;
        }

        private void spinEdit1_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            string currDateString=this.txtDate.Text;
            DateTime currDate = DateTimeHelper.DateTimeSmartConvet(currDateString, this._currFormat);
            DateTime nextDate = DateTimeHelper.GetNextExactDate(currDate, this._currFormat, e.IsSpinUp);
            // Dates equal to either bound are accepted; a date outside the range leaves the text
            // unchanged.
            if (nextDate < this._minDate || nextDate > this._maxDate)
            {
                return;
            }
            // The new text is queued on the control's UI thread and applied after this Spin
            // handler returns.
            this.txtDate.BeginInvoke(new MethodInvoker(delegate {
                this.txtDate.Text = nextDate.ToString();
            }));
        }
    }
}
