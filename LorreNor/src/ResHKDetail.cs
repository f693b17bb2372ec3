/*
 * Decodes one Hong Kong stock quote, writes each value into the native field store under Code, and
 * then computes derived indicators from the decoded values: change, market value, turnover, PE,
 * average price, PB, dividend yield and volume ratio. Depth levels 2–5 are always read so the
 * stream stays aligned, but they are stored only when SystemConfig.UserInfo.HaveHKRealTimeRight is
 * set; level 1 is always stored. A full snapshot ends with reference data, while a push omits it
 * and reads the earlier values back from the store. Each calculator writes its own fields and
 * skips the write when its divisor is zero.
 */
using System;
using System.IO;

namespace LorreNor
{
    public class ResHKDetail : OrgDataPacket
    {
        /// <summary>
        /// Stock id narrowed from the first 8 bytes; it keys every write, including those made by
        /// the Calculate helpers.
        /// </summary>
        public int Code = 0;
        protected override bool DecodingBody(BinaryReader br)
        {
            // There is no try/catch here, so a short stream throws straight to the caller.
            this.Code = (int)br.ReadInt64();
            // ReadBoolean consumes one byte, and that byte decides whether the reference tail is
            // present.
            bool IsPush = br.ReadBoolean();

            int time = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, time);

            float now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);

            float buyPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice1, buyPrice1);
            // The value is read even without the right, because skipping the read would misalign
            // every later field.
            float buyPrice2 = br.ReadSingle();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice2, buyPrice2);
            }
            float buyPrice3 = br.ReadSingle();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice3, buyPrice3);
            }
            float buyPrice4 = br.ReadSingle();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice4, buyPrice4);
            }
            float buyPrice5 = br.ReadSingle();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice5, buyPrice5);
            }

            float sellPrice1 = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice1, sellPrice1);
            float sellPrice2 = br.ReadSingle();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice2, sellPrice2);
            }
            float sellPrice3 = br.ReadSingle();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice3, sellPrice3);
            }
            float sellPrice4 = br.ReadSingle();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice4, sellPrice4);
            }
            float sellPrice5 = br.ReadSingle();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice5, sellPrice5);
            }

            // One variable is reused as scratch for all five buy levels; each value is stored
            // before the next read overwrites it.
            int buyVolume1 = 0;
            buyVolume1 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume1, buyVolume1);
            buyVolume1 = br.ReadInt32();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume2, buyVolume1);
            }
            buyVolume1 = br.ReadInt32();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume3, buyVolume1);
            }
            buyVolume1 = br.ReadInt32();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume4, buyVolume1);
            }
            buyVolume1 = br.ReadInt32();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume5, buyVolume1);
            }

            int sellVolume1 = 0;
            sellVolume1 = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume1, sellVolume1);
            sellVolume1 = br.ReadInt32();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume2, sellVolume1);
            }
            sellVolume1 = br.ReadInt32();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume3, sellVolume1);
            }
            sellVolume1 = br.ReadInt32();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume4, sellVolume1);
            }
            sellVolume1 = br.ReadInt32();
            if (SystemConfig.UserInfo.HaveHKRealTimeRight)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume5, sellVolume1);
            }

            long lVolume = br.ReadInt64();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, lVolume);

            // Turnover amount is an 8-byte double and is later divided by volume to give the
            // average price.
            double Amount = br.ReadDouble();
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.Amount, Amount);

            float high = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, high);
            float low = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, low);
            float open = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, open);

            int redVolume = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.RedVolume, redVolume);
            int greenVolume = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.GreenVolume, greenVolume);
            // The five-day average volume arrives as a float and the cast drops its fraction, so
            // 2500.6 becomes 2500.
            long volumeAvgDay5 = (long)br.ReadSingle();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.VolumeAvgDay5, volumeAvgDay5);

            float deltaPrice = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.DeltaPrice, deltaPrice);

            // These defaults matter only if a branch leaves them unset; every path below assigns
            // all of them before the calculators run.
            float preClose = 0;
            long ltg = 0;
            float epsTTM, mgjzc, zxgx;
            if (false == IsPush)
            {
                int dtime = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.Date, dtime);

                preClose = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, preClose);

                // ltg is the share base used below for market value, turnover and HKV.
                ltg = br.ReadInt64();
                DllImportHelper.SetFieldData<long>(Code, FieldIndex.Ltg, ltg);

                int lotSize = br.ReadInt32();
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.LotSize, lotSize);

                epsTTM = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.EpsTTM, epsTTM);

                mgjzc = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.MGJZC, mgjzc);

                float jzc = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.JZC, jzc);

                zxgx = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DividendPerShare, zxgx);
            }
            else
            {
                // In a push, values are read back through TableFieldID ids cast to FieldIndex; ltg
                // comes from the TotalCapital entry and the EPS and NAPS doubles are narrowed to
                // float.
                preClose = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)TableFieldID.PrevClose);
                ltg = (long)DllImportHelper.GetFieldDataDouble(Code, (FieldIndex)TableFieldID.TotalCapital);
                epsTTM = (float)DllImportHelper.GetFieldDataDouble(Code, (FieldIndex)TableFieldID.EPS);
                mgjzc = (float)DllImportHelper.GetFieldDataDouble(Code, (FieldIndex)TableFieldID.NAPS);
                zxgx = DllImportHelper.GetFieldDataSingle(Code, (FieldIndex)TableFieldID.XiaoShuChiFen);
            }

            // These calculators do not depend on one another, and each takes its inputs as
            // arguments rather than reading fields back.
            CalculateDetailDiff(now, preClose);
            CalculateDetailTurnoverAndSZ(now, preClose, ltg, lVolume);
            CalculateDetailPETTM(now, epsTTM);
            CalculateDetailAvg(Amount, lVolume);
            CalculateDetailPB(now, mgjzc);
            CalculateDetailZXL(now, zxgx);
            CalculateDetailHKV(now, ltg);
            CalculateDetailVolumeRatio(Code, lVolume, volumeAvgDay5);
            return true;
        }
        /// <summary>
        /// Points come from the code parameter but the result is written under the instance Code;
        /// the caller passes Code, so the two match. Example: avg5 8,000,000 over 200 total points
        /// gives 40,000 per point, so at point 50 the expected volume is 2,000,000, and a volume of
        /// 3,000,000 gives a ratio of 1.5.
        /// </summary>
        private void CalculateDetailVolumeRatio(int code,long volume,long VolumeAvgDay5)
        {
            #region 计算分账的量比
            int totalPoint = TimeUtilities.GetTrendTotalPoint(code);
            int nCurrentPoint = TimeUtilities.GetPointFromTime(code);

            // Any zero input returns early and leaves the previously stored VolumeRatio unchanged;
            // these checks also guard both divisions below.
            if (DllImportHelper.EqualZero(Convert.ToSingle(totalPoint)))//特殊值
                return;
            if (DllImportHelper.EqualZero(Convert.ToSingle(nCurrentPoint)))
                return;
            if (VolumeAvgDay5 == 0)
                return;
            if (volume == 0)
                return;
            // Multiplying by 1.0 forces double arithmetic, so the per-point average is not
            // integer-divided.
            float VolRatio = (float)(volume / ((VolumeAvgDay5 * 1.0 / totalPoint) * nCurrentPoint));
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.VolumeRatio, VolRatio);
            #endregion
        }
        /// <summary>
        /// 计算涨幅，涨跌
        /// </summary>
        private void CalculateDetailDiff(float now, float preClose)
        {
            // Zero now or zero preClose leaves Difference and DifferRange untouched. For example,
            // now 25.5 and preClose 25 give 0.5 and 0.02.
            if (DllImportHelper.EqualZero(now))
            {
                return;
            }
            if (DllImportHelper.EqualZero(preClose))
            {
                return;
            }
            //涨跌,涨幅
            float diff = now - preClose;
            float diffRange = (now - preClose) / preClose;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, diff);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, diffRange);
        }

        /// <summary>
        /// 计算换手率，流通市值
        /// </summary>
        private void CalculateDetailTurnoverAndSZ(float now, float preClose, long zgb, long volume)
        {
            //流动市值
            var price = DllImportHelper.EqualZero(now) ? preClose : now;
            // When now is zero the price falls back to preClose. ZSZ and LTSZ both receive the
            // same product; for example, 25 × 1,000,000,000 = 2.5e10.
            double ltsz = price * zgb;
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.ZSZ, ltsz);
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.LTSZ, ltsz);

            // 换手率
            if (0 != zgb)
            {
                // Turnover is a plain fraction: 5,000,000 / 1,000,000,000 = 0.005.
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Turnover, Convert.ToSingle(volume * 1.0 / zgb));
            }
        }

        private void CalculateDetailAvg(double amount, long volume)
        {
            if (0 == volume)
            {
                return;
            }
            // For example, an amount of 127,500,000 over a volume of 5,000,000 gives an average
            // price of 25.5.
            float averagePrice = Convert.ToSingle(amount / volume);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.AveragePrice, averagePrice);
        }
        /// <summary>
        /// 计算PETTM
        /// </summary>
        private void CalculateDetailPETTM(float now, float ttm)
        {
            if (DllImportHelper.EqualZero(ttm))
            {
                return;
            }
            // Only a zero EPS is skipped; a zero price still writes a PETTM of 0.
            float pettm = now / ttm;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PETTM, pettm);
        }

        /// <param name="mgjzc">每股净资产</param>
        private void CalculateDetailPB(float now, float mgjzc)
        {
            if (DllImportHelper.EqualZero(mgjzc))
            {
                return;
            }
            // As with PETTM, only a zero divisor is skipped; for example, 25.5 / 5.1 = 5.
            float pb = now / mgjzc;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PB, pb);
        }

        private void CalculateDetailZXL(float now, float mggx)
        {
            if (DllImportHelper.EqualZero(now))
            {
                return;
            }
            // Dividend over price: 1.02 / 25.5 = 0.04.
            float zxl = mggx / now;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.ZXL, zxl);
        }

        private void CalculateDetailHKV(float now, long zgb)
        {
            if (DllImportHelper.EqualZero(zgb))
            {
                return;
            }
            // Convert.ToInt64 rounds the product to the nearest integer rather than truncating it.
            long hkv = Convert.ToInt64(now * zgb);
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.HKV, hkv);
        }
    }
}
