namespace LorreNor
{
    /// <summary>
    /// 机构行情请求类型（协议功能号）
    /// </summary>
    public enum FuncTypeOrg
    {
        Init = 7000,            //初始化
        HeartOrg = 7001,        //心跳
        MarketTradeDate = 7002, //市场交易日
        TrendOrg = 7010,        //分时
        TrendOrgDP = 7011,      //分时（低频）
        TrendOrgHistory = 7012, //历史分时
        HisKLineOrg = 7020,     //历史K线
        MinKLineOrg = 7021,     //分钟K线
        MinKLineOrgDP = 7022,   //分钟K线（低频）
        BlockReport = 7030,     //板块报价
        BlockIndexReport = 7031,//板块指数报价
        GlobalIndexReport = 7032,//全球指数报价
        BrimeVikReport = 7033,  //指数报价
        OptionReport = 7034,    //期权报价
        HKFinance = 7035,       //港股财务
        USSFinance = 7036,      //美股财务
        BondPublicOpeartion = 7037, //公开市场操作
        ABHRelation = 7040,     //AB/AH 关联
        CFERelation = 7041,     //中金所关联
        OptionBlock = 7042,     //期权板块
        OptionLinkedSecurity = 7043, //期权标的
        IndexStatic = 7044,     //指数静态数据
        IncrementFactor = 7050, //复权因子增量（推送）
        IncrementFactorHK = 7051, //港股复权因子增量（推送）
        IncrementFinance = 7052, //财务数据增量（推送）
        IncrementPrice = 7053,  //行情静态数据增量（推送）
        HKDetail = 7060,
        USStockNewDetail = 7061,
        InterBankDetail = 7062,
        InterBankRepurchaseDetail = 7063,
        ShiborDetail = 7064,
        RateSwapDetail = 7065,
        OSFuturesDetail = 7066,
        OSFuturesLMEDetail = 7067,
        GlobalIndexNewDetail = 7068,
        ForexDetail = 7069,
        DomesticFuturesDetail = 7070,
        CSIndexDetail = 7071,
        CSIIndexDetail = 7072,
        CNIndexDetail = 7073,
        BrimeVikDetail = 7074,
        NonMonetaryFundDetail = 7075,
        FundKLineAfterDivide = 7076,
    }

    /// <summary>
    /// 机构K线周期（协议使用值）；成员名与 KLineCycle 一一对应，按名称互转。
    /// </summary>
    public enum KLineCycleOrg : short
    {
        CycleMint1 = 1,
        CycleMint5 = 5,
        CycleMint15 = 15,
        CycleMint30 = 30,
        CycleMint60 = 60,
        CycleMint120 = 120,
        CycleDay = 1001,
        CycleWeek = 1007,
        CycleMonth = 1030,
        CycleSeason = 1090,
        CycleYear = 1365,
    }

    /// <summary>
    /// 请求市场类型（报文中的市场字节）
    /// </summary>
    public enum ReqMarketType : byte
    {
        MT_NA = 0,
        MT_SH = 1,
        MT_SZ = 2,
        MT_HK = 3,
        MT_US = 4,
        MT_Plate = 5,   //板块
        MT_FUTURES = 8, //股指、国债期货
    }

    /// <summary>
    /// 报价字段的服务端编号；与同名 FieldIndex 取相同数值，ConvertOrgFieldIndex 按名称对应。
    /// </summary>
    public enum ReqFieldIndexOrg : short
    {
        Now = 300,
        PreClose = 332,
        HKDToRMB = 578,
        Amount = 800,
        Code = 1200,
        Name = 1201,
        Open = 2001,
        High = 2002,
        Low = 2003,
        Volume = 2004,
        Difference = 2005,
        DifferRange = 2006,
        Delta = 2007,
        Turnover = 2008,
        VolumeRatio = 2009,
        DifferRange5D = 2010,
        DifferRange20D = 2011,
        DifferRange60D = 2012,
        HighW52 = 2013,
        LowW52 = 2014,
        AveragePrice = 2015,
        Time = 2016,
        Ltg = 2017,
        LTSZ = 2018,
        ZSZ = 2019,
        ZGB = 2020,
        BuyPrice1 = 2021,
        SellPrice1 = 2022,
        BuyVolume1 = 2023,
        SellVolume1 = 2024,
        UpNum = 2025,
        DownNum = 2026,
        EqualNum = 2027,
        TopStock = 2028,
        DifferRange5Mint = 2029,
        PE = 2030,
        PB = 2031,
        OpenInterest = 2032,
        PreSettlementPrice = 2033,
        SettlementPrice = 2034,
        InnerDisk = 2035,
        OuterDisk = 2036,
        Weibi = 2037,
        UpLimit = 2038,
        DownLimit = 2039,
    }

    /// <summary>
    /// 证券类型（内核字段 MarketType 中的类型码）
    /// </summary>
    public enum MarketType
    {
        Null = 0,
        SHALev1 = 1,
        SHALev2 = 2,
        SZALev1 = 3,
        SZALev2 = 4,
        SHBLev1 = 5,
        SHBLev2 = 6,
        SZBLev1 = 7,
        SZBLev2 = 8,
        SHINDEX = 9,
        SZINDEX = 10,
        SHFundLev1 = 11,
        SHFundLev2 = 12,
        SZFundLev1 = 13,
        SZFundLev2 = 14,
        SHConvertBondLev1 = 15,
        SHConvertBondLev2 = 16,
        SZConvertBondLev1 = 17,
        SZConvertBondLev2 = 18,
        SHNonConvertBondLev1 = 19,
        SHNonConvertBondLev2 = 20,
        SZNonConvertBondLev1 = 21,
        SZNonConvertBondLev2 = 22,
        MonetaryFund = 23,
        NonMonetaryFund = 24,
        EmMarketNeeq = 25,
        Stock = 26,
        HK = 30,
        HSINDEX = 31,
        US = 40,
        NasdaqIndex = 41,
        IF = 50,
        GoverFutures = 51,
        SHF = 52,
        DCE = 53,
        CZC = 54,
        OSFutures = 60,
        OSFuturesCBOT = 61,
        OSFuturesLMEElec = 62,
        OSFuturesLMEVenue = 63,
        OSFuturesSGX = 64,
        FME = 65,
        IB = 70,
        TB_NEW = 71,
        TB_OLD = 72,
        BFP = 73,
        CIP = 74,
        CIPMonetary = 75,
        ISP = 76,
        TRPm = 77,
        TRPSun = 78,
        GT = 79,
        BC = 80,
        BCE = 81,
        CHFAG = 82,
        CHFCU = 83,
        OS = 84,
        BRIMEVIK = 90,
        CSIINDEX = 91,
        CSINDEX = 92,
        CNINDEX = 93,
        GLOBAL = 94,
        JKINDEX = 95,
        AustriaIndex = 100,
        DutchAEXIndex = 101,
        KoreaIndex = 102,
        MalaysiaIndex = 103,
        NewZealandIndex = 104,
        NikkeiIndex = 105,
        NorwayIndex = 106,
        PhilippinesIndex = 107,
        RussiaIndex = 108,
        SensexIndex = 109,
        SingaporeIndex = 110,
        TaiwanIndex = 111,

        // 行情界面(SolveZa)按交易所、板块、品种细分的证券类型
        AHStock = 1000,
        Ashares = 1001,
        AusIndexALL = 1002,
        CASE = 1003,
        CBO = 1004,
        CBOT = 1005,
        CF = 1006,
        CFFEX = 1007,
        CME = 1008,
        CNIndex = 1009,
        CNT_GSGT = 1010,
        CNT_HGT = 1011,
        CNT_INDEX = 1012,
        CNT_Warrant = 1013,
        CNTraB = 1014,
        CNTraBBond = 1015,
        CNTraD = 1016,
        CNTraHGT = 1017,
        CNTraHIndustry = 1018,
        CNTraHStrade = 1019,
        CNTraWJS = 1020,
        CNTraZJS = 1021,
        CNTrahGT_INDEX = 1022,
        COM = 1023,
        COMEX = 1024,
        CRD = 1025,
        CSIndex = 1026,
        CSIndexDaily = 1027,
        CU = 1028,
        CX = 1029,
        ChiNextIndex = 1030,
        ChinaCommodity = 1031,
        ChongQing_Futures = 1032,
        ComexAluminium = 1033,
        ComexCopper = 1034,
        ComexSilver = 1035,
        DAX = 1036,
        DCENight = 1037,
        DCEOptions = 1038,
        DL = 1039,
        DLIndexFE = 1040,
        DLStockFE = 1041,
        DLStockOP = 1042,
        DLStockPO = 1043,
        DWCBO = 1044,
        DWCJ = 1045,
        DWHF = 1046,
        DWJJ = 1047,
        DWZD = 1048,
        DXAU = 1049,
        DaLian_Futures = 1050,
        EX = 1051,
        FE = 1052,
        FEOP = 1053,
        FTSECHINA25 = 1054,
        Forex = 1055,
        ForexSpot = 1056,
        ForexSpotFT = 1057,
        ForexSpotIB = 1058,
        GOLD = 1059,
        GVC = 1060,
        GZOptions = 1061,
        GlobalIndex = 1062,
        GlobalIndex_1 = 1063,
        GlobalIndex_2 = 1064,
        GlobalIndex_3 = 1065,
        GlobalIndex_30m = 1066,
        GlobalIndex_4 = 1067,
        GlobalIndex_5 = 1068,
        GlobalIndex_Day = 1069,
        GlobalIndex_Hllw = 1070,
        GlobalIndex_Hlmv = 1071,
        GlobalIndex_Lllm = 1072,
        GlobalIndex_Minute = 1073,
        GlobalIndex_Month = 1074,
        GlobalIndex_Vwem = 1075,
        GlobalIndex_Vwew = 1076,
        GlobalIndex_Week = 1077,
        Global_Futures = 1078,
        Global_Goods = 1079,
        HF = 1080,
        HKAll = 1081,
        HKCBBC = 1082,
        HKConnect = 1083,
        HKETF = 1084,
        HKEquity = 1085,
        HKFuture = 1086,
        HKII = 1087,
        HKIndex = 1088,
        HKIndexOP = 1089,
        HKMainBoard = 1090,
        HKND = 1091,
        HKND_DQ_PLATE = 1092,
        HKND_HS_PLATE = 1093,
        HKND_Main_PLATE = 1094,
        HKND_S_PLATE = 1095,
        HKNewELE = 1096,
        HKRate = 1097,
        HKWarrant = 1098,
        HangSengIndex = 1099,
        Hk_Goods = 1100,
        Hk_Op_Call = 1101,
        Hk_Op_Index = 1102,
        Hk_Op_Put = 1103,
        Hk_Option = 1104,
        INE = 1105,
        INENoStock = 1106,
        INEOptions = 1107,
        IXIC = 1108,
        Ind_HK = 1109,
        Ind_SZ = 1110,
        IndexFutures = 1111,
        Is = 1112,
        ItalyIndex = 1113,
        KCD = 1114,
        KJ = 1115,
        KPD = 1116,
        KPK = 1117,
        LME = 1118,
        LMECopper = 1119,
        LMEMetal = 1120,
        LondonAM = 1121,
        LondonGold = 1122,
        LondonPM = 1123,
        MARKET_BJ_AG = 1124,
        MARKET_DL = 1125,
        MARKET_DL_GP = 1126,
        MARKET_DL_HB = 1127,
        MARKET_DL_JJ = 1128,
        MARKET_DL_QH = 1129,
        MARKET_DL_QQ = 1130,
        MARKET_DL_WP = 1131,
        MARKET_DL_ZQ = 1132,
        MARKET_DL_ZS = 1133,
        MARKET_HN_BB = 1134,
        MARKET_HN_CG = 1135,
        MARKET_HN_EX = 1136,
        MARKET_HN_YB = 1137,
        MARKET_QJY_QH = 1138,
        MARKET_SGT_QH = 1139,
        MARKET_SHL2_HQ = 1140,
        MARKET_SHL2_ZS = 1141,
        MARKET_SH_GGT = 1142,
        MARKET_SH_HB = 1143,
        MARKET_SH_JJ = 1144,
        MARKET_SH_QH = 1145,
        MARKET_SH_QZ = 1146,
        MARKET_SH_ZQ = 1147,
        MARKET_SH_ZS = 1148,
        MARKET_SZL2_HQ = 1149,
        MARKET_SZL2_ZS = 1150,
        MARKET_SZ_AG = 1151,
        MARKET_SZ_BK = 1152,
        MARKET_SZ_GGT = 1153,
        MARKET_SZ_GZ = 1154,
        MARKET_SZ_HB = 1155,
        MARKET_SZ_HGQ = 1156,
        MARKET_SZ_JJ = 1157,
        MARKET_SZ_QZ = 1158,
        MARKET_SZ_XSB = 1159,
        MARKET_ZJ_BZ = 1160,
        MARKET_ZJ_BZ_ABS = 1161,
        MARKET_ZJ_BZ_FBS = 1162,
        MARKET_ZJ_BZ_GDR = 1163,
        MARKET_ZJ_BZ_LXS = 1164,
        MARKET_ZJ_BZ_SAF = 1165,
        MARKET_ZJ_BZ_SAS = 1166,
        MARKET_ZJ_BZ_XSR = 1167,
        MARKET_ZJ_HB = 1168,
        MARKET_ZJ_QQ = 1169,
        MARKET_ZZ = 1170,
        MARKET_ZZ_HB = 1171,
        MARKET_ZZ_JJ = 1172,
        MARKET_ZZ_QH = 1173,
        MARKET_ZZ_QQ = 1174,
        MARKET_ZZ_SC = 1175,
        MARKET_ZZ_SF_GP = 1176,
        MARKET_ZZ_SF_QH = 1177,
        MARKET_ZZ_SF_WP = 1178,
        MARKET_ZZ_SF_ZQ = 1179,
        MARKET_ZZ_WP = 1180,
        MARKET_ZZ_ZS = 1181,
        MARKET_ZZ_ZY = 1182,
        MARKET_ZZ_ZZ = 1183,
        Mix_Forex = 1184,
        MsIndex = 1185,
        NEWYORK = 1186,
        NIKKEIASX = 1187,
        NIKKEIOSA = 1188,
        NYHG = 1189,
        NYMEX = 1190,
        NZIndex = 1191,
        NewZealand = 1192,
        Norway = 1193,
        OSCBOT = 1194,
        OSCME = 1195,
        OSEUREX = 1196,
        OSHK = 1197,
        OSICE = 1198,
        OSLIFFE = 1199,
        OSLME = 1200,
        OSQH = 1201,
        OSUS = 1202,
        OpenFund = 1203,
        OpenFund_Aggregate = 1204,
        OpenFund_Ici = 1205,
        OpenFund_Iii = 1206,
        OpenFund_Monetary = 1207,
        OpenFund_orzh = 1208,
        Overseas_Forex = 1209,
        QH_TZXHG = 1210,
        Repurchase = 1211,
        Russia = 1212,
        SFC = 1213,
        SFOptions = 1214,
        SGE_AG = 1215,
        SGE_AGT = 1216,
        SGE_G = 1217,
        SGE_IG = 1218,
        SGE_PT = 1219,
        SGE_TD = 1220,
        SGE_WG = 1221,
        SH = 1222,
        SHConinFE = 1223,
        SHFE = 1224,
        SHFENight = 1225,
        SHGOLD = 1226,
        SHHKConnect = 1227,
        SHI = 1228,
        SHIndexFE = 1229,
        SHIndexOP = 1230,
        SHModernOrderBook = 1231,
        SHO = 1232,
        SHOForBid = 1233,
        SHPWENIndex = 1234,
        SHSZAIndex = 1235,
        SHSZAStock = 1236,
        SHSZAll = 1237,
        SHSZBIndex = 1238,
        SHSZBStock = 1239,
        SHSZBond = 1240,
        SHSZFund = 1241,
        SHSZHKConnect = 1242,
        SHSZIndex = 1243,
        SHSZWarrant = 1244,
        SHSecOptions = 1245,
        SHStockFE = 1246,
        SHStockOP = 1247,
        SH_BC_Lev1 = 1248,
        SH_BC_Lev2 = 1249,
        SH_BND_Lev1 = 1250,
        SH_BND_Lev2 = 1251,
        SH_ENGLISH = 1252,
        SH_FUND_Lev1 = 1253,
        SH_FUND_Lev2 = 1254,
        SH_GLIndex = 1255,
        SH_HKIndex = 1256,
        SH_IBC = 1257,
        SH_InnerIndex = 1258,
        SH_NBND_Lev1 = 1259,
        SH_NBND_Lev2 = 1260,
        SH_OTHERINDEX = 1261,
        SH_Security = 1262,
        SH_TB = 1263,
        SP500NIKKEIASX = 1264,
        SQ = 1265,
        SZ = 1266,
        SZAStock = 1267,
        SZBStock = 1268,
        SZHKConnect = 1269,
        SZHKConnectSH = 1270,
        SZHKConnectSZ = 1271,
        SZO = 1272,
        SZOForBid = 1273,
        SZSecOptions = 1274,
        SZ_BC_Lev1 = 1275,
        SZ_BC_Lev2 = 1276,
        SZ_BND_Lev1 = 1277,
        SZ_BND_Lev2 = 1278,
        SZ_BOND = 1279,
        SZ_CASH = 1280,
        SZ_CSI = 1281,
        SZ_FUND_Lev1 = 1282,
        SZ_FUND_Lev2 = 1283,
        SZ_GEM = 1284,
        SZ_IBC = 1285,
        SZ_INDEX_100 = 1286,
        SZ_INDEX_1000 = 1287,
        SZ_INDEX_300 = 1288,
        SZ_INDEX_3000 = 1289,
        SZ_INDEX_50 = 1290,
        SZ_INDEX_500 = 1291,
        SZ_MAIN = 1292,
        SZ_NBND_Lev1 = 1293,
        SZ_NBND_Lev2 = 1294,
        SZ_NCI = 1295,
        SZ_NONCASH = 1296,
        SZ_OTHERINDEX = 1297,
        SZ_SEP = 1298,
        SZ_SME = 1299,
        SZ_SSE = 1300,
        SZ_TB = 1301,
        ShF = 1302,
        ShFLevel2 = 1303,
        ShOptionFast = 1304,
        Sh_LvRepurchase = 1305,
        Sh_index_Lv2_Index = 1306,
        Sh_sz_index = 1307,
        ShangHai_Bond_Sell = 1308,
        ShangHai_Concentrate = 1309,
        ShangHai_Fund_Sell = 1310,
        ShangHai_Fund_Sell1 = 1311,
        ShangHai_Futures = 1312,
        ShangHai_Lv1_Option = 1313,
        ShangHai_Lv1_Sell = 1314,
        ShangHai_Lv1_Sell1 = 1315,
        ShangHai_Lv2_Index = 1316,
        ShangHai_Lv2_Sell = 1317,
        ShangHai_Lv2_Sell1 = 1318,
        ShangHai_Lv2_option = 1319,
        ShangHai_LvRep_Sell = 1320,
        ShangHai_LvRep_Sell1 = 1321,
        ShangHai_Monetary = 1322,
        ShangHai_Op_Call = 1323,
        ShangHai_Op_Put = 1324,
        ShangHai_Option = 1325,
        ShangHai_Sh_hk_Sell = 1326,
        ShangHai_Sh_hk_Sell1 = 1327,
        Shanghai_Reverse_Qgzz = 1328,
        ShenZhen_Monetary = 1329,
        ShenZheng_A = 1330,
        ShenZheng_B = 1331,
        ShenZheng_Bond_Buy = 1332,
        ShenZheng_Concentrate = 1333,
        ShenZheng_Fund_Buy = 1334,
        ShenZheng_Fund_Buy1 = 1335,
        ShenZheng_Lv1_Buy = 1336,
        ShenZheng_Lv1_Buy1 = 1337,
        ShenZheng_Lv1_Option = 1338,
        ShenZheng_Lv2_Buy = 1339,
        ShenZheng_Lv2_Buy1 = 1340,
        ShenZheng_Lv2_Index = 1341,
        ShenZheng_Lv2_Option = 1342,
        ShenZheng_LvRep_Buy = 1343,
        ShenZheng_LvRep_Buy1 = 1344,
        ShenZheng_Op_Call = 1345,
        ShenZheng_Op_Put = 1346,
        ShenZheng_Option = 1347,
        ShenZheng_Sz_hk_Buy = 1348,
        ShenZheng_Sz_hk_Buy1 = 1349,
        Shenzhen_Reverse_Qgzz = 1350,
        Spain15 = 1351,
        SzCHIBOR = 1352,
        SzCIPMonetary = 1353,
        SzF = 1354,
        SzFLevel2 = 1355,
        SzInterestRate = 1356,
        SzOptionFast = 1357,
        Sz_LvRepurchase = 1358,
        Sz_index_Lv2_Index = 1359,
        TRPd = 1360,
        TsangChun_Futures = 1361,
        USIndex = 1362,
        WDQOptions = 1363,
        WH = 1364,
        XAG = 1365,
        XAU = 1366,
        XinhuaCSIndex = 1367,
        ZCE = 1368,
        ZCENight = 1369,
        ZCEOptions = 1370,
        ZEModernOrderBook = 1371,
        ZJ = 1372,
        ZZ = 1373,
        ZZCommodityOption = 1374,
        ZZIndexFE = 1375,
        ZZStockFE = 1376,
        ZZStockOP = 1377,
        ZZStockPO = 1378,
        ZheJiang_Futures = 1379,
        ZhengZhou_Futures = 1380,
        ZhongJin_Futures = 1381,
        downLoad = 1382,
        gb = 1383,
        gbLevel2 = 1384,
        qh = 1385,
        sbStepFund = 1386,
        sbStepMerger = 1387,
        shStepFund = 1388,
        shStepFundLevel2 = 1389,
        shStepMerger = 1390,
        shStepMergerLevel2 = 1391,
        szStepFund = 1392,
        szStepFundLevel2 = 1393,
        szStepMerger = 1394,
        szStepMergerLevel2 = 1395,
        上证期货 = 1396,
        债券型基金 = 1397,
        债券质押式报价回购 = 1398,
        场外货币基金 = 1399,
        海外指数__境内 = 1400,
        混合型基金 = 1401,
        股票型基金 = 1402,
        货币基金 = 1403,
    }

    /// <summary>
    /// 表格字段编号，与对应的 FieldIndex 同值（按 (FieldIndex) 强转取数）
    /// </summary>
    public enum TableFieldID
    {
        PrevClose = FieldIndex.PreClose,
        TotalCapital = FieldIndex.ZGB,
        EPS = FieldIndex.EpsTTM,
        NAPS = FieldIndex.MGJZC,
        XiaoShuChiFen = FieldIndex.LotSize,
        PrevInterest = FieldIndex.PreOpenInterest,
        UpperLimit = FieldIndex.UpLimit,
    }

    /// <summary>
    /// 除权类型
    /// </summary>
    public enum DivideRightType : byte
    {
        PaiXi = 1,      //派息
        SongGu = 2,     //送股
        ZhuanZeng = 3,  //转增
        PeiGu = 4,      //配股
        ZengFa = 5,     //增发
        BingGu = 6,     //并股
        ChaiGu = 7,     //拆股
        GengMing = 8,   //更名
    }

    /// <summary>
    /// 排行类型
    /// </summary>
    public enum RankType
    {
        DiffRangeTop = 1,
        DiffRangeBottom = 2,
        DiffRangeTop5Mint = 3,
        DiffRangeBottom5Mint = 4,
        Delta = 5,
        VolumeRatio = 6,
        Amount = 7,
        WeiBiTop = 8,
        WeiBiBottom = 9,
    }

    /// <summary>
    /// 信息地雷类型
    /// </summary>
    public enum InfoMine : byte
    {
        News = 1,
        Notice = 2,
        Report = 3,
        IndexNews = 4,
    }

    /// <summary>
    /// 资讯请求类型（旧接口）
    /// </summary>
    public enum FuncTypeInfo : byte
    {
        NewsReport = 1,
        Finance = 2,
        OrgRate = 3,
        ProfitForecast = 4,
        DivideRight = 5,
        News24 = 6,
        CustomStockNewsReport = 7,
        InfoHeart = 8,
    }

    /// <summary>
    /// 资讯分类
    /// </summary>
    public enum ClassType : byte
    {
        OldInfo = 0,
        NewInfo = 1,
        BigNews = 2,
        OldAndNew = 3,
    }

    /// <summary>
    /// 排序方式
    /// </summary>
    public enum EStorType
    {
        Asc = 0,
    }

    /// <summary>
    /// 行情初始化状态
    /// </summary>
    public enum InitOrgStatus : short
    {
        Begin = 0,      //开始初始化
        Finished = 1,   //初始化完成
    }

    /// <summary>
    /// 字段格式计算方法
    /// </summary>
    public enum CalMethod
    {
        A = 0,  //加
        C = 1,  //减
        D = 2,  //除
        M = 3,  //乘
    }

    /// <summary>
    /// 字段格式比较对象
    /// </summary>
    public enum CompareTarget
    {
        I = 0,  //与字段值比较
    }

    /// <summary>
    /// 指标频率
    /// </summary>
    public enum DateFrequency
    {
        INVALID = 0,
        DAILY = 1,
        WEEKLY = 2,
        BANYUE = 3,
        MONTHLY = 4,
        SEASONAL = 5,
        HALFYEAR = 6,
        YEAR = 7,
        XUANBAO = 8,
        UNUSUAL = 9,
    }

    /// <summary>
    /// 研报评级
    /// </summary>
    public enum EmratingValue : byte
    {
        MRatingNeutral = 0,
        MRatingStrongBuy = 1,
        MRatingBuy = 2,
        MRatingHolding = 3,
        MRatingReduce = 4,
        MRatingSell = 5,
        MRatingAvoid = 6,
    }

    /// <summary>
    /// 推送方式
    /// </summary>
    public enum ReqPushType : byte
    {
        PushPauseShow = 1,
    }

    /// <summary>
    /// 排行证券类型
    /// </summary>
    public enum ReqSecurityType : byte
    {
        AStock = 0,
    }
}
