namespace ZalroVo.Model.Enum
{
    using System;

    /// <summary>
    /// Values are implicit from 0, so DorneLiaTemplate is 2.
    /// </summary>
    public enum MacroOperateType
    {
        Indicator,
        UserTemplate,
        DorneLiaTemplate
    }
}
