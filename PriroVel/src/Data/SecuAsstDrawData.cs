/*
 * Serializes a draw record to bytes and back: front, middle and back segments, each a text and a
 * match flag, followed by the stock code, stock name, value and tag strings. Strings are
 * Encoding.Default bytes preceded by a four-byte BitConverter length, except the tag, whose four
 * length bytes are summed. FieldsToByte writes the pieces in exactly the order ByteToFields reads
 * them, so any layout change must be made in both. ByteToFields takes a starting index and returns
 * the index after the record, letting callers read records back to back from one buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PriroVel.Data
{
    [Serializable]
    public class SecuAsstDrawData
    {
        /// <summary>
        /// 替换前部字符
        /// </summary>
        private SecuAsstDrawSingleData _preData;
        public SecuAsstDrawSingleData PreData { get { return _preData; } set { _preData = value; } }
        /// <summary>
        /// 替换中部字符
        /// </summary>
        private SecuAsstDrawSingleData _middleData;
        public SecuAsstDrawSingleData MiddleData { get { return _middleData; } set { _middleData = value; } }
        /// <summary>
        /// 替换后部字符
        /// </summary>
        private SecuAsstDrawSingleData _postData;
        public SecuAsstDrawSingleData PostData { get { return _postData; } set { _postData = value; } }
        /// <summary>
        /// 股票代码
        /// </summary>
        private string _stockCode;
        public string StockCode { get { return _stockCode; } set { _stockCode = value; } }
        /// <summary>
        /// 股票名
        /// </summary>
        private string _stockName;
        public string StockName { get { return _stockName; } set { _stockName = value; } }
        /// <summary>
        /// 值
        /// </summary>
        private string _value;
        public string Value { get { return _value; } set { _value = value; } }
        /// <summary>
        /// 是否主动选中
        /// </summary>
        private bool _isSelect;
        public bool IsSelect { get { return _isSelect; } set { _isSelect = value; } }
        /// <summary>
        /// 标签
        /// </summary>
        private string _tag;
        public string Tag { get { return _tag; } set { _tag = value; } }


        /// <summary>
        /// Reads a record starting at index and returns the index just past it. Fresh segment
        /// objects are created on each call, so a zero-length segment leaves its StrValue null
        /// rather than keeping text from an earlier read. Reading past the end of b throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int ByteToFields(byte[] b, int index)
        {
            _preData = new SecuAsstDrawSingleData();
            _middleData = new SecuAsstDrawSingleData();
            _postData = new SecuAsstDrawSingleData();

            index = _preData.ByteToFields(b, index);
            index = _middleData.ByteToFields(b, index);
            index = _postData.ByteToFields(b, index);


            // Each string is a four-byte length in BitConverter's native byte order followed by
            // that many bytes; code, name and value all use this pattern.
            byte[] intByte = new byte[4];
            for (int i = 0; i < intByte.Length; i++)
            {
                intByte[i] = b[index];
                index++;
            }
            int byteLength = BitConverter.ToInt32(intByte, 0);
            byte[] stockCodeb = new byte[byteLength];
            for (int i = 0; i < byteLength; i++)
            {
                stockCodeb[i] = b[index];
                index++;
            }
            _stockCode = Encoding.Default.GetString(stockCodeb);

            intByte = new byte[4];
            for (int i = 0; i < intByte.Length; i++)
            {
                intByte[i] = b[index];
                index++;
            }
            byteLength = BitConverter.ToInt32(intByte, 0);
            byte[] stockNameb = new byte[byteLength];
            for (int i = 0; i < byteLength; i++)
            {
                stockNameb[i] = b[index];
                index++;
            }
            _stockName = Encoding.Default.GetString(stockNameb);

            intByte = new byte[4];
            for (int i = 0; i < intByte.Length; i++)
            {
                intByte[i] = b[index];
                index++;
            }
            byteLength = BitConverter.ToInt32(intByte, 0);
            byte[] valueb = new byte[byteLength];
            for (int i = 0; i < byteLength; i++)
            {
                valueb[i] = b[index];
                index++;
            }
            // Maps "?" back to "¶", reversing the substitution FieldsToByte makes.
            _value = Encoding.Default.GetString(valueb).Replace("?", "¶");

            // The tag prefix is decoded differently: its four bytes are summed rather than read as
            // one int, matching the split written by FieldsToByte (128,128,44,0 gives 300).
            intByte = new byte[4];
            byteLength = 0;
            for (int i = 0; i < intByte.Length; i++)
            {
                intByte[i] = b[index];
                index++;
                byteLength += Convert.ToInt32(intByte[i]);
            }
            byte[] tagb = new byte[byteLength];
            for (int i = 0; i < byteLength; i++)
            {
                tagb[i] = b[index];
                index++;
            }
            _tag = Encoding.Default.GetString(tagb);


            return index;
        }
        /// <summary>
        /// Builds the record as a list of byte pieces in the order ByteToFields reads them, then
        /// concatenates them.
        /// </summary>
        public byte[] FieldsToByte()
        {
            List<byte[]> sendByte = new List<byte[]>();

            // A missing or empty segment is written as a bare zero length. An empty segment
            // written through its own FieldsToByte would also emit its flag bytes, which the
            // reader, stopping at the zero length, would not consume, shifting every later field.
            if (_preData != null && !string.IsNullOrEmpty(_preData.StrValue))
            {
                sendByte.Add(_preData.FieldsToByte());
            }
            else
            {
                sendByte.Add(BitConverter.GetBytes(0));
            }
            if (_middleData != null && !string.IsNullOrEmpty(_middleData.StrValue))
            {
                sendByte.Add(_middleData.FieldsToByte());
            }
            else
            {
                sendByte.Add(BitConverter.GetBytes(0));
            }
            if (_postData != null && !string.IsNullOrEmpty(_postData.StrValue))
            {
                sendByte.Add(_postData.FieldsToByte());
            }
            else
            {
                sendByte.Add(BitConverter.GetBytes(0));
            }

            // StockCode, StockName, Value and Tag must all be set before this runs, since none has
            // an initializer; Value is dereferenced directly and the others go straight to
            // Encoding.GetBytes.
            byte[] stockCodeb = Encoding.Default.GetBytes(_stockCode);
            byte[] stockCodeLg = BitConverter.GetBytes(stockCodeb.Length);
            sendByte.Add(stockCodeLg);
            sendByte.Add(stockCodeb);

            byte[] stockNameb = Encoding.Default.GetBytes(_stockName);
            byte[] stockNameLg = BitConverter.GetBytes(stockNameb.Length);
            sendByte.Add(stockNameLg);
            sendByte.Add(stockNameb);

            // Replaces "¶" with "?" in the stored field itself, so Value changes as a side effect
            // of serializing.
            _value = _value.Replace("¶", "?");
            byte[] valueb = Encoding.Default.GetBytes(_value);
            byte[] valueLg = BitConverter.GetBytes(valueb.Length);
            sendByte.Add(valueLg);
            sendByte.Add(valueb);

            // Splits the byte count into chunks of at most 128, one per prefix byte, with the
            // remaining bytes left zero. A count of 129 becomes 128,1,0,0, while 128 stays
            // 128,0,0,0 because the loop needs strictly more than 128; four bytes hold at most
            // 512.
            byte[] tagb = Encoding.Default.GetBytes(_tag);
            int tagByteLength = tagb.Length;
            int i = 0;
            byte[] tagByteLG = new byte[4];
            for (; tagByteLength > 128; tagByteLength -= 128)
            {
                tagByteLG[i] = 128;
                i++;
            }
            tagByteLG[i] = Convert.ToByte(tagByteLength);
            sendByte.Add(tagByteLG);
            sendByte.Add(tagb);




            // Reuses tagByteLength as the total size of all pieces, then copies them in list order
            // into one array.
            tagByteLength = 0;
            foreach (byte[] dd in sendByte)
            {
                tagByteLength += dd.Length;
            }

            {
                byte[] d = new byte[tagByteLength];
                {
                    int k = 0;
                    foreach (byte[] dd in sendByte)
                    {
                        for (int j = 0; j < dd.Length; j++)
                        {
                            d[k] = dd[j];
                            k++;
                        }
                    }
                    return d;
                }
            }
        }
    }

    /// <summary>
    /// One segment: a text value and a match flag, serialized as two length-prefixed parts.
    /// </summary>
    [Serializable]
    public class SecuAsstDrawSingleData
    {
        /// <summary>
        /// 值
        /// </summary>
        private string _strValue;
        public string StrValue { get { return _strValue; } set { _strValue = value; } }
        /// <summary>
        /// 是否匹配到后续拼音
        /// </summary>
        private bool _isMatchWord;
        public bool IsMatchWord { get { return _isMatchWord; } set { _isMatchWord = value; } }

        /// <summary>
        /// Returns the index past the segment. A zero text length is the empty-segment marker: only
        /// those four bytes are consumed, and StrValue and IsMatchWord keep their current values.
        /// </summary>
        public int ByteToFields(byte[] b, int index)
        {
            byte[] intByte = new byte[4];
            for (int i = 0; i < intByte.Length; i++)
            {
                intByte[i] = b[index];
                index++;
            }
            int byteLength = BitConverter.ToInt32(intByte, 0);
            if (byteLength == 0)
            {
                return index;
            }
            byte[] tagb = new byte[byteLength];
            for (int i = 0; i < byteLength; i++)
            {
                tagb[i] = b[index];
                index++;
            }
            _strValue = Encoding.Default.GetString(tagb);

            intByte = new byte[4];
            for (int i = 0; i < intByte.Length; i++)
            {
                intByte[i] = b[index];
                index++;
            }
            byteLength = BitConverter.ToInt32(intByte, 0);
            // The flag's length is taken from the data; BitConverter.GetBytes(bool) writes one
            // byte, and ToBoolean treats any nonzero first byte as true.
            byte[] isMatchWordBt = new byte[byteLength];
            for (int i = 0; i < byteLength; i++)
            {
                isMatchWordBt[i] = b[index];
                index++;
            }
            _isMatchWord = BitConverter.ToBoolean(isMatchWordBt, 0);
            return index;
        }
        /// <summary>
        /// Writes the text, then the flag, each with a four-byte length, so a segment with n text
        /// bytes takes 4+n+4+1 bytes. StrValue must be non-null; the parent calls this only for
        /// non-empty values.
        /// </summary>
        public byte[] FieldsToByte()
        {
            List<byte[]> sendByte = new List<byte[]>();
            byte[] tagb = Encoding.Default.GetBytes(_strValue);
            byte[] tagbLg = BitConverter.GetBytes(tagb.Length);
            sendByte.Add(tagbLg);
            sendByte.Add(tagb);


            byte[] matchb = BitConverter.GetBytes(_isMatchWord);
            byte[] matchbLg = BitConverter.GetBytes(matchb.Length);
            sendByte.Add(matchbLg);
            sendByte.Add(matchb);


            // Sums the piece lengths and copies the pieces in order, the same way the parent class
            // does.
            int bl = 0;
            foreach (byte[] dd in sendByte)
            {
                bl += dd.Length;
            }

            {
                byte[] d = new byte[bl];
                {
                    int k = 0;
                    foreach (byte[] dd in sendByte)
                    {
                        for (int j = 0; j < dd.Length; j++)
                        {
                            d[k] = dd[j];
                            k++;
                        }
                    }
                    return d;
                }
            }
        }
    }
}
