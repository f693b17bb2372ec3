/*
 * Enums for chart defaults, namely point, row and column limits, and for option names.
 */
namespace TalreRo.SpecialAttribute
{
    public enum DefaulteValue
    {
        ComboBoxEditorDefaulteIndex
        , ChartDefaultMaxPointCount = 2000
        , ChartDefaultRowCount = 30
        , ChartDefaultColumnCount = 30
    }
    public enum OptionName
    {
        Checked
    }
}
