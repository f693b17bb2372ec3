/*
 * Decodes a quote detail reply for one code and stores the raw values in the per-code field store
 * through DllImportHelper.SetFieldData. It then derives price change, market values, turnover,
 * PETTM, PB, ZXL and volume ratio from those values. A leading flag decides whether six trailing
 * fields (PreClose, ZGB, EpsTTM, MGJZC, JZC, DividendPerShare) are on the wire. When the flag is
 * set those fields are absent, and the derived values use numbers already held in the store.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 业务代码978 - 美股详情
    /// </summary>
    public class ResUSStockDetailDataPacket : OrgDataPacket
    {
        private int _code;
        /// <summary>
        /// 代码
        /// </summary>
        public int Code 
        {
            get { return _code; }
            private set { _code = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            // Goes through the private setter. Only the low 32 bits of the 8-byte code are kept.
            Code = (int)br.ReadInt64();
            // When this flag is true, the body ends after AveragePrice, and the values from
            // PreClose onward are read from the store instead of the stream.
            bool preOpeningFlag = br.ReadBoolean();

            int date = br.ReadInt32();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, date);

            float price = br.ReadSingle();//now
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, price);

            float buyp1 = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice1, buyp1);

            float buyp2 = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice2, buyp2);

            float buyp3 = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice3, buyp3);

            float buyp4 = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice4, buyp4);

            float buyp5 = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice5, buyp5);

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice1, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice2, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice3, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice4, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice5, br.ReadSingle());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume1, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume2, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume3, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume4, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume5, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume1, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume2, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume3, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume4, br.ReadInt32());

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume5, br.ReadInt32());

            long volume = br.ReadInt64();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, volume);
            // The log line reads StockName from the store for this code, so it shows whatever name
            // was stored earlier, alongside the date and price just decoded.
            LogUtilities.LogMessage("jdoe ResUSStockDetail \t" + DllImportHelper.GetFieldDataString(Code, FieldIndex.StockName) + "\t" + date + " price: " + price);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.RedVolume, br.ReadInt32());//red
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.GreenVolume, br.ReadInt32());//green

            // The five-day average volume arrives as a float and is truncated to long, so 1234.7
            // becomes 1234. That truncated value is both stored and used for the volume ratio.
            long volumeAvgDay5 = (long)br.ReadSingle();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.VolumeAvgDay5, volumeAvgDay5);

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.AveragePrice, br.ReadSingle());

            float preClose, mggx = 0, ttm, mgjzc, zsz;
            long zgb;
            if (!preOpeningFlag)
            {
                preClose = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, preClose);

                zgb = br.ReadInt64();
                DllImportHelper.SetFieldData<long>(Code, FieldIndex.ZGB, zgb);

                ttm = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.EpsTTM, ttm);
                mggx = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.MGJZC, mggx);

                mgjzc = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.JZC, mgjzc);

                zsz = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DividendPerShare, zsz);
            }
            else
            {
                // With the flag set, zgb comes from ZGB_BASE rather than ZGB and is truncated to
                // long. The double-valued fields are narrowed to float.
                preClose = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreClose);
                zgb = (long)DllImportHelper.GetFieldDataDouble(Code, FieldIndex.ZGB_BASE);
                ttm = Convert.ToSingle(DllImportHelper.GetFieldDataDouble(Code, FieldIndex.EpsTTM));
                mggx = Convert.ToSingle(DllImportHelper.GetFieldDataDouble(Code, FieldIndex.MGJZC));
                zsz = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.DividendPerShare);
            }

            // Order matters for ZSZ. CalculateDetailTurnoverAndSZ writes it first, from the
            // current price or preClose. CalculateDetailZSZ then overwrites it with price times
            // zgb, but only when both are nonzero.
            CalculateDetailDiff(price, preClose);
            CalculateDetailTurnoverAndSZ(price, preClose, zgb, volume);
            CalculateDetailPETTM(price, ttm);
            CalculateDetailPB(Code, price, mggx);
            CalculateDetailZXL(Code, zsz, price); ;
            CalculateDetailZSZ(Code, price, zgb);
            CalculateDetailVolumeRatio(Code, volume, volumeAvgDay5);
            return true;
        }

        /// <summary>
        /// Scales the five-day average to the elapsed share of the session and compares today's
        /// volume with it. An average of 240000 over 240 points, at point 60, gives 60000 expected,
        /// so a volume of 90000 yields 1.5. Any zero input leaves VolumeRatio unwritten.
        /// </summary>
        private void CalculateDetailVolumeRatio(int code, long volume, long VolumeAvgDay5)
        {
            int totalPoint = TimeUtilities.GetTrendTotalPoint(code);
            int pointCount = TimeUtilities.GetPointFromTime(code);
            if (DllImportHelper.EqualZero(totalPoint)) return;
            if (DllImportHelper.EqualZero(pointCount)) return;
            if (VolumeAvgDay5 == 0) return;
            if (volume == 0) return;

            float vr = Convert.ToSingle(volume / (VolumeAvgDay5 * 1.0 / totalPoint * pointCount));
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.VolumeRatio, vr);
        }

        private void CalculateDetailZSZ(int code, float now, long zgb)
        {
            if (!DllImportHelper.EqualZero(now) && zgb != 0)
            {
                double zsz = now * zgb;
                DllImportHelper.SetFieldData<double>(code, FieldIndex.ZSZ, zsz);
            }
        }

        /// <summary>
        /// PB is now divided by the value passed as mgjzc, which the caller supplies from mggx, the
        /// MGJZC field. A zero divisor skips the write.
        /// </summary>
        private void CalculateDetailPB(int code, float now, float mgjzc)
        {
            if (!DllImportHelper.EqualZero(mgjzc))
            {
                float pb = now / mgjzc;
                DllImportHelper.SetFieldData<float>(code, FieldIndex.PB, pb);
            }
        }

        /// <summary>
        /// The caller passes zsz, the value stored under DividendPerShare, as mggx. ZXL is that
        /// value divided by the current price, and the write is skipped when the price is zero.
        /// </summary>
        private void CalculateDetailZXL(int code, float mggx, float now)
        {
            if (!DllImportHelper.EqualZero(now))
            {
                float zxl = mggx / now;
                DllImportHelper.SetFieldData<float>(code, FieldIndex.ZXL, zxl);
            }
        }

        private void CalculateDetailPETTM(float now, float ttm)
        {
            if (DllImportHelper.EqualZero(ttm)) return;

            float petm = now / ttm;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PETTM, petm);
        }

        /// <summary>
        /// Example: now 10.5 and preClose 10 give Difference 0.5 and DifferRange 0.05, a fraction
        /// rather than a percentage. A zero price or zero preClose leaves both fields unwritten.
        /// </summary>
        private void CalculateDetailDiff(float now, float preClose)
        {
            if (DllImportHelper.EqualZero(now)) return;
            if (DllImportHelper.EqualZero(preClose)) return;
            float diff = now - preClose;
            float differRange = (now - preClose) / preClose;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, diff);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, differRange);
        }

        /// <summary>
        /// Falls back to preClose when the current price is zero. It writes the same product to ZSZ
        /// and LTSZ even when zgb is 0. Turnover is volume / zgb, so 5,000,000 over 1,000,000,000
        /// gives 0.005.
        /// </summary>
        private void CalculateDetailTurnoverAndSZ(float now, float preClose, long zgb, long volume)
        {
            float currentPrice = DllImportHelper.EqualZero(now) ? preClose : now;
            double sz = (currentPrice) * zgb;
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.ZSZ, sz);
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.LTSZ, sz);

            if (zgb != 0)
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Turnover, Convert.ToSingle(volume * 1d / zgb));
        }
    }
}
