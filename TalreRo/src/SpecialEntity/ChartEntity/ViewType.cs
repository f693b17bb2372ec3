namespace TalreRo.SpecialEntity.ChartEntity
{
    /// <summary>
    /// 图表样式 (Customizor.ChartViewType).
    /// </summary>
    public enum ViewType
    {
        Bar, Line
    }
}
