namespace ZalroVo.Model.Enum
{
    using System;

    /// <summary>
    /// Edb is 0 and the default; passed on to CsmDefineFloder.GetConfigDir.
    /// </summary>
    public enum MacroDataType
    {
        Edb,
        FCDB,
        IndicatorDB,
        INSTDB,
        IntlMacroDB
    }
}
