/*
 * Decodes one F10 field for a security. A market byte and a 7-byte code are resolved to an
 * internal code, and then come a field-type byte, a date, a time, a length and that many text
 * bytes. The text is stored in F10Data.F10FieldData under the field type.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 请求F10数据
    /// </summary>
    public class ResF10DataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// F10数据
        /// </summary>
        private F10DataRec _f10Data;

        /// <summary>
        /// F10数据
        /// </summary>
        public F10DataRec F10Data
        {
            get { return _f10Data; }
            private set { _f10Data = value; }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public Int16 FieldType;

        public ResF10DataPacket()
        {
            F10Data = new F10DataRec();
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            byte type = br.ReadByte();

            ///< 股票长代码
            byte[] byteShortCode = new byte[7];
            byteShortCode = br.ReadBytes(7);
            string shortCode;
            shortCode = Encoding.ASCII.GetString(byteShortCode).TrimEnd('\0');

            string stCode = DataPacket.GetEmCode((ReqMarketType)type, shortCode);
            if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }

            /// 填值
            F10Data.Code = DetailData.EmCodeToUnicode[stCode];
            F10Field f10Field = new F10Field();

            // The field type arrives as a single byte and is widened into the Int16 FieldType, so
            // its range on the wire is 0 to 255.
            FieldType = br.ReadByte();
            f10Field.Date = br.ReadInt32();
            f10Field.Time = br.ReadInt32();

            int size = br.ReadInt32();
            // An empty text ends decoding with false after F10Data.Code has already been set.
            if (size == 0)
            {
                return false;
            }

            byte[] byteField = br.ReadBytes(size);
            // The text uses Encoding.Default, not ASCII as the code does.
            f10Field.Context = Encoding.Default.GetString(byteField);

            F10Data.F10FieldData.Add(Convert.ToInt32(FieldType), f10Field);

            return true;
        }
    }
}
