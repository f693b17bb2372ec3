namespace PriviVio.Model
{
    public enum ForecastViewType
    {
        ChinaMacro = 0,
        MacroAndMarket = 1,
    }
    /// <summary>
    /// This type shares its name with PriviVio.Common.ForecastValueType, and both use 0 for
    /// ActualValue, but the other values differ; qualify the namespace when both are imported.
    /// </summary>
    public enum ForecastValueType
    {
        ActualValue = 0,
        ForecastValue = 1,
    }

    public delegate void ShowMeaage(string msg);
}
