/*
 * Decodes one foreign-exchange quote snapshot and writes it into the shared field store under the
 * id read first. It then derives the change and change ratio from the latest price and the
 * previous close.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 外汇详情
    /// </summary>
    public class ResForexDetailDataPacket : OrgDataPacket
    {
        private int _code;
        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            Code = (int)br.ReadInt64();
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, br.ReadInt32());

            bool IsUpdateBasicInfo = br.ReadBoolean();   //是否更新基础字段

            float now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice1, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice1, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle()); ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, br.ReadSingle()); ;
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, br.ReadSingle()); ;
            // When the flag is set, the packet carries no previous close, so the value already
            // stored for this id is reused below.
            if (!IsUpdateBasicInfo)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, br.ReadSingle());
            }

            float preClose = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreClose);
            // Both values must be non-zero, because a zero previous close would divide by zero.
            // Example: now 7.2 and previous close 7.0 give a difference of 0.2 and a ratio of
            // about 0.0286, a fraction rather than a percent.
            if ((!now.Equals(0)) && (!preClose.Equals(0)))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - preClose);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - preClose) / preClose);
            }

            return true;
        }
    }
}
