/*
 * Builds a daily capital-flow request for one security over a date range. Assigning Code resolves
 * the security into a market byte and a zero-terminated short code, with separate fixed mappings
 * for index futures and government bond futures; the other fields are written as given. The full
 * constructor sets Code first, then the cycle, range, dates and size. Coding sends all of them
 * after the base header.
 */
using System;
using System.IO;
using CyriTo;
namespace LorreNor
{
    public class ReqCapitalFlowDayDataPacket : RealTimeDataPacket
    {

        private int _code;
        private byte _market;
        private string _shortCode;
        public KLineCycle DataType;//	2	取值类型，1分钟K线，3，5，10，15，30，60，120,1日K线，1周K线,1月K线，1季K线，半年K线，1年K线
        public ReqKLineDataRange DataRange;//	1	取值范围限定
        public Int32 StartDate;//	定义的开始日期
        public Int32 EndDate;//	定义的结束日期
        public Int32 ApplySize;//	want num
        public byte Market
        {
            get { return this._market; }
            set { this._market = value; }
        }
        public string ShortCode
        {
            get { return this._shortCode; }
            set { this._shortCode = value; }
        }

        public Int32 Code
        {
            set 
            { 
                _code = value;
                string code;
                     code = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                    var enMs = DllImportHelper.GetMarketType(_code);
                    if (enMs == MarketType.IF)
                    {
                        // Index-future short codes carry a ".CFE" suffix here. The four continuous
                        // codes map to fixed values, and any other code keeps the two characters
                        // that start six from the end, so "IF1509.CFE" gives "041109" plus '\0'.
                        // Codes shorter than six characters make Substring throw.
                        if (code == "IF00C1.CFE")
                            _shortCode = "040120" + '\0';
                        else if (code == "IF00C2.CFE")
                            _shortCode = "040121" + '\0';
                        else if (code == "IF00C3.CFE")
                            _shortCode = "040122" + '\0';
                        else if (code == "IF00C4.CFE")
                            _shortCode = "040123" + '\0';
                        else  
                            _shortCode = "0411" + code.Substring(code.Length - 6, 2) + '\0';
                        _market = (byte)ReqMarketType.MT_FUTURES;
                    }
                    else if (enMs == MarketType.GoverFutures)
                    {
                        // Government bond futures use the same mapping with the "05" prefix, so
                        // "TF1509.CFE" gives "051109" plus '\0'.
                        if (code == "TF00C1.CFE")
                            _shortCode = "050120" + '\0';
                        else if (code == "TF00C2.CFE")
                            _shortCode = "050121" + '\0';
                        else if (code == "TF00C3.CFE")
                            _shortCode = "050122" + '\0';
                        else if (code == "TF00C4.CFE")
                            _shortCode = "050123" + '\0';
                        else
                            _shortCode = "0511" + code.Substring(code.Length - 6, 2) + '\0';
                        _market = (byte)ReqMarketType.MT_FUTURES;
                    }
                    else
                    {
                        ReqMarketType market = ReqMarketType.MT_NA;
                        // Every other market takes both its market and its short code from
                        // ParseCode.
                        ParseCode(code, out market, out  _shortCode);
                        _market = (byte)market;
                    }
               
            }
            get { return _code; }
        }
        
        public ReqCapitalFlowDayDataPacket()
        {
            this.RequestType = FuncTypeRealTime.CapitalFlowDay;
        }
        public ReqCapitalFlowDayDataPacket(Int32 code, KLineCycle kLineCycle, ReqKLineDataRange dataRange, Int32 startDate, Int32 endDate, Int32 applySize)
            : this()
        {

            this.Code = code;
            DataType = kLineCycle;
            DataRange = dataRange;
            StartDate = startDate;
            EndDate = endDate;
            ApplySize = applySize;
        }
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            //       4 代码(string)类型	
            bw.Write(this.Market); //1
            // Write(byte[]) adds no length prefix, so the short code goes out as raw ASCII bytes.
            // ShortCode must be set, through Code or directly, before Coding runs.
            bw.Write(System.Text.Encoding.ASCII.GetBytes(this.ShortCode));
            // The cycle is sent as one byte holding its enum value plus one, so enum value 0 goes
            // out as 1.
            bw.Write((Byte)((Int16)this.DataType+1));//2 取值类型，1分钟K线，3，5，10，15，30，60，120,1日K线，1周K线,1月K线，1季K线，半年K线，1年K线
            bw.Write((Byte)this.DataRange);//1	取值范围限定
            bw.Write(this.StartDate);
            bw.Write(this.EndDate);
            bw.Write(this.ApplySize);
        }
    }
}
