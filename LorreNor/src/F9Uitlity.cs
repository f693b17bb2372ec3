/*
 * Maps a numeric security code to a detail web page address and a Chinese page title, based on the
 * market type and the code strings fetched through DllImportHelper. GetPath does the lookup and
 * picks the address template from a single switch over the market type. GetPathHide calls GetPath
 * and, only when an address was produced, appends a flag to the query string. Neither method keeps
 * state between calls.
 */
using System;
using LorreNor;

namespace LorreNor
{
    public static class F9Uitlity
    {
        /// <summary>
        /// Returns an empty string when the market type has no template or the security code is
        /// empty, but title is always set, even then.
        /// </summary>
        public static string GetPath(Int32 code, out string title)
        {
            string url = string.Empty;
            title = string.Empty;
            // The market type alone picks the branch below; the code strings only fill in the
            // address.
            MarketType marketType = DllImportHelper.GetMarketType(code);
            string titleType = string.Empty;
            // Both strings are read up front even though each branch uses only one of them in its
            // address.
            var strCode = DllImportHelper.GetFieldDataString(code, FieldIndex.FIELD_SECURITY_CODE);
            var strTradingCode = DllImportHelper.GetFieldDataString(code, FieldIndex.FIELD_TRADING_CODE);

            // Several market types share one template by falling through stacked case labels; any
            // market type not listed, including the index and overseas group, reaches default.
            switch (marketType)
            {
                case MarketType.MonetaryFund:
                case MarketType.NonMonetaryFund:
                case MarketType.SHFundLev1:
                case MarketType.SHFundLev2:
                case MarketType.SZFundLev1:
                case MarketType.SZFundLev2:
                    // In the fund branch titleType is set only inside this check, so a fund with
                    // an empty security code gets no type prefix; for example the title becomes
                    // just "深度资料".
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        url = string.Format("http://app.example/html_f9_Fund/index.html?securitycode={0}", strCode);
                        titleType = "基金";
                    }
                    break;
                case MarketType.SHALev1:
                case MarketType.SHALev2:
                case MarketType.SZALev1:
                case MarketType.SZALev2:
                case MarketType.SHBLev1:
                case MarketType.SHBLev2:
                case MarketType.SZBLev1:
                case MarketType.SZBLev2:
                case MarketType.TB_OLD:
                case MarketType.TB_NEW:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        // The stock template lowercases the security code, so "ABC" is sent as
                        // "abc"; the other templates pass their code unchanged.
                        url = string.Format("http://app.example/html_f9/index.html?securitycode={0}", strCode.ToLower());
                    }

                    // Unlike funds, the stock, bond and later branches set titleType even when no
                    // address was built, so the title keeps its type prefix while the returned
                    // address is empty.
                    titleType = "股票";
                    break;
                case MarketType.IB:
                case MarketType.SHConvertBondLev1:
                case MarketType.SHConvertBondLev2:
                case MarketType.SZConvertBondLev1:
                case MarketType.SZConvertBondLev2:
                case MarketType.SHNonConvertBondLev1:
                case MarketType.SHNonConvertBondLev2:
                case MarketType.SZNonConvertBondLev1:
                case MarketType.SZNonConvertBondLev2:
                case MarketType.BC:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        url = string.Format("http://app.example/html_f9_Bond/index.html?securitycode={0}", strCode);
                    }

                    titleType = "债券";
                    break;
                case MarketType.IF:
                case MarketType.SHF:
                case MarketType.CHFAG:
                case MarketType.CHFCU:
                case MarketType.CZC:
                case MarketType.DCE:
                case MarketType.GoverFutures:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        // The futures and product templates from here down insert the trading
                        // code, yet their guard checks the security code, so the trading code's
                        // value does not decide whether an address is built.
                        url = string.Format("http://app.example/html_f9_futures/index.html?securitycode={0}", strTradingCode);
                    }

                    titleType = "期货";
                    break;
                case MarketType.CIP:
                case MarketType.CIPMonetary:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        url = string.Format("http://app.example/html_f9_SecuritiesTrader/productInfo.html?prod={0}", strTradingCode);
                    }

                    titleType = "券商";
                    break;
                case MarketType.TRPm:
                case MarketType.TRPSun:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        url = string.Format("http://app.example/html_f9_Trust/productInfo.html?prod={0}", strTradingCode);
                    }

                    titleType = "信托";
                    break;
                case MarketType.BFP:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        url = string.Format("http://app.example/html_Money_Bank/productInfo.html?prod={0}", strTradingCode);
                    }

                    titleType = "银行";
                    break;
                case MarketType.ISP:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        url = string.Format("http://app.example/html_Money_Insurance/InsurProduct.html?prod={0}", strTradingCode);
                    }

                    titleType = "保险";
                    break;
                case MarketType.HK:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        url = string.Format("http://app.example/html_f9_HKStock/index.html?securitycode={0}", strCode);
                    }

                    titleType = "港股";
                    break;
                case MarketType.US:
                    if (!string.IsNullOrEmpty(strCode))
                    {
                        url = string.Format("http://app.example/html_f9_USStock/index.html?securitycode={0}", strCode);
                    }

                    titleType = "美股";
                    break;
                case MarketType.SHINDEX:
                case MarketType.SZINDEX:
                case MarketType.BRIMEVIK:
                case MarketType.CSINDEX:
                case MarketType.CSIINDEX:
                case MarketType.GLOBAL:
                case MarketType.CNINDEX:
                case MarketType.HSINDEX:
                case MarketType.JKINDEX:
                case MarketType.MalaysiaIndex:
                case MarketType.KoreaIndex:
                case MarketType.NikkeiIndex:
                case MarketType.PhilippinesIndex:
                case MarketType.SensexIndex:
                case MarketType.SingaporeIndex:
                case MarketType.TaiwanIndex:
                case MarketType.NewZealandIndex:
                case MarketType.NasdaqIndex:
                case MarketType.DutchAEXIndex:
                case MarketType.AustriaIndex:
                case MarketType.NorwayIndex:
                case MarketType.RussiaIndex:
                case MarketType.OSFutures:
                case MarketType.OSFuturesCBOT:
                case MarketType.OSFuturesSGX:
                case MarketType.OSFuturesLMEElec:
                case MarketType.OSFuturesLMEVenue:
                case MarketType.BCE:
                case MarketType.FME:
                case MarketType.GT:
                case MarketType.OS:
                // Index, overseas and unknown market types build nothing: url stays empty and
                // titleType stays empty.
                default:

                    break;
            }

            // The fixed suffix is always appended, so title is never empty; for example "债券" plus
            // the suffix gives "债券深度资料".
            title = titleType + "深度资料";

            return url;
        }

        /// <summary>
        /// 获取主功能网页地址（f9、基金、股票等）
        /// </summary>
        /// <param name="code">代码</param>
        /// <param name="title">网页标题</param>
        /// <returns>url</returns>
        public static string GetPathHide(Int32 code, out string title)
        {
            string newTitle;
            string url = string.Empty;
            // The title from GetPath is passed through unchanged; only the address may be altered.
            url = GetPath(code, out newTitle);
            title = newTitle;

            // Every template already has a "?" query string, so the flag is joined with "&".
            // Skipping empty addresses keeps a failed lookup empty instead of returning a bare
            // "&HeadHidden=1".
            if (!string.IsNullOrEmpty(url))
            {
                url += "&HeadHidden=1";
            }

            return url;
        }
    }
}
