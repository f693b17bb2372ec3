using System;
using System.Collections.Generic;
using ZalroVo.Entity;
using ZalroVo.Uctrol.PopupWindow;

namespace ZalroVo.Model.Entity.Formula
{
    /// <summary>
    /// 指标复制公式类（数据与原指标相同）
    /// </summary>
    [Serializable()]
    public class IndicatorCopyFormula : BaseFormula
    {
        public override MacroIndicatorValue GetCalculatedValue(MacroIndicatorValue originalValue)
        {
            originalValue.SeriesValues = new List<KeyValuePair<DateTime, string>>(originalValue.SeriesValues);
            return originalValue;
        }

        public override ExtendXtraFrom CreatWindowByNameAndSetting()
        {
            return new IndicatorCopyWindow();
        }
    }
}
