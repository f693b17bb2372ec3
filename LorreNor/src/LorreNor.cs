/*
 * Decodes binary option quote packets into a per-instrument field store and derives option
 * indicators from the decoded values. Each option detail class reads a fixed sequence of values
 * from a BinaryReader and writes each one to DllImportHelper, keyed by the instrument code and a
 * FieldIndex. Its Calculate methods then turn those values into derived fields in the same store.
 * A boolean flag on the wire decides whether the contract fields follow in the packet or are read
 * back from what the store already holds for that code. In that second case the derived numbers
 * use whatever an earlier full packet stored. The remaining classes add no members to their report
 * base, or give info packets link prefixes, a request id and empty default decoding and encoding.
 */
using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// Decodes one option snapshot. The HK class below reads the same byte layout and runs the same
    /// calculations, so any change to the wire layout has to be made in both classes to keep them
    /// aligned with the sender.
    /// </summary>
    public class ResOptionDetail : OrgDataPacket
    {
        /// <summary>
        /// Instrument key for every store write in this packet, assigned first in DecodingBody.
        /// CalculateDetailFator and CalculateDetailVolumeRatio write with this field rather than
        /// their code argument; the two are equal only because DecodingBody passes Code.
        /// </summary>
        public Int32 Code;
        /// <summary>
        /// Reads fields strictly in wire order, since BinaryReader has no field tags; inserting,
        /// removing or resizing any read shifts every later value. The method always returns true;
        /// a stream that ends early shows up as an EndOfStreamException from the reader, not as
        /// false.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // Sent as 8 bytes but narrowed to Int32, so only codes within Int32 range key the
            // store as sent.
            Code = (Int32)br.ReadInt64();
            // When true, the contract block that follows Rho is absent from the packet and those
            // values are taken from the store instead.
            bool free = br.ReadBoolean();
            Int32 time = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.Time, time);

            Single now = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Now, now);

            Single BuyPrice1 = 0.0f;
            // The five bid levels reuse one local; each value is stored before the next read, so
            // the reuse loses nothing.
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice1, BuyPrice1);
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice2, BuyPrice1);
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice3, BuyPrice1);
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice4, BuyPrice1);
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice5, BuyPrice1);

            Single SellPrice1 = 0.0f;
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice1, SellPrice1);
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice2, SellPrice1);
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice3, SellPrice1);
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice4, SellPrice1);
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice5, SellPrice1);

            // Ten 4-byte volumes follow: five buy levels, then five sell levels in the same level
            // order as the prices.
            Int32 iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume1, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume2, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume3, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume4, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume5, iVol);

            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume1, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume2, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume3, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume4, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume5, iVol);

            // Total volume is 8 bytes and amount is an 8-byte double; the prices around them are
            // 4-byte floats.
            Int64 volume = br.ReadInt64();
            DllImportHelper.SetFieldData(Code, FieldIndex.Volume, volume);

            Double amount = br.ReadDouble();
            DllImportHelper.SetFieldData(Code, FieldIndex.Amount, amount);

            Single high = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.High, high);

            Single low = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Low, low);

            Single open = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Open, open);

            // Average price is stored as sent rather than derived here from amount and volume.
            Single AveragePrice = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.AveragePrice, AveragePrice);

            // Open interest arrives as 4 bytes and is widened to Int64, so its difference with
            // preOpenInterest is taken in 64 bits.
            Int64 OpenInterest = br.ReadInt32();    //opi 今持仓量，变量名和覆权统一
            DllImportHelper.SetFieldData(Code, FieldIndex.OpenInterest, OpenInterest);
            Single SettlementPrice = br.ReadSingle();   //cprice 今日结算价
            DllImportHelper.SetFieldData(Code, FieldIndex.SettlementPrice, SettlementPrice);

            // Previous close and previous position are read and discarded only to keep the reader
            // aligned with the fields after them.
            br.ReadSingle();    //preclose
            br.ReadInt32();     //pposition

            // Underlying price; it feeds the overflow rate, timed value, inner value and factor
            // calculations below.
            Single SubSecurityPrice = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityPrice, SubSecurityPrice);

            Single ImpliedVolatility = br.ReadSingle(); //隐含波动率
            DllImportHelper.SetFieldData(Code, FieldIndex.ImpliedVolatility, ImpliedVolatility);

            Int32 leftDay = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.LeftDay, leftDay);

            Single OptionDelta = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.OptionDelta, OptionDelta);

            Single Gamma = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Gamma, Gamma);

            Single Vega = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Vega, Vega);

            Single Theta = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Theta, Theta);

            Single Rho = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Rho, Rho);

            // Declared before the branch because both paths assign them and the calculations after
            // the branch consume them.
            Single PreSettlementPrice = 0.0f;
            Single ExercisePrice = 0.0f;
            Single pre = 0.0f;
            Int32 optionType = 0;
            Int64 preOpenInterest = 0L;
            Int64 VolumeAvgDay5 = 0L;
            if (!free)
            {
                // Strings are prefixed by a one-byte length, so each is 0 to 255 bytes, decoded as
                // GBK; a zero length gives an empty string.
                Byte strLen = br.ReadByte();

                String strValue = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(strLen));
                DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityName, strValue);

                strLen = br.ReadByte();
                strValue = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(strLen));

                DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityCode, strValue);

                // The option type decides which formula the limit, overflow, timed value and inner
                // value calculations apply.
                optionType = br.ReadInt32();
                DllImportHelper.SetFieldData(Code, FieldIndex.OptionType, optionType);

                PreSettlementPrice = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.PreSettlementPrice, PreSettlementPrice);

                // Previous open interest is 4 bytes on the wire, widened to Int64 like today's
                // value.
                preOpenInterest = br.ReadInt32();
                DllImportHelper.SetFieldData(Code, FieldIndex.PreOpenInterest, preOpenInterest);

                pre = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityPreClose, pre);

                // The five-day average volume travels as a float and is truncated toward zero
                // before storage, e.g. 12345.7 becomes 12345.
                VolumeAvgDay5 = (Int64) br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.VolumeAvgDay5, VolumeAvgDay5);

                ExercisePrice = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.ExercisePrice, ExercisePrice);

                // The end date, the four volatilities and the flow cap are stored only; none of
                // the calculations here use them.
                Int32 endDate = br.ReadInt32();
                DllImportHelper.SetFieldData(Code, FieldIndex.EndDate, endDate);

                Single Volatility20Day = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.Volatility20Day, Volatility20Day);

                Single Volatility60Day = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.Volatility60Day, Volatility60Day);

                Single Volatility120Day = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.Volatility120Day, Volatility120Day);

                Single Volatility250Day = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.Volatility250Day, Volatility250Day);

                // The 8-byte flow cap is the last field of the contract block.
                Int64 flowCap = br.ReadInt64();
                DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityFlowCap, flowCap);
            }
            else
            {
                //前面已经取得的放前面
                PreSettlementPrice = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreSettlementPrice);
                // Reads back values stored by an earlier full packet for this Code. Names, end
                // date, volatilities and flow cap are not reread because no calculation needs
                // them.
                ExercisePrice = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.ExercisePrice);
                pre = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.SubSecurityPreClose);
                optionType = DllImportHelper.GetFieldDataInt32(Code, FieldIndex.OptionType);
                preOpenInterest = DllImportHelper.GetFieldDataInt64(Code, FieldIndex.PreOpenInterest);
                VolumeAvgDay5 = DllImportHelper.GetFieldDataInt64(Code, FieldIndex.VolumeAvgDay5);
            }

            //计算类
            CalculateDetailDiffence(Code, now, PreSettlementPrice, high, low);
            // The calculations run after both branches, so they see either freshly read or stored
            // contract values. Each writes its own fields and none reads another's output, so
            // their relative order does not change any result.
            CalculateDetailPriceUpDownLimit(Code, PreSettlementPrice, ExercisePrice, pre, SubSecurityPrice, optionType);
            CalculateDetailOpenInterestDaily(Code, OpenInterest, preOpenInterest);
            CalculateDetailOverflowPriceRate(Code, optionType, now, ExercisePrice, SubSecurityPrice);
            CalculateDetailTimedValue(Code, optionType, now, SubSecurityPrice, ExercisePrice);
            CalculateDetailInnerValue(Code, optionType, now, SubSecurityPrice, ExercisePrice);
            CalculateDetailFator(Code, SubSecurityPrice, now, OptionDelta);
            CalculateDetailVolumeRatio(Code, volume, VolumeAvgDay5);

            return true;
        }

        /// <summary>
        /// Divides amount by volume and returns before dividing when volume is zero; e.g. amount
        /// 50000 and volume 20000 give 2.5.
        /// </summary>
        private void CalculateDetailAveragePrice(Int32 code, Double amount, Int64 volume)
        {
            if (volume == 0)
                return;

            Single averagePrice = (Single)(amount / volume);
            DllImportHelper.SetFieldData(code, FieldIndex.AveragePrice, averagePrice);
        }
        /// <summary>
        /// Writes Difference whenever now is non-zero, then Delta (the high-low range) and
        /// DifferRange only when preSettlementPrice is also non-zero. Example: now 1.10, pre 1.00,
        /// high 1.15 and low 0.95 give Difference 0.10, Delta 0.20 and DifferRange 0.10. A zero now
        /// leaves all three fields unwritten by this call.
        /// </summary>
        private void CalculateDetailDiffence(Int32 code, Single now, Single preSettlementPrice, Single high, Single low)
        {
            if (DllImportHelper.EqualZero(now))
                return;

            Single difference = now - preSettlementPrice;
            DllImportHelper.SetFieldData(code, FieldIndex.Difference, difference);
            if (DllImportHelper.EqualZero(preSettlementPrice))
                return;

            Single delta = (high - low) / preSettlementPrice;
            DllImportHelper.SetFieldData(code, FieldIndex.Delta, delta);

            Single differRange = (now - preSettlementPrice) / preSettlementPrice;
            DllImportHelper.SetFieldData(code, FieldIndex.DifferRange, differRange);
        }
        /// <summary>
        /// The limit width is preSettlementPrice times the larger of 0.001 and a tenth of a min
        /// term. Example, Buy: underlying pre-close 3.0, strike 2.8, pre-settlement 0.25 give
        /// min(3.2, 3.0) = 3.0, a tenth is 0.3, times 0.25 is 0.075, so up 0.325 and down 0.175.
        /// For any other type limitValue stays 0 and both limits equal preSettlementPrice.
        /// </summary>
        private void CalculateDetailPriceUpDownLimit(Int32 code, Single preSettlementPrice, Single exercisePrice, Single subSecurityPreClose, Single subSecurityPrice, Int32 optionType)
        {
            Single limitValue = 0.0f;
            OptionType nType = (OptionType)optionType;
            switch (nType)
            {
                case OptionType.Buy:
                    // Because 0.001 is a double, Math.Max uses the double overload, so the product
                    // is formed in double and then cast to Single. The 0.001 floor keeps the width
                    // positive when the min term is zero or negative.
                    limitValue = (Single)(Math.Max(0.001, Math.Min(2 * subSecurityPreClose - exercisePrice, subSecurityPreClose) * 0.1f) * preSettlementPrice);
                    break;
                case OptionType.Put:
                    // The Put case mirrors Buy with 2 * strike - underlying pre-close; e.g. strike
                    // 3.2 and pre-close 3.0 give min(3.4, 3.0) = 3.0.
                    limitValue = (Single)(Math.Max(0.001, Math.Min(2 * exercisePrice - subSecurityPreClose, subSecurityPreClose) * 0.1f) * preSettlementPrice);
                    break;
            }

            Single upLimit = preSettlementPrice + limitValue;
            DllImportHelper.SetFieldData(code, FieldIndex.UpLimit, upLimit);

            Single lowLimit = preSettlementPrice - limitValue;
            DllImportHelper.SetFieldData(code, FieldIndex.DownLimit, lowLimit);
        }
        /// <summary>
        /// Daily change in open interest, negative when positions shrink; e.g. 1200 now against
        /// 1500 before gives -300.
        /// </summary>
        private void CalculateDetailOpenInterestDaily(Int32 code, Int64 OpenInterest, Int64 PreOpenInterest)
        {
            Int64 openInterestDaily = OpenInterest - PreOpenInterest;
            DllImportHelper.SetFieldData(code, FieldIndex.OpenInterestDaily, openInterestDaily);
        }
        /// <summary>
        /// Returns early on a zero underlying price to avoid dividing by it. Types other than Buy
        /// and Put store 0. Example, Buy: now 0.2, strike 2.8 and underlying 3.0 give 3.0 / 3.0 - 1
        /// = 0.
        /// </summary>
        private void CalculateDetailOverflowPriceRate(Int32 code, Int32 optionType, Single now, Single ExercisePrice, Single SubSecurityPrice)
        {
            if (DllImportHelper.EqualZero(SubSecurityPrice))
                return;

            Single OverflowPriceRate = 0.0f;
            OptionType nType = (OptionType)optionType;
            switch (nType)
            {
                case OptionType.Buy:
                    OverflowPriceRate = (now + ExercisePrice) / SubSecurityPrice - 1;
                    break;
                case OptionType.Put:
                    // Example, Put: now 0.2, strike 3.2 and underlying 3.0 give 1 - 3.0 / 3.0 = 0.
                    OverflowPriceRate = 1 - (ExercisePrice - now) / SubSecurityPrice;
                    break;
            }

            DllImportHelper.SetFieldData(code, FieldIndex.CZYJL, OverflowPriceRate);
        }
        /// <summary>
        /// There is no zero guard here, and types other than Buy and Put store 0. Example, Buy: now
        /// 0.2, underlying 3.0 and strike 2.8 give 0.2 - 3.0 + 2.8 = 0, possibly with a tiny float
        /// residue.
        /// </summary>
        private void CalculateDetailTimedValue(Int32 code, Int32 optionType, Single now, Single SubSecurityPrice, Single ExercisePrice)
        {
            Single TimedValue = 0.0f;
            OptionType nType = (OptionType)optionType;
            switch (nType)
            {
                case OptionType.Buy:
                    TimedValue = now - SubSecurityPrice + ExercisePrice;
                    break;
                case OptionType.Put:
                    TimedValue = now + SubSecurityPrice - ExercisePrice;
                    break;
            }

            DllImportHelper.SetFieldData(code, FieldIndex.TimedValue, TimedValue);
        }
        /// <summary>
        /// Up and Down are grouped with the call and put formulas here, while the other
        /// calculations handle only Buy and Put. Math.Max picks the float overload because the int
        /// 0 converts to float. Example: underlying 3.0 and strike 2.8 give 0.2 for a call and 0
        /// for a put, because the put difference of -0.2 is clamped.
        /// </summary>
        private void CalculateDetailInnerValue(Int32 code, Int32 optionType, Single now, Single SubSecurityPrice, Single ExercisePrice)
        {
            Single InnerValue = 0.0f;
            OptionType nType = (OptionType)optionType;
            switch (nType)
            {
                case OptionType.Buy:
                case OptionType.Up:
                    InnerValue = Math.Max(SubSecurityPrice - ExercisePrice, 0);
                    break;
                case OptionType.Put:
                case OptionType.Down:
                    InnerValue = Math.Max(ExercisePrice - SubSecurityPrice, 0);
                    break;
            }

            DllImportHelper.SetFieldData(code, FieldIndex.InnerValue, InnerValue);
        }
        /// <summary>
        /// Factor is underlying price divided by option price, and the actual factor scales that by
        /// delta. Example: underlying 3.0, now 0.2 and delta 0.6 give 15 and 9. The method returns
        /// early on a zero now to avoid the division.
        /// </summary>
        private void CalculateDetailFator(Int32 code, Single SubSecurityPrice, Single now, Single delta)
        {
            if (DllImportHelper.EqualZero(now))
                return;

            Single factor = SubSecurityPrice / now;
            DllImportHelper.SetFieldData(Code, FieldIndex.Factor, factor);

            Single actualfactor = SubSecurityPrice / now * delta;
            DllImportHelper.SetFieldData(Code, FieldIndex.ActualFactor, actualfactor);
        }
        /// <summary>
        /// Compares today's volume with the share of the five-day average expected by the current
        /// trend point: ratio = volume / (avg5 / totalPoint * currentPoint). Example: volume 5000,
        /// avg5 20000, 240 total points and current point 60 give an expected 5000 and a ratio of
        /// 1.0. Any zero input returns before dividing, leaving the field unwritten.
        /// </summary>
        private void CalculateDetailVolumeRatio(Int32 code, Int64 volume, Int64 VolumeAvgDay5)
        {
            Int32 totalPoint = TimeUtilities.GetTrendTotalPoint(code);
            Int32 currentPoint = TimeUtilities.GetPointFromTime(code);

            if (DllImportHelper.EqualZero(totalPoint))
                return;
            if (DllImportHelper.EqualZero(currentPoint))
                return;
            if (VolumeAvgDay5 == 0)
                return;
            if (volume == 0)
                return;
            // Multiplying by 1.0 makes the division double, so avg5 / totalPoint keeps its
            // fraction instead of being truncated as integer division.
            Single volumeRatio = (Single)(volume / (VolumeAvgDay5 * 1.0 / totalPoint * currentPoint));
            DllImportHelper.SetFieldData(Code, FieldIndex.VolumeRatio, volumeRatio);
        }
    }

    /// <summary>
    /// Same wire layout, store writes and calculations as ResOptionDetail, in a separate type; an
    /// edit to one class does not reach the other.
    /// </summary>
    public class ResOptionDetailHK : OrgDataPacket
    {
        public Int32 Code;
        protected override bool DecodingBody(BinaryReader br)
        {
            // As in ResOptionDetail, the 8-byte code is narrowed to Int32 and then keys every
            // write that follows.
            Code = (Int32)br.ReadInt64();
            bool free = br.ReadBoolean();
            Int32 time = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.Time, time);

            Single now = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Now, now);

            Single BuyPrice1 = 0.0f;
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice1, BuyPrice1);
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice2, BuyPrice1);
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice3, BuyPrice1);
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice4, BuyPrice1);
            BuyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyPrice5, BuyPrice1);

            Single SellPrice1 = 0.0f;
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice1, SellPrice1);
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice2, SellPrice1);
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice3, SellPrice1);
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice4, SellPrice1);
            SellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellPrice5, SellPrice1);

            Int32 iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume1, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume2, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume3, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume4, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.BuyVolume5, iVol);

            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume1, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume2, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume3, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume4, iVol);
            iVol = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.SellVolume5, iVol);

            Int64 volume = br.ReadInt64();
            DllImportHelper.SetFieldData(Code, FieldIndex.Volume, volume);

            Double amount = br.ReadDouble();
            DllImportHelper.SetFieldData(Code, FieldIndex.Amount, amount);

            Single high = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.High, high);

            Single low = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Low, low);

            Single open = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Open, open);

            Single AveragePrice = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.AveragePrice, AveragePrice);

            Int64 OpenInterest = br.ReadInt32();    //opi 今持仓量，变量名和覆权统一
            DllImportHelper.SetFieldData(Code, FieldIndex.OpenInterest, OpenInterest);

            Single SettlementPrice = br.ReadSingle();   //cprice 今日结算价
            DllImportHelper.SetFieldData(Code, FieldIndex.SettlementPrice, SettlementPrice);

            // These two reads are still needed here, since the sender includes the fields even
            // though nothing stores them.
            br.ReadSingle();    //preclose
            br.ReadInt32();     //pposition

            Single SubSecurityPrice = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityPrice, SubSecurityPrice);

            Single ImpliedVolatility = br.ReadSingle(); //隐含波动率
            DllImportHelper.SetFieldData(Code, FieldIndex.ImpliedVolatility, ImpliedVolatility);

            Int32 leftDay = br.ReadInt32();
            DllImportHelper.SetFieldData(Code, FieldIndex.LeftDay, leftDay);

            Single OptionDelta = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.OptionDelta, OptionDelta);

            Single Gamma = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Gamma, Gamma);

            Single Vega = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Vega, Vega);

            Single Theta = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Theta, Theta);

            Single Rho = br.ReadSingle();
            DllImportHelper.SetFieldData(Code, FieldIndex.Rho, Rho);

            Single PreSettlementPrice = 0.0f;
            Single ExercisePrice = 0.0f;
            Single pre = 0.0f;
            Int32 optionType = 0;
            Int64 preOpenInterest = 0L;
            Int64 VolumeAvgDay5 = 0L;
            // A full packet has to precede a free one for the same code for the else branch below
            // to find contract values.
            if (!free)
            {
                Byte strLen = br.ReadByte();

                // ReadBytes returns fewer bytes if the stream ends early, so a truncated packet
                // yields a shortened string here rather than an exception.
                String strValue = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(strLen));
                DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityName, strValue);

                strLen = br.ReadByte();
                strValue = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(strLen));

                DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityCode, strValue);

                optionType = br.ReadInt32();
                DllImportHelper.SetFieldData(Code, FieldIndex.OptionType, optionType);

                PreSettlementPrice = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.PreSettlementPrice, PreSettlementPrice);

                preOpenInterest = br.ReadInt32();
                DllImportHelper.SetFieldData(Code, FieldIndex.PreOpenInterest, preOpenInterest);

                pre = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityPreClose, pre);

                VolumeAvgDay5 = (Int64)br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.VolumeAvgDay5, VolumeAvgDay5);

                ExercisePrice = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.ExercisePrice, ExercisePrice);

                Int32 endDate = br.ReadInt32();
                DllImportHelper.SetFieldData(Code, FieldIndex.EndDate, endDate);

                Single Volatility20Day = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.Volatility20Day, Volatility20Day);

                Single Volatility60Day = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.Volatility60Day, Volatility60Day);

                Single Volatility120Day = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.Volatility120Day, Volatility120Day);

                Single Volatility250Day = br.ReadSingle();
                DllImportHelper.SetFieldData(Code, FieldIndex.Volatility250Day, Volatility250Day);

                Int64 flowCap = br.ReadInt64();
                DllImportHelper.SetFieldData(Code, FieldIndex.SubSecurityFlowCap, flowCap);
            }
            else
            {
                //前面已经取得的放前面
                PreSettlementPrice = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreSettlementPrice);
                // In free mode these come from the store, so stale contract data from the last
                // full packet feeds every calculation below.
                ExercisePrice = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.ExercisePrice);
                pre = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.SubSecurityPreClose);
                optionType = DllImportHelper.GetFieldDataInt32(Code, FieldIndex.OptionType);
                preOpenInterest = DllImportHelper.GetFieldDataInt64(Code, FieldIndex.PreOpenInterest);
                VolumeAvgDay5 = DllImportHelper.GetFieldDataInt64(Code, FieldIndex.VolumeAvgDay5);
            }

            //计算类
            CalculateDetailDiffence(Code, now, PreSettlementPrice, high, low);
            // Same calculation order as the non-HK class; the derived fields are written under
            // this packet's Code.
            CalculateDetailPriceUpDownLimit(Code, PreSettlementPrice, ExercisePrice, pre, SubSecurityPrice, optionType);
            CalculateDetailOpenInterestDaily(Code, OpenInterest, preOpenInterest);
            CalculateDetailOverflowPriceRate(Code, optionType, now, ExercisePrice, SubSecurityPrice);
            CalculateDetailTimedValue(Code, optionType, now, SubSecurityPrice, ExercisePrice);
            CalculateDetailInnerValue(Code, optionType, now, SubSecurityPrice, ExercisePrice);
            CalculateDetailFator(Code, SubSecurityPrice, now, OptionDelta);
            CalculateDetailVolumeRatio(Code, volume, VolumeAvgDay5);

            return true;
        }

        private void CalculateDetailAveragePrice(Int32 code, Double amount, Int64 volume)
        {
            if (volume == 0)
                return;

            Single averagePrice = (Single)(amount / volume);
            DllImportHelper.SetFieldData(code, FieldIndex.AveragePrice, averagePrice);
        }
        private void CalculateDetailDiffence(Int32 code, Single now, Single preSettlementPrice, Single high, Single low)
        {
            if (DllImportHelper.EqualZero(now))
                return;

            Single difference = now - preSettlementPrice;
            DllImportHelper.SetFieldData(code, FieldIndex.Difference, difference);
            if (DllImportHelper.EqualZero(preSettlementPrice))
                return;

            Single delta = (high - low) / preSettlementPrice;
            DllImportHelper.SetFieldData(code, FieldIndex.Delta, delta);

            Single differRange = (now - preSettlementPrice) / preSettlementPrice;
            DllImportHelper.SetFieldData(code, FieldIndex.DifferRange, differRange);
        }
        private void CalculateDetailPriceUpDownLimit(Int32 code, Single preSettlementPrice, Single exercisePrice, Single subSecurityPreClose, Single subSecurityPrice, Int32 optionType)
        {
            Single limitValue = 0.0f;
            OptionType nType = (OptionType)optionType;
            switch (nType)
            {
                case OptionType.Buy:
                    // Same double-precision width as the non-HK class; e.g. a call with underlying
                    // pre-close 3.0, strike 2.8 and pre-settlement 0.25 gives 0.075.
                    limitValue = (Single)(Math.Max(0.001, Math.Min(2 * subSecurityPreClose - exercisePrice, subSecurityPreClose) * 0.1f) * preSettlementPrice);
                    break;
                case OptionType.Put:
                    limitValue = (Single)(Math.Max(0.001, Math.Min(2 * exercisePrice - subSecurityPreClose, subSecurityPreClose) * 0.1f) * preSettlementPrice);
                    break;
            }

            Single upLimit = preSettlementPrice + limitValue;
            DllImportHelper.SetFieldData(code, FieldIndex.UpLimit, upLimit);

            Single lowLimit = preSettlementPrice - limitValue;
            DllImportHelper.SetFieldData(code, FieldIndex.DownLimit, lowLimit);
        }
        private void CalculateDetailOpenInterestDaily(Int32 code, Int64 OpenInterest, Int64 PreOpenInterest)
        {
            Int64 openInterestDaily = OpenInterest - PreOpenInterest;
            DllImportHelper.SetFieldData(code, FieldIndex.OpenInterestDaily, openInterestDaily);
        }
        private void CalculateDetailOverflowPriceRate(Int32 code, Int32 optionType, Single now, Single ExercisePrice, Single SubSecurityPrice)
        {
            if (DllImportHelper.EqualZero(SubSecurityPrice))
                return;

            Single OverflowPriceRate = 0.0f;
            OptionType nType = (OptionType)optionType;
            switch (nType)
            {
                case OptionType.Buy:
                    // Example: now 0.5, strike 2.8 and underlying 3.0 give 3.3 / 3.0 - 1 = 0.1.
                    OverflowPriceRate = (now + ExercisePrice) / SubSecurityPrice - 1;
                    break;
                case OptionType.Put:
                    OverflowPriceRate = 1 - (ExercisePrice - now) / SubSecurityPrice;
                    break;
            }

            DllImportHelper.SetFieldData(code, FieldIndex.CZYJL, OverflowPriceRate);
        }
        private void CalculateDetailTimedValue(Int32 code, Int32 optionType, Single now, Single SubSecurityPrice, Single ExercisePrice)
        {
            Single TimedValue = 0.0f;
            OptionType nType = (OptionType)optionType;
            switch (nType)
            {
                case OptionType.Buy:
                    // Example: now 0.5, underlying 3.0 and strike 2.8 give 0.5 - 3.0 + 2.8 = 0.3.
                    TimedValue = now - SubSecurityPrice + ExercisePrice;
                    break;
                case OptionType.Put:
                    TimedValue = now + SubSecurityPrice - ExercisePrice;
                    break;
            }

            DllImportHelper.SetFieldData(code, FieldIndex.TimedValue, TimedValue);
        }
        private void CalculateDetailInnerValue(Int32 code, Int32 optionType, Single now, Single SubSecurityPrice, Single ExercisePrice)
        {
            Single InnerValue = 0.0f;
            OptionType nType = (OptionType)optionType;
            switch (nType)
            {
                case OptionType.Buy:
                case OptionType.Up:
                    // Example: underlying 3.5 and strike 2.8 give 0.7; an underlying below the
                    // strike gives 0.
                    InnerValue = Math.Max(SubSecurityPrice - ExercisePrice, 0);
                    break;
                case OptionType.Put:
                case OptionType.Down:
                    InnerValue = Math.Max(ExercisePrice - SubSecurityPrice, 0);
                    break;
            }

            DllImportHelper.SetFieldData(code, FieldIndex.InnerValue, InnerValue);
        }
        private void CalculateDetailFator(Int32 code, Single SubSecurityPrice, Single now, Single delta)
        {
            if (DllImportHelper.EqualZero(now))
                return;

            // Same factor as in ResOptionDetail; e.g. underlying 4.0 and option price 0.5 give 8.
            Single factor = SubSecurityPrice / now;
            DllImportHelper.SetFieldData(Code, FieldIndex.Factor, factor);

            Single actualfactor = SubSecurityPrice / now * delta;
            DllImportHelper.SetFieldData(Code, FieldIndex.ActualFactor, actualfactor);
        }
        private void CalculateDetailVolumeRatio(Int32 code, Int64 volume, Int64 VolumeAvgDay5)
        {
            Int32 totalPoint = TimeUtilities.GetTrendTotalPoint(code);
            Int32 currentPoint = TimeUtilities.GetPointFromTime(code);

            if (DllImportHelper.EqualZero(totalPoint))
                return;
            if (DllImportHelper.EqualZero(currentPoint))
                return;
            if (VolumeAvgDay5 == 0)
                return;
            if (volume == 0)
                return;
            // Example: volume 3000, avg5 12000, 240 total points and current point 120 expect
            // 6000, giving a ratio of 0.5.
            Single volumeRatio = (Single)(volume / (VolumeAvgDay5 * 1.0 / totalPoint * currentPoint));
            DllImportHelper.SetFieldData(Code, FieldIndex.VolumeRatio, volumeRatio);
        }
    }

    /// <summary>
    /// This and the two classes below add no members, so all decoding comes from
    /// ResBlockReportDataPacket and each type only marks a kind of block report packet.
    /// </summary>
    public class ResOptionReportDatapacket : ResBlockReportDataPacket
    {
    }

    public class ResHKFinanceDataPacket : ResBlockReportDataPacket
    {
    }

    public class ResUSSFinanceDataPacket : ResBlockReportDataPacket
    {
    }

    /// <summary>
    /// Base for info packets: unless a subclass overrides them, Decoding reports failure and
    /// CodeInfoPacket produces an empty body.
    /// </summary>
    public class InfoOrgBaseDataPacket : DataPacket
    {
        /// <summary>
        /// Link prefixes to which an info code is appended; string.Format with no placeholders
        /// returns the text unchanged. These are mutable statics shared by all instances.
        /// </summary>
        public static string NewsUrlHead = string.Format("http://app.info.example/html_News/DetailOnly.html?infoCode=");
        public static string NoticeUrlHead = string.Format("http://app.info.example/html_Notice/Detail.html?isprice=1&infocode=");
        public static string ReportUrlHead = string.Format("http://app.info.example/html_Report/Detail.html?isprice=1&infocode=");

        /// <summary>
        /// Set on the instance; nothing in this base class reads it.
        /// </summary>
        public FuncTypeInfoOrg RequestId;

        /// <summary>
        /// Returns false without reading, so the reader's position is not advanced.
        /// </summary>
        public override bool Decoding(BinaryReader br)
        {
            return false;
        }

        /// <summary>
        /// Returns a zero-length array rather than null, so callers always get a body whose Length
        /// they can read.
        /// </summary>
        public virtual byte[] CodeInfoPacket()
        {
            return new byte[] { };
        }
    }
}
