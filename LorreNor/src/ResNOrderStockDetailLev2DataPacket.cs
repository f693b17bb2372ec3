/*
 * Decodes a level-2 quote response whose compressed records carry a stock's full quote: prices,
 * amount and volume, 20 buy and 20 sell levels, and order statistics. Records are unpacked with
 * DataPacket.UncompressQuoteRecNew using a handle that the header's type byte creates (1), reuses
 * (0) or frees (2) in DetailData.MsgIdIntPtrsNOrder. Most quote fields go straight into the
 * per-code field store through DllImportHelper.SetFieldData, while the order levels and statistics
 * go into StockOrderDetailDataRec entries. After all records are read, SetStockDetailPacket reads
 * stored fields back and derives market values, ratios, 52-week extremes, change, turnover and
 * bond yield fields, so it relies on the decode having written Now and PreClose first.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;



namespace LorreNor
{
    public class ResNOrderStockDetailLev2DataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// These lists start empty in the constructor and DecodingBody appends to them without
        /// clearing, so they accumulate across calls on one instance.
        /// </summary>
        public List<StockOrderDetailDataRec> OrderDetailData;
        public List<int> Codes;

        public ResNOrderStockDetailLev2DataPacket()
            : base()
        {
            this.OrderDetailData = new List<StockOrderDetailDataRec>(0);
            this.Codes = new List<int>(0);
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            // The outer try turns any read failure, such as a truncated body, into a logged
            // message and a false result.
            try
            {
                UInt32 msgId = br.ReadUInt32();
                byte PacketType = br.ReadByte();
                // The count is a byte, so at most 255 records follow.
                byte nQuoteRec = br.ReadByte();

                IntPtr iReqs = IntPtr.Zero;
                if (PacketType == 1)
                {
                    // Type 1 stores a new handle under the message id, replacing any entry already
                    // stored for that id.
                    DetailData.MsgIdIntPtrsNOrder[msgId] = DataPacket.CreateInstance();
                    iReqs = DetailData.MsgIdIntPtrsNOrder[msgId];
                }
                else if (PacketType == 2)
                {
                    if (DetailData.MsgIdIntPtrsNOrder.ContainsKey(msgId))
                    {
                        DataPacket.FreeInstance(DetailData.MsgIdIntPtrsNOrder[msgId]);
                        DetailData.MsgIdIntPtrsNOrder.Remove(msgId);
                    }
                    // A type 2 packet only releases the handle and reports false.
                    return false;
                }
                else if (PacketType == 0)
                {
                    if (DetailData.MsgIdIntPtrsNOrder.ContainsKey(msgId))
                    {
                        iReqs = DetailData.MsgIdIntPtrsNOrder[msgId];
                    }
                }

                // A zero count, an unrecognised type, or a type 0 id with no stored handle stops
                // decoding here.
                if (nQuoteRec <= 0 || iReqs == IntPtr.Zero)
                {
                    return false;
                }

                for (int i = 0; i < nQuoteRec; i++)
                {
                    StockOrderDetailDataRec sqOrderRec = new StockOrderDetailDataRec();

                    // The 4-byte record id is skipped; here the stock is identified from the
                    // market and code inside the decoded data instead.
                    br.ReadUInt32();
                    int QuoteLen = br.ReadInt32();
                    byte[] dataBytes = br.ReadBytes(QuoteLen);
                    // The decoded length comes back in the first element of this one-element
                    // array, which starts at the buffer's 10240-byte capacity.
                    byte[] dataBytesTmp = new byte[10240];
                    int[] dataBytesTmpLen = new int[1]{10240};
                    int iRet = DataPacket.UncompressQuoteRecNew(iReqs, dataBytes, dataBytes.Length, dataBytesTmp, dataBytesTmpLen);

                    // When decompression fails, nothing is parsed but the empty record is still
                    // appended below.
                    if (iRet == 0)
                    {
                        using (MemoryStream ms = new MemoryStream(dataBytesTmp, 0, dataBytesTmpLen[0]))
                        {
                            using (BinaryReader br2 = new BinaryReader(ms))
                            {
                                // This inner catch logs a parse error and keeps the record with
                                // whatever was read before it, so one bad record does not stop the
                                // loop.
                                try
                                {
                                    // The decoded layout opens with 4 skipped bytes, a market
                                    // byte, a time value converted by CTimeToDateTimeInt, and a
                                    // 7-byte ASCII code padded with NULs.
                                    br2.ReadBytes(4);
                                    byte market = br2.ReadByte();
                                    int CTime = br2.ReadInt32();
                                    int iDateTime = DataPacket.CTimeToDateTimeInt(CTime);
                                    byte[] StockCodeBytes = br2.ReadBytes(7);
                                    String StockCode = System.Text.Encoding.ASCII.GetString(StockCodeBytes);
                                    StockCode = StockCode.TrimEnd('\0');

                                    // An empty code, or one that GetEmCode or EmCodeToUnicode
                                    // cannot map, returns false from the whole decode, so
                                    // SetStockDetailPacket is not run for records already read.
                                    if (string.IsNullOrEmpty(StockCode))
                                    {
                                        return false;
                                    }

                                    // The market byte is cast to ReqMarketType to build the lookup
                                    // key together with the trimmed code.
                                    string EmCodeOne = DataPacket.GetEmCode((ReqMarketType)market, StockCode);
                                    if (EmCodeOne == null ||!DetailData.EmCodeToUnicode.ContainsKey(EmCodeOne))
                                    {
                                        return false;
                                    }
                                    sqOrderRec.Code = DetailData.EmCodeToUnicode[EmCodeOne];
                                    // The code enters Codes before any field is written, so it
                                    // stays listed even if a later read in this record fails.
                                    Codes.Add(sqOrderRec.Code);
                                    DllImportHelper.SetFieldData<Int32>(sqOrderRec.Code, FieldIndex.Time, iDateTime);

                                    // One byte between the code and the prices is skipped.
                                    br2.ReadByte();

                                    // Five floats follow in order: previous close, open, high, low
                                    // and current price.
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.PreClose, br2.ReadSingle());
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.Open, br2.ReadSingle());
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.High, br2.ReadSingle());
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.Low, br2.ReadSingle());
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.Now, br2.ReadSingle());
                                    Double iAmount = br2.ReadDouble();
                                    // The same amount goes to both Amount and IndexAmount, and
                                    // below the same volume goes to both Volume and IndexVolume.
                                    DllImportHelper.SetFieldData<Double>(sqOrderRec.Code, FieldIndex.Amount, iAmount);

                                    DllImportHelper.SetFieldData<Double>(sqOrderRec.Code, FieldIndex.IndexAmount, iAmount);
                                    Int64 iVolume = br2.ReadInt64();
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.Volume, iVolume);
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.IndexVolume, iVolume);

                                    OneOrderDetail detailTmp;
                                    // All 20 buy and 20 sell level objects are created first
                                    // because the wire stores levels column by column: 20 buy
                                    // prices, then 20 buy volumes, order numbers and flags, then
                                    // the same four blocks for sell.
                                    for (int j = 0; j < 20; j++)
                                    {
                                        detailTmp = new OneOrderDetail();
                                        sqOrderRec.BuyDetail.Add(detailTmp);

                                        detailTmp = new OneOrderDetail();
                                        sqOrderRec.SellDetail.Add(detailTmp);
                                    }

                                    for (int j = 0; j < 20; j++)
                                    {
                                        sqOrderRec.BuyDetail[j].Price = br2.ReadSingle();
                                    }

                                    for (int j = 0; j < 20; j++)
                                    {
                                        sqOrderRec.BuyDetail[j].Volume = br2.ReadInt64();
                                    }

                                    for (int j = 0; j < 20; j++)
                                    {
                                        sqOrderRec.BuyDetail[j].OrderNum = br2.ReadInt32();
                                    }

                                    for (int j = 0; j < 20; j++)
                                    {
                                        sqOrderRec.BuyDetail[j].Flag = br2.ReadByte();
                                    }

                                    for (int j = 0; j < 20; j++)
                                    {
                                        sqOrderRec.SellDetail[j].Price = br2.ReadSingle();
                                    }

                                    for (int j = 0; j < 20; j++)
                                    {
                                        sqOrderRec.SellDetail[j].Volume = br2.ReadInt64();
                                    }

                                    for (int j = 0; j < 20; j++)
                                    {
                                        sqOrderRec.SellDetail[j].OrderNum = br2.ReadInt32();
                                    }

                                    for (int j = 0; j < 20; j++)
                                    {
                                        sqOrderRec.SellDetail[j].Flag = br2.ReadByte();
                                    }

                                    // After the levels come the trade flag, volume, open interest
                                    // and settlement fields, each written straight to the store.
                                    DllImportHelper.SetFieldData<Byte>(sqOrderRec.Code, FieldIndex.BSFlag, br2.ReadByte());
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.LastVolume, br2.ReadInt64());
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.RedVolume, br2.ReadInt64());
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.GreenVolume, br2.ReadInt64());
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.PreOpenInterest, br2.ReadInt64());
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.PreSettlementPrice, br2.ReadSingle());
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.CurOI, br2.ReadInt64());
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.OpenInterest, br2.ReadInt64());
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.SettlementPrice, br2.ReadSingle());
                                    // The wire's volume ratio is kept only when the recomputed
                                    // expected volume is zero.
                                    Single fVolumeRatio = br2.ReadSingle();

                                    Int64 fVolumeAvgDay5 = br2.ReadInt64();
                                    // The five-day average is scaled by GetPointFromTime over 241;
                                    // for example an average of 241000 at point 120 gives 120000,
                                    // and a current volume of 60000 then gives a ratio of 0.5.
                                    float VolumeAvgNow = fVolumeAvgDay5 * (float)TimeUtilities.GetPointFromTime(sqOrderRec.Code)
                                        / 241;

                                    if (VolumeAvgNow != 0)
                                    {
                                        fVolumeRatio = iVolume / VolumeAvgNow;
                                    }

                                    // VolumeAvgDay5 is stored as read, while VolumeRatio holds
                                    // either the recomputed or the wire value.
                                    DllImportHelper.SetFieldData<Int64>(sqOrderRec.Code, FieldIndex.VolumeAvgDay5, fVolumeAvgDay5);
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.VolumeRatio, fVolumeRatio);

                                    // The buy and sell order statistics stay on the record rather
                                    // than in the field store.
                                    sqOrderRec.BuyAvgPrice = br2.ReadSingle();
                                    sqOrderRec.BuyVolume = br2.ReadInt64();
                                    sqOrderRec.BuyOrderCount = br2.ReadInt16();
                                    sqOrderRec.BuyBiShu = br2.ReadInt32();
                                    sqOrderRec.SellAvgPrice = br2.ReadSingle();
                                    sqOrderRec.SellVolume = br2.ReadInt64();
                                    sqOrderRec.SellOrderCount = br2.ReadInt16();
                                    sqOrderRec.SellBiShu = br2.ReadInt32();

                                    // Amount over volume, left at 0 when either is 0; for example
                                    // 1000000 over 50000 gives 20.
                                    float avgPrice = 0;
                                    //此为均价，对于一秒钟内的多笔成交没法反映
                                    if (iAmount != 0 && iVolume != 0)
                                    {
                                        avgPrice = Convert.ToSingle(iAmount * 1.0 / iVolume);
                                    }
                                    DllImportHelper.SetFieldData<Single>(sqOrderRec.Code, FieldIndex.AveragePrice, avgPrice);
                                }
                                catch (Exception e)
                                {
                                    LogUtilities.LogMessage(e.Message);
                                }
                            }
                        }
                    }
                    // Every iteration appends a record, even when decompression or parsing failed.
                    OrderDetailData.Add(sqOrderRec);
                }

                // Derived fields are computed only when every record was read without an early
                // return.
                SetStockDetailPacket(this);
            }
            catch(Exception e)
            {
                // Any exception outside the inner catch, including one from SetStockDetailPacket,
                // is logged and makes the call return false.
                LogUtilities.LogMessage(e.Message);
                return(false);
            }

            return true;
            
        }

        /// <summary>
        /// Derives valuation and price-change fields for each record's code from values already in
        /// the field store and writes the results back, so results depend on whatever the store
        /// holds for that code, not only on this packet.
        /// </summary>
        private void SetStockDetailPacket(ResNOrderStockDetailLev2DataPacket dataPacket)
        {
            // OrderDetailData is set in the constructor, so this guard matters only if the public
            // field is reassigned to null.
            if (dataPacket.OrderDetailData == null)
                return;
            foreach (StockOrderDetailDataRec realItem in dataPacket.OrderDetailData)
            {
                double ZSZ = 0;// 总市值
                double LTSZ = 0;// 流通市值
                double EPSTTM = 0;//每股收益TTM
                double MGJZC = 0;//每股净资产
                double TotalVolume = 0;// 总股本

                int iCode = realItem.Code;
                // Price falls back to the previous close when the current price is zero, so values
                // can still be derived before the first trade.
                float price = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.Now);
                if (RealTimeDataPacket.IsEqualZero(price))
                {
                    price = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.PreClose);
                }
                // Total market value is TotalEquity times price and stays 0 when TotalEquity is
                // zero.
                double TotalEquity = DllImportHelper.GetFieldDataDouble(iCode, FieldIndex.TotalEquity);
                if (!RealTimeDataPacket.IsEqualZero(TotalEquity))
                {
                    ZSZ = TotalEquity * price;
                }
                MarketType mType = DllImportHelper.GetMarketType(iCode);
                // The share count for float value and turnover comes from BTotalVolume for the
                // four SH/SZ B market types and from TotalVolume for every other type; it stays 0
                // when the chosen field is zero.
                switch (mType)
                {
                    case MarketType.SHBLev1:
                    case MarketType.SHBLev2:
                    case MarketType.SZBLev1:
                    case MarketType.SZBLev2:
                        {
                            double BTotalVolume = DllImportHelper.GetFieldDataDouble(iCode, FieldIndex.BTotalVolume);
                            if (!RealTimeDataPacket.IsEqualZero(BTotalVolume))
                            {
                                TotalVolume = BTotalVolume;
                            }
                        }
                        break;
                    default:
                        {
                            double AFreeFloatEquity = DllImportHelper.GetFieldDataDouble(iCode, FieldIndex.TotalVolume);
                            if (!RealTimeDataPacket.IsEqualZero(AFreeFloatEquity))
                            {
                                TotalVolume = AFreeFloatEquity;
                            }
                        }
                        break;
                }
                // For example 1000000 shares at a price of 12.5 gives 12500000.
                LTSZ = TotalVolume * price;
                double netEarnings = DllImportHelper.GetFieldDataDouble(iCode, FieldIndex.NetEarnings);
                if (!RealTimeDataPacket.IsEqualZero(netEarnings))
                {
                    EPSTTM = netEarnings;
                }
                // PETTM is price over NetEarnings and PB is price over FinBalSheetRptNetOwnerTot;
                // each is written only when its divisor is nonzero, otherwise the stored value is
                // left unchanged. For example 12.5 over 0.5 gives 25.
                if (!RealTimeDataPacket.IsEqualZero(EPSTTM))
                {
                    float PETTM = Convert.ToSingle(price / EPSTTM);
                    DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.PETTM, PETTM);
                }

                double finBalSheetRptNetOwnerTot = DllImportHelper.GetFieldDataDouble(iCode, FieldIndex.FinBalSheetRptNetOwnerTot);
                if (!RealTimeDataPacket.IsEqualZero(finBalSheetRptNetOwnerTot))
                {
                    MGJZC = finBalSheetRptNetOwnerTot;
                }
                if (!RealTimeDataPacket.IsEqualZero(MGJZC))
                {
                    float PB = Convert.ToSingle(price / MGJZC);
                    DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.PB, PB);
                }

                // ZSZ and LTSZ are written on every pass, as zeros when their inputs were missing.
                DllImportHelper.SetFieldData<Double>(iCode, FieldIndex.ZSZ, ZSZ);
                DllImportHelper.SetFieldData<Double>(iCode, FieldIndex.LTSZ, LTSZ);


                Single preClose = 0;
                Single high = 0;
                Single low = 0;
                Single high52Tmp = 0;
                Single low52Tmp = 0;

                Single now = 0;

                now = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.Now);
                high = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.High52Week);
                low = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.Low52Week);
                high52Tmp = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.HighW52);
                low52Tmp = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.LowW52);
                preClose = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.PreClose);

                // A zero 52-week low falls back to the previous close before it is merged with the
                // LowW52 value already stored.
                if (RealTimeDataPacket.IsEqualZero(low))
                {
                    low = preClose;
                }

                // The merge ignores a zero side: low 0 with a stored 9 writes 9, low 10 with a
                // stored 0 writes 10, low 8 with a stored 9 writes 8, and both zero writes 0.
                if (RealTimeDataPacket.IsEqualZero(low) && !RealTimeDataPacket.IsEqualZero(low52Tmp))
                {
                    DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.LowW52, low52Tmp);
                }
                else if (!RealTimeDataPacket.IsEqualZero(low) && RealTimeDataPacket.IsEqualZero(low52Tmp))
                {
                    DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.LowW52, low);
                }
                else
                {
                    DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.LowW52, Math.Min(low, low52Tmp));
                }

                // The high takes the larger of High52Week and the stored HighW52, with no zero
                // check.
                DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.HighW52, Math.Max(high, high52Tmp));

                // Change and change ratio need both prices nonzero; for example now 11 and
                // previous close 10 give 1 and 0.1.
                if (!RealTimeDataPacket.IsEqualZero(preClose) && !RealTimeDataPacket.IsEqualZero(now))
                {
                    DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.Difference, now - preClose);
                    DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.DifferRange, (now - preClose) / preClose);
                }

                // Turnover is the Var1000 volume over the share count chosen above, written only
                // when that count is nonzero; for example 50000 over 1000000 gives 0.05.
                Int64 TurnoverVolume = 0;
                Int64 TurnOverVol = DllImportHelper.GetFieldDataInt64(iCode, FieldIndex.Var1000);
                if (TurnOverVol != 0)
                {
                    TurnoverVolume = TurnOverVol;
                }

                if (!RealTimeDataPacket.IsEqualZero(TotalVolume))
                {
                    Single Turnover = Convert.ToSingle(TurnoverVolume * 1.0f / TotalVolume);
                    DllImportHelper.SetFieldData<Single>(iCode, FieldIndex.Turnover, Turnover);
                }
                // SetLimitedPrice runs for every code, before the bond branch.
                SetLimitedPrice(realItem.Code);

                // 可转债
                Single BuyPriceYtm1 = 0;
                Single BuyPriceYtm2 = 0;
                Single BuyPriceYtm3 = 0;
                Single BuyPriceYtm4 = 0;
                Single BuyPriceYtm5 = 0;
                Single BuyPriceYtm6 = 0;
                Single BuyPriceYtm7 = 0;
                Single BuyPriceYtm8 = 0;
                Single BuyPriceYtm9 = 0;
                Single BuyPriceYtm10 = 0;

                Single SellPriceYtm1 = 0;
                Single SellPriceYtm2 = 0;
                Single SellPriceYtm3 = 0;
                Single SellPriceYtm4 = 0;
                Single SellPriceYtm5 = 0;
                Single SellPriceYtm6 = 0;
                Single SellPriceYtm7 = 0;
                Single SellPriceYtm8 = 0;
                Single SellPriceYtm9 = 0;
                Single SellPriceYtm10 = 0;
                // Only the eight convertible and non-convertible bond market types reach the yield
                // updates; each reads 20 stored fields and passes them to SetBondYtm with the
                // matching BuyPriceYtm or SellPriceYtm target, and other types skip this step.
                switch (mType)
                {
                    case MarketType.SHConvertBondLev1:
                    case MarketType.SHConvertBondLev2:
                    case MarketType.SZConvertBondLev1:
                    case MarketType.SZConvertBondLev2:
                        {
                            BuyPriceYtm1 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.BondPremiumRate);
                            BuyPriceYtm2 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.TransferPriceRelation);
                            BuyPriceYtm3 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.TransferPriceRelation);
                            BuyPriceYtm4 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.TransferMarketValue);
                            BuyPriceYtm5 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.ClosingDatePrice);
                            BuyPriceYtm6 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex651);
                            BuyPriceYtm7 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex652);
                            BuyPriceYtm8 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex653);
                            BuyPriceYtm9 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex654);
                            BuyPriceYtm10 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex655);

                            SellPriceYtm1 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex656);
                            SellPriceYtm2 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex657);
                            SellPriceYtm3 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex658);
                            SellPriceYtm4 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex659);
                            SellPriceYtm5 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex660);
                            SellPriceYtm6 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex661);
                            SellPriceYtm7 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex662);
                            SellPriceYtm8 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex663);
                            SellPriceYtm9 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex664);
                            SellPriceYtm10 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex665);

                            // The last argument to SetBondYtm is true in this convertible branch.
                            SetBondYtm(BuyPriceYtm1, realItem.Code, FieldIndex.BuyPriceYtm1, true);
                            SetBondYtm(BuyPriceYtm2, realItem.Code, FieldIndex.BuyPriceYtm2, true);
                            SetBondYtm(BuyPriceYtm3, realItem.Code, FieldIndex.BuyPriceYtm3, true);
                            SetBondYtm(BuyPriceYtm4, realItem.Code, FieldIndex.BuyPriceYtm4, true);
                            SetBondYtm(BuyPriceYtm5, realItem.Code, FieldIndex.BuyPriceYtm5, true);
                            SetBondYtm(BuyPriceYtm6, realItem.Code, FieldIndex.BuyPriceYtm6, true);
                            SetBondYtm(BuyPriceYtm7, realItem.Code, FieldIndex.BuyPriceYtm7, true);
                            SetBondYtm(BuyPriceYtm8, realItem.Code, FieldIndex.BuyPriceYtm8, true);
                            SetBondYtm(BuyPriceYtm9, realItem.Code, FieldIndex.BuyPriceYtm9, true);
                            SetBondYtm(BuyPriceYtm10, realItem.Code, FieldIndex.BuyPriceYtm10, true);

                            SetBondYtm(SellPriceYtm1, realItem.Code, FieldIndex.SellPriceYtm1, true);
                            SetBondYtm(SellPriceYtm2, realItem.Code, FieldIndex.SellPriceYtm2, true);
                            SetBondYtm(SellPriceYtm3, realItem.Code, FieldIndex.SellPriceYtm3, true);
                            SetBondYtm(SellPriceYtm4, realItem.Code, FieldIndex.SellPriceYtm4, true);
                            SetBondYtm(SellPriceYtm5, realItem.Code, FieldIndex.SellPriceYtm5, true);
                            SetBondYtm(SellPriceYtm6, realItem.Code, FieldIndex.SellPriceYtm6, true);
                            SetBondYtm(SellPriceYtm7, realItem.Code, FieldIndex.SellPriceYtm7, true);
                            SetBondYtm(SellPriceYtm8, realItem.Code, FieldIndex.SellPriceYtm8, true);
                            SetBondYtm(SellPriceYtm9, realItem.Code, FieldIndex.SellPriceYtm9, true);
                            SetBondYtm(SellPriceYtm10, realItem.Code, FieldIndex.SellPriceYtm10, true);
                        }
                        break;
                    // Same source fields and targets as the convertible branch; only the final
                    // SetBondYtm argument differs, being false here.
                    case MarketType.SHNonConvertBondLev1:
                    case MarketType.SHNonConvertBondLev2:
                    case MarketType.SZNonConvertBondLev1:
                    case MarketType.SZNonConvertBondLev2:
                        {
                            BuyPriceYtm1 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.BondPremiumRate);
                            BuyPriceYtm2 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.TransferPriceRelation);
                            BuyPriceYtm3 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.TransferPriceRelation);
                            BuyPriceYtm4 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.TransferMarketValue);
                            BuyPriceYtm5 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.ClosingDatePrice);
                            BuyPriceYtm6 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex651);
                            BuyPriceYtm7 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex652);
                            BuyPriceYtm8 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex653);
                            BuyPriceYtm9 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex654);
                            BuyPriceYtm10 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex655);

                            SellPriceYtm1 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex656);
                            SellPriceYtm2 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex657);
                            SellPriceYtm3 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex658);
                            SellPriceYtm4 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex659);
                            SellPriceYtm5 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex660);
                            SellPriceYtm6 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex661);
                            SellPriceYtm7 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex662);
                            SellPriceYtm8 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex663);
                            SellPriceYtm9 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex664);
                            SellPriceYtm10 = DllImportHelper.GetFieldDataSingle(iCode, FieldIndex.DerivativeIndex665);

                            SetBondYtm(BuyPriceYtm1, realItem.Code, FieldIndex.BuyPriceYtm1, false);
                            SetBondYtm(BuyPriceYtm2, realItem.Code, FieldIndex.BuyPriceYtm2, false);
                            SetBondYtm(BuyPriceYtm3, realItem.Code, FieldIndex.BuyPriceYtm3, false);
                            SetBondYtm(BuyPriceYtm4, realItem.Code, FieldIndex.BuyPriceYtm4, false);
                            SetBondYtm(BuyPriceYtm5, realItem.Code, FieldIndex.BuyPriceYtm5, false);
                            SetBondYtm(BuyPriceYtm6, realItem.Code, FieldIndex.BuyPriceYtm6, false);
                            SetBondYtm(BuyPriceYtm7, realItem.Code, FieldIndex.BuyPriceYtm7, false);
                            SetBondYtm(BuyPriceYtm8, realItem.Code, FieldIndex.BuyPriceYtm8, false);
                            SetBondYtm(BuyPriceYtm9, realItem.Code, FieldIndex.BuyPriceYtm9, false);
                            SetBondYtm(BuyPriceYtm10, realItem.Code, FieldIndex.BuyPriceYtm10, false);

                            SetBondYtm(SellPriceYtm1, realItem.Code, FieldIndex.SellPriceYtm1, false);
                            SetBondYtm(SellPriceYtm2, realItem.Code, FieldIndex.SellPriceYtm2, false);
                            SetBondYtm(SellPriceYtm3, realItem.Code, FieldIndex.SellPriceYtm3, false);
                            SetBondYtm(SellPriceYtm4, realItem.Code, FieldIndex.SellPriceYtm4, false);
                            SetBondYtm(SellPriceYtm5, realItem.Code, FieldIndex.SellPriceYtm5, false);
                            SetBondYtm(SellPriceYtm6, realItem.Code, FieldIndex.SellPriceYtm6, false);
                            SetBondYtm(SellPriceYtm7, realItem.Code, FieldIndex.SellPriceYtm7, false);
                            SetBondYtm(SellPriceYtm8, realItem.Code, FieldIndex.SellPriceYtm8, false);
                            SetBondYtm(SellPriceYtm9, realItem.Code, FieldIndex.SellPriceYtm9, false);
                            SetBondYtm(SellPriceYtm10, realItem.Code, FieldIndex.SellPriceYtm10, false);
                        }
                        break;
                }
            }
        }

    }
}
