// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Enums with the members DorsaTec and its callers name; the numbers are this stand-in's own.
namespace EmSocketClient
{
    /// <summary>Data services of the gateway; ServerList.json names one address per service and line.</summary>
    public enum TcpService
    {
        ChannelDataService = 1,
        Bond = 2,
        Indicator = 3,
        Index = 4,
        Matlab = 5,
        /// <summary>Web API node, also the node for network checks and speed tests ((TcpService)6).</summary>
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

    /// <summary>
    /// Format of a message body. A request states the format of its body; the reply's header states
    /// the format of the reply, and Send writes it back into the caller's MsgHeader.dataType.
    /// </summary>
    public enum EmDataType
    {
        Default = 0,
        Entity = 1,
        DataSet = 2,
        Text = 3,
        DataSetForIndicator = 4,
        DataSetFromDataSource = 5,
        SocketNoticeEnt = 6,
        ObjectOrJson = 7,
        Json = 8,
        SysBz = 9,
        StreamData = 10,
        String = 11,
        ByteArray = 12,
        XML = 13,
        CAL_Indicator = 14,
        BigEndian = 15,
    }

    public enum EmCommandType
    {
        AuthCheck = 1,
        BondDataJson = 2,
        CheckConection = 3,
        IndicateQuery = 4,
        Inner_Query = 5,
        QUERY_DATE_FROM_QUOTE_NEWS = 6,
        ReadCacheFile = 7,
        SerMongoRequest = 8,
        ServiceFlowNotice = 9,
        UpdateCache = 10,
        UserInfo = 11,
        /// <summary>默认命令 (250)</summary>
        UserDataSend = 250,
    }

    /// <summary>Reply status codes; Success (0) is the only good one.</summary>
    public enum EmErrorType
    {
        Success = 0,
        BusinessException = 1,
        TransMsgError = 2,
        VarSer_Send = 3,
        TcpRequestIllegal = 4,
        ServerConnFail = 5,
        ENT_CONDITION_ERROR = 6,
    }

    /// <summary>Body compression; callers spell GZip both ways.</summary>
    public enum EmCompressType
    {
        None = 0,
        Gzip = 1,
        GZip = Gzip,
    }

    /// <summary>Network line (DataQuery.NetType); the tens digit picks the line in ServerList.json.</summary>
    public static class EmNetType
    {
        public const int Telecom = 11;
        public const int Netcom = 21;
    }
}
