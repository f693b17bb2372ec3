/*
 * Decodes a list of short-line commentary items, each tied to a stock. A validity byte and a count
 * come first. Each item then carries a reserved byte, a type number, a time, a serial id, a
 * numeric stock id, Int16-prefixed text and a trailing signal byte that is skipped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace LorreNor
{
    public class ResShortLineStragedytDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 快评数据
        /// </summary>
        private List<OneShortLineDataRec> _shortLineData;

        /// <summary>
        /// 快评数据
        /// </summary>
        public List<OneShortLineDataRec> ShortLineData
        {
            get { return _shortLineData; }
            private set { _shortLineData = value; }
        }

        /// <summary>
        /// 内容列表合法有效位
        /// </summary>
        private byte _isValidate;

        /// <summary>
        /// 内容列表合法有效位
        /// </summary>
        public byte IsValidate
        {
            get { return _isValidate; }
            private set { _isValidate = value; }
        }

        public ResShortLineStragedytDataPacket()
        {
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            IsValidate = br.ReadByte(); //内容列表合法有效位
            int count = br.ReadInt32();
            this.ShortLineData = new List<OneShortLineDataRec>();
            for (int i = 0; i < count; i++)
            {
                OneShortLineDataRec item = new OneShortLineDataRec();
                
                br.ReadByte(); //是否系统预留内容
                int slType = br.ReadInt32(); //消息短线哪种类型
                // The wire number is cast to ReqShortLineTye, and its name, which is the number
                // itself when undefined, is looked up in ShortLineType. Only a matching name sets
                // SlType; otherwise SlType keeps its default.
                if (Enum.IsDefined(typeof(ShortLineType), ((ReqShortLineTye)slType).ToString()))
                {
                    item.SlType = (ShortLineType)Enum.Parse(typeof(ShortLineType), ((ReqShortLineTye)slType).ToString());
                }

                item.Time = br.ReadInt32(); //证券实时数据时间
                item.SeriesId = br.ReadInt32(); //序号接口内部使用

                UInt32 code = br.ReadUInt32(); //证券内部代码
                string stCode = ConvertCode.ConvertIntToCode(code);
                // An unknown stock ends decoding with false, and ShortLineData keeps the items
                // added so far.
                if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
                {
                    return false;
                }
                item.Code = DetailData.EmCodeToUnicode[stCode];

                Int16 len = br.ReadInt16(); //快评长度
                // A negative length makes ReadBytes throw, and the text is decoded with
                // Encoding.Default.
                byte[] _content = br.ReadBytes(len);
                item.Content = Encoding.Default.GetString(_content); //快评内容
                br.ReadByte(); //快评信号类型
                this.ShortLineData.Add(item);
            }
            return true;
        }
    }
}
