/*
 * Decodes a historical trend-line response holding a stock id, a date and a length-prefixed
 * compressed block. Only the block's first byte is kept in CompData, or 0 when the block is empty.
 */
using System;
using System.IO;

namespace LorreNor
{
    public class ResHisTrendlinecfsDataPacket : RealTimeDataPacket
    {
        private UInt32 _stockId;
        private UInt32 _date;
        private UInt32 _compDataLen;
        private Byte _compData;

        public UInt32 StockId
        {
            get { return _stockId; }
            set { _stockId = value; }
        }
        public UInt32 Date
        {
            get { return _date; }
            set { _date = value; }
        }
        public UInt32 CompDataLen
        {
            get { return _compDataLen; }
            set { _compDataLen = value; }
        }
        public byte CompData
        {
            get { return _compData; }
            set { _compData = value; }
        }
        public ResHisTrendlinecfsDataPacket()
        {
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            _stockId = br.ReadUInt32();
            _date = br.ReadUInt32();
            _compDataLen = br.ReadUInt32();
            // The length is cast to int, so a value above Int32.MaxValue becomes negative and
            // ReadBytes throws ArgumentOutOfRangeException. A short stream yields fewer bytes
            // instead.
            byte[] compData = br.ReadBytes((int)_compDataLen);
            _compData = compData.Length > 0 ? compData[0] : (byte)0;
            return true;
        }
    }
}
