namespace ZalroVo.Model.Enum
{
    using System;

    /// <summary>
    /// The module (tree) type, parsed by name from the module key (modType); China is 0 and the default.
    /// The name also names the template folder passed on to CsmDefineFloder.GetConfigDir.
    /// </summary>
    public enum MacroDataType
    {
        China,
        Global,
        Industry,
        Rate,
        Future,
        Estate,
        Copper,
        FutureNew,
        Aluminum,
        NonferrousMetals,
        Asphalt,
        SteamCoal,
        IT,
        Rubber,
        Oil,
        Chemical,
        Soybean,
        Steel,
        WorldBank,
        GoldMetal,
        Canola,
        All,
        Macro,
        Edb,
        FCDB,
        IndicatorDB,
        INSTDB,
        IntlMacroDB
    }
}
