/*
 * Formula that cuts a macro indicator value down to the span from BenginDate to EndDate by calling
 * FormulaLibary.CutByTime. It also carries MinDate, MaxDate and DateFormat, which the calculation
 * here does not read. CreatWindowByNameAndSetting opens a CutByTimeWindow bound to this formula.
 * Because the class is Serializable, the chosen dates are kept with the formula.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol;
using ZalroVo.Uctrol.PopupWindow;
using System;
using System.Windows.Forms;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 按照时间切割宏观指标
    /// </summary>
    [Serializable]
    public class CutByTimeFormula : BaseFormula
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CutByTimeFormula()
            : base()
        {
        }

        /// <summary>
        /// A DateTime field that is never set holds DateTime.MinValue, so an unset begin or end
        /// date reaches CutByTime as that value.
        /// </summary>
        private DateTime benginDate;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BenginDate
        {
            get { return benginDate; }
            set { benginDate = value; }
        }

        private DateTime endDate;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }
        /// <summary>
        /// 日期格式
        /// </summary>
        private string dateFormat;
        /// <summary>
        /// 日期格式
        /// </summary>
        public string DateFormat
        {
            get
            {
                return dateFormat;
            }
            set
            {
                dateFormat = value;
            }
        }

        /// <summary>
        /// 最小日期,访问预处理数据指标中指标数据最小时间
        /// </summary>
        private DateTime minDate;
        /// <summary>
        /// 最小日期
        /// </summary>
        public DateTime MinDate
        {
            set { minDate = value; }
            get { return minDate; }
        }

        /// <summary>
        /// 最大日期,访问预处理数据指标中指标数据最大时间
        /// </summary>
        private DateTime maxDate;
        /// <summary>
        /// 最大日期
        /// </summary>
        public DateTime MaxDate
        {
            get { return maxDate; }
            set { maxDate = value; }
        }
        #region override method

        /// <summary>
        /// 获取加工获取后的宏观指标数据
        /// </summary>
        /// <param name="originalValue">原始数据</param>
        /// <returns></returns>
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            // Only the begin and end dates are passed, so MinDate, MaxDate and DateFormat have no
            // effect on the result.
            return Utility.FormulaLibary.CutByTime(originalValue, this.BenginDate, this.EndDate);
        }

        /// <summary>
        /// 获得公式所要求的的对话框样式
        /// </summary>
        /// <returns></returns>
        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            // The window receives this instance and so edits these dates directly.
            return new CutByTimeWindow(this);
        }

        #endregion
    }
}
