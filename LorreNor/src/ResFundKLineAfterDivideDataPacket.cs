/*
 * Decodes a bar-history reply for one code. It reads the code, the bar cycle and a count, then
 * unpacks that many fixed 40-byte bars into OneKLineDataRec values and notes the first and last
 * bar dates. The whole array is then handed to DllImportHelper.SetOneKLineData in one call, tagged
 * IsDivideRightType.Backward.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 业务代码962 - 取基金除权日线
    /// </summary>
    public class ResFundKLineAfterDivideDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 代码
        /// </summary>
        public int Code;
        /// <summary>
        /// K线周期
        /// </summary>
        public KLineCycle Cycle;
        /// <summary>
        /// K线根数
        /// </summary>
        public int KLineCount;
        /// <summary>
        /// 历史数据开始日期
        /// </summary>
        public int StartDate;
        /// <summary>
        /// 历史数据结束日期
        /// </summary>
        public int EndDate;

        /// <summary>
        /// 解码包体
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        protected override bool DecodingBody(BinaryReader br)
        {
            Code = (int)br.ReadInt64();
            KLineCycleOrg cycleOrg = (KLineCycleOrg)br.ReadInt16();
            // The wire enum is mapped to KLineCycle by member name, so both enums must share
            // names. Enum.Parse throws ArgumentException for a name that KLineCycle lacks.
            Cycle = (KLineCycle)Enum.Parse(typeof(KLineCycle), cycleOrg.ToString());
            KLineCount = br.ReadInt32();
            // 每根K线: 日期(4) + 时间(4) + 高开低收(4*4) + 成交量(8) + 成交额(8)
            const int kLineRecordSize = 40;
            if (KLineCount < 0)
            {
                return false;
            }
            Stream stream = br.BaseStream;
            // On a seekable stream, a count larger than the remaining bytes can hold is rejected
            // before the array is allocated. With 100 bytes left, 100 / 40 = 2, so a count of 3
            // returns false. Non-seekable streams skip this check.
            if (stream.CanSeek && KLineCount > (stream.Length - stream.Position) / kLineRecordSize)
            {
                return false;
            }

            int date = 0;
            int time = 0;
            OneKLineDataRec oneKLineData;
            OneKLineDataRec[] originalKLineDataRecs = new OneKLineDataRec[KLineCount];
            for (int i = 0; i < KLineCount; i++)
            {
                oneKLineData = new OneKLineDataRec();
                date = br.ReadInt32();
                time = br.ReadInt32();
                // Date and time are packed decimals. A time of 93015 splits into hour 9, minute 30
                // and second 15, and the date splits into year, month and day in the same way.
                oneKLineData.Year = (short)(date / 10000);
                oneKLineData.Month = (byte)(date % 10000 / 100);
                oneKLineData.Day = (byte)(date % 10000 % 100);
                oneKLineData.Hour = (byte)(time / 10000);
                oneKLineData.Minute = (byte)(time % 10000 / 100);
                oneKLineData.Second = (byte)(time % 10000 % 100);
                oneKLineData.High = br.ReadSingle();
                oneKLineData.Open = br.ReadSingle();
                oneKLineData.Low = br.ReadSingle();
                oneKLineData.Close = br.ReadSingle();
                oneKLineData.Volume = br.ReadInt64();
                oneKLineData.Amount = br.ReadDouble();
                originalKLineDataRecs[i] = oneKLineData;
                // StartDate and EndDate keep the raw packed date of the first and last bar. With a
                // count of 0 neither is assigned, but the empty array is still passed on.
                if (i == 0)
                {
                    StartDate = date;
                }
                if (i == KLineCount - 1)
                {
                    EndDate = date;
                }
            }
            DllImportHelper.SetOneKLineData(Code, Cycle, IsDivideRightType.Backward, ref originalKLineDataRecs);
            return true;
        }

    }
}
