using System;
using System.Collections.Generic;
using ZalroVo.Model.Enum;

namespace ZalroVo.Entity
{
    /// <summary>
    /// 时间设置窗口的结果：全部、最近 N 个单位、起始于、区间
    /// </summary>
    public class TimeSettingResult : IDisposable
    {
        public TimeSettingType SetType { get; set; }
        public TimeDuration TimeDuration { get; set; }
        public KeyValuePair<TimeUnit, int> LastNumbers { get; set; }
        public string DateFormat { get; set; }
        public DateTime MaxDate { get; set; }
        public DateTime MinDate { get; set; }

        public void Dispose()
        {
            TimeDuration = null;
        }
    }
}
