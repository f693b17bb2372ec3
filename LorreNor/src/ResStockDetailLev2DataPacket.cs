/*
 * Decodes one level-2 real-time quote body from a BinaryReader and writes each value into the
 * per-security field store through DllImportHelper, keyed by the integer that
 * DetailData.EmCodeToUnicode gives for the market and stock code. DecodingBody reads a fixed
 * 274-byte little-endian layout in strict order, storing prices, ten buy and ten sell levels with
 * volume deltas from ResStockDetailDataPacket.FindOldVolume, and a block of ratio and volume
 * fields. Once the raw fields are stored, the market type from DllImportHelper.GetMarketType picks
 * a branch: indexes scale volume and derive change ranges in CaculateIndexStaticData, bonds add
 * net-price fields and pass twenty stored YTM levels to SetBondYtm, and A, B, TB_OLD and TB_NEW
 * types derive market value, PE, PB and 52-week bounds in SetStockDetailPacket. These helpers read
 * back fields that DecodingBody has just written, so they must run after the raw values are
 * stored.
 */
using System;
using System.IO;
using System.Text;

using ZenraBex;

namespace LorreNor
{
    /// <summary>
    /// Only DecodingBody is overridden; the private helpers take the code as a parameter instead of
    /// reading the Code field, and every value they use or produce lives in the DllImportHelper
    /// field store rather than in this object.
    /// </summary>
    public class ResStockDetailLev2DataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// Raw field number that both bond branches cast to FieldIndex; the value read from it is
        /// combined with the latest price to give BondNetNow, subtracted for convertible bonds and
        /// added for the others.
        /// </summary>
        private const short INNER_BOND_INTEREST = 441;

        /// <summary>
        /// Key of the security decoded last: set to 0 when the packet carries an empty stock code,
        /// left unchanged when the code is not in DetailData.EmCodeToUnicode, and otherwise used
        /// for every field write in DecodingBody.
        /// </summary>
        public int Code;
        /// <summary>
        /// 解析报文体
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        protected override bool DecodingBody(BinaryReader br)
        {
            // The market byte is used only as the ReqMarketType argument to GetEmCode; it is not
            // stored.
            byte marketByte = br.ReadByte();
            // Four-byte C time value; CTimeToDateTimeInt turns it into the integer time that is
            // stored under FieldIndex.Time once the code is resolved.
            int ctime = br.ReadInt32();
            int time = DataPacket.CTimeToDateTimeInt(ctime);
            // The code takes a fixed seven ASCII bytes; shorter codes are padded with NUL, which
            // TrimEnd removes, so a field of NULs alone becomes an empty string.
            byte[] stockCodeByte = br.ReadBytes(7);
            string stockCode =Encoding.ASCII.GetString(stockCodeByte);
            stockCode = stockCode.TrimEnd('\0');
            // Empty code: Code is reset to 0 and decoding stops before the rest of the body is
            // read.
            if (string.IsNullOrEmpty(stockCode))
            {
                Code = 0;
                return false;
            }
            // GetEmCode combines market and code into the key used by DetailData.EmCodeToUnicode;
            // a null result or a key missing from the map ends decoding with false and leaves Code
            // at its previous value.
            string emStockCode = GetEmCode((ReqMarketType)marketByte, stockCode);
            if (emStockCode == null || !DetailData.EmCodeToUnicode.ContainsKey(emStockCode))
            {
                return false;
            }
            // From here on every write targets this code, and the time is the first field stored.
            Code = DetailData.EmCodeToUnicode[emStockCode];
            DllImportHelper.SetFieldData<int>(Code,
                    FieldIndex.Time,
                    time);
            // Ten bytes at offsets 12 to 21 are read and discarded, nine and then one more.
            br.ReadBytes(9);
            br.ReadByte();
            // Previous close is stored straight from the stream, before the four prices that
            // follow it.
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.PreClose,
                                    br.ReadSingle());
            // Open, high, low and now are kept in locals because the bond branches reuse them;
            // amount and volume are kept for the market-type switch, which decides how they are
            // stored. ReadUInt32 widens into long, so values above int.MaxValue survive and the
            // index branch can multiply by 100 without overflow: 4,294,967,295 times 100 still
            // fits.
            float open = br.ReadSingle();
            float high = br.ReadSingle();
            float low = br.ReadSingle();
            float now = br.ReadSingle();
            double amount = br.ReadDouble();
            long volume = br.ReadUInt32();
            // Open, high, low and now are written for every market type; bond types later copy
            // open, high and low into the BondNet fields as well.
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.Open,
                                    open);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.High,
                                    high);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.Low,
                                    low);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.Now,
                                    now);
            // Each depth level is a float price followed by an int volume, eight bytes; buy levels
            // 1-5 come first, then sell levels 1-5, and levels 6-10 arrive only after the ratio
            // block.
            float buyPrice1 = br.ReadSingle();
            int buyVolume1 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.BuyVolume1,
                                    buyVolume1);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice1,
                                    buyPrice1);
            // FindOldVolume gets true for buy levels and false for sell levels. A non-zero result
            // becomes the delta, new minus old: 500 now and 300 before gives BuyVolume1Delta 200,
            // and 250 now gives -50. A zero result skips the delta write for that level.
            int oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice1, true);
            if (oldvolume!=0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume1Delta,
                                        buyVolume1 - oldvolume);
            }
            
            // Levels 2 to 5 repeat the level-1 steps; the price must be read before the volume to
            // match the stream.
            float buyPrice2 = br.ReadSingle();
            int buyVolume2 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.BuyVolume2,
                                    buyVolume2);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice2,
                                    buyPrice2);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice2, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume2Delta,
                                        buyVolume2 - oldvolume);
            }
            float buyPrice3 = br.ReadSingle();
            int buyVolume3 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.BuyVolume3,
                                    buyVolume3);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice3,
                                    buyPrice3);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice3, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume3Delta,
                                        buyVolume3 - oldvolume);
            }
            float buyPrice4 = br.ReadSingle();
            int buyVolume4 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.BuyVolume4,
                                    buyVolume4);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice4,
                                    buyPrice4);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice4, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume4Delta,
                                        buyVolume4 - oldvolume);
            }
            float buyPrice5 = br.ReadSingle();
            int buyVolume5 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                        FieldIndex.BuyVolume5,
                        buyVolume5);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice5,
                                    buyPrice5);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice5, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume5Delta,
                                        buyVolume5 - oldvolume);
            }

            // Sell levels use the same steps with false passed to FindOldVolume, so old volumes
            // are looked up on the sell side.
            float sellPrice1 = br.ReadSingle();
            int sellVolume1 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume1,
                                    sellVolume1);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice1,
                                    sellPrice1);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice1, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume1Delta,
                                        sellVolume1 - oldvolume);
            }
            float sellPrice2 = br.ReadSingle();
            int sellVolume2 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume2,
                                    sellVolume2);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice2,
                                    sellPrice2);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice2, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume2Delta,
                                        sellVolume2 - oldvolume);
            }
            float sellPrice3 = br.ReadSingle();
            int sellVolume3 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume3,
                                    sellVolume3);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice3,
                                    sellPrice3);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice3, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume3Delta,
                                        sellVolume3 - oldvolume);
            }
            float sellPrice4 = br.ReadSingle();
            int sellVolume4 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume4,
                                    sellVolume4);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice4,
                                    sellPrice4);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice4, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume4Delta,
                                        sellVolume4 - oldvolume);
            }
            float sellPrice5 = br.ReadSingle();
            int sellVolume5 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume5,
                                    sellVolume5);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice5,
                                    sellPrice5);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice5, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume5Delta,
                                        sellVolume5 - oldvolume);
            }
            // Difference and DifferRange are stored as sent; for indexes CaculateIndexStaticData
            // later recomputes them when a latest price exists.
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.Difference,
                                    br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.DifferRange,
                                    br.ReadSingle());
            // Delta arrives scaled by 100 and is divided here: 250 on the wire is stored as 2.5.
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.Delta,
                                    br.ReadSingle() / 100);
            // One four-byte value between Delta and PE is read and discarded.
            br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.PE,
                                    br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.VolumeRatio,
                                    br.ReadSingle());
            // Evg5Volume, LastVolume, RedVolume and GreenVolume are four int32 values stored
            // without conversion.
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.Evg5Volume,
                                    br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.LastVolume,
                                    br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.RedVolume,
                                    br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.GreenVolume,
                                    br.ReadInt32());
            // Three four-byte values at offsets 174 to 185 are skipped before the two turnover
            // figures.
            br.ReadSingle();
            br.ReadSingle();
            br.ReadSingle();
            // Turnover3D and Turnover6D close the ratio block, which ends at offset 194.
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.Turnover3D,
                                    br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.Turnover6D,
                                    br.ReadSingle());

            // Buy levels 6-10 start at offset 194 and use the same price, volume and delta steps
            // as levels 1-5.
            float buyPrice6 = br.ReadSingle();
            int buyVolume6 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.BuyVolume6,
                                    buyVolume6);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice6,
                                    buyPrice6);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice6, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume6Delta,
                                        buyVolume6 - oldvolume);
            }
            float buyPrice7 = br.ReadSingle();
            int buyVolume7 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.BuyVolume7,
                                    buyVolume7);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice7,
                                    buyPrice7);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice7, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume7Delta,
                                        buyVolume7 - oldvolume);
            }
            float buyPrice8 = br.ReadSingle();
            int buyVolume8 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.BuyVolume8,
                                    buyVolume8);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice8,
                                    buyPrice8);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice8, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume8Delta,
                                        buyVolume8 - oldvolume);
            }
            float buyPrice9 = br.ReadSingle();
            int buyVolume9 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                FieldIndex.BuyVolume9,
                                buyVolume9);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice9,
                                    buyPrice9);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice9, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume9Delta,
                                        buyVolume9 - oldvolume);
            }
            float buyPrice10 = br.ReadSingle();
            int buyVolume10 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.BuyVolume10,
                                    buyVolume10);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BuyPrice10,
                                    buyPrice10);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, buyPrice10, true);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.BuyVolume10Delta,
                                        buyVolume10 - oldvolume);
            }

            // Sell levels 6-10 start at offset 234, and the last one ends the body at offset 274.
            float sellPrice6 = br.ReadSingle();
            int sellVolume6 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume6,
                                    sellVolume6);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice6,
                                    sellPrice6);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice6, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume6Delta,
                                        sellVolume6 - oldvolume);
            }
            float sellPrice7 = br.ReadSingle();
            int sellVolume7 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume7,
                                    sellVolume7);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice7,
                                    sellPrice7);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice7, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume7Delta,
                                        sellVolume7 - oldvolume);
            }
            float sellPrice8 = br.ReadSingle();
            int sellVolume8 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume8,
                                    sellVolume8);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice8,
                                    sellPrice8);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice8, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume8Delta,
                                        sellVolume8 - oldvolume);
            }
            float sellPrice9 = br.ReadSingle();
            int sellVolume9 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                FieldIndex.SellVolume9,
                                sellVolume9);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice9,
                                    sellPrice9);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice9, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume9Delta,
                                        sellVolume9 - oldvolume);
            }
            float sellPrice10 = br.ReadSingle();
            int sellVolume10 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code,
                                    FieldIndex.SellVolume10,
                                    sellVolume10);
            DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.SellPrice10,
                                    sellPrice10);
            oldvolume = ResStockDetailDataPacket.FindOldVolume(Code, sellPrice10, false);
            if (oldvolume != 0)
            {
                DllImportHelper.SetFieldData<int>(Code,
                                        FieldIndex.SellVolume10Delta,
                                        sellVolume10 - oldvolume);
            }
            // Assigned only in the bond branches, where it holds the raw value of field
            // INNER_BOND_INTEREST before it is combined with now.
            float bondNetNow = 0;
            // The market type comes from the field store for the resolved code, not from the
            // market byte read at the start.
            MarketType marketType = DllImportHelper.GetMarketType(Code);
            #region 特殊的证券类型处理
            // Amount and volume are stored only inside this switch, so each branch, default
            // included, has to write them itself.
            switch (marketType)
            {
                // Index volume is multiplied by 100 before storage, so 12345 becomes 1234500, and
                // amount and volume are also copied to IndexAmount and IndexVolume. No
                // AveragePrice is written for indexes.
                case MarketType.SHINDEX:
                case MarketType.SZINDEX:
                    {
                        DllImportHelper.SetFieldData<double>(Code,
                                        FieldIndex.Amount,
                                        amount);
                        DllImportHelper.SetFieldData<double>(Code,
                                        FieldIndex.IndexAmount,
                                        amount);
                        volume = volume * 100;
                        DllImportHelper.SetFieldData<long>(Code,
                                        FieldIndex.Volume,
                                        volume);
                        DllImportHelper.SetFieldData<long>(Code,
                                        FieldIndex.IndexVolume,
                                        volume);
                        // Runs after Now was written above, because it reads Now and Close back
                        // from the store to derive change ranges.
                        CaculateIndexStaticData(Code);
                        break;
                    }
                // Convertible bonds copy open, high and low unchanged into the BondNet fields,
                // store amount and volume as sent, and derive an average price.
                case MarketType.SHConvertBondLev1:
                case MarketType.SHConvertBondLev2:
                case MarketType.SZConvertBondLev1:
                case MarketType.SZConvertBondLev2:
                    //可转债处理： 增加净价数据
                    DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BondNetOpen,
                                    open);
                    DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BondNetHigh,
                                    high);
                    DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BondNetLow,
                                    low);
                    DllImportHelper.SetFieldData<double>(Code,
                                    FieldIndex.Amount,
                                    amount);
                    DllImportHelper.SetFieldData<long>(Code,
                                    FieldIndex.Volume,
                                    volume);
                    // Average price is amount over volume, computed only when both are non-zero so
                    // the division is defined: 1,000,000 over 8,000 gives 125. The double result
                    // is narrowed to float.
                    if (!DllImportHelper.EqualZero(amount) && volume != 0)
                    {
                        DllImportHelper.SetFieldData<float>(Code, 
                                FieldIndex.AveragePrice,
                                Convert.ToSingle(amount / volume));
                    }
                    // BondNetNow is now minus this stored value: now 105.3 and 1.2 give 104.1.
                    // When now is zero neither BondFullNow nor BondNetNow is written.
                    bondNetNow = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)INNER_BOND_INTEREST);
                    if (!DllImportHelper.EqualZero(now))
                    {
                        DllImportHelper.SetFieldData<float>(Code,
                                FieldIndex.BondFullNow,
                                now);
                        DllImportHelper.SetFieldData<float>(Code,
                                FieldIndex.BondNetNow,
                                now - bondNetNow);
                    }
                    // Passes all twenty stored YTM levels to SetBondYtm with the flag true.
                    SetConvertBondField(Code);
                    break;
                // Non-convertible bonds follow the convertible steps except that the stored value
                // is added to now.
                case MarketType.SHNonConvertBondLev1:
                case MarketType.SHNonConvertBondLev2:
                case MarketType.SZNonConvertBondLev1:
                case MarketType.SZNonConvertBondLev2:
                    DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BondNetOpen,
                                    open);
                    DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BondNetHigh,
                                    high);
                    DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.BondNetLow,
                                    low);

                    DllImportHelper.SetFieldData<double>(Code,
                                        FieldIndex.Amount,
                                        amount);
                    DllImportHelper.SetFieldData<long>(Code,
                                        FieldIndex.Volume,
                                        volume);
                    // Same guard and formula for average price as the convertible branch.
                    if (!DllImportHelper.EqualZero(amount) && volume != 0)
                    {
                        DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.AveragePrice,
                                    Convert.ToSingle(amount / volume));
                    }
                    // Here BondNetNow is now plus the stored value: now 100.5 and 0.8 give 101.3.
                    bondNetNow = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)INNER_BOND_INTEREST);
                    if (!DllImportHelper.EqualZero(now))
                    {
                        DllImportHelper.SetFieldData<float>(Code,
                                                        FieldIndex.BondFullNow,
                                                        now);
                        DllImportHelper.SetFieldData<float>(Code,
                                                        FieldIndex.BondNetNow,
                                                        now + bondNetNow);
                    }
                    // Same YTM pass as for convertibles, with the flag false.
                    SetNonConvertBondField(Code);
                    break;
                // A and B shares of both exchanges and both levels, plus TB_OLD and TB_NEW, store
                // amount, volume and average price, then derive valuation and 52-week fields.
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
                    DllImportHelper.SetFieldData<double>(Code,
                                FieldIndex.Amount,
                                amount);
                    DllImportHelper.SetFieldData<long>(Code,
                                    FieldIndex.Volume,
                                    volume);
                    if (!DllImportHelper.EqualZero(amount) && volume != 0)
                    {
                        DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.AveragePrice,
                                    Convert.ToSingle(amount / volume));
                    }
                    // Runs last in this branch because it reads Now back from the store.
                    SetStockDetailPacket(Code);
                    break;
                // Any other market type stores only amount, volume and average price, with no
                // derived fields.
                default:
                    DllImportHelper.SetFieldData<double>(Code,
                                                        FieldIndex.Amount,
                                                        amount);
                    DllImportHelper.SetFieldData<long>(Code,
                                                        FieldIndex.Volume,
                                                        volume);
                    if (!DllImportHelper.EqualZero(amount) && volume != 0)
                    {
                        DllImportHelper.SetFieldData<float>(Code,
                                    FieldIndex.AveragePrice,
                                    Convert.ToSingle(amount / volume));
                    }
                    break;
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Derives total and float market value, PETTM, PB and the 52-week high and low from fields
        /// already in the store, then calls SetLimitedPrice. Now is the price used, with Close as
        /// the fallback when Now is zero.
        /// </summary>
        private void SetStockDetailPacket(int code)
        {

            double zsz = 0;     //总市值
            double ltsz = 0;    //流通市值

            float closePrice = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Now);
            if (IsEqualZero(closePrice))
            {
                // If Close is zero as well, the price stays 0 and the ratios below, when written,
                // come out as 0.
                closePrice = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Close);
            }

            //计算总市值
            double tltsz = DllImportHelper.GetFieldDataDouble(code, FieldIndex.ZGB);
            // Total market value is ZGB times the price: ZGB 1,000,000 at 12.5 gives 12,500,000;
            // it stays 0 when ZGB is zero.
            if (!IsEqualZero(tltsz))
            {
                zsz = tltsz * closePrice;
            }
            //分个股 基金 和B股讨论
            MarketType marketType = DllImportHelper.GetMarketType(code);
            // Float market value uses LTAG for A shares and the listed bond and fund types, LTBG
            // for B shares, and LTAG again for every other type, TB_OLD and TB_NEW included; it
            // stays 0 when the chosen share count is zero.
            switch (marketType)
            {
                case MarketType.SHALev1:
                case MarketType.SHALev2:
                case MarketType.SZALev1:
                case MarketType.SZALev2:
                case MarketType.SHConvertBondLev1:
                case MarketType.SHNonConvertBondLev1:
                case MarketType.SHFundLev1:
                case MarketType.SZFundLev1:
                    {
                        double ltag = DllImportHelper.GetFieldDataDouble(code, FieldIndex.LTAG);
                        // LTAG 800,000 at price 12.5 gives LTSZ 10,000,000.
                        if (!IsEqualZero(ltag))
                        {
                            ltsz = ltag * closePrice;
                        }
                    }
                    break;
                case MarketType.SHBLev1:
                case MarketType.SHBLev2:
                case MarketType.SZBLev1:
                case MarketType.SZBLev2:
                    {
                        // B shares multiply LTBG by the same price.
                        double ltbg = DllImportHelper.GetFieldDataDouble(code, FieldIndex.LTBG);
                        if (!IsEqualZero(ltbg))
                        {
                            ltsz = ltbg * closePrice;
                        }
                    }
                    break;
                default:
                    double ltag2 = DllImportHelper.GetFieldDataDouble(code, FieldIndex.LTAG);
                    if (!IsEqualZero(ltag2))
                    {
                        ltsz = ltag2 * closePrice;
                    }
                    break;

            }

            // PETTM is price over ZJZSL, written only when ZJZSL is non-zero: 12.5 over 0.5 gives
            // 25.
            double totalZJZSL = DllImportHelper.GetFieldDataDouble(code, FieldIndex.ZJZSL);
            if (!IsEqualZero(totalZJZSL))
            {
                float petttm = Convert.ToSingle(closePrice / totalZJZSL);
                DllImportHelper.SetFieldData<float>(code, 
                        FieldIndex.PETTM, 
                        petttm);
            }

            // PB is price over MGJZ, written only when MGJZ is non-zero: 12.5 over 5 gives 2.5.
            double MGJZ = DllImportHelper.GetFieldDataDouble(code, FieldIndex.MGJZ);
            float pb = 0;
            if (!IsEqualZero(MGJZ))
            {
                pb = Convert.ToSingle(closePrice / MGJZ);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.PB, pb);
            }
            // ZSZ and LTSZ are written on every call, so a zero share count stores 0 instead of
            // skipping the write.
            DllImportHelper.SetFieldData<double>(code, FieldIndex.ZSZ, zsz);
            DllImportHelper.SetFieldData<double>(code, FieldIndex.LTSZ, ltsz);
            float highw52En = 0;
            float lowW52En = 0;
            float lowW52 = 0;
            float highW52 = 0;
            float pre_close = 0;
            // NHIGH/NLOW and HIGHW52EN/LOWW52EN are two sources for the 52-week range, merged into
            // HighW52 and LowW52 below.
            highW52 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.NHIGH);
            lowW52 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.NLOW);
            highw52En = DllImportHelper.GetFieldDataSingle(code, FieldIndex.HIGHW52EN);
            lowW52En = DllImportHelper.GetFieldDataSingle(code, FieldIndex.LOWW52EN);
            pre_close = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Close);
            // A zero NLOW is replaced by Close before merging.
            if (IsEqualZero(lowW52))
            {
                lowW52 = pre_close;
            }
            // The merge keeps the non-zero source when only one is non-zero and the smaller
            // otherwise: NLOW 0, Close 8.2 and LOWW52EN 7.9 give 7.9; NLOW 0, Close 0 and LOWW52EN
            // 7.9 take this first branch and give 7.9; both zero gives 0.
            if (IsEqualZero(lowW52) && !IsEqualZero(lowW52En))
            {
                DllImportHelper.SetFieldData<float>(code, 
                        FieldIndex.LowW52, 
                        lowW52En);
            }
            else if (!IsEqualZero(lowW52) && IsEqualZero(lowW52En))
            {
                DllImportHelper.SetFieldData<float>(code, 
                        FieldIndex.LowW52, 
                        lowW52);
            }
            else
            {
                DllImportHelper.SetFieldData<float>(code, 
                        FieldIndex.LowW52, 
                        Math.Min(lowW52, lowW52En));
            }
            // High is a plain maximum with no zero handling, since a zero source cannot exceed a
            // positive one.
            DllImportHelper.SetFieldData<float>(code, 
                        FieldIndex.HighW52, 
                        Math.Max(highW52, highw52En));

            //涨跌停价
            SetLimitedPrice(code);
        }

        /// <summary>
        /// Reads each stored convertible-bond YTM level, BondBuyPriceYtm1-10 and
        /// BondSellPriceYtm1-10, and passes it to SetBondYtm with the matching BuyPriceYtm or
        /// SellPriceYtm target and the flag true. The zero initialisers are overwritten before use.
        /// </summary>
        private void SetConvertBondField(int code)
        {
            float buyPriceYtm1 = 0;
            float buyPriceYtm2 = 0;
            float buyPriceYtm3 = 0;
            float buyPriceYtm4 = 0;
            float buyPriceYtm5 = 0;
            float buyPriceYtm6 = 0;
            float buyPriceYtm7 = 0;
            float buyPriceYtm8 = 0;
            float buyPriceYtm9 = 0;
            float buyPriceYtm10 = 0;

            float sellPriceYtm1 = 0;
            float sellPriceYtm2 = 0;
            float sellPriceYtm3 = 0;
            float sellPriceYtm4 = 0;
            float sellPriceYtm5 = 0;
            float sellPriceYtm6 = 0;
            float sellPriceYtm7 = 0;
            float sellPriceYtm8 = 0;
            float sellPriceYtm9 = 0;
            float sellPriceYtm10 = 0;

            buyPriceYtm1 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm1);
            buyPriceYtm2 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm2);
            buyPriceYtm3 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm3);
            buyPriceYtm4 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm4);
            buyPriceYtm5 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm5);
            buyPriceYtm6 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm6);
            buyPriceYtm7 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm7);
            buyPriceYtm8 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm8);
            buyPriceYtm9 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm9);
            buyPriceYtm10 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm10);

            sellPriceYtm1 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm1);
            sellPriceYtm2 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm2);
            sellPriceYtm3 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm3);
            sellPriceYtm4 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm4);
            sellPriceYtm5 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm5);
            sellPriceYtm6 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm6);
            sellPriceYtm7 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm7);
            sellPriceYtm8 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm8);
            sellPriceYtm9 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm9);
            sellPriceYtm10 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm10);

            SetBondYtm(buyPriceYtm1, code, FieldIndex.BuyPriceYtm1, true);
            SetBondYtm(buyPriceYtm2, code, FieldIndex.BuyPriceYtm2, true);
            SetBondYtm(buyPriceYtm3, code, FieldIndex.BuyPriceYtm3, true);
            SetBondYtm(buyPriceYtm4, code, FieldIndex.BuyPriceYtm4, true);
            SetBondYtm(buyPriceYtm5, code, FieldIndex.BuyPriceYtm5, true);
            SetBondYtm(buyPriceYtm6, code, FieldIndex.BuyPriceYtm6, true);
            SetBondYtm(buyPriceYtm7, code, FieldIndex.BuyPriceYtm7, true);
            SetBondYtm(buyPriceYtm8, code, FieldIndex.BuyPriceYtm8, true);
            SetBondYtm(buyPriceYtm9, code, FieldIndex.BuyPriceYtm9, true);
            SetBondYtm(buyPriceYtm10, code, FieldIndex.BuyPriceYtm10, true);

            // The sell-side calls pass true as well, so the flag follows the bond kind, not the
            // book side.
            SetBondYtm(sellPriceYtm1, code, FieldIndex.SellPriceYtm1, true);
            SetBondYtm(sellPriceYtm2, code, FieldIndex.SellPriceYtm2, true);
            SetBondYtm(sellPriceYtm3, code, FieldIndex.SellPriceYtm3, true);
            SetBondYtm(sellPriceYtm4, code, FieldIndex.SellPriceYtm4, true);
            SetBondYtm(sellPriceYtm5, code, FieldIndex.SellPriceYtm5, true);
            SetBondYtm(sellPriceYtm6, code, FieldIndex.SellPriceYtm6, true);
            SetBondYtm(sellPriceYtm7, code, FieldIndex.SellPriceYtm7, true);
            SetBondYtm(sellPriceYtm8, code, FieldIndex.SellPriceYtm8, true);
            SetBondYtm(sellPriceYtm9, code, FieldIndex.SellPriceYtm9, true);
            SetBondYtm(sellPriceYtm10, code, FieldIndex.SellPriceYtm10, true);
        }

        /// <summary>
        /// Same steps as SetConvertBondField for non-convertible bonds, reading the same
        /// BondBuyPriceYtm and BondSellPriceYtm source fields but passing false to SetBondYtm for
        /// every level.
        /// </summary>
        private void SetNonConvertBondField(int code)
        {
            float buyPriceYtm1 = 0;
            float buyPriceYtm2 = 0;
            float buyPriceYtm3 = 0;
            float buyPriceYtm4 = 0;
            float buyPriceYtm5 = 0;
            float buyPriceYtm6 = 0;
            float buyPriceYtm7 = 0;
            float buyPriceYtm8 = 0;
            float buyPriceYtm9 = 0;
            float buyPriceYtm10 = 0;

            float sellPriceYtm1 = 0;
            float sellPriceYtm2 = 0;
            float sellPriceYtm3 = 0;
            float sellPriceYtm4 = 0;
            float sellPriceYtm5 = 0;
            float sellPriceYtm6 = 0;
            float sellPriceYtm7 = 0;
            float sellPriceYtm8 = 0;
            float sellPriceYtm9 = 0;
            float sellPriceYtm10 = 0;

            buyPriceYtm1 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm1);
            buyPriceYtm2 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm2);
            buyPriceYtm3 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm3);
            buyPriceYtm4 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm4);
            buyPriceYtm5 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm5);
            buyPriceYtm6 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm6);
            buyPriceYtm7 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm7);
            buyPriceYtm8 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm8);
            buyPriceYtm9 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm9);
            buyPriceYtm10 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondBuyPriceYtm10);

            sellPriceYtm1 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm1);
            sellPriceYtm2 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm2);
            sellPriceYtm3 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm3);
            sellPriceYtm4 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm4);
            sellPriceYtm5 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm5);
            sellPriceYtm6 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm6);
            sellPriceYtm7 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm7);
            sellPriceYtm8 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm8);
            sellPriceYtm9 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm9);
            sellPriceYtm10 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.BondSellPriceYtm10);

            // Only the final flag differs from SetConvertBondField.
            SetBondYtm(buyPriceYtm1, code, FieldIndex.BuyPriceYtm1, false);
            SetBondYtm(buyPriceYtm2, code, FieldIndex.BuyPriceYtm2, false);
            SetBondYtm(buyPriceYtm3, code, FieldIndex.BuyPriceYtm3, false);
            SetBondYtm(buyPriceYtm4, code, FieldIndex.BuyPriceYtm4, false);
            SetBondYtm(buyPriceYtm5, code, FieldIndex.BuyPriceYtm5, false);
            SetBondYtm(buyPriceYtm6, code, FieldIndex.BuyPriceYtm6, false);
            SetBondYtm(buyPriceYtm7, code, FieldIndex.BuyPriceYtm7, false);
            SetBondYtm(buyPriceYtm8, code, FieldIndex.BuyPriceYtm8, false);
            SetBondYtm(buyPriceYtm9, code, FieldIndex.BuyPriceYtm9, false);
            SetBondYtm(buyPriceYtm10, code, FieldIndex.BuyPriceYtm10, false);

            SetBondYtm(sellPriceYtm1, code, FieldIndex.SellPriceYtm1, false);
            SetBondYtm(sellPriceYtm2, code, FieldIndex.SellPriceYtm2, false);
            SetBondYtm(sellPriceYtm3, code, FieldIndex.SellPriceYtm3, false);
            SetBondYtm(sellPriceYtm4, code, FieldIndex.SellPriceYtm4, false);
            SetBondYtm(sellPriceYtm5, code, FieldIndex.SellPriceYtm5, false);
            SetBondYtm(sellPriceYtm6, code, FieldIndex.SellPriceYtm6, false);
            SetBondYtm(sellPriceYtm7, code, FieldIndex.SellPriceYtm7, false);
            SetBondYtm(sellPriceYtm8, code, FieldIndex.SellPriceYtm8, false);
            SetBondYtm(sellPriceYtm9, code, FieldIndex.SellPriceYtm9, false);
            SetBondYtm(sellPriceYtm10, code, FieldIndex.SellPriceYtm10, false);
        }


        /// <summary>
        /// Derives index change fields from the stored latest price and historical closes, then
        /// merges the two 52-week sources. It is private and called only from DecodingBody for
        /// SHINDEX and SZINDEX, after Now has been written.
        /// </summary>
        private void CaculateIndexStaticData(int code)
        {
            float close = 0;
            float close5d = 0;
            float close20d = 0;
            float close60d = 0;
            float closeYear = 0;
            float loww52 = 0;
            float highw52 = 0;
            float lowW52En = 0;
            float highW52En = 0;

            // Close is the base for today's change and the fallback price when Now is zero.
            close = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Close);
            close5d = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Close5D);
            close20d = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Close20D);
            close60d = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Close60D);
            closeYear = DllImportHelper.GetFieldDataSingle(code, FieldIndex.CloseY);
            highW52En = DllImportHelper.GetFieldDataSingle(code, FieldIndex.HIGHW52EN);
            lowW52En = DllImportHelper.GetFieldDataSingle(code, FieldIndex.LOWW52EN);
            highw52 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.NHIGH);
            loww52 = DllImportHelper.GetFieldDataSingle(code, FieldIndex.NLOW);

            float now = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Now);
            // With a latest price, Difference and DifferRange are recomputed, replacing the values
            // DecodingBody stored from the stream; the range is a fraction, so now 3050 and close
            // 3000 give 50 and 0.016667.
            if (!IsEqualZero(now))
            {
                DllImportHelper.SetFieldData<float>(code, FieldIndex.Difference, now - close);
                if (!IsEqualZero(close))
                {
                    DllImportHelper.SetFieldData<float>(code, FieldIndex.DifferRange, (now - close) / close);
                }
            }
            else
            {
                // Without a latest price, DifferRange, Delta and Difference are each set to 0 only
                // when NStatus, StockGain and YDClose respectively are non-zero.
                float newStatus = DllImportHelper.GetFieldDataSingle(code, FieldIndex.NStatus);
                if (!IsEqualZero(newStatus))
                {
                    DllImportHelper.SetFieldData<int>(code, FieldIndex.DifferRange, 0);
                }
                float stockGain = DllImportHelper.GetFieldDataSingle(code, FieldIndex.StockGain);
                if (!IsEqualZero(stockGain))
                {
                    DllImportHelper.SetFieldData<int>(code, FieldIndex.Delta, 0);
                }
                float lastPrice = DllImportHelper.GetFieldDataSingle(code, FieldIndex.YDClose);
                if (!IsEqualZero(lastPrice))
                {
                    DllImportHelper.SetFieldData<int>(code, FieldIndex.Difference, 0);
                }
                // Falling back to Close makes the multi-period ranges below measure from Close
                // when the index has not traded.
                now = close;
            }
            // An exact zero test rather than IsEqualZero; the ranges are skipped when the price
            // used is exactly zero, for example when Now and Close are both zero.
            if (now != 0)
            {
                if (!IsEqualZero(close5d))
                {
                    // Each range is skipped when its base close is zero: now 3000 and Close5D 2950
                    // give DifferRange5D 0.01695; YTD uses CloseY.
                    DllImportHelper.SetFieldData<float>(code, FieldIndex.DifferRange5D, (now - close5d) / close5d);
                }
                if (!IsEqualZero(close20d))
                {
                    DllImportHelper.SetFieldData<float>(code, FieldIndex.DifferRange20D, (now - close20d) / close20d);
                }
                if (!IsEqualZero(close60d))
                {
                    DllImportHelper.SetFieldData<float>(code, FieldIndex.DifferRange60D, (now - close60d) / close60d);
                }
                if (!IsEqualZero(closeYear))
                {
                    DllImportHelper.SetFieldData<float>(code, FieldIndex.DifferRangeYTD, (now - closeYear) / closeYear);
                }
            }
            // HighW52 is written before the low so the early returns below cannot skip it.
            DllImportHelper.SetFieldData<float>(code, FieldIndex.HighW52, Math.Max(highw52, highW52En));

            //最低价优化：如果最低价*是0， 说明指数没有最低价就用昨收替代， 
            if (IsEqualZero(loww52))
            {
                loww52 = close;
            }
            // Same merge as in SetStockDetailPacket, written with early returns: a lone non-zero
            // source wins, otherwise the minimum is stored, which is 0 when both are zero.
            if (IsEqualZero(loww52) && !IsEqualZero(lowW52En))
            {
                DllImportHelper.SetFieldData<float>(code, FieldIndex.LowW52, lowW52En);
                return;
            }
            if (!IsEqualZero(loww52) && IsEqualZero(lowW52En))
            {
                DllImportHelper.SetFieldData<float>(code, FieldIndex.LowW52, loww52);
                return;
            }
            DllImportHelper.SetFieldData<float>(code, FieldIndex.LowW52, Math.Min(loww52, lowW52En));

        }

    }
}
