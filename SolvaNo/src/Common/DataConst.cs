namespace SolvaNo.Common
{
    using SolvaNo.Properties;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 宸ュ叿鏁版嵁瀹氫箟
    /// </summary>
    public static class DataConst
    {
        #region 缁熻鍥捐〃鍖虹敤
        /// <summary>
        /// 涓婅瘉缁煎悎鎸囨暟
        /// </summary>
        public const string INDEX_SHCOMPOSITE_NM = "上证综合指数";

        /// <summary>
        /// 涓婅瘉50鎸囨暟
        /// </summary>
        public const string INDEX_SH50_NM = "上证50指数";

        /// <summary>
        /// 涓婅瘉180鎸囨暟
        /// </summary>
        public const string INDEX_SH180_NM = "上证180指数";

        /// <summary>
        /// 娣辫瘉鎴愪唤鎸囨暟
        /// </summary>
        public const string INDEX_SZCOMPONENT_NM = "深证成份指数";

        /// <summary>
        /// 娣辫瘉缁煎悎鎸囨暟
        /// </summary>
        public const string INDEX_SZCOMPOSIT_NM = "深证综合指数";

        /// <summary>
        /// 涓瘉100鎸囨暟
        /// </summary>
        public const string INDEX_CHINASECURITIES100_NM = "中证100指数";

        /// <summary>
        /// 娌繁300鎸囨暟
        /// </summary>
        public const string INDEX_SHSZ300_NM = "沪深300指数";

        /// <summary>
        /// 鏇村鎸囨暟
        /// </summary>
        public const string INDEX_MORE_NM = "更多指数...";

        /// <summary>
        /// 涓婅瘉缁煎悎鎸囨暟浠ｇ爜
        /// </summary>
        public const string INDEX_SHCOMPOSITE_CD = "000001.SH";

        /// <summary>
        /// 涓婅瘉50鎸囨暟浠ｇ爜
        /// </summary>
        public const string INDEX_SH50_CD = "000016.SH";

        /// <summary>
        /// 涓婅瘉180鎸囨暟浠ｇ爜
        /// </summary>
        public const string INDEX_SH180_CD = "000010.SH";

        /// <summary>
        /// 娣辫瘉鎴愪唤鎸囨暟浠ｇ爜
        /// </summary>
        public const string INDEX_SZCOMPONENT_CD = "399001.SZ";

        /// <summary>
        /// 娣辫瘉缁煎悎鎸囨暟浠ｇ爜
        /// </summary>
        public const string INDEX_SZCOMPOSIT_CD = "399106.SZ";

        /// <summary>
        /// 涓瘉100鎸囨暟浠ｇ爜
        /// </summary>
        public const string INDEX_CHINASECURITIES100_CD = "000903.SH";

        /// <summary>
        /// 娌繁300鎸囨暟浠ｇ爜
        /// </summary>
        public const string INDEX_SHSZ300_CD = "000300.SH";

        /// <summary>
        /// 鏇村鎸囨暟浠ｇ爜
        /// </summary>
        public const string INDEX_MORE_CD = "999999";

        /// <summary>
        /// 璁＄畻鍛ㄦ湡鏉垮潡鍚嶇О锛堟棩锛?
        /// </summary>
        public const string PERIOD_DAY = "日";

        /// <summary>
        /// 璁＄畻鍛ㄦ湡鏉垮潡鍚嶇О锛堝懆锛?
        /// </summary>
        public const string PERIOD_WEEK = "周";

        /// <summary>
        /// 璁＄畻鍛ㄦ湡鏉垮潡鍚嶇О锛堟湀锛?
        /// </summary>
        public const string PERIOD_MONTH = "月";

        /// <summary>
        /// 璁＄畻鍛ㄦ湡鏉垮潡鍚嶇О锛堝勾锛?
        /// </summary>
        public const string PERIOD_YEAR = "年";

        /// <summary>
        /// 璁＄畻鐨勭ず渚嬪拰鍙傛暟
        /// 璁＄畻鏂瑰紡 鐩堝埄璁＄畻鏂瑰紡(说明：鐩堝埄鐜囪绠楄鏄庨檮浠朵簩)
        /// </summary>
        public const string PROFIT_GENERATE = "普通收益率";

        /// <summary>
        /// Second entry of YieldWayNames; the selected yield way is compared against these exact
        /// strings.
        /// </summary>
        public const string PROFIT_LOGARITHM = "对数收益率";

        /// <summary>
        /// 璐㈠姟鏉犳潌鍒ゆ柇
        /// 璐㈠姟鏉犳潌鍒ゆ柇:涓嶄綔鍓旈櫎
        /// </summary>
        public const string ELIMINATELEVER_NO = "不作剔除";

        /// <summary>
        /// Eliminate the lever account ingr ate.
        /// </summary>
        public const string ELIMINATELEVER_ACCOUNTINGRATE = "按账面价值比";

        /// <summary>
        /// Eliminate the lever market rate.
        /// </summary>
        public const string ELIMINATELEVER_MARKETRATE = "按市场价值比";

        /// <summary>
        /// Eliminate the lever user defind.
        /// </summary>
        public const string ELIMINATELEVER_USERDEFIND = "用户自定义";

        /// <summary>
        /// Arithmetic average.
        /// </summary>
        public const string WEIGHTED_ARITHMETICAVERAGE = "算术平均";

        /// <summary>
        /// Totals the equity eighted.
        /// </summary>
        public const string WEIGHTED_TOTALEQUITYEIGHTED = "按总股本加权";

        /// <summary>
        /// Third entry of WeightWayNames; weighting choices are matched by this display text.
        /// </summary>
        public const string WEIGHTED_TOTALMARKETEIGHTED = "按总市值加权";

        /// <summary>
        /// 鑲＄エ浠锋牸娉ㄥ唽璧勬簮鍚嶏紙鏄ㄦ敹浠凤級
        /// </summary>
        public const string SOURCE_NM_IND_STOCKPRICE = "IND_STOCKPRICE";

        /// <summary>
        /// 鑲＄エ浠锋牸娉ㄥ唽璧勬簮鍚嶏紙鏈€鏂颁环锛?
        /// </summary>
        public const string SOURCE_NM_IND_STOCKLASTESTPRICE = "IND_STOCKLASTESTPRICE";

        /// <summary>
        /// 鑲＄エ浠锋牸娉ㄥ唽璧勬簮鍚嶏紙鍏ュ簱锛氭棩锛?
        /// </summary>
        public const string SOURCE_NM_IND_STOCKDAILYPRICE = "IND_STOCKDAILYPRICE";

        /// <summary>
        /// 鑲＄エ浠锋牸娉ㄥ唽璧勬簮鍚嶏紙鍏ュ簱锛氬懆锛?
        /// </summary>
        public const string SOURCE_NM_IND_STOCKWEEKLYPRICE = "IND_STOCKWEEKLYPRICE";

        /// <summary>
        /// 鑲＄エ浠锋牸娉ㄥ唽璧勬簮鍚嶏紙鍏ュ簱锛氭湀锛?
        /// </summary>
        public const string SOURCE_NM_IND_STOCKMONTHLYPRICE = "IND_STOCKMONTHLYPRICE";

        /// <summary>
        /// 鑲＄エ浠锋牸娉ㄥ唽璧勬簮鍚嶏紙鍏ュ簱锛氬勾锛?
        /// </summary>
        public const string SOURCE_NM_IND_STOCKYEARLYPRICE = "IND_STOCKYEARLYPRICE";

        /// <summary>
        /// 鑲＄エ涓婂競/缁堟鏃ユ湡鐨勬敞鍐岃祫婧愬悕
        /// </summary>
        public const string SOURCE_NM_IND_LISTINGENDDATE = "IND_LISTINGENDDATE";

        /// <summary>
        /// 鑲＄エ涓婂競/缁堟鏃ユ湡鐨勬敞鍐岃祫婧愬悕
        /// </summary>
        public const string SOURCE_NM_IND_LISTINGENDDATE_STOCK = "IND_LISTINGENDDATE_STOCK";

        /// <summary>
        /// 鎸囨暟浠锋牸璧勫簮鍚嶏紙浠锋牸鏁版嵁璧勬簮鍚嶇О锛?
        /// </summary>
        public const string SOURCE_NM_IND_INDEXPRICE = "IND_INDEXPRICE";

        /// <summary>
        /// 鎸囨暟璧勬簮鍚嶅悕锛堟棩锛?
        /// </summary>
        public const string SOURCE_NM_IND_INDEXDAILYPRICE = "IND_INDEXDAILYPRICE";

        /// <summary>
        /// 鎸囨暟璧勬簮鍚嶅悕锛堝懆锛?
        /// </summary>
        public const string SOURCE_NM_IND_INDEXWEEKLYPRICE = "IND_INDEXWEEKLYPRICE";

        /// <summary>
        /// 鎸囨暟璧勬簮鍚嶅悕锛堟湀锛?
        /// </summary>
        public const string SOURCE_NM_IND_INDEXMONTHLYPRICE = "IND_INDEXMONTHLYPRICE";

        /// <summary>
        /// 鎸囨暟璧勬簮鍚嶅悕锛堝勾锛?
        /// </summary>
        public const string SOURCE_NM_IND_INDEXYEARLYPRICE = "IND_INDEXYEARLYPRICE";

        /// <summary>
        /// 鎸囨暟涓婂競/缁堟鏃ユ湡鐨勬敞鍐岃祫婧愬悕
        /// </summary>
        public const string SOURCE_NM_IND_LISTINGENDDATE_INDEX = "IND_LISTINGENDDATE_INDEX";

        /// <summary>
        /// 鑲＄エ璐㈠姟鏁版嵁娉ㄥ唽鏁版嵁璧勬簮鍚?
        /// </summary>
        public const string SOURCE_NM_SEV_FINANCIALDATA = "SEV_FINANCIALDATA";

        /// <summary>
        /// 鑲＄エ鏈€鎸変紭DPS璧勬簮
        /// </summary>
        public const string SOURCE_NM_SEV_LANNUALREPDPS = "SEV_LANNUALREPDPS";

        /// <summary>
        /// 鑲＄エ娴侀€氳偂鏈€鏂板€瓺ource鍚嶅瓧
        /// </summary>
        public const string SOURCE_NM_SEV_STOCKSHARE = "SEV_STOCKSHARE";

        /// <summary>
        /// 鑲＄エ甯傚€奸潰鏉跨殑SOURCE鍚嶅瓧
        /// </summary>
        public const string SOURCE_NM_SEV_STOCKMKTVAL = "SEV_SNEWMKTVALUE";

        /// <summary>
        /// WACC鍏崭俊鍙峰悕绉?
        /// </summary>
        public const string SOURCE_NM_SEV_RFINTRATE = "SEV_RFINTRATE";

        /// <summary>
        /// 璇佸埜绫诲瀷鐨勫€?
        /// </summary>
        public const int INT_CODETYPE_STOCK = 1;

        /// <summary>
        /// 璇佸埜绫诲瀷鐨勫€?
        /// </summary>
        public const int INT_CODETYPE_INDEX = 4;

        #endregion

        /// <summary>
        /// StockCode鍒楀悕
        /// </summary>
        public const string ColCode = "Code";

        /// <summary>
        /// NewValue鍒楀悕
        /// </summary>
        public const string ColNewValue = "NewValue";

        /// <summary>
        /// OriginalBeta鍒楀悕
        /// </summary>
        public const string ColOriginalBeta = "OriginalBeta";

        /// <summary>
        /// AdjustBeta鍒楀悕
        /// </summary>
        public const string ColAdjustBeta = "AdjustBeta";

        /// <summary>
        /// FinanceLevelOriginalBeta鍒楀悕
        /// </summary>
        public const string ColEliminateLeverOriginalBeta = "EliminateLeverOriginalBeta";

        /// <summary>
        /// FinanceLevelAdjustBeta鍒楀悕
        /// </summary>
        public const string ColEliminateLeverAdjustBeta = "EliminateLeverAdjustBeta";

        /// <summary>
        /// Alpha鍒?
        /// </summary>
        public const string ColAlpha = "Alpha";

        /// <summary>
        /// RS鍒楀悕
        /// </summary>
        public const string ColRS = "RS";

        /// <summary>
        /// ErrorStandardDeviation鍒楀悕
        /// </summary>
        public const string ColErrorStandardDeviation = "ErrorStandardDeviation";

        /// <summary>
        /// BetaStandardDeviation鍒楀悕
        /// </summary>
        public const string ColBetaStandardDeviation = "BetaStandardDeviation";

        /// <summary>
        /// ObserveCount鍒楀悕
        /// </summary>
        public const string ColObserveCount = "ObserveCount";

        /// <summary>
        /// TotalShare鍒楀悕
        /// </summary>
        public const string ColTotalShare = "TotalShare";

        /// <summary>
        /// CShare鍒楀悕
        /// </summary>
        public const string ColCShare = "CShare";

        /// <summary>
        /// TotalValue鍒楀悕
        /// </summary>
        public const string ColTotalValue = "TotalValue";

        /// <summary>
        /// Name鍒楀悕
        /// </summary>
        public const string ColName = "Name";

        /// <summary>
        /// Value鍒楀悕
        /// </summary>
        public const string ColValue = "Value";

        /// <summary>
        /// SECUCODE
        /// </summary>
        public const string SECUCODE = "SecuCode";

        /// <summary>
        /// 浜ゆ槗鏃?
        /// </summary>
        public const string TRADEDAY = "TradeDay";

        /// <summary>
        /// TRADEDATE
        /// </summary>
        public const string TRADEDATE = "TradeDate";

        // --鑲＄エ--

        /// <summary>
        /// EM_S_DAT_LISTINGDATE
        /// </summary>
        public const string EM_S_DAT_LISTINGDATE = "100000000000871";

        /// <summary>
        /// EM_S_DAT_ENDDATE
        /// </summary>
        public const string EM_S_DAT_ENDDATE = "100000000003086";

        /// <summary>
        /// EM_S_PCTCHANGE
        /// </summary>
        public const string EM_S_PCTCHANGE = "100000000006258";

        /// <summary>
        /// EM_S_LNPCTCHANGE
        /// </summary>
        public const string EM_S_LNPCTCHANGE = "100000000006259";

        /// <summary>
        /// 涓婂競鏃ユ湡锛堟帢瑙佺洅鍏嶏級FIELD_NAME_S_DAT_LISTINGDATE
        /// </summary>
        public const string FIELD_NAME_S_DAT_LISTINGDATE = "LISTINGDATE";

        /// <summary>
        /// 缁堟鏃ユ湡FIELD_NAME_S_DAT_ENDDATE
        /// </summary>
        public const string FIELD_NAME_S_DAT_ENDDATE = "DAT_ZHAIPAIRIQI";

        /// <summary>
        /// 鏀剁泭鐜?
        /// </summary>
        public const string FIELD_NAME_STOCK_PCTCHANGE = "PCTCHANGELIST";

        /// <summary>
        /// 瀵规暟鏀剁泭鐜囷紙鑷劧瀵规暟鏀剁泭鐜囥€傚鏁板涔堝ぉ銆佸懆銆佹湀鐨勬敹鐩婄巼锛?
        /// </summary>
        public const string FIELD_NAME_STOCK_LNPCTCHANGE = "LNPCTCHANGELIST";

        // --鎸囨暟--

        /// <summary>
        /// EM_I_DAT_LISTINGDATE
        /// </summary>
        public const string EM_I_DAT_LISTINGDATE = "100000000006187";

        /// <summary>
        /// EM_I_DAT_ENDDATE
        /// </summary>
        public const string EM_I_DAT_ENDDATE = "100000000006167";

        /// <summary>
        /// EM_I_RISK_AVGRETURN
        /// </summary>
        public const string EM_I_RISK_AVGRETURN = "100000000006313";

        /// <summary>
        /// EM_I_PCTCHANGE
        /// </summary>
        public const string EM_I_PCTCHANGE = "100000000006260";

        /// <summary>
        /// EM_I_LNPCTCHANGE
        /// </summary>
        public const string EM_I_LNPCTCHANGE = "100000000006261";

        /// <summary>
        /// FIELD_NAME_I_DAT_LISTINGDATE
        /// </summary>
        public const string FIELD_NAME_I_DAT_LISTINGDATE = "BASICDATE";

        /// <summary>
        /// FIELD_NAME_I_DAT_ENDDATE
        /// </summary>
        public const string FIELD_NAME_I_DAT_ENDDATE = "DELISTDATE";

        /// <summary>
        /// FIELD_NAME__I_RISK_AVGRETURN
        /// </summary>
        public const string FIELD_NAME__I_RISK_AVGRETURN = "AVGRETURN";

        /// <summary>
        /// FIELD_NAME_INDEX_PCTCHANGE
        /// </summary>
        public const string FIELD_NAME_INDEX_PCTCHANGE = "RQ_PCTCHANGELIST";

        /// <summary>
        /// FIELD_NAME_INDEX_LNPCTCHANGE
        /// </summary>
        public const string FIELD_NAME_INDEX_LNPCTCHANGE = "RQ_LNPCTCHANGELIST";

        // --璐㈠姟鏁版嵁$--

        /// <summary>
        /// 鑲＄エ鍒楀悕SUMLIAB
        /// </summary>
        public const string EM_S_SUMLIAB = "100000000000229";

        /// <summary>
        /// 鑲＄エ鍒楀悕SUMPARENTEQUITY
        /// </summary>
        public const string EM_S_SUMPARENTEQUITY = "100000000000239";

        /// <summary>
        /// 鑲＄エ鍒楀悕LTBORROW
        /// </summary>
        public const string EM_S_LTBORROW = "100000000000220";

        /// <summary>
        /// 鑲＄エ鍒楀悕STBORROW
        /// </summary>
        public const string EM_S_STBORROW = "100000000000154";

        /// <summary>
        /// 鑲＄エ鍒楀悕NONLLIABONEYEAR
        /// </summary>
        public const string EM_S_NONLLIABONEYEAR = "100000000000166";

        /// <summary>
        /// 鑲＄エ鍒楀悕MONETARYFUND
        /// </summary>
        public const string EM_S_MONETARYFUND = "100000000000021";

        /// <summary>
        /// 鑲＄エ鍒楀悕TRADEFASSET
        /// </summary>
        public const string EM_S_TRADEFASSET = "100000000000025";

        /// <summary>
        /// 鑲＄エ鍒楀悕BILLPAY
        /// </summary>
        public const string EM_S_BILLPAY = "100000000000156";

        /// <summary>
        /// 鑲＄エ鍒楀悕OTHERLLIAB
        /// </summary>
        public const string EM_S_OTHERLLIAB = "100000000000218";

        /// <summary>
        /// 鑲＄エ鍒楀悕OTHERNONLLIAB
        /// </summary>
        public const string EM_S_OTHERNONLLIAB = "100000000000227";

        /// <summary>
        /// 鑲＄エ鍒楀悕JZW
        /// </summary>
        public const string EM_S_DEC_JZW = "100000000003572";

        /// <summary>
        /// 鑲＄エ鍒楀悕DEC_SHORTBORROW
        /// </summary>
        public const string EM_S_DEC_SHORTBORROW = "DEC_SHORTBORROW";

        /// <summary>
        /// 鑲＄エ鍒楀悕DEC_LONGBORROW
        /// </summary>
        public const string EM_S_DEC_LONGBORROW = "DEC_LONGBORROW";

        /// <summary>
        /// 鑲＄エ鍒楀悕STR_BAOGAOQI
        /// </summary>
        public const string EM_S_STR_BAOGAOQI = "STR_BAOGAOQI";

        /// <summary>
        /// 鑲＄エ鍒楀悕STR_BAOGAOQI
        /// </summary>
        public const string EM_S_DAT_STR_BAOGAOQI = "STR_BAOGAOQI";

        /// <summary>
        /// 鑲＄エ鍒楀悕PAYYEAR
        /// </summary>
        public const string EM_S_PAYYEAR = "PAYYEAR";

        /// <summary>
        /// 鑲＄エ鍒楀悕LatestDPS
        /// </summary>
        public const string EM_S_DEC_DPS = "100000000006415";

        /// <summary>
        /// 鑲＄エ鍒楀悕NEW
        /// </summary>
        public const string EM_S_NEW = "100000000001098";

        /// <summary>
        /// 鍙ｅ緞锛侊級
        /// </summary>
        public const string REPORT_DATE = "REPORTDATE";

        // --鑲＄エ$浠锋牸--
        /// <summary>
        /// 鑲＄エ鍒楀悕ZGB
        /// </summary>
        public const string EM_S_TOTALSHARE = "100000000000045";

        /// <summary>
        /// 鑲＄エ鍒楀悕LTAG
        /// </summary>
        public const string EM_S_CSHARE = "100000000006233";

        /// <summary>
        /// 鑲＄エ鍒楀悕GQJZ
        /// </summary>
        public const string EM_S_GQJZ = "100000000004759";

        /// <summary>
        /// 鑲＄エ鍒楀悕ZSZ
        /// </summary>
        public const string EM_S_ZSZ = "100000000004751";

        /// <summary>
        /// 鑲＄エ鍒楀悕SUMLIAB
        /// </summary>
        public const string FIELD_NAME_S_SUMLIAB = "SUMLIAB";

        /// <summary>
        /// 鑲＄エ鍒楀悕SUMPARENTEQUITY
        /// </summary>
        public const string FIELD_NAME_S_SUMPARENTEQUITY = "SUMPARENTEQUITY";

        /// <summary>
        /// 鑲＄エ鍒楀悕LTBORROW
        /// </summary>
        public const string FIELD_NAME_S_LTBORROW = "LTBORROW";

        /// <summary>
        /// 鑲＄エ鍒楀悕STBORROW
        /// </summary>
        public const string FIELD_NAME_S_STBORROW = "STBORROW";

        /// <summary>
        /// 鑲＄エ鍒楀悕NONLLIABONEYEAR
        /// </summary>
        public const string FIELD_NAME_S_NONLLIABONEYEAR = "NONLLIABONEYEAR";

        /// <summary>
        /// 鑲＄エ鍒楀悕MONETARYFUND
        /// </summary>
        public const string FIELD_NAME_S_MONETARYFUND = "MONETARYFUND";

        /// <summary>
        /// 鑲＄エ鍒楀悕TRADEFASSET
        /// </summary>
        public const string FIELD_NAME_S_TRADEFASSET = "TRADEFASSET";

        /// <summary>
        /// 鑲＄エ鍒楀悕BILLPAY
        /// </summary>
        public const string FIELD_NAME_S_BILLPAY = "BILLPAY";

        /// <summary>
        /// 鑲＄エ鍒楀悕OTHERLLIAB
        /// </summary>
        public const string FIELD_NAME_S_OTHERLLIAB = "OTHERLLIAB";

        /// <summary>
        /// 鑲＄エ鍒楀悕OTHERNONLLIAB
        /// </summary>
        public const string FIELD_NAME_S_OTHERNONLLIAB = "OTHERNONLLIAB";

        /// <summary>
        /// 鑲＄エ鍒楀悕JZW
        /// </summary>
        public const string FIELD_NAME_S_DEC_JZW = "JZW";

        /// <summary>
        /// 鑲＄エ鍒楀悕DEC_SHORTBORROW
        /// </summary>
        public const string FIELD_NAME_S_DEC_SHORTBORROW = "DEC_SHORTBORROW";

        /// <summary>
        /// 鑲＄エ鍒楀悕DEC_LONGBORROW
        /// </summary>
        public const string FIELD_NAME_S_DEC_LONGBORROW = "DEC_LONGBORROW";

        /// <summary>
        /// 鑲＄エ鍒楀悕STR_BAOGAOQI
        /// </summary>
        public const string FIELD_NAME_S_STR_BAOGAOQI = "STR_BAOGAOQI";

        /// <summary>
        /// 鑲＄エ鍒楀悕STR_BAOGAOQI
        /// </summary>
        public const string FIELD_NAME_S_DAT_STR_BAOGAOQI = "STR_BAOGAOQI";

        /// <summary>
        /// 鑲＄エ鍒楀悕PAYYEAR
        /// </summary>
        public const string FIELD_NAME_S_PAYYEAR = "PAYYEAR";

        /// <summary>
        /// 鑲＄エ鍒楀悕LatestDPS
        /// </summary>
        public const string FIELD_NAME_S_DEC_DPS = "LatestDPS";

        /// <summary>
        /// 鑲＄エ鍒楀悕NEW
        /// </summary>
        public const string FIELD_NAME_S_NEW = "NEW";

        /// <summary>
        /// 鍙ｅ緞锛侊級
        /// </summary>
        public const string FIELD_NAME_REPORT_DATE = "";

        /// <summary>
        /// 鑲＄エ鍒楀悕ZGB
        /// </summary>
        public const string FIELD_NAME_S_TOTALSHARE = "ZGB";

        /// <summary>
        /// 鑲＄エ鍒楀悕LTAG
        /// </summary>
        public const string FIELD_NAME_S_CSHARE = "LIQSHARE";

        /// <summary>
        /// 鑲＄エ鍒楀悕GQJZ
        /// </summary>
        public const string FIELD_NAME_S_GQJZ = "GQJZ";

        /// <summary>
        /// 鑲＄エ鍒楀悕ZSZ
        /// </summary>
        public const string FIELD_NAME_S_ZSZ = "ZSZ";

        /// <summary>
        /// 瀛楁Beta琛ㄥ悕
        /// </summary>
        public const string Field_Beta_Table_Name = "FieldBetaTableName";

        /// <summary>
        /// 瀹歸IB鑲＄エ浠ｇ爜鎸囨爣id
        /// </summary>
        public const string Beta_Em_Stock_Code_Index_Id = "";

        /// <summary>
        /// 瀹歸IB鑲＄エ绠€绉版寚鏍噄d
        /// </summary>
        public const string Beta_Em_Stock_Name_Index_Id = "";

        /// <summary>
        /// 瀹歸IB璋冩暣Beta鍒梚d
        /// </summary>
        public const string Beta_Em_AdjustBeta_Index_Id = "";

        /// <summary>
        /// 瀹歸IB瀹歿eta鍒梚d
        /// </summary>
        public const string Beta_Em_EliminateAdjustBeta_Index_Id = "";

        /// <summary>
        /// 瀹歸IB绉嶇被Beta鍒梚d
        /// </summary>
        public const string Beta_Em_NewValue_Index_Id = "100000000001098";

        /// <summary>
        /// 瀹歸IB鍘熷Beta鍒梚d
        /// </summary>
        public const string Beta_Em_OriginalBeta_Index_Id = "100000000002901";

        /// <summary>
        /// 瀹歸IB鍘熷Beta鍒梚d
        /// </summary>
        public const string Beta_Em_EliminateOriginalBeta_Index_Id = "100000000005041";

        /// <summary>
        /// 瀹歸IB Alpha鍒梚d
        /// </summary>
        public const string Beta_Em_Alpha_Index_Id = "100000000006247";

        /// <summary>
        /// 瀹歸IB RS鍒梚d
        /// </summary>
        public const string Beta_Em_RS_Index_Id = "100000000006248";

        /// <summary>
        /// 瀹歸IB娉㈠姩鍒梚d
        /// </summary>
        public const string Beta_Em_ErrorStandardDeviation_Index_Id = "100000000006249";

        /// <summary>
        /// Beta鏍囧噯宸?
        /// </summary>
        public const string Beta_Em_BetaStandardDeviation_Index_Id = "100000000006174";

        /// <summary>
        /// 瀹歸IB瑙傚療鍊兼暟鍒梚d
        /// </summary>
        public const string Beta_Em_ObserveCount_Index_Id = "100000000006169";

        /// <summary>
        /// 瀹歸IB鎬昏偂鏈埌d
        /// </summary>
        public const string Beta_Em_TotalShare_Index_Id = "100000000000045";

        /// <summary>
        /// 瀹歸IB娴侀€氳偂鏈埌d
        /// </summary>
        public const string Beta_Em_CShare_Index_Id = "100000000000063";

        /// <summary>
        /// 瀹歸IB鎬诲競鍊煎垪id
        /// </summary>
        public const string Beta_Em_TotalValue_Index_Id = "100000000004751";

        /// <summary>
        /// Beta_Em_Stock_Code_Field_Name
        /// </summary>
        public const string Beta_Em_Stock_Code_Field_Name = "SecuCode";

        /// <summary>
        /// 瀹歸IB绠€绉板垪鍚?
        /// </summary>
        public const string Beta_Em_Stock_Name_Field_Name = "SECURITYSHORTNAME";

        /// <summary>
        /// 瀹歸IB璋冩暣Beta涓庡師濮婥eta涓嬫媺鍒楄〃鍒楀悕
        /// </summary>
        public const string Beta_Em_AdjustBeta_Field_Name = "";

        /// <summary>
        /// Beta_Em_EliminateAdjustBeta_Field_Name
        /// </summary>
        public const string Beta_Em_EliminateAdjustBeta_Field_Name = "";

        /// <summary>
        /// 瀹歸IB绉嶇被Beta鍒楀悕
        /// </summary>
        public const string Beta_Em_NewValue_Field_Name = "NEW";

        /// <summary>
        /// 瀹歸IB鍘熷Beta鍒楀悕
        /// </summary>
        public const string Beta_Em_OriginalBeta_Field_Name = "DEC_BETA";

        /// <summary>
        /// 瀹歸IB鍘熷Beta鍒楀悕
        /// </summary>
        public const string Beta_Em_EliminateOriginalBeta_Field_Name = "DEC_TBETA";

        /// <summary>
        /// 瀹歸IB Alpha鍒楀悕
        /// </summary>
        public const string Beta_Em_Alpha_Field_Name = "Alpha";

        /// <summary>
        /// 瀹歸IB RS鍒楀悕
        /// </summary>
        public const string Beta_Em_RS_Field_Name = "R2";

        /// <summary>
        /// 瀹歸IB娉㈠姩鍒楀悕
        /// </summary>
        public const string Beta_Em_ErrorStandardDeviation_Field_Name = "NONSYSRISK";

        /// <summary>
        /// Beta鏍囧噯宸?
        /// </summary>
        public const string Beta_Em_BetaStandardDeviation_Field_Name = "DEC_BETASTD";

        /// <summary>
        /// 瀹歸IB瑙傚療鍊兼暟鍒楀悕
        /// </summary>
        public const string Beta_Em_ObserveCount_Field_Name = "FA_BETASAMPLENUM";

        /// <summary>
        /// 瀹歸IB鎬昏偂鏈埌d
        /// </summary>
        public const string Beta_Em_TotalShare_Field_Name = "ZGB";

        /// <summary>
        /// 瀹歸IB娴侀€氳偂鏈埌d
        /// </summary>
        public const string Beta_Em_CShare_Field_Name = "LTAG";

        /// <summary>
        /// 瀹歸IB鎬诲競鍊煎垪id
        /// </summary>
        public const string Beta_Em_TotalValue_Field_Name = "ZSZ";

        /// <summary>
        /// 一年定存利率
        /// </summary>
        public const string ONEYEARTIMERATE = "一年定存利率";

        /// <summary>
        /// 五年定存利率
        /// </summary>
        public const string FIVEYEARTIMERATE = "五年定存利率";

        /// <summary>
        /// 一年期国债收益率
        /// </summary>
        public const string ONEYEARTIMETREASURYYIELDS = "一年期国债收益率";

        /// <summary>
        /// 五年期国债收益率
        /// </summary>
        public const string FIVEYEARTIMETREASURYYIELDS = "五年期国债收益率";

        /// <summary>
        /// 十年期国债收益率
        /// </summary>
        public const string TENYEARTIMETREASURYYIELDS = "十年期国债收益率";

        /// <summary>
        /// 一年期央票利率
        /// </summary>
        public const string ONEYEARTIMEBILLRATE = "最新发行的一年期央票利率";

        /// <summary>
        /// 银行间市场七日回购利率
        /// </summary>
        public const string SEVENDAYREPURCHASERATE = "银行间市场七日回购利率";

        /// <summary>
        /// 自定义收益率
        /// </summary>
        public const string DEFINDEYIELDS = "自定义收益率";

        /// <summary>
        /// 沪深指数10年
        /// </summary>
        public const string TENYEARSSHSZCOMPOSITEINDEXAVERAGERATE = "10年沪深指数平均收益";

        /// <summary>
        /// 沪综指10年
        /// </summary>
        public const string TENYEARSSHCOMPOSITEINDEXAVERAGERATE = "10年上证综指平均收益";

        /// <summary>
        /// 沪深指数5年
        /// </summary>
        public const string FIVEYEARSSHSZCOMPOSITEINDEXAVERAGERATE = "5年沪深指数平均收益";

        /// <summary>
        /// 沪深300指数5年
        /// </summary>
        public const string FIVEYEARSSHSZ300INDEXAVERAGERATE = "5年沪深300指数平均收益";

        /// <summary>
        /// 沪综指5年
        /// </summary>
        public const string FIVEYEARSSHCOMPOSITEINDEXAVERAGERATE = "5年上证综指平均收益";

        /// <summary>
        /// 自定义市场收益率
        /// </summary>
        public const string DEFINEDMARKETRATE = "自定义市场收益率";

        /// <summary>
        /// 最新收盘价
        /// </summary>
        public const string COSTLATESTCLOSINGPRICE = "最新收盘价";

        /// <summary>
        /// 自定义
        /// </summary>
        public const string COSTDEFINED = "自定义";

        /// <summary>
        /// 最新年报DPS
        /// </summary>
        public const string YEARPROFITPERSHARELATESTCLOSINGPRICE = "最新年报DPS";

        /// <summary>
        /// 自定义
        /// </summary>
        public const string YEARPROFITPERSHAREDEFINED = "自定义";

        /// <summary>
        /// Also used as the second entry of BetaCompanyIndexNames, so renaming this label changes
        /// both the DDM Beta option and the Beta result row label.
        /// </summary>
        public const string BETAADJUEST = "调整Beta";

        /// <summary>
        /// 自定义
        /// </summary>
        public const string BETADEFINED = "自定义";

        #region Name

        /// <summary>
        /// 兼容处理
        /// </summary>
        public const string cName = "cName";

        /// <summary>
        /// 兼容处理
        /// </summary>
        public const string cDefaultValue = "cDefaultValue";

        /// <summary>
        /// 兼容处理
        /// </summary>
        public const string cSceneValue1 = "cSceneValue1";

        /// <summary>
        /// 兼容处理
        /// </summary>
        public const string cSceneValue2 = "cSceneValue2";
        #endregion

        /// <summary>
        /// 字段名称
        /// </summary>
        public const string FIELD_NAME = "FIELD_NAME";

        /// <summary>
        /// 分割符
        /// </summary>
        public const string SEPARATE_1 = "_";

        /// <summary>
        /// 股票
        /// </summary>
        public const string STOCK = "STOCK";

        /// <summary>
        /// 指数
        /// </summary>
        public const string INDEX = "INDEX";

        /// <summary>
        /// 收益率
        /// </summary>
        public const string PCTCHANGE = "PCTCHANGE";

        /// <summary>
        /// 自然对数收益率
        /// </summary>
        public const string LNPCTCHANGE = "LNPCTCHANGE";

        #region 周期

        /// <summary>
        /// 日
        /// </summary>
        public const string DAY = "D";

        /// <summary>
        /// 周
        /// </summary>
        public const string WEEK = "W";

        /// <summary>
        /// 月
        /// </summary>
        public const string MONTH = "M";

        /// <summary>
        /// 年
        /// </summary>
        public const string YEAR = "Y";
        #endregion
        #region 格式

        /// <summary>
        /// 日期样式：yyyy-MM-dd
        /// </summary>
        public const string Format_yyyy_MM_dd = "yyyy-MM-dd";
        /// <summary>
        /// 日期样式：yyyy/MM/dd
        /// </summary>
        public const string FormatyyyyMMdd = "yyyy/MM/dd";
        #endregion
        /// <summary>
        /// 名称列
        /// </summary>
        public const string NameColumn = "nameColumn";

        /// <summary>
        /// 值列
        /// </summary>
        public const string ValueColumn = "valueColumn";

        /// <summary>
        /// 一万
        /// </summary>
        public const double TEN_THOUSANDS_BASE = 10000;

        /// <summary>
        /// 一百
        /// </summary>
        public const double HUNDRED_BASE = 100;

        /// <summary>
        /// 小数点为2的情况
        /// </summary>
        public const int DECIMAL_COUNT_2 = 2;

        /// <summary>
        /// 小数点为4的情况
        /// </summary>
        public const int DECIMAL_COUNT_4 = 4;

        /// <summary>
        /// 格式
        /// </summary>
        public const string FORMAT_STRING = "#,##0.00";

        /// <summary>
        /// 格式
        /// </summary>
        public const string FORMAT_STRING_4 = "#,##0.0000";

        /// <summary>
        /// 客户端
        /// </summary>
        public const string CLIENT = "***客户端***";

        /// <summary>
        /// 日志标题
        /// </summary>
        public const string LOG_TITLE_VALUATION = "估值计算器";

        #region 鎸囨暟鎶ュ憡

        #region 鍙傛暟瀛楁鍚子

        /// <summary>
        /// Beta浼扮畻浠ｇ爜
        /// </summary>
        public static string SecurityCode = "SECURITYCODE";

        /// <summary>
        /// Beta浼扮畻绠€绉?
        /// </summary>
        public static string SecurityShortName = "SECURITYSHORTNAME";

        /// <summary>
        /// 寮傚父鍚噦 琛ㄧず鏄惁鏉ヨ嚜灏忓伐鍏峰寘
        /// </summary>
        public static string ModType = "modType";

        /// <summary>
        /// 棰勬祴鐞嗚ВWACC鐘舵€佷笅鑲＄エ浠ｇ爜
        /// </summary>
        public static string StockCode = "StockCode";

        /// <summary>
        /// 棰勬祴鐞嗚WACC鐘舵€佷笅鑲＄エ绠€绉?
        /// </summary>
        public static string StockName = "StockName";
        #endregion
        #endregion

        #region 璧勬簮璁剧疆

        /// <summary>
        /// Beta璧勬簮璁剧疆
        /// </summary>
        public static readonly string[] IndexNames = { INDEX_SHCOMPOSITE_NM, INDEX_SH50_NM, INDEX_SH180_NM, INDEX_SZCOMPONENT_NM,
                                                     INDEX_SZCOMPOSIT_NM, INDEX_CHINASECURITIES100_NM, INDEX_SHSZ300_NM, INDEX_MORE_NM };

        /// <summary>
        /// Beta璧勬簮璁剧疆
        /// </summary>
        public static readonly string[] IndexCds = { INDEX_SHCOMPOSITE_CD, INDEX_SH50_CD, INDEX_SH180_CD, INDEX_SZCOMPONENT_CD,
                                                    INDEX_SZCOMPOSIT_CD, INDEX_CHINASECURITIES100_CD, INDEX_SHSZ300_CD, INDEX_MORE_CD };

        /// <summary>
        /// 璁＄畻鍛ㄦ湡
        /// </summary>
        public static readonly string[] CalcPeriodNames = { PERIOD_DAY, PERIOD_WEEK, PERIOD_MONTH, PERIOD_YEAR };

        /// <summary>
        /// 璁＄畻鏂瑰紡 鐩堝埄璁＄畻鏂瑰紡(说明锛氫骇鐩婄巼璁＄畻璇存槑闄勪欢浜?
        /// </summary>
        public static readonly string[] YieldWayNames = { PROFIT_GENERATE, PROFIT_LOGARITHM };

        /// <summary>
        /// 璐㈠姟鏉犳潌鍒ゆ柇
        /// </summary>
        public static readonly string[] FinaceLevelEliminateNames = { ELIMINATELEVER_NO, ELIMINATELEVER_ACCOUNTINGRATE,
                                                                     ELIMINATELEVER_MARKETRATE, ELIMINATELEVER_USERDEFIND};

        /// <summary>
        /// 钖勯叀灏ゅ簳椹曪拷
        /// </summary>
        public static readonly string[] WeightWayNames = { WEIGHTED_ARITHMETICAVERAGE, WEIGHTED_TOTALEQUITYEIGHTED, WEIGHTED_TOTALMARKETEIGHTED };

        /// <summary>
        /// 瀛楁Beta璁＄畻缁撴灉鍒楄〃鍒楀悕
        /// </summary>
        public static readonly string[] FieldBetasResultColumns = { ColCode, ColNewValue, ColOriginalBeta, ColAdjustBeta,
                                                                   ColEliminateLeverOriginalBeta,ColEliminateLeverAdjustBeta,
                                                                   ColAlpha,ColRS,ColErrorStandardDeviation,ColBetaStandardDeviation,
                                                                   ColObserveCount,ColCShare,ColTotalShare,ColTotalValue};

        /// <summary>
        /// 鏃犻闄╃巼
        /// </summary>
        public static readonly string[] WaccNoRiskRateNames = { ONEYEARTIMERATE, FIVEYEARTIMERATE, ONEYEARTIMETREASURYYIELDS, FIVEYEARTIMETREASURYYIELDS, TENYEARTIMETREASURYYIELDS, ONEYEARTIMEBILLRATE, SEVENDAYREPURCHASERATE, DEFINDEYIELDS };

        /// <summary>
        /// 鎸囨暟
        /// </summary>
        public static readonly string[] WaccMarketIncomeRate = { TENYEARSSHSZCOMPOSITEINDEXAVERAGERATE, TENYEARSSHCOMPOSITEINDEXAVERAGERATE, FIVEYEARSSHSZCOMPOSITEINDEXAVERAGERATE, FIVEYEARSSHSZ300INDEXAVERAGERATE, FIVEYEARSSHCOMPOSITEINDEXAVERAGERATE, DEFINEDMARKETRATE };

        /// <summary>
        /// DDM价格
        /// </summary>
        public static readonly string[] DdmCostNames = { COSTLATESTCLOSINGPRICE, COSTDEFINED };
        /// <summary>
        /// DDM最新年报
        /// </summary>
        public static readonly string[] DdmYearProfitPerShareNames = { YEARPROFITPERSHARELATESTCLOSINGPRICE, YEARPROFITPERSHAREDEFINED };
        /// <summary>
        /// DDM Beta
        /// </summary>
        public static readonly string[] DdmBetaNames = { BETAADJUEST, BETADEFINED };


        /// <summary>
        /// 鍙傛暟鏉′欢
        /// </summary>
        public static readonly List<string> LstConditionNone = new List<string>();

        /// <summary>
        /// ?勯幀閺冨爼妫?鏉╂瑦妲搁惄顔肩秿閺傜増鏌?
        /// </summary>
        public static readonly List<string> LstConditionReportDate = new List<string>();

        /// <summary>
        /// The static constructor fills this with EM_S_NEW only.
        /// </summary>
        public static readonly List<string> LstConditionAdjustFlg = new List<string>();

        /// <summary>
        /// ?勯墽閲滈弮銉ヮ潥
        /// </summary>
        public static readonly List<string> LstConditionChangeDate = new List<string>();

        /// <summary>
        /// ?勯幀绻冮弮銉ヮ潥/娴肩姵娲垮锟筓閸氬秶袨鏉╂瑦妲搁弮銉ヮ潥閿涘深保鐟欙絾鐎介崥搴″殰閸斻劎鏁ら弮銉ヮ潥(閺€鍓ф暏
        /// </summary>
        public static readonly List<string> LstConditionTradeDate = new List<string>();

        /// <summary>
        /// 閸忕厧?
        /// </summary>
        public static readonly List<string> LstConditionTDayDate = new List<string>();

        /// <summary>
        /// 閼?
        /// </summary>
        public static readonly List<string> LstStockFields = new List<string>();

        /// <summary>
        /// 閹稿洤鎮?
        /// </summary>
        public static readonly List<string> LstIndexFields = new List<string>();

        /// <summary>
        /// ?勯幀鐞妕閺佺増宓?
        /// </summary>
        public static readonly List<string> LstStockListingDateFields = new List<string>();

        /// <summary>
        /// Filled by the static constructor with the index listing-date and end-date IDs, in that
        /// order.
        /// </summary>
        public static readonly List<string> LstIndexListingDateFields = new List<string>();

        /// <summary>
        /// ?勯奸張顒€璩嶉弫鏉跨秿閺佺増宓佸锟介獓閼风稢ield
        /// </summary>
        public static readonly List<string> LstFinancialDataFields = new List<string>();

        /// <summary>
        /// ?勯幀绻冮崗銉ョ枂
        /// </summary>
        public static readonly List<string> LstStockValueFields = new List<string>();

        /// <summary>
        /// Holds circulating share then total share after the static constructor runs.
        /// </summary>
        public static readonly List<string> LstStockShareFields = new List<string>();

        /// <summary>
        /// ?勯梿鎴滈嚋閹镐椒绗孌table閹?
        /// </summary>
        public static readonly List<string> LstLatestAnnualReRdRsFields = new List<string>();

        /// <summary>
        /// Beta閹恒儲鏆ｉ弽鍥暯閸掓銆?
        /// </summary>
        public static readonly string[] BetaCompanyIndexNames = { "原始Beta", BETAADJUEST, "剔除杠杆原始Beta", "剔除杠杆调整Beta", "Alpha", "R-Square", "误差值标准偏差", "Beta标准偏差", "观察值点数" };

        /// <summary>
        /// Beta閹恒儲鏆ｉ弽鍥暯閸掓銆?
        /// </summary>
        public static readonly string[] BetaFiledIndexNames = { "加权方式", "加权原始Beta", "加权调整Beta", "加权剔除财务杠杆原始Beta", "加权剔除财务杠杆调整Beta" };

        /// <summary>
        /// DDM閹恒儲鏆ｉ弽鍥暯閸掓銆?
        /// </summary>
        public static readonly string[] DdmResultIndexNames = { "理论价格", "相对前收涨跌幅（%）", "内部回报率（%）" };

        #endregion

        #region 宸ヤ综缁狅拷
        /// <summary>
        /// icon2.png
		/// </summary>
        public static string IconPicture = "icon2.png";
        /// <summary>
        /// FM_App_NameSpace
        /// </summary>
        public static string RelativeIconPath = "FM_App_NameSpace";
        #endregion

        #region 鎺т欢鑳屾櫙鑹?

        /// <summary>
        /// 澶辩劍鎺т欢鑳屾櫙鑹茶缃負娴呰摑鑹瞉k鐏?
        /// </summary>
        public static readonly Color LostFocusBackColor = Color.FromArgb(224, 225, 225);

        /// <summary>
        /// 澶辫佸办欢鑳屾櫙鑹茶缃负榛戣壊
        /// </summary>
        public static readonly Color LostFocusForeColor = Color.Black;

        #endregion

        #region URL
        /// <summary>
        /// Beta璧勬枡URL
        /// </summary>
        public const string BetaPdfUrl = "http://help.valuation.example/Help/估值计算期系列帮助文档-Beta计算器.pdf";

        /// <summary>
        /// Wacc璧勬枡URL
        /// </summary>
        public const string WaccPdfUrl = "http://help.valuation.example/Help/估值计算器系列帮助文档-WACC计算器.pdf";


        /// <summary>
        /// DDm璧勬枡URL
        /// </summary>
        public const string DDmmPdfUrl = "http://help.valuation.example/Help/估值计算器系列帮助文档-DDM计算器.pdf";
        #endregion

        /// <summary>
        /// 初始化字段列表
        /// </summary>
        static DataConst()
        {
            // The lists are static readonly, so the references are fixed but the contents stay
            // mutable; each Clear before the Adds leaves a list holding exactly the IDs below
            // after the static constructor runs.
            LstConditionNone.Clear();
            // Stock and index listing and end-date IDs share this list because the date fields are
            // queried without a date condition.
            LstConditionNone.Add(EM_S_DAT_LISTINGDATE);
            LstConditionNone.Add(EM_S_DAT_ENDDATE);
            LstConditionNone.Add(EM_I_DAT_LISTINGDATE);
            LstConditionNone.Add(EM_I_DAT_ENDDATE);

            // These eleven balance-sheet IDs are queried against a report date; the order matches
            // LstFinancialDataFields except that the latter also carries REPORT_DATE.
            LstConditionReportDate.Clear();
            LstConditionReportDate.Add(EM_S_SUMLIAB);
            LstConditionReportDate.Add(EM_S_SUMPARENTEQUITY);
            LstConditionReportDate.Add(EM_S_LTBORROW);
            LstConditionReportDate.Add(EM_S_STBORROW);
            LstConditionReportDate.Add(EM_S_NONLLIABONEYEAR);
            LstConditionReportDate.Add(EM_S_MONETARYFUND);
            LstConditionReportDate.Add(EM_S_TRADEFASSET);
            LstConditionReportDate.Add(EM_S_BILLPAY);
            LstConditionReportDate.Add(EM_S_OTHERLLIAB);
            LstConditionReportDate.Add(EM_S_OTHERNONLLIAB);
            LstConditionReportDate.Add(EM_S_DEC_JZW);

            // Total share is the only ID here, so it is the only field fetched by change date.
            LstConditionChangeDate.Clear();
            LstConditionChangeDate.Add(EM_S_TOTALSHARE);

            // Only LstConditionTDayDate is cleared here, but EM_S_CSHARE is added to
            // LstConditionTradeDate, which is never cleared; LstConditionTDayDate ends up holding
            // only EM_S_GQJZ and EM_S_ZSZ.
            LstConditionTDayDate.Clear();
            // EM_S_CSHARE goes into LstConditionTradeDate, not LstConditionTDayDate, so a lookup
            // for the circulating-share ID finds it only in the trade-date condition list.
            LstConditionTradeDate.Add(EM_S_CSHARE);
            LstConditionTDayDate.Add(EM_S_GQJZ);
            LstConditionTDayDate.Add(EM_S_ZSZ);

            // EM_S_NEW holds the same ID as Beta_Em_NewValue_Index_Id, so the adjust-flag
            // condition also applies to the Beta new-value column.
            LstConditionAdjustFlg.Clear();
            LstConditionAdjustFlg.Add(EM_S_NEW);

            // Stock return fields: ordinary percentage change first, natural-log change second,
            // the same order as YieldWayNames.
            LstStockFields.Clear();
            LstStockFields.Add(EM_S_PCTCHANGE);
            LstStockFields.Add(EM_S_LNPCTCHANGE);

            // Index return fields use their own IDs, distinct from the stock IDs, in the same
            // ordinary-then-log order.
            LstIndexFields.Clear();
            LstIndexFields.Add(EM_I_PCTCHANGE);
            LstIndexFields.Add(EM_I_LNPCTCHANGE);

            LstStockListingDateFields.Clear();
            LstStockListingDateFields.Add(EM_S_DAT_LISTINGDATE);
            LstStockListingDateFields.Add(EM_S_DAT_ENDDATE);

            LstIndexListingDateFields.Clear();
            LstIndexListingDateFields.Add(EM_I_DAT_LISTINGDATE);
            LstIndexListingDateFields.Add(EM_I_DAT_ENDDATE);

            // REPORT_DATE is an ID string "REPORTDATE"; its field-name counterpart
            // FIELD_NAME_REPORT_DATE is empty, so a lookup that pairs IDs with field names gets an
            // empty name for it.
            LstFinancialDataFields.Clear();
            LstFinancialDataFields.Add(EM_S_SUMLIAB);
            LstFinancialDataFields.Add(EM_S_SUMPARENTEQUITY);
            LstFinancialDataFields.Add(EM_S_LTBORROW);
            LstFinancialDataFields.Add(EM_S_STBORROW);
            LstFinancialDataFields.Add(EM_S_NONLLIABONEYEAR);
            LstFinancialDataFields.Add(EM_S_MONETARYFUND);
            LstFinancialDataFields.Add(EM_S_TRADEFASSET);
            LstFinancialDataFields.Add(EM_S_BILLPAY);
            LstFinancialDataFields.Add(EM_S_OTHERLLIAB);
            LstFinancialDataFields.Add(EM_S_OTHERNONLLIAB);
            LstFinancialDataFields.Add(EM_S_DEC_JZW);
            LstFinancialDataFields.Add(REPORT_DATE);

            // Equity book value, total market value and latest price are fetched together as the
            // stock value group.
            LstStockValueFields.Clear();
            LstStockValueFields.Add(EM_S_GQJZ);
            LstStockValueFields.Add(EM_S_ZSZ);
            LstStockValueFields.Add(EM_S_NEW);

            // Circulating share comes before total share, the reverse of the TotalShare/CShare
            // order in FieldBetasResultColumns.
            LstStockShareFields.Clear();
            LstStockShareFields.Add(EM_S_CSHARE);
            LstStockShareFields.Add(EM_S_TOTALSHARE);

            // A single-entry list; it holds only the latest annual-report DPS ID.
            LstLatestAnnualReRdRsFields.Clear();
            LstLatestAnnualReRdRsFields.Add(EM_S_DEC_DPS);
        }

        /// <summary>
        /// 浠庢寚鏁扮殑Name鑾峰彇Code
        /// </summary>
        /// <param name="indexNm">鎸囨暟鍚嶇О</param>
        /// <returns></returns>
        public static string GetIndexCode(string indexNm)
        {
            // The switch compares exact strings, so an index name must match the display text
            // character for character; whitespace or a different variant of the name falls through
            // to the default.
            switch (indexNm)
            {
                // Each case returns the code defined next to its name, so IndexNames and IndexCds
                // must stay in step with these pairs.
                case INDEX_SHCOMPOSITE_NM:
                    return INDEX_SHCOMPOSITE_CD;
                case INDEX_SH50_NM:
                    return INDEX_SH50_CD;
                case INDEX_SH180_NM:
                    return INDEX_SH180_CD;
                case INDEX_SZCOMPONENT_NM:
                    return INDEX_SZCOMPONENT_CD;
                case INDEX_SZCOMPOSIT_NM:
                    return INDEX_SZCOMPOSIT_CD;
                case INDEX_CHINASECURITIES100_NM:
                    return INDEX_CHINASECURITIES100_CD;
                case INDEX_SHSZ300_NM:
                    return INDEX_SHSZ300_CD;
                // INDEX_MORE_NM has no case, so "更多指数..." yields string.Empty rather than
                // INDEX_MORE_CD; any name not in the switch, including null, does the same, and
                // callers must treat an empty code as "no mapped index".
                default:
                    return string.Empty;
            }
        }
    }
}
