using System;
using System.Globalization;
using System.Windows.Forms;

namespace LordeRex.ParameterForm.Office
{
    /// <summary>
    /// 日期框：以 yyyy/MM/dd 文本显示与赋值，值改变时带出新的文本
    /// </summary>
    public class SpecialDateTimePicker : DateTimePicker
    {
        private const string DateFormat = "yyyy/MM/dd";

        public SpecialDateTimePicker()
        {
            this.Format = DateTimePickerFormat.Custom;
            this.CustomFormat = DateFormat;
        }

        /// <summary>
        /// 日期文本（yyyy/MM/dd）；赋值为可解析的日期文本时改变日期，否则不变
        /// </summary>
        public override string Text
        {
            get { return this.Value.ToString(DateFormat, CultureInfo.InvariantCulture); }
            set
            {
                DateTime date;
                if (value != null && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    this.Value = date.Date;
                }
            }
        }

        /// <summary>
        /// 日期改变（参数为新的日期文本）
        /// </summary>
        public new event EventHandler<TextChangeEventArgs> ValueChanged;

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            if (ValueChanged != null)
            {
                ValueChanged(this, new TextChangeEventArgs(this.Text));
            }
        }
    }
}
