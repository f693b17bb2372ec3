namespace LanraVel
{
    /// <summary>
    /// 服务器类型 (the services config\ServerList.json names, which CyriTo.NSPForm reads as Server)
    /// </summary>
    public enum ServerType
    {
        ChannelDataService = 1,
        Bond = 2,
        Indicator = 3,
        Index = 4,
        Matlab = 5,
        WebApi = 6,
        Quote = 7,
        QuoteNews = 8,
        DataPush = 9,
        ClientGlobal = 10,
        OperateUserService = 11,
        MacroIndicDataService = 12,
        FileUpload = 13,
        Imquote = 14,
        HKStock = 15,
        ClientIndicator = 16,
        KUserData = 17,
        KUserIndex = 18,
        KUserTagGroup = 19,
    }
}
