namespace ZalroVo.Model.Delegates
{
    using System.Collections.Generic;
    using System.Data;
    using ZalroVo.Entity;

    /// <summary>
    /// 在界面线程上绘图（ChartControl.Draw）
    /// </summary>
    public delegate void DrawChartHandel(DataTable dt, List<MacroIndicator> indicators, string dateFormat);
}
