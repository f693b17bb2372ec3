/*
 * Decodes one overseas futures quote snapshot and writes every field into the shared field store
 * under the id read first. It then derives the change and change ratio against the previous
 * settlement price. Fields are read in a fixed wire order: time, last price, previous close, five
 * bid and ask prices, five bid and ask volumes, total volume and further trade figures. Date and
 * previous settlement follow only when the base-info flag is clear.
 */
using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 国外期货详情返回
    /// </summary>
    public class ResOSFuturesDetailDataPacket : OrgDataPacket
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

            // The flag comes before the time field here, while the forex packet reads the time
            // first.
            bool IsUpdateBaseInfo = br.ReadBoolean();    //是否更新基础信息字段

            // Time and the ten depth volumes arrive as Int64 but are stored as int, which keeps
            // only the low 32 bits.
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, (int)br.ReadInt64()); ;
            float now = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, now);
            float preClose = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, preClose);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice1, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice2, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice3, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice4, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice5, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice1, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice2, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice3, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice4, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice5, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume1, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume2, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume3, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume4, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume5, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume1, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume2, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume3, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume4, (int)br.ReadInt64());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume5, (int)br.ReadInt64());
            // Total volume is stored under both Volume and IndexVolume, so either field gives the
            // same figure.
            long volume = br.ReadInt64();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, volume);
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.IndexVolume, volume);  //指数的成交量
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.LastVolume, br.ReadInt32());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Delta, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.RedVolume, br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.GreenVolume, br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.OpenInterest, br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.CurOI, br.ReadInt32());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SettlementPrice, br.ReadSingle());

            // When the flag is set, date and previous settlement are absent from the body, and the
            // values already held for this id stay in force.
            if (!IsUpdateBaseInfo)
            {
                DllImportHelper.SetFieldData<int>(Code, FieldIndex.Date, br.ReadInt32());
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreSettlementPrice, br.ReadSingle());
            }

            // The change is measured against previous settlement, not previous close. It is read
            // back from the store, so it also works when this packet did not carry it. Example:
            // now 105 and previous settlement 100 give a difference of 5 and a ratio of 0.05. A
            // zero on either side skips both fields and leaves earlier values in place.
            float prePrice = DllImportHelper.GetFieldDataSingle(Code, FieldIndex.PreSettlementPrice);
            if ((!now.Equals(0)) && (!prePrice.Equals(0)))
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, now - prePrice);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (now - prePrice) / prePrice);
            }
            return true;
        }
    }
}
