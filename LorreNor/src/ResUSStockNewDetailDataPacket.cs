/*
 * Decodes one US stock quote snapshot into the shared field store under the id read first, then
 * derives valuation and trading ratios from it. The body carries prices, five depth levels,
 * volumes and per-share figures. Share capital and per-share fundamentals follow only when the
 * base-info flag is clear; otherwise those inputs are read back from the store. DecodingBody then
 * runs the Calculate helpers in a fixed order, each writing its result under the id and skipping
 * itself when a divisor is zero. The order matters for ZSZ, which two helpers write.
 */
using System;
using System.IO;
using ZenraBex;
using LanraVel;

namespace LorreNor
{
    /// <summary>
    /// 美股详情数据包
    /// </summary>
    public class ResUSStockNewDetailDataPacket : OrgDataPacket
    {
        private int _code;
        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        protected override bool DecodingBody(System.IO.BinaryReader br)
        {
            Code = (int)br.ReadInt64();

            // The flag comes before the time here; when it is true, the trailing fundamentals
            // block is absent.
            bool IsBaseInfoUpdate = br.ReadBoolean();  //基础字段是否更新过
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, br.ReadInt32());
            float Now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, Now);
            float tempData = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice1, tempData);
            tempData = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice2, tempData);
            tempData = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice3, tempData);
            tempData = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice4, tempData);
            tempData = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice5, tempData);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice1, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice2, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice3, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice4, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice5, br.ReadSingle());
            // Depth volumes are Int32 in this packet, unlike the Int64 volumes of the futures
            // packets.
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

            Int64 Volume = br.ReadInt64();
            DllImportHelper.SetFieldData<Int64>(Code, FieldIndex.Volume, Volume);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.RedVolume, br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.GreenVolume, br.ReadInt32());
            // The five-day average volume arrives as a Single and loses its fraction when cast to
            // Int64.
            Int64 VolumeAvgDay5 = (Int64)br.ReadSingle();
            DllImportHelper.SetFieldData<Int64>(Code, FieldIndex.VolumeAvgDay5, VolumeAvgDay5);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.AveragePrice, br.ReadSingle());
            float ZYYWLR = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.ZYYWLR, ZYYWLR);

            double NetProfitYOY = br.ReadDouble();
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.NetProfitYOY, NetProfitYOY);

            float PreClose = 0;
            Int64 zgb = 0;
            float EpsTTM = 0;
            float mgjzc = 0;
            float DGGX = 0;

            // With the flag clear, the fundamentals are read from the body and stored. JZC is
            // stored, but no ratio below uses it.
            if (!IsBaseInfoUpdate)
            {
                PreClose = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, PreClose);
                zgb = br.ReadInt64();
                DllImportHelper.SetFieldData<Int64>(Code, FieldIndex.ZGB, zgb);
                EpsTTM = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.EpsTTM, EpsTTM);
                mgjzc = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.MGJZC, mgjzc);
                float JZC = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.JZC, JZC);
                DGGX = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DividendPerShare, DGGX);
            }
            else
            {
                // With the flag set, the inputs come from earlier stored values. ZGB, EpsTTM and
                // MGJZC are read as double and narrowed, while the others are read as single.
                PreClose = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreClose);
                zgb = (Int64)DllImportHelper.GetFieldDataDouble(Code, FieldIndex.ZGB);
                EpsTTM = (float)DllImportHelper.GetFieldDataDouble(Code, FieldIndex.EpsTTM);
                mgjzc = (float)DllImportHelper.GetFieldDataDouble(Code, FieldIndex.MGJZC);
                DGGX = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.DividendPerShare);

            }
            // CalculateDetailTurnoverAndSZ writes ZSZ first, using the previous close when the
            // price is zero. CalculateDetailZSZ later writes it again only for a non-zero price,
            // so the previous-close value survives when there is no price.
            CalculateDetailDiff(Now, PreClose);
            CalculateDetailTurnoverAndSZ(Now, PreClose, zgb, Volume);
            CalculateDetailPETTM(Now, EpsTTM);
            CalculateDetailPB(Code, Now, mgjzc);
            CalculateDetailZXL(Code, DGGX, Now);
            CalculateDetailZSZ(Code, Now, zgb);
            CalculateDetailVolumeRatio(Code, Volume, VolumeAvgDay5);

            return true;
        }
       /// <summary>
        /// 量比
       /// </summary>
        /// <param name="code"></param>
       /// <param name="volume"></param>
       /// <param name="VolumeAvgDay5"></param>
        private void CalculateDetailVolumeRatio(int code, Int64 volume, Int64 VolumeAvgDay5)
        {
            // The volume ratio compares today's volume with the volume expected by now, taking the
            // five-day average spread evenly across the session's minutes.
            int TotalPoint = TimeUtilities.GetTrendTotalPoint(code);  //交易分钟总数
            int CountZero = TimeUtilities.GetPointFromTime(code);  //交易过去了多少分钟


            // Any zero among session length, elapsed minutes, average or volume leaves the ratio
            // unwritten.
            if (DllImportHelper.EqualZero(TotalPoint)) return;
            if (DllImportHelper.EqualZero(CountZero)) return;
            if (VolumeAvgDay5 == 0) return;
            if (volume == 0) return;


            // The double cast keeps the per-minute average from integer truncation. Example: an
            // average of 390000 over 390 minutes is 1000 a minute, so after 195 minutes 195000 is
            // expected, and a volume of 300000 gives about 1.54.
            float f_VolumeRatio = (float)(volume / (VolumeAvgDay5 / (double)TotalPoint * CountZero));
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.VolumeRatio, f_VolumeRatio);

        }
         /// <summary>
        /// 总市值
         /// </summary>
        /// <param name="now"></param>
        /// <param name="zgb"></param>
        private void CalculateDetailZSZ(int code, float now, Int64 zgb)
        {
            // Total market value is price times total shares, and both must be non-zero for this
            // write.
            if ((!DllImportHelper.EqualZero(now)) && (zgb != 0))
            {
                double result = now * zgb;
                DllImportHelper.SetFieldData<double>(code, FieldIndex.ZSZ, result);
            }
        }
        /// <summary>
        ///市净率
        /// </summary>
        /// <param name="now"></param>
        /// <param name="MGJZC"></param>
        private void CalculateDetailPB(int code, float now, float mgjzc)
        {
            // Price-to-book is price over per-share net assets. Example: 30 over 12 gives 2.5, and
            // zero net assets leaves it unwritten.
            if (!DllImportHelper.EqualZero(mgjzc))
            {
                float result = now / mgjzc;
                DllImportHelper.SetFieldData<float>(code, FieldIndex.PB, result);
            }
        }
        /// <summary>
        /// 股息率
        /// </summary>
        /// <param name="mggx"></param>
        /// <param name="now"></param>
        private void CalculateDetailZXL(int code, float mggx, float now)
        {
            // Dividend yield is dividend per share over price, as a fraction. Example: 1.2 over 40
            // gives 0.03.
            if (!DllImportHelper.EqualZero(now))
            {
                float result = mggx / now;
                DllImportHelper.SetFieldData<float>(code, FieldIndex.ZXL, result);
            }
        }
        /// <summary>
        /// 市盈率动
        /// </summary>
        /// <param name="now"></param>
        /// <param name="ttm"></param>
        private void CalculateDetailPETTM(float now, float ttm)
        {
            // This is price over trailing earnings per share. Example: 50 over 2.5 gives 20, and a
            // zero divisor returns early. This helper writes under the Code property rather than a
            // parameter.
            if (DllImportHelper.EqualZero(ttm)) return;
            else
            {
                float result = now / ttm;
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PETTM, result);
            }
        }

        private void CalculateDetailDiff(float now, float preClose)
        {
            // Both values must be non-zero. Example: now 105 and previous close 100 give a
            // difference of 5 and a ratio of 0.05.
            if (DllImportHelper.EqualZero(now)) return;
            if (DllImportHelper.EqualZero(preClose)) return;
            float Difference = now - preClose;
            float DifferRange = (now - preClose) / preClose;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, Difference);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, DifferRange);
        }
        private void CalculateDetailTurnoverAndSZ(float now, float preClose, long zgb, long volume)
        {
          // A zero price falls back to the previous close, so market value still gets a figure
          // when no price is present. Circulating value LTSZ is set equal to total value.
          float valueNow = DllImportHelper.EqualZero(now) ? preClose : now;
          double iZSZ = valueNow * zgb;
          DllImportHelper.SetFieldData(Code, FieldIndex.ZSZ, iZSZ);
          DllImportHelper.SetFieldData(Code, FieldIndex.LTSZ, iZSZ);
          // Turnover is volume over total shares as a fraction, computed in double. Example:
          // 2,000,000 over 100,000,000 gives 0.02, and zero shares leaves it unwritten.
          if (zgb != 0)
          {
            DllImportHelper.SetFieldData(Code, FieldIndex.Turnover, Convert.ToSingle((double)volume/zgb));
          }
        }
    }
}
