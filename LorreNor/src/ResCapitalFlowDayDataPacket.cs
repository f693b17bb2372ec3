/*
 * Decodes daily capital-flow history for one security and passes each day's record to
 * DllImportHelper.SetFundFlowKLine instead of keeping a list. DecodingBody reads a market byte and
 * a 7-byte code and resolves them to an internal code through TryConvertShortCode2Code. It then
 * reads a cycle type, a record count and that many fixed-size records. Before the EmCodeToUnicode
 * lookup, the converter also rewrites CFE codes that start with 04 or 05.
 */
using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    ///  资金流历史数据、资金流历史汇总数据
    public class ResCapitalFlowDayDataPacket : RealTimeDataPacket
    {
        #region Private Member
        private byte _market;
        private string _shortCode;
        private KLineCycle _dataType;		                //< 数据周期类型
        private Int32 _dayDataNum;           		//< 有效数量	
        /// <summary>
        /// Filled through the out argument of TryConvertShortCode2Code during decoding, and 0 when
        /// the conversion fails.
        /// </summary>
        private int _code;   

        /// <summary>
        /// A new instance is created for every record, so each record passed to SetFundFlowKLine is
        /// a separate object.
        /// </summary>
        private TrendCaptialFlowDataRec _item;
        #endregion

        #region Public Member
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }
        #endregion
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="shortCode">短代码</param>
        /// <param name="market">市场ID</param>
        /// <param name="code">内部代码</param>
        public bool TryConvertShortCode2Code(string shortCode,byte market ,out int code)
        {
            // An out parameter must be assigned on every path, so callers see 0 whenever the
            // method returns false. A null shortCode throws at the TrimEnd call below.
            code = 0;
            //< 股票代码
            shortCode = shortCode.TrimEnd('\0');
            //< em_code
            string stCode = DataPacket.GetEmCode((ReqMarketType)market, shortCode);
            if (stCode==null)
            {
                return false;
            }
            //<期货主力连续合约转换
            if (stCode.EndsWith("CFE"))
            {
                // Under each of the two prefixes, four fixed codes map to fixed replacements. Any
                // other code under those prefixes is rebuilt from a two-letter prefix, a year and
                // the two characters just before the ".CFE" suffix.
                if (stCode.StartsWith("04"))
                {
                    if (stCode=="040120.CFE")
	                {
	                    stCode = "IF00C1.CFE";
	                }
                    else if(stCode == "040121.CFE")
                    {
                        stCode = "IF00C2.CFE";
                    }
                    else if(stCode == "040122.CFE")
                    {
                        stCode = "IF00C3.CFE";
                    }
                    else if(stCode == "040123.CFE")
                    {
                        stCode = "IF00C4.CFE";
                    }
                    else
                    {
                        // The two characters right before ".CFE" are read as a month number. The
                        // year part is the current year modulo 100 when the current month is at or
                        // before that month, and one more otherwise. For example, a month of 06
                        // read while the current month is 8 takes the following year's digits.
                        string iMonth=stCode.Substring(stCode.Length-6,2);
                        string str = String.Empty;
                        if (DateTime.Now.Month <= Convert.ToInt32(iMonth))
                        {
                            str = "IF" + Convert.ToString(DateTime.Now.Year % 100);
                        }
                        else
                        {
                            str = "IF" + Convert.ToString(DateTime.Now.Year % 100 + 1);
                        }
                        stCode = str + iMonth + ".CFE";
                    }
                }
                else if(stCode.StartsWith("05"))
                {
                    if (stCode=="050120.CFE")
                    {
                        stCode = "TF00C1.CFE";
                    }
                    else if(stCode == "050121.CFE")
                    {
                        stCode = "TF00C2.CFE";
                    }
                    else if(stCode == "050122.CFE")
                    {
                        stCode = "TF00C3.CFE";
                    }
                    else if(stCode == "050123.CFE")
                    {
                        stCode = "TF00C4.CFE";
                    }
                    else
                    {
                        // Same rebuild as the 04 branch, with TF as the prefix.
                        string iMonth=stCode.Substring(stCode.Length-6,2);
                        string str = String.Empty;
                        if (DateTime.Now.Month <= Convert.ToInt32(iMonth))
                        {
                            str = "TF" + Convert.ToString(DateTime.Now.Year % 100);
                        }
                        else
                        {
                            str = "TF" + Convert.ToString(DateTime.Now.Year % 100 + 1);
                        }
                        stCode = str + iMonth + ".CFE";
                    }
                }
            }
            //<“代码+市场”到股票内部代码转换
            if (!DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }
            // For rewritten futures codes the lookup uses the rewritten form, so that form must be
            // a key of EmCodeToUnicode.
            code = DetailData.EmCodeToUnicode[stCode];
            return true;
        }
        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// 解码
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            //-----------------------------------------------------------------
            _market = br.ReadByte();
            //< 股票代码
            byte[] byteShortCode = new byte[7];
            byteShortCode = br.ReadBytes(7);
            // The code is not trimmed here; TryConvertShortCode2Code strips the trailing nulls
            // itself, so _shortCode keeps any padding.
            _shortCode = Encoding.ASCII.GetString(byteShortCode);
            if (!TryConvertShortCode2Code(_shortCode,_market,out _code))
            {
                return false;
            }
            //----------------------------------------------------------------
            _dataType = (KLineCycle)br.ReadByte();
            // A count of zero or less skips the loop, and decoding still returns true.
            _dayDataNum = br.ReadInt32();
            byte j = 0;
            for (int i = 0; i < _dayDataNum;i++ )
            {
                // Each record is 164 bytes: a 4-byte date, then six groups of four values read
                // group by group. These are buy and sell amounts as doubles, buy and sell volumes
                // as UInt64, and buy and sell counts as UInt32.
                _item = new TrendCaptialFlowDataRec();
                _item.Date = (int)br.ReadUInt32();

                j = 0;
                for (; j < 4; j++)  
                {
                    _item.BuyAmount[j] = br.ReadDouble();
                }

                j = 0;
                for (; j < 4; j++)  
                {
                    _item.SellAmount[j] = br.ReadDouble(); 
                }

                j = 0;
                for (; j < 4; j++) 
                {
                    _item.BuyVolume[j] = br.ReadUInt64(); 
                }

                j = 0;
                for (; j < 4; j++)
                {
                    _item.SellVolume[j] = br.ReadUInt64();
                }

                j = 0;
                for (; j < 4; j++)  
                {
                    _item.BuyNum[j] = br.ReadUInt32();
                }

                j = 0;
                for (; j < 4; j++)  
                {
                    _item.SellNum[j] = br.ReadUInt32(); 
                } 
                DllImportHelper.SetFundFlowKLine(_code, _item);
            }
            return true;
        }
    }
}
