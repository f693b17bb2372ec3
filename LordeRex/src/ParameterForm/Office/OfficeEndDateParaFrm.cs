/*
 * Edits one date-valued parameter through a date picker and keeps the parameter's value objects in
 * step with it. InitializeData takes the parameter, replaces the default for two type codes, and
 * sets the label and DefaultValue. The Load handler turns that value into the picker's yyyy/MM/dd
 * text, either directly or by calling a TimeParameter method named in it. Later picker edits are
 * written back to DefaultValue and DataType and passed on through _chengedEvent.
 */
using DevExpress.XtraEditors;
using LanraVel;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WellaNia.XtraEditors;

namespace LordeRex.ParameterForm.Office
{
    /// <summary>
    /// date类型参数
    /// </summary>
    public partial class OfficeEndDateParaFrm : BaseUserControl
    {
        public OfficeEndDateParaFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 参数实体初始化控件赋值
        /// </summary>
        /// <param name="_objParam"></param>
        public override void InitializeData(ObjectParamter _objParam)
        {


            // For type codes 121 and 119, the incoming default is replaced by a TimeParameter
            // value, whatever it held before.
            if (_objParam.Type.Equals("121"))//截至日期
            {
                _objParam.DefaultValue = TimeParameter.GetLastTradingDate();
            }
            else if (_objParam.Type.Equals("119")) //报告期
            {
                _objParam.DefaultValue = TimeParameter.GetLastestClosingDate();
            }

            if (DataType != null)
            {
                DataType = _objParam;
            }

            //当为配套时，压缩显示的 释义
            emLabelControl1.Text = _objParam.Description.Contains("(") ? _objParam.Description.Substring(0, _objParam.Description.IndexOf("(")) : _objParam.Description;
            DefaultValue.Value = _objParam.DefaultValue;

        }

        public override void SetRangeSelectVisible(bool flag)
        {
            btnSelect.Visible = flag;
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OfficeEndDateParaFrm_Load(object sender, EventArgs e)
        {
            //如果为空，则取默认日期为当天，用于墨盒块保存时
            if (DefaultValue.Value == null || DefaultValue.Value == (object)"")
            {
                // An empty value becomes today's date, and the value is set to the same text so
                // the picker and the stored value agree.
                dtEndDate.Text = DateTime.Now.ToString("yyyy/MM/dd");
                //赋予和文本相同的值
                DefaultValue.Value = dtEndDate.Text;
            }

            //可以转换为日期类型
            else if (DateTime.TryParse(DefaultValue.Value.ToString(), out DateTime dttime))
            {
                // Only the display is reformatted here; DefaultValue.Value keeps its original
                // text.
                dtEndDate.Text = dttime.ToString("yyyy/MM/dd");
            }

            //不能转换为日期类型，则取函数执行后的值
            //函数执行只针对量化的，实现方法：量化取值的时候可能随时会修改，此时固定文本框的值无意义
            else
            {
                // A value that is not a date is read as a method name. The text after the last dot
                // is kept, so "A.B.GetLastTradingDate" gives "GetLastTradingDate", and text with
                // no dot is kept whole because LastIndexOf returns -1.
                string strParameter = DefaultValue.Value.ToString();
                //分割函数取函数名
                DefaultValue.Value = strParameter.Substring(strParameter.LastIndexOf(".") + 1);
                string targetParameter = string.Format("{0}{1}{2}", typeof(TimeParameter).FullName, ".", DefaultValue.Value);

                // The result of that TimeParameter method becomes the value. The picker is updated
                // only when the result parses as a date.
                DefaultValue.Value = GetMethodInfo.GetToolsMethodValue(targetParameter);
                if (DateTime.TryParse(DefaultValue.Value.ToString(), out dttime))
                {
                    dtEndDate.Text = dttime.ToString("yyyy/MM/dd");
                }
            }
            //方法名切换为custom，否则保存时还只保存函数名了
            DefaultValue.MethodName = "custom";
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            GetRangeSelect(dtEndDate, e, false);
        }


        /// <summary>
        /// 将修改后的控件值赋予实体,触发上层条件跟随
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtEndDate_ValueChanged(object sender, TextChangeEventArgs e)
        {
            DefaultValue.Value = dtEndDate.Text;
            DataType.DefaultValue = dtEndDate.Text;

            DefaultValue.MethodName = "custom";
            //接收参数为(Object,EventArgs)
            if (_chengedEvent != null)
            {
                // Listeners receive the picker's own sender and arguments.
                _chengedEvent(sender, e);
            }

        }
    }
}
