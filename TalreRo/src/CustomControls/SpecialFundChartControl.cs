namespace TalreRo.CustomControls
{
    /// <summary>
    /// 基金图形: one chart of the fund chart panel (SpecialFundChartPannel), drawn by the product's chart control.
    /// </summary>
    public class SpecialFundChartControl : EmGraph.EMChart.EMChart
    {
    }
}
