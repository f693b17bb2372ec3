/*
 * Builds the request packets sent to a quote server. Each class sets its RequestType in the
 * constructor and writes its body in Coding after base.Coding has written the shared part. Callers
 * assign an int security code, a list of codes or string ids, and the setters turn these into a
 * market byte and short code, or into one int from ConvertCode.ConvertCodeToInt, at assignment
 * time, so Coding only writes prepared fields. Int codes are resolved through
 * DllImportHelper.GetFieldDataString and DataPacket.ParseCode, while futures contracts use a fixed
 * table. BinaryWriter writes numbers little-endian and byte arrays with no length prefix.
 */
using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 行情心跳
    /// </summary>
    public class ReqHeartDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// Sends only the shared part written by RealTimeDataPacket, since this class has no Coding
        /// of its own.
        /// </summary>
        public ReqHeartDataPacket()
        {
            RequestType = FuncTypeRealTime.Heart;
        }
    }

    /// <summary>
    /// 股票字典
    /// </summary>
    public class ReqStockDictDataPacket : RealTimeDataPacket
    {
        private int _date = 0;       //全量股票名称更新数据
        public int Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public ReqStockDictDataPacket()
        {
            RequestType = FuncTypeRealTime.StockDict;
        }

        /// <summary>
        /// The body is the four-byte Date after the shared part, and Date stays 0 unless the caller
        /// sets it.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(Date);
        }
    }

    /// <summary>
    /// 股票详情
    /// </summary>
    public class ReqStockDetailDataPacket : RealTimeDataPacket
    {
        private byte _market;
        private string _shortCode;

        private int _code;
        /// <summary>
        /// Setting Code looks up its wind code and splits it into market and short code right away,
        /// so the code must be known to DllImportHelper at assignment time. If Code is never set,
        /// _shortCode stays null.
        /// </summary>
        public int Code
        {
            get { return _code; }
            set
            {
                this._code = value;

                ReqMarketType reqMarketType = ReqMarketType.MT_NA;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.Code);

                DataPacket.ParseCode(windCode, out reqMarketType, out this._shortCode);

                _market = (byte)reqMarketType;
            }
        }

        /// <summary>
        /// IsPush starts true, and the caller can change it before Coding.
        /// </summary>
        public ReqStockDetailDataPacket()
        {
            RequestType = FuncTypeRealTime.StockDetail;
            IsPush = true;
        }

        /// <summary>
        /// Writes one market byte, then the short code's ASCII bytes with no length prefix, then
        /// IsPush as one byte. Nothing in the packet marks where the short code ends.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(_market);
            bw.Write(Encoding.ASCII.GetBytes(_shortCode));
            bw.Write(IsPush);
        }
    }

    /// <summary>
    /// 股票Level 2详情
    /// </summary>
    public class ReqStockDetailLev2DataPacket : RealTimeDataPacket
    {
        #region Filed

        private byte _market;
        private string _shortCode;
        private int _unicode;

        private int _code;
        /// <summary>
        /// Unlike the plain detail packet, this one sends a single int: the short code bytes and
        /// market byte are folded into _unicode when Code is set.
        /// </summary>
        public int Code
        {
            get { return _code; }
            set
            {
                this._code = value;

                ReqMarketType reqMarketType = ReqMarketType.MT_NA;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.Code);

                DataPacket.ParseCode(windCode, out reqMarketType, out this._shortCode);

                _market = (byte)reqMarketType;

                _unicode = ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(_shortCode), _market);
            }
        }
        #endregion Filed

        #region Func

        public ReqStockDetailLev2DataPacket()
        {
            RequestType = FuncTypeRealTime.StockDetailLev2;
            IsPush = true;
        }

        /// <summary>
        /// The body is the four-byte _unicode followed by the one-byte IsPush.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(_unicode);
            bw.Write(IsPush);
        }
        #endregion Func
    }

    //全部证券买一卖一的Level2行情
    public class ReqAllOrderStockDetailLev2DataPacket : RealTimeDataPacket
    {
        #region Field
        private System.Collections.Generic.List<int> _codeList;
        /// <summary>
        /// Replaces any earlier list with one converted code.
        /// </summary>
        public int Code
        {
            set
            {
                _unicodeList = new System.Collections.Generic.List<int>(1);
                _unicodeList.Add(SetCode(value));
            }
        }
        /// <summary>
        /// An empty list returns before _unicodeList is touched, and a null list also leaves it as
        /// it was, so an earlier Code or CodeList stays in effect.
        /// </summary>
        public System.Collections.Generic.List<int>  CodeList
        {
            set
            {
                _codeList = value;

                if (_codeList != null)
                {
                    if (_codeList.Count <= 0)
                    {
                        return;
                    }

                    _unicodeList = new System.Collections.Generic.List<int>(_codeList.Count);

                    foreach (int code in _codeList)
                    {
                        _unicodeList.Add(SetCode(code));
                    }
                }
            }
        }

        private System.Collections.Generic.List<int> _unicodeList;
        /// <summary>
        /// Turns an internal code into the int that goes on the wire: wind code lookup, ParseCode,
        /// then ConvertCodeToInt over the short code bytes and market byte.
        /// </summary>
        private int SetCode(int code)
        {
            string shortCode = string.Empty;

            ReqMarketType reqMarketType = ReqMarketType.MT_NA;
            string windCode = DllImportHelper.GetFieldDataString(code, FieldIndex.Code);

            DataPacket.ParseCode(windCode, out reqMarketType, out shortCode);

            byte market = (byte)reqMarketType;

            return ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(shortCode), market);
        }
        #endregion Field

        #region Func

        public ReqAllOrderStockDetailLev2DataPacket()
        {
            RequestType = FuncTypeRealTime.AllOrderStockDetailLevel2;
            IsPush = true;
        }


        /// <summary>
        /// When no code was ever set, _unicodeList is null and the packet ends after IsPush with no
        /// count byte. The count is cast to a byte, so a list longer than 255 wraps: 300 codes give
        /// a count of 44, followed by all 300 ints.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(IsPush);
            if (_unicodeList != null)
            {
                byte unicodeCount = (byte)_unicodeList.Count;
                bw.Write(unicodeCount);
                foreach(var code in _unicodeList)
                {
                    bw.Write(code);
                }
            }
        }
        #endregion Func
    }

    //N个股票买一卖一的Level2行情（N只证券）
    public class ReqNOrderStockDetailLevel2DataPacket : ReqAllOrderStockDetailLev2DataPacket
    {
        #region Func

        /// <summary>
        /// Only RequestType differs; code conversion and Coding come from
        /// ReqAllOrderStockDetailLev2DataPacket.
        /// </summary>
        public ReqNOrderStockDetailLevel2DataPacket()
        {
            RequestType = FuncTypeRealTime.NOrderStockDetailLevel2;
            IsPush = true;
        }


        #endregion Func
    }

    //API明细行情盘口买一卖一委托队列(SH+HK)
    //list中的一个元素
    //[1]Code（请求证券编码）
    //[1]Price（价格，主推时该字段无效）
    //[1]BSFlag（买卖，主推时该字段无效）
    public class StructReqDetailOrderQueue
    {
        /// <summary>
        /// Holds the internal code until the item is assigned through ReqData or ReqDataList, which
        /// overwrite it with the converted int.
        /// </summary>
        public int Code;
        public float Price;
        public byte BSFlag;
    }
    public class ReqStockDetailLev2OrderQueueDataPacket : RealTimeDataPacket
    {
        #region Field
        private System.Collections.Generic.List<StructReqDetailOrderQueue> _reqDataList;
        /// <summary>
        /// Wraps the single item in a new list, replacing any earlier one, and converts its Code in
        /// place.
        /// </summary>
        public StructReqDetailOrderQueue ReqData
        {
            set
            {
                //只有一个元素
                _reqDataList = new System.Collections.Generic.List<StructReqDetailOrderQueue>(1);
                value.Code = SetCode(value.Code);
                _reqDataList.Add(value);

            }
        }
        /// <summary>
        /// Converts every item's Code in place, so afterwards the caller's objects hold the
        /// converted value instead of the internal code.
        /// </summary>
        public System.Collections.Generic.List<StructReqDetailOrderQueue> ReqDataList
        {
            set
            {
                _reqDataList = value;
                if (_reqDataList != null && _reqDataList.Count > 0)
                {
                    foreach(StructReqDetailOrderQueue item in _reqDataList)
                    {
                        item.Code = SetCode(item.Code);
                    }
                }
            }
        }

        private int SetCode(int code)
        {
            string shortCode = string.Empty;

            ReqMarketType reqMarketType = ReqMarketType.MT_NA;
            string windCode = DllImportHelper.GetFieldDataString(code, FieldIndex.Code);

            DataPacket.ParseCode(windCode, out reqMarketType, out shortCode);

            byte market = (byte)reqMarketType;
            return ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(shortCode), market);
        }


        #endregion Field

        #region Func

        public ReqStockDetailLev2OrderQueueDataPacket()
        {
            RequestType = FuncTypeRealTime.StockDetailOrderQueue;
            IsPush = true;
        }

        //[1]		IsPush
        //[1]		N请求个数
        //[N]		StructReqDetailOrderQueue
        //[4]		Code请求证券编码
        //[4]		Price（价格，主推时该字段无效）
        //[1]		BSFlag（买卖，主推时该字段无效）
        public override void Coding(BinaryWriter bw)
        {
            // Each item takes nine bytes: four for Code, four for the float Price and one for
            // BSFlag. A null list ends the packet after IsPush.
            base.Coding(bw);

            bw.Write(IsPush);

            if (_reqDataList != null)
            {
                byte n = (byte)_reqDataList.Count;
                bw.Write(n);

                foreach(StructReqDetailOrderQueue item in _reqDataList)
                {
                    bw.Write(item.Code);
                    bw.Write(item.Price);
                    bw.Write(item.BSFlag);
                }
            }
        }
        #endregion Func
    }

    /// <summary>
    /// 指数期货明细行情
    /// </summary>
    public class ReqIndexFuturesDetailDataPacket : RealTimeDataPacket
    {
        private byte _market;
        private string _shortCode;
        private int _unicode;

        public ReqIndexFuturesDetailDataPacket()
        {
            RequestType = FuncTypeRealTime.IndexFuturesDetail;
            IsPush = true;
        }

        private int _code;

        public int Code
        {
            get { return _code; }
            set
            {
                _code = value;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.Code);

                #region windcode->ShortCode

                if (windCode.StartsWith("I"))
                {
                    if (windCode == "IF00C1.CFE")
                    {
                        _shortCode = "040120";
                    }
                    else if (windCode == "IF00C2.CFE")
                    {
                        _shortCode = "040121";
                    }
                    else if (windCode == "IF00C3.CFE")
                    {
                        _shortCode = "040122";
                    }
                    else if (windCode == "IF00C4.CFE")
                    {
                        _shortCode = "040123";
                    }
                    else
                    {
                        // For a ten-character code such as IF1509.CFE, Substring(4, 2) gives 09,
                        // and the short code becomes 041109 plus a NUL. That is seven characters,
                        // against six for the fixed entries.
                        _shortCode = "0411" + windCode.Substring(windCode.Length - 6, 2) + '\0';
                    }
                }
                else if (windCode.StartsWith("T"))
                {
                    if (windCode == "TF00C1.CFE")
                    {
                        _shortCode = "050120";
                    }
                    else if (windCode == "TF00C2.CFE")
                    {
                        _shortCode = "050121";
                    }
                    else if (windCode == "TF00C3.CFE")
                    {
                        _shortCode = "050122";

                    }
                    else if (windCode == "TF00C4.CFE")
                    {
                        _shortCode = "050123";

                    }
                    else
                    {
                        _shortCode = "0511" + windCode.Substring(windCode.Length - 6, 2) + '\0';
                    }
                }
                #endregion

                _market = 8;

                _unicode = ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(_shortCode), _market);
            }
        }

        /// <summary>
        /// Same body as the Level 2 detail request: the four-byte _unicode, then IsPush.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(_unicode);
            bw.Write(IsPush);
        }
    }

    /// <summary>
    /// 股票分时
    /// </summary>
    public class ReqStockTrendDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// Date and TrendFlag go on the wire as set, and TrendFlag starts at 1 in the constructor.
        /// </summary>
        public int Date;
        private int _time;
        public byte TrendFlag;

        private byte _market;
        private string _shortCode;

        private int _code;
        public int Code
        {
            get { return _code; }
            set
            {
                this._code = value;

                ReqMarketType reqMarketType = ReqMarketType.MT_NA;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.Code);

                DataPacket.ParseCode(windCode, out reqMarketType, out this._shortCode);

                _market = (byte)reqMarketType;
            }
        }

        private int _lastRequestPoint = 0;

        /// <summary>
        /// The setter turns the point into _time with TimeUtilities.GetTimeFromPoint, which is
        /// given Code, so Code must be set first. If LastRequestPoint is never set, _time stays 0.
        /// </summary>
        public int LastRequestPoint
        {
            get { return _lastRequestPoint; }
            set
            {
                _lastRequestPoint = value;
                this._time = TimeUtilities.GetTimeFromPoint(this.Code, this._lastRequestPoint);
            }
        }

        public ReqStockTrendDataPacket()
        {
            RequestType = FuncTypeRealTime.StockTrend;
            TrendFlag = 1;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            
            bw.Write(Date);
            bw.Write(_time);

            bw.Write(_market);
            bw.Write(Encoding.ASCII.GetBytes(_shortCode));

            bw.Write(TrendFlag);
        }
    }

    /// <summary>
    /// 指数期货分时
    /// </summary>
    public class ReqIndexFuturesTrendDataPacket : RealTimeDataPacket
    {
        public int Date;
        private uint _unicode;
        private short _lastRequestPoint = 0;

        private byte _market;
        private string _shortCode;

        private int _code;

        public ReqIndexFuturesTrendDataPacket()
        {
            RequestType = FuncTypeRealTime.IndexFuturesTrend;
        }

        /// <summary>
        /// Reads RawInputCode rather than Code, and the table compares codes without a .CFE suffix,
        /// so the computed short code takes the last two characters: IF1509 gives 041109 plus a
        /// NUL.
        /// </summary>
        public int Code
        {
            get { return _code; }
            set
            {
                _code = value;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.RawInputCode);

                #region windcode->ShortCode

                // A raw code starting with neither letter leaves _shortCode at its earlier value.
                if (windCode.StartsWith("I"))
                {
                    if (windCode == "IF00C1")
                    {
                        _shortCode = "040120";
                    }
                    else if (windCode == "IF00C2")
                    {
                        _shortCode = "040121";
                    }
                    else if (windCode == "IF00C3")
                    {
                        _shortCode = "040122";
                    }
                    else if (windCode == "IF00C4")
                    {
                        _shortCode = "040123";
                    }
                    else if (!string.IsNullOrEmpty(windCode))
                    {
                        _shortCode = "0411" + windCode.Substring(windCode.Length - 2, 2) + '\0';
                    }

                }
                else if (windCode.StartsWith("T"))
                {
                    if (windCode == "TF00C1")
                    {
                        _shortCode = "050120";
                    }
                    else if (windCode == "TF00C2")
                    {
                        _shortCode = "050121";
                    }
                    else if (windCode == "TF00C3")
                    {
                        _shortCode = "050122";
                    }
                    else if (windCode == "TF00C4")
                    {
                        _shortCode = "050123";
                    }
                    else
                    {
                        _shortCode = "0511" + windCode.Substring(windCode.Length - 2, 2) + '\0';
                    }
                }

                #endregion

                _market = 8;
                _unicode = (uint)ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(_shortCode), _market);
            }
        }

        public short LastRequestPoint
        {
            get { return _lastRequestPoint; }
            set { _lastRequestPoint = value; }
        }
        
        /// <summary>
        /// _unicode goes out as a four-byte uint, then the four-byte Date, then LastRequestPoint as
        /// a two-byte short. Unlike the stock trend request, the point is sent as given, not turned
        /// into a time.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(_unicode);
            bw.Write(Date);
            bw.Write(LastRequestPoint);
        }
    }

    /// <summary>
    ///  股票分时走势图数据主推
    /// </summary>
    public class ReqStockTrendPushDataPacket : RealTimeDataPacket
    {
        public int LastRequestPoint;

        private byte _market;
        private string _shortCode;

        private string _code;
        /// <summary>
        /// Takes the wind code string directly and hands it to ParseCode, so no lookup in
        /// DllImportHelper happens here.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                this._code = value;

                ReqMarketType reqMarketType;

                DataPacket.ParseCode(this._code, out reqMarketType, out this._shortCode);

                _market = (byte)reqMarketType;
            }
        }

        public ReqStockTrendPushDataPacket()
        {
            RequestType = FuncTypeRealTime.StockTrendPush;
            IsPush = true;

            LastRequestPoint = 0;
        }

        /// <summary>
        /// LastRequestPoint is a four-byte int written after IsPush, and the constructor starts it
        /// at 0.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(_market);
            bw.Write(Encoding.ASCII.GetBytes(_shortCode));

            bw.Write(IsPush);
            bw.Write(LastRequestPoint);
        }
    }

    /// <summary>
    /// 股票分时内外盘数据图
    /// </summary>
    public class ReqTrendAskBidDataPacket : RealTimeDataPacket
    {
        public int Date;
        private int _time = 0;

        private byte _market;
        private string _shortCode;

        private int _code;
        public int Code
        {
            get { return _code; }
            set
            {
                this._code = value;

                ReqMarketType reqMarketType = ReqMarketType.MT_NA;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.Code);

                DataPacket.ParseCode(windCode, out reqMarketType, out this._shortCode);

                _market = (byte)reqMarketType;
            }
        }

        private int _lastRequestPoint = 0;

        /// <summary>
        /// As in the stock trend request, Code must be set before this, because the conversion to
        /// _time uses it.
        /// </summary>
        public int LastRequestPoint
        {
            get { return _lastRequestPoint; }
            set
            {
                _lastRequestPoint = value;
                this._time = TimeUtilities.GetTimeFromPoint(this.Code, this._lastRequestPoint);
            }
        }

        public ReqTrendAskBidDataPacket()
        {
            RequestType = FuncTypeRealTime.StockTrendAskBid;
        }

        /// <summary>
        /// Same body as the stock trend request, without the trailing TrendFlag.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(Date);
            bw.Write(_time);

            bw.Write(_market);
            bw.Write(Encoding.ASCII.GetBytes(_shortCode));
        }
    }

    /// <summary>
    /// 股票分时内外盘差值数据图
    /// </summary>
    public class ReqTrendInOutDiffDataPacket : ReqTrendAskBidDataPacket
    {
        /// <summary>
        /// Only RequestType differs from the parent; fields and Coding are inherited.
        /// </summary>
        public ReqTrendInOutDiffDataPacket()
        {
            RequestType = FuncTypeRealTime.StockTrendInOutDiff;
        }
    }

    /// <summary>
    /// 红绿柱数据
    /// </summary>
    public class ReqRedGreenDataPacket : RealTimeDataPacket
    {
        public int Date;
        private int _time = 0;

        private byte _market;
        private string _shortCode;

        private int _code;
        public int Code
        {
            get { return _code; }
            set
            {
                this._code = value;

                ReqMarketType reqMarketType = ReqMarketType.MT_NA;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.Code);

                DataPacket.ParseCode(windCode, out reqMarketType, out this._shortCode);

                _market = (byte)reqMarketType;
            }
        }

        private int _lastRequestPoint = 0;

        /// <summary>
        /// Converts the point to _time using Code, so set Code first.
        /// </summary>
        public int LastRequestPoint
        {
            get { return _lastRequestPoint; }
            set
            {
                _lastRequestPoint = value;
                this._time = TimeUtilities.GetTimeFromPoint(this.Code, this._lastRequestPoint);
            }
        }

        public ReqRedGreenDataPacket()
        {
            RequestType = FuncTypeRealTime.RedGreen;
        }

        /// <summary>
        /// Same layout as the ask/bid request: Date, _time, market byte and short code bytes.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(Date);
            bw.Write(_time);

            bw.Write(_market);
            bw.Write(Encoding.ASCII.GetBytes(_shortCode));
        }
    }

    /// <summary>
    /// 指标专家历史分时走势
    /// </summary>
    public class ReqHisTrendDataPacket : RealTimeDataPacket
    {
        public int Date;
        public int Time;
        public int PreDay;

        private byte _market;
        private string _shortCode;

        private int _code;
        public int Code
        {
            get { return _code; }
            set
            {
                this._code = value;

                ReqMarketType reqMarketType = ReqMarketType.MT_NA;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.Code);

                DataPacket.ParseCode(windCode, out reqMarketType, out this._shortCode);

                _market = (byte)reqMarketType;
            }
        }

        public ReqHisTrendDataPacket()
        {
            RequestType = FuncTypeRealTime.HisTrend;
        }

        /// <summary>
        /// Date, Time and PreDay are sent as given, four bytes each, with no conversion, then the
        /// market byte and short code.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(Date);
            bw.Write(Time);
            bw.Write(PreDay);
            bw.Write(_market);
            bw.Write(Encoding.ASCII.GetBytes(_shortCode));
        }
    }

    /// <summary>
    /// 指数详情
    /// </summary>
    public class ReqIndexDetailDataPacket : RealTimeDataPacket
    {
        #region Fields

        /// <summary>
        /// Holds the converted ints that Coding writes. It is created in the constructor, so the
        /// CodeList setter can clear it.
        /// </summary>
        private System.Collections.Generic.List<int> UniCodeList = null;

        private System.Collections.Generic.List<int> _codeList = null;//指数代码集合

        /// <summary>
        /// Assigning a list clears UniCodeList and converts each code into it, so only the latest
        /// list is sent. The getter returns the internal codes, not the converted ones.
        /// </summary>
        public System.Collections.Generic.List<int> CodeList
        {
            get { return _codeList; }
            set
            {
                _codeList = value;

                UniCodeList.Clear();

                CodeToUnicode(_codeList);
            }
        }
        #endregion

        /// <summary>
        /// Each code goes through the same lookup, ParseCode and ConvertCodeToInt steps as in the
        /// other requests, in list order.
        /// </summary>
        private void CodeToUnicode(System.Collections.Generic.List<int> codes)
        {
            foreach (var val in codes)
            {
                ReqMarketType reqMarketType = ReqMarketType.MT_NA;
                string shortCode = string.Empty;

                string windCode = DllImportHelper.GetFieldDataString(val, FieldIndex.Code);

                DataPacket.ParseCode(windCode, out reqMarketType, out shortCode);

                byte market = (byte)reqMarketType;
                int unicode = ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(shortCode), market);

                UniCodeList.Add(unicode);
            }
        }

        public ReqIndexDetailDataPacket()
        {
            RequestType = FuncTypeRealTime.IndexDetail;
            IsPush = true;
            UniCodeList = new System.Collections.Generic.List<int>();
        }

        /// <summary>
        /// An empty list still writes a zero count byte, so the body is always IsPush, the count,
        /// then that many four-byte ints.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(IsPush);
            byte count = 0;
            if (UniCodeList != null)
            {
                count = (byte)UniCodeList.Count;
            }
            bw.Write(count);
            if (UniCodeList != null)
            {
                foreach (var unicode in UniCodeList)
                {
                    bw.Write(unicode);
                }
            }
        }
    }

    /// <summary>
    /// 股票历史K线
    /// </summary>
    public class ReqHisKLineDataPacket : RealTimeDataPacket
    {
        private byte _market;
        private string _shortCode;

        private int _code;
        /// <summary>
        /// The market type from DllImportHelper chooses the path. IF and GoverFutures use the
        /// contract table with market byte 8, and every other type goes through ParseCode. In this
        /// table every short code, fixed or computed, ends in a NUL, which gives seven ASCII bytes.
        /// </summary>
        public int Code
        {
            get { return _code; }
            set
            {
                this._code = value;

                string windCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.Code);

                MarketType marketType = DllImportHelper.GetMarketType(_code);

                if (marketType == MarketType.IF)
                {
                    #region windcode->ShortCode

                    if (windCode == "IF00C1.CFE")
                    {
                        _shortCode = "040120" + '\0';
                    }
                    else if (windCode == "IF00C2.CFE")
                    {
                        _shortCode = "040121" + '\0';
                    }
                    else if (windCode == "IF00C3.CFE")
                    {
                        _shortCode = "040122" + '\0';

                    }
                    else if (windCode == "IF00C4.CFE")
                    {
                        _shortCode = "040123" + '\0';

                    }
                    else
                    {
                        _shortCode = "0411" + windCode.Substring(windCode.Length - 6, 2) + '\0';
                    }
                    #endregion

                    _market = 8;
                }
                else if (marketType == MarketType.GoverFutures)
                {
                    #region windcode->ShortCode

                    if (windCode == "TF00C1.CFE")
                    {
                        _shortCode = "050120" + '\0';
                    }
                    else if (windCode == "TF00C2.CFE")
                    {
                        _shortCode = "050121" + '\0';
                    }
                    else if (windCode == "TF00C3.CFE")
                    {
                        _shortCode = "050122" + '\0';

                    }
                    else if (windCode == "TF00C4.CFE")
                    {
                        _shortCode = "050123" + '\0';

                    }
                    else
                    {
                        _shortCode = "0511" + windCode.Substring(windCode.Length - 6, 2) + '\0';
                    }

                    #endregion

                    _market = 8;
                }
                else
                {
                    ReqMarketType reqMarketType = ReqMarketType.MT_NA;

                    DataPacket.ParseCode(windCode, out reqMarketType, out this._shortCode);

                    _market = (byte)reqMarketType;
                }
            }
        }

        /// <summary>
        /// The constructor defaults are a daily cycle and the SizeToNow range. StartDate, EndDate
        /// and ApplySize start at 0 and are written as four-byte ints.
        /// </summary>
        public KLineCycle Cycle;
        public ReqKLineDataRange DataRange;
        
        public int StartDate;
        public int EndDate;
        public int ApplySize;

        public ReqHisKLineDataPacket()
        {
            RequestType = FuncTypeRealTime.HisKLine;
            Cycle = KLineCycle.CycleDay;
            DataRange = ReqKLineDataRange.SizeToNow;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(_market);
            bw.Write(Encoding.ASCII.GetBytes(_shortCode));

            // The cycle's enum value is sent plus one, so an enum value of 0 goes out as the byte
            // 1.
            bw.Write((byte)((int)Cycle + 1));
            
            bw.Write((byte)DataRange);
            bw.Write(StartDate);
            bw.Write(EndDate);
            bw.Write(ApplySize);
        }
    }

    /// <summary>
    /// 股票分时K线
    /// </summary>
    public class ReqMinKLineDataPacket : ReqHisKLineDataPacket
    {
        /// <summary>
        /// Inherits the Code mapping, fields and Coding; only RequestType changes.
        /// </summary>
        public ReqMinKLineDataPacket()
        {
            RequestType = FuncTypeRealTime.MinKLine;
        }
    }

    /// <summary>
    /// 板块更新列表
    /// </summary>
    public class ReqBlocksOverViewDataPacket : RealTimeDataPacket
    {
        public byte BlockType;

        /// <summary>
        /// BlockType starts at 2 and goes on the wire before IsPush.
        /// </summary>
        public ReqBlocksOverViewDataPacket()
        {
            RequestType = FuncTypeRealTime.BlockOverViewList;
            IsPush = true;
            BlockType = 2;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(BlockType);
            bw.Write(IsPush);
        }
    }

    /// <summary>
    /// 板块行情简化版
    /// </summary>
    public class ReqBlockSimpleQuoteDataPacket : RealTimeDataPacket
    {
        private bool _isPush;
        private System.Collections.Generic.List<int> _unicodeList;

        /// <summary>
        /// This class declares its own IsPush, and Coding writes this one.
        /// </summary>
        public bool IsPush
        {
            get { return _isPush; }
            set
            {
                _isPush = value;
            }
        }

        /// <summary>
        /// The block id string's ASCII bytes are combined with the MT_Plate market byte into one
        /// int.
        /// </summary>
        public ReqBlockSimpleQuoteDataPacket(string blockId)
        {
            RequestType = FuncTypeRealTime.BlockSimpleQuote;
            IsPush = true;

            int unicode = ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(blockId), Convert.ToByte(ReqMarketType.MT_Plate));
            _unicodeList = new System.Collections.Generic.List<int>(1);
            _unicodeList.Add(unicode);
        }

        public ReqBlockSimpleQuoteDataPacket(System.Collections.Generic.List<string> blockIdList)
        {
            RequestType = FuncTypeRealTime.BlockSimpleQuote;
            IsPush = true;

            _unicodeList = new System.Collections.Generic.List<int>(blockIdList.Count);

            foreach (string s in blockIdList)
            {
                int unicode = ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(s), Convert.ToByte(ReqMarketType.MT_Plate));
                _unicodeList.Add(unicode);
            }
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(IsPush);

            // The count and each id are written as four-byte uints here, not as the single count
            // byte other list requests use. The uint cast keeps the bits of a negative int.
            bw.Write((uint)_unicodeList.Count);

            foreach (int i in _unicodeList)
            {
                bw.Write((uint)i);
            }
        }
    }

    /// <summary>
    /// 板块行情快照数据
    /// </summary>
    public class ReqSectorQuoteReportDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// Written first in the body; both constructors set it to true.
        /// </summary>
        public bool IsResponseData;
        private bool _isBlock;//是否是板块数据

        //[1]请求字段个数=0时，完全由服务端决定返回的字段
        private bool _bNumFieldIndex = false;//是否限制指标数量
        private Int16 _numFieldIndex = 0;//请求指标的数量
        private System.Collections.Generic.List<byte> _fieldIndexList;

        private System.Collections.Generic.List<int> _unicodeList;
        private System.Collections.Generic.List<string> _idInput;

        /// <summary>
        /// Assigning IsBlock picks the RequestType, then converts every string in IdInput and
        /// appends it to _unicodeList. The constructors leave _unicodeList empty, so IsBlock has to
        /// be assigned, after IdInput, for any id to be sent. Each further assignment appends the
        /// ids again.
        /// </summary>
        public bool IsBlock
        {
            get { return _isBlock; }
            set
            {
                _isBlock = value;

                if (value)
                {
                    RequestType = FuncTypeRealTime.BlockQuoteReport;
                }
                else
                {
                    RequestType = FuncTypeRealTime.SectorQuoteReport;
                }

                if (_isBlock)
                {
                    //板块
                    foreach (string s in _idInput)
                    {
                        // Block ids are combined with market byte 90 through ConvertCodeToInt.
                        int unicode = ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(s), 90);
                        _unicodeList.Add(unicode);
                    }
                }
                else
                {
                    //股票
                    foreach (string s in _idInput)
                    {
                        // Stock ids are parsed as decimal strings, and Convert.ToInt32 throws
                        // FormatException for text that is not a number.
                        _unicodeList.Add(Convert.ToInt32(s));
                    }
                }
            }
        }
        /// <summary>
        /// The count goes through Convert.ToByte, so a list of more than 255 entries throws
        /// OverflowException.
        /// </summary>
        public System.Collections.Generic.List<byte> FieldIndexList
        {
            get { return _fieldIndexList; }
            set
            {
                _fieldIndexList = value;
                _numFieldIndex = Convert.ToByte(_fieldIndexList.Count);
            }
        }

        public System.Collections.Generic.List<string> IdInput
        {
            get { return _idInput; }
            set { _idInput = value; }
        }

        /// <summary>
        /// 多个板块或股票
        /// </summary>
        /// <param name="id"></param>
        public ReqSectorQuoteReportDataPacket(System.Collections.Generic.List<string> id)
        {
            RequestType = FuncTypeRealTime.SectorQuoteReport;
            IsResponseData = true;
            IsPush = true;

            _bNumFieldIndex = false;

            _unicodeList = new System.Collections.Generic.List<int>(id.Count);
            _idInput = id;

            //默认
            _isBlock = false;
        }
        /// <summary>
        /// Wraps the single id in a one-element list. IsBlock must still be assigned before the id
        /// is converted.
        /// </summary>
        public ReqSectorQuoteReportDataPacket(string id)
        {
            RequestType = FuncTypeRealTime.SectorQuoteReport;
            IsResponseData = true;
            IsPush = true;

            _bNumFieldIndex = false;

            _unicodeList = new System.Collections.Generic.List<int>(1);
            _idInput = new System.Collections.Generic.List<string>(1);
            _idInput.Add(id);

            //默认
            _isBlock = false;
        }

        /// <summary>
        /// IsResponseData, IsPush and IsBlock take one byte each.
        /// </summary>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(IsResponseData);

            bw.Write(IsPush);

            bw.Write(IsBlock);

            //[1]个数N
            bw.Write((byte)_unicodeList.Count);

            //[N]ID
            for (int i = 0; i < _unicodeList.Count; i++)
            {
                // Stock entries take one byte each and block entries four. Convert.ToByte throws
                // OverflowException for any stock value outside 0 to 255.
                if (!_isBlock)
                {
                    bw.Write(Convert.ToByte(_unicodeList[i]));
                }
                else
                {
                    bw.Write(Convert.ToUInt32(_unicodeList[i]));
                }
            }

            //[1]请求字段个数=0时，完全由服务端决定返回的字段
            bw.Write(_bNumFieldIndex);
            // Nothing in this class sets _bNumFieldIndex to true, so its byte is always false.
            // _numFieldIndex is an Int16 and takes two bytes. When FieldIndexList was never set,
            // the count is 0 and no indexes follow.
            bw.Write(_numFieldIndex);
            //[N]请求指标的序号数组
            for (int i = 0; i < _numFieldIndex; i++)
            {
                bw.Write(FieldIndexList[i]);
            }
        }
    }

    /// <summary>
    /// 板块指数快照数据
    /// </summary>
    public class ReqBlockIndexReportDataPacket : RealTimeDataPacket
    {
        public bool IsResponseData;


        //[1]请求字段个数=0时，完全由服务端决定返回的字段
        private System.Collections.Generic.List<byte> _fieldIndexList;
        private bool _bNumFieldIndex = false;//是否限制指标数量
        private Int16 _numFieldIndex = 0;//请求指标的数量

        private System.Collections.Generic.List<int> _unicodeList;

        public System.Collections.Generic.List<byte> FieldIndexList
        {
            get { return _fieldIndexList; }
            set
            {
                _fieldIndexList = value;
                _numFieldIndex = Convert.ToByte(_fieldIndexList.Count);
            }
        }

        /// <summary>
        /// 单板块
        /// </summary>
        /// <param name="blockId"></param>
        public ReqBlockIndexReportDataPacket(string blockId)
        {
            RequestType = FuncTypeRealTime.BlockIndexReport;
            IsResponseData = true;
            IsPush = true;

            _bNumFieldIndex = false;

            _unicodeList = new System.Collections.Generic.List<int>(1);
            // 0x5A equals the 90 that ReqSectorQuoteReportDataPacket uses for block ids.
            int unicode = ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(blockId), 0x5A);
            _unicodeList.Add(unicode);
        }
        public ReqBlockIndexReportDataPacket(System.Collections.Generic.List<string> blockId)
        {
            RequestType = FuncTypeRealTime.BlockIndexReport;
            IsResponseData = true;
            IsPush = true;

            _bNumFieldIndex = false;

            _unicodeList = new System.Collections.Generic.List<int>(blockId.Count);
            for (int i = 0; i < blockId.Count; i++)
            {
                int unicode = ConvertCode.ConvertCodeToInt(Encoding.ASCII.GetBytes(blockId[i]), 0x5A);
                _unicodeList.Add(unicode);
            }
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(IsResponseData);
            bw.Write(IsPush);
            // A literal zero byte sits where the sector request writes IsBlock.
            bw.Write((Byte)0);

            //[1]板块个数N
            bw.Write((Byte)_unicodeList.Count);
            //[N]板块ID，N个为UInt32的id
            for (int i = 0; i < _unicodeList.Count; i++)
            {
                bw.Write(Convert.ToUInt32(_unicodeList[i]));
            }

            //[1]请求字段个数=0时，完全由服务端决定返回的字段
            bw.Write(_bNumFieldIndex);
            // As in the sector request, the flag byte is always false here and the count is a
            // two-byte Int16.
            bw.Write(_numFieldIndex);
            //[N]请求指标的序号数组
            for (int i = 0; i < _numFieldIndex; i++)
            {
                bw.Write(FieldIndexList[i]);
            }
        }
    }
}
