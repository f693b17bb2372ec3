using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 股票字典应答（ReqStockDictDataPacket 的应答）：Int32 个数，每只证券 Int64 内码、
    /// Byte 长度+GBK 代码（600000.SH）、Byte 长度+GBK 名称、Int16 类型码、Int64 总股本、Int64 流通股本；逐只登记到内核
    /// （股本供详细行情算总市值、流通市值）。
    /// </summary>
    public class ResStockDictDataPacket : RealTimeDataPacket
    {
        /// <summary>本包登记的证券个数</summary>
        public int Count;

        protected override bool DecodingBody(BinaryReader br)
        {
            int count = br.ReadInt32();
            Encoding gbk = Encoding.GetEncoding("GBK");
            for (int i = 0; i < count; i++)
            {
                int code = (int)br.ReadInt64();
                string emCode = gbk.GetString(br.ReadBytes(br.ReadByte()));
                string name = gbk.GetString(br.ReadBytes(br.ReadByte()));
                short type = br.ReadInt16();
                DllImportHelper.SetStockBasicField(code, emCode, type, name);
                long total = br.ReadInt64(), floating = br.ReadInt64();
                // 两种详细行情的解码分别按 TotalEquity/ZGB 与 TotalVolume/LTAG（B 股 BTotalVolume/LTBG）取股本
                foreach (FieldIndex field in new[] { FieldIndex.TotalEquity, FieldIndex.ZGB })
                    DllImportHelper.SetFieldData<long>(code, field, total);
                foreach (FieldIndex field in new[] { FieldIndex.TotalVolume, FieldIndex.LTAG, FieldIndex.BTotalVolume, FieldIndex.LTBG })
                    DllImportHelper.SetFieldData<long>(code, field, floating);
                Count++;
            }
            return true;
        }
    }
}
