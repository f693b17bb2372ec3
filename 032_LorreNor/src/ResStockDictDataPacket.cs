using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 股票字典应答（ReqStockDictDataPacket 的应答）：Int32 个数，每只证券 Int64 内码、
    /// Byte 长度+GBK 代码（600000.SH）、Byte 长度+GBK 名称、Int16 类型码；逐只登记到内核。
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
                Count++;
            }
            return true;
        }
    }
}
