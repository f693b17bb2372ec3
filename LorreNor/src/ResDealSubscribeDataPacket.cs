/*
 * Decodes a pushed trade-list update for one security into OneStockDealDatas and, for bonds,
 * attaches a yield to maturity to each trade. The code and CFE futures handling match
 * ResDealRequestDataPacket, except that the body starts directly with the market byte and the
 * record count follows the code with no gap. The market of the resolved code picks one of three
 * record kinds. Futures records get open and close volumes. Bond records get a yield taken from
 * DetailData.AllBondYtmDataRec, or, when that cache has no entry for the price, computed through
 * ZenraBex.Requestor and written back to the cache. All other markets get plain trade records.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Data;

namespace LorreNor
{
    /// <summary>
    /// 
    /// </summary>
    public class ResDealSubscribeDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// Constructed non-null; each successful decode sets Code and replaces DealDatas.
        /// </summary>
        private OneStockDealDataRec _oneStockDealDatas;
        /// <summary>
        /// 
        /// </summary>
        public OneStockDealDataRec OneStockDealDatas
        {
            get
            {
                return _oneStockDealDatas;
            }
            private set
            {
                _oneStockDealDatas = value;
            }
        }

        /// <summary>
        /// Only ever set to true, when the code's market is IF or GoverFutures; in the record loop
        /// it is checked before the bond flags, so it decides the record type if more than one flag
        /// is set.
        /// </summary>
        private bool _isIndexFutures;
        /// <summary>
        /// 股指期货
        /// </summary>
        public bool IsIndexFutures
        {
            get
            {
                return _isIndexFutures;
            }
            private set
            {
                _isIndexFutures = value;
            }
        }

        /// <summary>
        /// 可转债
        /// </summary>
        public bool IsConvertBond;

        /// <summary>
        /// 不可转债
        /// </summary>
        public bool IsNonConvertBond;

        /// <summary>
        /// Constructor ResDealSubscribeDataPacket with its parameters to avoid null exception
        /// </summary>
        public ResDealSubscribeDataPacket()
        {
            OneStockDealDatas = new OneStockDealDataRec();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        protected override bool DecodingBody(BinaryReader br)
        {
            // Unlike the request reply, no header values come before the market byte here.
            byte marketType = br.ReadByte();
            byte[] byteCode = br.ReadBytes(7);
            string code = Encoding.ASCII.GetString(byteCode);
            code = code.TrimEnd('\0');
            // GetEmCode joins the market and the NUL-trimmed code into the emCode string used both
            // for the lookup below and in the yield query.
            string emCode = DataPacket.GetEmCode((ReqMarketType)marketType, code);

            #region 股指期货
            if (emCode.EndsWith("CFE"))// 中国金融期货交易所
            {
                if (emCode.StartsWith("04"))// 沪深300股指期货
                {
                    // Same code rewriting as ResDealRequestDataPacket: four fixed codes for each
                    // prefix; otherwise the two digits before .CFE are a contract month, and a
                    // month earlier than the current one moves the two-digit year forward by one.
                    if (emCode == "040120.CFE")
                    {
                        emCode = "IF00C1.CFE";
                    }
                    else if (emCode == "040121.CFE")
                    {
                        emCode = "IF00C2.CFE";
                    }
                    else if (emCode == "040122.CFE")
                    {
                        emCode = "IF00C3.CFE";
                    }
                    else if (emCode == "040123.CFE")
                    {
                        emCode = "IF00C4.CFE";
                    }
                    else
                    {
                        string endlev = emCode.Substring(emCode.Length - 6, 2);
                        string preplev;
                        if (DateTime.Now.Month <= Convert.ToInt32(endlev))
                            preplev = "IF" + Convert.ToString((DateTime.Now.Year) % 100);
                        else
                            preplev = "IF" + Convert.ToString(((DateTime.Now.Year) % 100 + 1));
                        emCode = preplev + endlev + ".CFE";
                    }
                }
                else if (emCode.StartsWith("05"))// 5年期国债期货
                {
                    if (emCode == "050120.CFE")
                    {
                        emCode = "TF00C1.CFE";
                    }
                    else if (emCode == "050121.CFE")
                    {
                        emCode = "TF00C2.CFE";
                    }
                    else if (emCode == "050122.CFE")
                    {
                        emCode = "TF00C3.CFE";
                    }
                    else if (emCode == "050123.CFE")
                    {
                        emCode = "TF00C4.CFE";
                    }
                    else
                    {
                        string endlev = emCode.Substring(emCode.Length - 6, 2);
                        string preplev;
                        if (DateTime.Now.Month <= Convert.ToInt32(endlev))
                            preplev = "TF" + Convert.ToString((DateTime.Now.Year) % 100);
                        else
                            preplev = "TF" + Convert.ToString(((DateTime.Now.Year) % 100 + 1));
                        emCode = preplev + endlev + ".CFE";
                    }
                }

            }
            #endregion

            // An unknown code returns false before the count is read, so the record bytes stay
            // unread.
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            OneStockDealDatas.Code = LorreNor.DetailData.EmCodeToUnicode[emCode];
            // Here the count comes right after the code, with no skipped value in between.
            int count = br.ReadInt32();
            OneStockDealDatas.DealDatas = new List<OneDealDataRec>();

            MarketType marketUnicode = DllImportHelper.GetMarketType(OneStockDealDatas.Code);
            // Markets not named in the switch leave all three flags as they were, which on a new
            // instance means plain OneDealDataRec records.
            switch (marketUnicode)
            {
                case MarketType.IF:
                case MarketType.GoverFutures:
                    IsIndexFutures = true;
                    break;

                case MarketType.SHConvertBondLev1:
                case MarketType.SHConvertBondLev2:
                case MarketType.SZConvertBondLev1:
                case MarketType.SZConvertBondLev2:
                    IsConvertBond = true;
                    break;
                case MarketType.SHNonConvertBondLev1:
                case MarketType.SHNonConvertBondLev2:
                case MarketType.SZNonConvertBondLev1:
                case MarketType.SZNonConvertBondLev2:
                    IsNonConvertBond = true;
                    break;
            }

            // Each record is 14 bytes (time and flag bytes, price, volume, trade count); for bonds
            // the yield lookup runs between reading a record and adding it.
            for (int i = 0; i < count; i++)
            {
                OneDealDataRec oneDealInfo;
                if (IsIndexFutures)
                {
                    oneDealInfo = new OneIndexFuturesDealDataRec();
                }
                else if (IsNonConvertBond || IsConvertBond)
                {
                    oneDealInfo = new OneBondDealDataRec();
                }
                else
                {
                    oneDealInfo = new OneDealDataRec();
                }

                oneDealInfo.Hour = br.ReadByte();
                oneDealInfo.Mint = br.ReadByte();
                oneDealInfo.Second = br.ReadByte();
                oneDealInfo.Flag = br.ReadByte();
                // Price is the wire integer divided by 1000, so 99850 becomes 99.85; the same
                // integer always gives the same float, which lets the price act as the exact cache
                // key below.
                oneDealInfo.Price = br.ReadInt32() / 1000.0f;
                oneDealInfo.Volume = br.ReadInt32();
                oneDealInfo.TradeNum = br.ReadInt16();
                if (IsIndexFutures)
                {
                    OneIndexFuturesDealDataRec tempVar = oneDealInfo as OneIndexFuturesDealDataRec;
                    // Volume 10 with TradeNum 4 gives open 7 and close 3; integer division drops
                    // the half when the sum or difference is odd.
                    tempVar.OpenVolume = (short)((oneDealInfo.Volume + oneDealInfo.TradeNum) / 2);
                    tempVar.CloseVolume = (short)((oneDealInfo.Volume - oneDealInfo.TradeNum) / 2);
                    tempVar.OpenCloseStatus = DataPacket.GetIFOpenCloseStatus(oneDealInfo.Volume, oneDealInfo.TradeNum, oneDealInfo.Flag);
                }
                else
                {
                    if (IsNonConvertBond || IsConvertBond)
                    {
                        OneBondDealDataRec bondObj = oneDealInfo as OneBondDealDataRec;
                        Dictionary<float, float> bondRec;
                        // The cache maps a security's numeric code to a price-to-yield table; a
                        // hit on the exact price reuses the stored yield without any query.
                        if (DetailData.AllBondYtmDataRec.TryGetValue(OneStockDealDatas.Code, out bondRec))
                        {
                            float tempYtm;
                            if (bondRec.TryGetValue(oneDealInfo.Price, out tempYtm))
                            {
                                if (bondObj != null)
                                {
                                    bondObj.BondYtm = tempYtm;
                                }
                            }
                            else
                            {
                                // Non-convertible bonds are queried with isNetPrice=1 and
                                // convertible ones with isNetPrice=0; both ask for the netPrice
                                // and ytm columns for this emCode and price.
                                string exp = string.Empty;
                                if (IsNonConvertBond)
                                {
                                    exp = string.Format("rpt name=InstantCalc emCodes={0} prices={1} isNetPrice=1 columns=netPrice,ytm", emCode, oneDealInfo.Price);
                                }
                                else
                                {
                                    exp = string.Format("rpt name=InstantCalc emCodes={0} prices={1} isNetPrice=0 columns=netPrice,ytm", emCode, oneDealInfo.Price);
                                }
                                // Runs inside the record loop, so each price not yet cached costs
                                // one GetDataTable call; the yield is read from the ytm column of
                                // the first row.
                                DataTable dt = ZenraBex.Requestor.GetDataTable(exp, null, false);
                                float currentYtm = Convert.ToSingle(dt.Rows[0]["ytm"]);
                                // An infinite yield is neither assigned nor cached, so the trade
                                // keeps its default BondYtm and the next trade at that price
                                // queries again.
                                if (!float.IsInfinity(currentYtm))
                                {
                                    if (bondObj != null)
                                    {
                                        bondObj.BondYtm = currentYtm;
                                    }
                                    // Adds or overwrites the entry in the existing table, so later
                                    // trades at this price, in this packet or later ones, hit the
                                    // cache.
                                    bondRec[oneDealInfo.Price] = currentYtm;
                                }
                                dt.Dispose();
                            }
                        }
                        else
                        {
                            // No table exists for this code yet; the query is the same as in the
                            // cache-miss branch above.
                            string exp = string.Empty;
                            if (IsNonConvertBond)
                            {
                                exp = string.Format("rpt name=InstantCalc emCodes={0} prices={1} isNetPrice=1 columns=netPrice,ytm", emCode, oneDealInfo.Price);
                            }
                            else
                            {
                                exp = string.Format("rpt name=InstantCalc emCodes={0} prices={1} isNetPrice=0 columns=netPrice,ytm", emCode, oneDealInfo.Price);
                            }
                            DataTable dt = ZenraBex.Requestor.GetDataTable(exp, null, false);
                            float currentYtm = Convert.ToSingle(dt.Rows[0]["ytm"]);
                            if (!float.IsInfinity(currentYtm))
                            {
                                if (bondObj != null)
                                {
                                    bondObj.BondYtm = currentYtm;
                                }
                                // A new one-entry table is stored under the code only when the
                                // yield is finite; later trades for the code then take the branch
                                // that extends this table.
                                Dictionary<float, float> dict = new Dictionary<float, float>(1);
                                dict[oneDealInfo.Price] = currentYtm;
                                DetailData.AllBondYtmDataRec[OneStockDealDatas.Code] = dict;
                            }
                            dt.Dispose();
                        }
                    }
                }
                // Bond records are added whether or not a yield was found.
                OneStockDealDatas.DealDatas.Add(oneDealInfo);
            }
            return true;
        }
    }
}
