/*
 * Decodes a server reply that carries one security's list of trades into OneStockDealDatas.
 * DecodingBody reads a market byte and a 7-byte ASCII code, builds an emCode through
 * DataPacket.GetEmCode, and rewrites futures codes ending in CFE into other code forms. It then
 * looks the result up in DetailData.EmCodeToUnicode to get the numeric code. Next it reads a count
 * and that many fixed 14-byte trade records. It creates the futures subtype, with its open and
 * close volumes filled in, when the code's market is IF or GoverFutures. A false return means the
 * code was not in the lookup table and the trade records were left unread.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Text;

namespace LorreNor
{
    public class ResDealRequestDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// Created in the constructor, so callers never see null; each successful DecodingBody call
        /// sets Code and replaces DealDatas.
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
        /// Set to true by DecodingBody when the code's market is IF or GoverFutures; nothing in
        /// this class sets it back to false.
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
        /// Constructor ResDealRequestDataPacket with its parameters to avoid null exception
        /// </summary>
        public ResDealRequestDataPacket()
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
            // Two 32-bit header values come before the market byte; they are read only to move the
            // stream forward.
            br.ReadInt32();
            br.ReadInt32();
            byte marketType = br.ReadByte();
            // The code field is a fixed 7 bytes padded with NUL characters, which TrimEnd strips,
            // so a 6-character code comes out without trailing padding.
            byte[] byteCode = br.ReadBytes(7);
            string code = Encoding.ASCII.GetString(byteCode);
            code = code.TrimEnd('\0');
            string emCode = DataPacket.GetEmCode((ReqMarketType)marketType, code);

            #region 股指期货
            if (emCode.EndsWith("CFE"))// 中国金融期货交易所
            {
                if (emCode.StartsWith("04"))// 沪深300股指期货
                {
                    // Four fixed codes map to fixed replacements; any other code starting with 04
                    // goes to the month branch below.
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
                        // Takes the two characters before the .CFE suffix as a contract month, so
                        // 040306.CFE gives 06. When the current month is past it, the next year's
                        // two-digit number is used: in month 8 of a year ending in 23, 06 gives
                        // IF2406.CFE, while 09 gives IF2309.CFE.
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
                        // Same month rule as the 04 branch, with a TF prefix.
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
            // An unknown code stops decoding here and returns false; the count and records stay
            // unread and OneStockDealDatas keeps its earlier contents.
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            OneStockDealDatas.Code = LorreNor.DetailData.EmCodeToUnicode[emCode];
            // A 32-bit value between the code and the record count is skipped.
            br.ReadInt32();
            int count = br.ReadInt32();
            // A fresh list is made on each decode, so records never pile up across packets.
            OneStockDealDatas.DealDatas = new List<OneDealDataRec>();
            MarketType marketUnicode = DllImportHelper.GetMarketType(OneStockDealDatas.Code);
            if (marketUnicode == MarketType.IF || marketUnicode == MarketType.GoverFutures)
            {
                IsIndexFutures = true;
            }
            // Each record is 14 bytes: hour, minute, second and flag bytes, then a 32-bit price, a
            // 32-bit volume and a 16-bit trade count.
            for (int i = 0; i < count; i++)
            {
                OneDealDataRec OneDealInfo;
                if (IsIndexFutures)
                {
                    OneDealInfo = new OneIndexFuturesDealDataRec();
                }
                else
                {
                    OneDealInfo = new OneDealDataRec();
                }
                OneDealInfo.Hour = br.ReadByte();
                OneDealInfo.Mint = br.ReadByte();
                OneDealInfo.Second = br.ReadByte();
                OneDealInfo.Flag = br.ReadByte();
                // Prices travel as integers scaled by 1000, so 12345 decodes to 12.345.
                OneDealInfo.Price = br.ReadInt32() / 1000.0f;
                OneDealInfo.Volume = br.ReadInt32();
                OneDealInfo.TradeNum = br.ReadInt16();
                if (IsIndexFutures)
                {
                    OneIndexFuturesDealDataRec tempOneDealInfoObj = OneDealInfo as OneIndexFuturesDealDataRec;
                    // Open and close volumes are half the sum and half the difference of Volume
                    // and TradeNum, truncated by integer division: Volume 10 and TradeNum 4 give
                    // open 7 and close 3.
                    tempOneDealInfoObj.OpenVolume = (short)((OneDealInfo.Volume + OneDealInfo.TradeNum) / 2);
                    tempOneDealInfoObj.CloseVolume = (short)((OneDealInfo.Volume - OneDealInfo.TradeNum) / 2);
                    // The flag byte goes with both counts to DataPacket.GetIFOpenCloseStatus to
                    // label the trade.
                    tempOneDealInfoObj.OpenCloseStatus = DataPacket.GetIFOpenCloseStatus(OneDealInfo.Volume, OneDealInfo.TradeNum, OneDealInfo.Flag);
                }
                OneStockDealDatas.DealDatas.Add(OneDealInfo);
            }
            return true;
        }
    }
}
