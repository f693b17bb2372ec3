namespace RenreLin.UI.UserControls
{
    /// <summary>
    /// 专题统计布局: the layout CreateSpecialControl builds for a topic whose root is the parameter bar
    /// (SCCompanyLnszie), shown in the special-statistics pane (SpecialManager).
    /// </summary>
    public class SpecialUserControl : TalreRo.SpecialLayoutDetails
    {
    }
}
