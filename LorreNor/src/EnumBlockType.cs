namespace LorreNor
{
    /// <summary>
    /// 板块分类（板块指数的分类：行业、概念、地域）；BT_Unkown 为全部板块。两种写法同值。
    /// </summary>
    public enum EnumBlockType
    {
        BT_Unkown = 0,
        BT_Industry = 1,
        BT_Concept = 2,
        BT_Region = 3,
        Industry = BT_Industry,
        Concept = BT_Concept,
        Area = BT_Region,
    }
}
