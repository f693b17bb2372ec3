/*
 * Builds org-channel K-line history requests. The body is the code widened to Int64, the cycle as
 * an Int16, the range as a byte and three Int32 values. The minute and low-frequency minute
 * variants keep that layout and change only RequestType.
 */
using System;
using System.IO;

namespace LorreNor
{
    public class ReqHisKLineOrgDataPacket : OrgDataPacket
    {
        private int _code;
        public KLineCycle Cycle;
        public ReqKLineDataRange DataRange;
        public Int32 StartDate;
        public Int32 EndDate;
        public Int32 ApplySize;

        public Int32 Code
        {
            set { _code = value; }
            get { return _code; }
        }

        public ReqHisKLineOrgDataPacket()
        {
            RequestType = FuncTypeOrg.HisKLineOrg;
            Cycle = KLineCycle.CycleDay;
            DataRange = ReqKLineDataRange.SizeToNow;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)_code);
            // Cycle is mapped to KLineCycleOrg by member name, so each KLineCycle value used must
            // have a same-named KLineCycleOrg member, or Enum.Parse throws ArgumentException.
            KLineCycleOrg kLineCycleOrg = (KLineCycleOrg)Enum.Parse(typeof(KLineCycleOrg), Cycle.ToString());
            bw.Write((Int16)kLineCycleOrg);
            bw.Write((Byte)DataRange);
            bw.Write(StartDate);
            bw.Write(EndDate);
            bw.Write(ApplySize);
        }
    }

    public class ReqMintKLineOrgDataPacket:ReqHisKLineOrgDataPacket
    {
        public ReqMintKLineOrgDataPacket()
        {
            RequestType = FuncTypeOrg.MinKLineOrg;
        }
    }

    public class ReqMintKLineOrgLowDataPacket : ReqMintKLineOrgDataPacket
    {
        public ReqMintKLineOrgLowDataPacket()
        {
            RequestType = FuncTypeOrg.MinKLineOrgDP;
        }
    }
}
