/*
 * Holds the settings for merging one macro indicator with another: a target indicator, a selected
 * index, a list of related indicators, a begin date with a flag to use it, min and max dates, a
 * date format, a continuity flag and start and end strings. GetCalculatedValue passes the incoming
 * value to FormulaLibary.MergeIndictor together with AimIndicator, IsContinous, BeginDate and
 * IsUseTimeBegin. None of the class's own methods read the other settings.
 * CreatWindowByNameAndSetting opens a MergeWindow on this same instance, so the window works on
 * this formula's own fields. The class is marked Serializable.
 */
using System;
using System.Collections.Generic;
using ZalroVo.Entity;
using System.Xml.Serialization;
using ZalroVo.Model.Constant;
using DevExpress.XtraLayout;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Model.Entity;
using ZalroVo.Model.Enum;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using ZalroVo.Utility;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 合并指标的计算公式；
    /// </summary>
    [Serializable()]
    public class MergeIndictorFormula : BaseFormula
    {

        private MacroIndicator aimIndicator;

        public MacroIndicator AimIndicator
        {
            get { return aimIndicator; }
            set { aimIndicator = value; }
        }

        private int selectIndex;
        /// <summary>
        /// 选择的哪一个指标，作为当前指标，其他指标作为要添加的指标
        /// </summary>
        public int SelectIndex
        {
            get { return selectIndex; }
            set { selectIndex = value; }
        }

        private List<MacroIndicator> pendingIndicactors;
        /// <summary>
        /// 设定相关的所有指标列表；
        /// </summary>
        public List<MacroIndicator> PendingIndicactors
        {
            get { return pendingIndicactors; }
            set { pendingIndicactors = value; }
        }

        private bool isUseTimeBegin;

        public bool IsUseTimeBegin
        {
            get { return isUseTimeBegin; }
            set { isUseTimeBegin = value; }
        }
        private DateTime beginDate;

        public DateTime BeginDate
        {
            get { return beginDate; }
            set { beginDate = value; }
        }

        private DateTime minDate;

        public DateTime MinDate
        {
            get { return minDate; }
            set { minDate = value; }
        }
        private DateTime maxDate;

        public DateTime MaxDate
        {
            get { return maxDate; }
            set { maxDate = value; }
        }
        private string dateFormat;

        public string DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }


        private bool isContinous;

        public bool IsContinous
        {
            get { return isContinous; }
            set { isContinous = value; }
        }


        private string startDate;

        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        private string endDate;

        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        /// <summary>
        /// Only four settings go into the call: the target indicator, the continuity flag, the
        /// begin date and the flag saying whether to use that date.
        /// </summary>
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            return FormulaLibary.MergeIndictor(originalValue, AimIndicator,
                this.IsContinous, this.BeginDate, this.IsUseTimeBegin);

        }

        /// <summary>
        /// Passes this instance itself, so the window holds a reference to the formula it was
        /// opened from.
        /// </summary>
        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new MergeWindow(this);
        }
    }
}
