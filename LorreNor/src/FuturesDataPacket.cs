/*
 * Decodes binary market-data bodies for futures and index quotes, intraday trends, active buy/sell
 * volume series, red/green bars and historical K-lines. Each class overrides
 * RealTimeDataPacket.DecodingBody and reads from the BinaryReader in strict wire order, so
 * changing the order or width of any read shifts every field after it. Each class resolves the
 * security to an integer id through DetailData.EmCodeToUnicode and returns false when the key is
 * missing. The detail and K-line classes push values straight into DllImportHelper keyed by that
 * id, while the trend and series classes keep results in public members for the caller. Three
 * classes repeat the same clock-dependent rewrite of 04- and 05-prefixed futures codes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


namespace LorreNor
{
    //股指期货行情推送数据包
    public class ResIndexFuturesDetailDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 股票的code
        /// </summary>
        private int _code;
        /// <summary>
        /// 证券代码(唯一id)
        /// </summary>
        public int Code
        {
            get
            {
                return _code;
            }
            private set
            {
                _code = value;
            }
        }
        /// <summary>
        /// Reads a futures detail push in this order: a packed uint32 code, a discarded market
        /// byte, time, prices, volume ratio, flag, volumes, settlement prices, open interest,
        /// red/green volumes and five depth levels. Each value is stored under Code as soon as it
        /// is read. Afterwards the method derives change, change range, swing, the daily
        /// open-interest change (open interest minus previous open interest, truncated to int), the
        /// open/close status and the average price from the locals. It returns false only when the
        /// rewritten code is unknown, which happens before any field is stored.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // ConvertIntToCode turns the wire integer into a text code. The 04 and 05 branches
            // below rewrite it into the form used as a key in EmCodeToUnicode, and codes with any
            // other prefix pass through unchanged.
            string emCode = ConvertCode.ConvertIntToCode(br.ReadUInt32());
            if (emCode.StartsWith("04"))
            {
                // Four exact codes, ending 20 to 23, map to fixed names ending C1 to C4. These
                // exact matches are tested before the month rule, so those four codes never reach
                // it.
                if (emCode == "040120.CFE")
                {
                    emCode = "IF00C1.CFE";
                }
                else if (emCode == "040121.CFE")
                {
                    emCode = "IF00C2.CFE";
                }
                else if (emCode == "040122.CFE")
                {
                    emCode = "IF00C3.CFE";
                }
                else if (emCode == "040123.CFE")
                {
                    emCode = "IF00C4.CFE";
                }
                else
                {
                    // Any other 04 code takes the two characters just before ".CFE", so
                    // "040112.CFE" yields "12". Convert.ToInt32 throws a FormatException if those
                    // two characters are not digits.
                    string code = emCode.Substring(emCode.Length - 6, 2);
                    string month = string.Empty;
                    // If the current month is at or before the code's month, the current year's
                    // last two digits are used, otherwise the following year's. With the clock in
                    // month 9 and year digits YY, "03" becomes IF(YY+1)03.CFE and "12" becomes
                    // IFYY12.CFE. Because the rule reads DateTime.Now, the same packet can map to
                    // a different key after a month or year change.
                    if (DateTime.Now.Month <= Convert.ToInt32(code))
                    {
                        month = "IF" + Convert.ToString(DateTime.Now.Year % 100);
                    }
                    else
                    {
                        month = "IF" + Convert.ToString(DateTime.Now.Year % 100 + 1);
                    }
                    emCode = month + code + ".CFE";
                }
            }
            else if (emCode.StartsWith("05"))
            {
                // Same rewrite as the 04 branch, but with the TF prefix: four exact codes map to
                // C1 to C4, and all others go through the month rule.
                if (emCode == "050120.CFE")
                {
                    emCode = "TF00C1.CFE";
                }
                else if (emCode == "050121.CFE")
                {
                    emCode = "TF00C2.CFE";
                }
                else if (emCode == "050122.CFE")
                {
                    emCode = "TF00C3.CFE";
                }
                else if (emCode == "050123.CFE")
                {
                    emCode = "TF00C4.CFE";
                }
                else
                {
                    string code = emCode.Substring(emCode.Length - 6, 2);
                    string month = string.Empty;
                    if (DateTime.Now.Month <= Convert.ToInt32(code))
                    {
                        month = "TF" + Convert.ToString(DateTime.Now.Year % 100);
                    }
                    else
                    {
                        month = "TF" + Convert.ToString(DateTime.Now.Year % 100 + 1);
                    }
                    emCode = month + code + ".CFE";
                }
            }
            // An unknown key stops decoding before anything is written for this packet. The reader
            // is left just after the code.
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            Code = DetailData.EmCodeToUnicode[emCode];
            // 交易市场
            br.ReadByte();
            //时间
            int time = br.ReadInt32();

            //现价
            float pricenow = 0;
            //成交标记
            byte bs_flag = 0;
            //昨结算
            float presettlementprice = 0;
            //最高价
            float high = 0;
            //最低价
            float low = 0;
            //昨持仓
            long preopeninterest = 0;
            //持仓
            long openinterest = 0;
            //成交量
            long volume = 0;
            //成交金额
            double d_amount = 0;
            // The wire time passes through DataPacket.CTimeToDateTimeInt before it is stored. The
            // locals declared above keep the values that the derived fields at the end still need.
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.Time, DataPacket.CTimeToDateTimeInt(time));

            
            // The current price is kept for the change and change-range calculations further down.
            pricenow = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Now, pricenow);


            // PreClose and Open feed no derived field, so they are stored straight from the reader
            // without a local.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreClose, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Open, br.ReadSingle());
            high = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.High, high);
            low = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.Low, low);
            //量比
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.VolumeRatio, br.ReadSingle());
            // 盘口类型上
            bs_flag = br.ReadByte();
            // The flag byte is kept because GetIFOpenCloseStatus takes it together with volume and
            // open interest.
            DllImportHelper.SetFieldData<byte>(Code, FieldIndex.BSFlag, bs_flag);
            // 现手
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.LastVolume, br.ReadInt32());
            // The previous settlement price, not PreClose, is the base for change, change range
            // and swing below.
            presettlementprice = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.PreSettlementPrice, presettlementprice);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SettlementPrice, br.ReadSingle());

            // 当天持仓量
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.CurOI, br.ReadInt32());
            // Volume is needed again for the open/close status and as the divisor of the average
            // price.
            volume = br.ReadInt64();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.Volume, volume);
            // 成交金额
            d_amount = br.ReadDouble();
            // The amount is kept as a double because it is the dividend of the average price.
            DllImportHelper.SetFieldData<double>(Code, FieldIndex.Amount, d_amount);
            //持仓    ,昨持仓
            openinterest = br.ReadInt64();
            // Open interest and previous open interest are both int64 on the wire. Their
            // difference is narrowed to int when the daily change is stored.
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.OpenInterest, openinterest);
            preopeninterest = br.ReadInt64();
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.PreOpenInterest, preopeninterest);

            // Two int64 values are stored unchanged as RedVolume and GreenVolume.
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.RedVolume, br.ReadInt64());
            DllImportHelper.SetFieldData<long>(Code, FieldIndex.GreenVolume, br.ReadInt64());
            //五档买卖盘
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice1, br.ReadSingle());
            // Depth levels arrive in the order sell price, sell volume, buy price, buy volume, for
            // levels 1 to 5. Each volume is multiplied by 100 in int arithmetic, so a wire value
            // of 35 is stored as 3500. In the default unchecked context, a wire value above
            // 21474836 wraps around.
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume1, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice1, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume1, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice2, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume2, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice2, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume2, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice3, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume3, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice3, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume3, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice4, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume4, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice4, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume4, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.SellPrice5, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.SellVolume5, br.ReadInt32()*100);
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.BuyPrice5, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.BuyVolume5, br.ReadInt32()*100);

            // These fields are skipped when the previous settlement is zero, which avoids dividing
            // by zero and keeps the earlier stored values. Example: now 3510, settlement 3500,
            // high 3520, low 3480 gives Difference 10, DifferRange 10/3500 ≈ 0.00286 (a fraction,
            // not a percent) and Delta 40/3500 ≈ 0.0114.
            if (presettlementprice != 0)
            {
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Difference, pricenow - presettlementprice);
                //涨跌幅，震荡幅度
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.DifferRange, (pricenow - presettlementprice) / presettlementprice);
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.Delta, (high - low) / presettlementprice);
            }

            //当日增仓
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.OpenInterestDaily, (int)(openinterest - preopeninterest));
            //开平仓状态
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.OpenCloseStatus, DataPacket.GetIFOpenCloseStatus(volume, openinterest, bs_flag));
            // 均价
            if (volume != 0)
            {
                // The average price is amount / volume / multiplier and is computed only for
                // non-zero volume. The market type of Code picks the multiplier: IF uses 300,
                // GoverFutures uses 10000, and any other type uses 1. Example: an IF contract with
                // amount 2,100,000,000 and volume 2000 gives 2,100,000,000 / 2000 / 300 = 3500.
                int times = 1;
                MarketType mType = DllImportHelper.GetMarketType(Code);
                switch (mType)
                {
                    case MarketType.IF:
                        times = 300;
                        break;
                    case MarketType.GoverFutures:
                        times = 10000;
                        break;
                    default:
                        break;
                }
                DllImportHelper.SetFieldData<float>(Code, FieldIndex.AveragePrice, (float)(d_amount / volume / times));
            }

            // Runs last, once every field for Code has been written for this push.
            SetLimitedPrice(Code);

            return true;
        }
    }
    //指数推送数据包：指数行情推送
    public class ResIndexDetailDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 股票的code
        /// </summary>
        public List<int> Codes;

        /// <summary>
        /// Codes starts empty with capacity 1 and gains one id per decoded record. DecodingBody
        /// never clears it, so decoding twice on the same instance appends to the earlier ids.
        /// </summary>
        public ResIndexDetailDataPacket()
        {
            Codes = new List<int>(1);
        }
        /// <summary>
        /// A leading count byte (0 to 255) gives the number of fixed-layout records. Each record
        /// holds two skipped int32 values, a packed code, now, previous close, volume, amount and
        /// three int16 counts. A count of zero reads nothing and returns true.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            byte numbers = br.ReadByte();
            for (int j = 0; j < numbers; j++)
            {
                //当前指数推送时间
                br.ReadInt32();
                //时间
                br.ReadInt32();
                // 证券代码
                string emCode = ConvertCode.ConvertIntToCode(br.ReadUInt32());
                // A null code aborts the whole batch. Records decoded earlier in the loop keep
                // their stored fields and their ids in Codes.
                if (emCode == null)
                {
                    return false;
                }


                int code = 0;
                // An unknown code also stops the batch at this record, and the bytes of later
                // records stay unread.
                if (DetailData.EmCodeToUnicode.ContainsKey(emCode))
                {
                    code = DetailData.EmCodeToUnicode[emCode];
                }
                else
                {
                    return false;
                }
                Codes.Add(code);

                float pricenow = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(code, FieldIndex.Now, pricenow);
                float presettlementprice = br.ReadSingle();
                DllImportHelper.SetFieldData<float>(code, FieldIndex.PreClose, presettlementprice);

                long tempvalue;
                //指数总手数（股）
                tempvalue = ((long)br.ReadUInt32()) * 100;
                // The uint32 is widened to long before multiplying by 100, so the product cannot
                // overflow: 12345 becomes 1,234,500. The same value goes into both IndexVolume and
                // Volume.
                DllImportHelper.SetFieldData<long>(code, FieldIndex.IndexVolume, tempvalue);
                DllImportHelper.SetFieldData<long>(code, FieldIndex.Volume, tempvalue);

                //指数总金额(元) = VALUE DWORD(指数总金额/10000) * 10000
                double tempvalue2;
                // The amount is scaled by 10000 in double, so a wire value of 56789 gives
                // 567,890,000. Like volume, it is written to both the index field and the general
                // field.
                tempvalue2 = ((double)br.ReadUInt32()) * 10000; //成交额
                DllImportHelper.SetFieldData<double>(code, FieldIndex.IndexAmount, tempvalue2);
                DllImportHelper. SetFieldData<double>(code, FieldIndex.Amount, tempvalue2);

                //涨股家数
                DllImportHelper. SetFieldData<short>(code, FieldIndex.UpNum, br.ReadInt16());
                //平股家数
                DllImportHelper. SetFieldData<short>(code, FieldIndex.EqualNum, br.ReadInt16());
                //跌股家数
                DllImportHelper. SetFieldData<short>(code, FieldIndex.DownNum, br.ReadInt16());

                // Both prices must be non-zero. For example, now 3050 and previous close 3000 give
                // a Difference of 50 and a DifferRange of 50/3000 ≈ 0.0167.
                if (pricenow != 0 && presettlementprice != 0)
                {
                    //涨跌
                    DllImportHelper. SetFieldData<float>(code, FieldIndex.Difference, pricenow - presettlementprice);
                    //涨跌幅
                    DllImportHelper. SetFieldData<float>(code, FieldIndex.DifferRange, (pricenow - presettlementprice) / presettlementprice);
                }
            }
            return true;
        }
    }

    //分时走势
    public class ResStockTrendDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 今日分时走势数据
        /// </summary>
        public OneDayTrendDataRec TrendData;

        /// <summary>
        /// 昨日走势偏移量
        /// </summary>
        private short _preOffset;
        /// <summary>
        /// 昨日走势偏移量
        /// </summary>
        public short PreOffset
        {
            get
            {
                return _preOffset;
            }
            private set
            {
                _preOffset = value;
            }
        }
        /// <summary>
        /// 今日走势偏移量
        /// </summary>
        private short _offset;

        /// <summary>
        /// 今日走势偏移量
        /// </summary>
        public short Offset
        {
            get
            {
                return _offset;
            }
            private set
            {
                _offset = value;
            }
        }

        /// <summary>
        /// 昨日分时数据个数
        /// </summary>
        private short _preMinNum;
        /// <summary>
        /// 昨日分时数据个数
        /// </summary>
        public short PreMinNum
        {
            get
            {
                return _preMinNum;
            }
            private set
            {
                _preMinNum = value;
            }
        }

        /// <summary>
        /// 当日分时数据个数
        /// </summary>
        private short _minNum;
        /// <summary>
        /// 当日分时数据个数
        /// </summary>
        public short MinNum
        {
            get
            {
                return _minNum;
            }
            private set
            {
                _minNum = value;
            }
        }

        /// <summary>
        /// Marks the packet as the StockTrend request type before any decoding.
        /// </summary>
        public ResStockTrendDataPacket()
        {
            RequestType = FuncTypeRealTime.StockTrend;
        }

        /// <summary>
        /// Reads the standard code header, the trend header (date, time, high, low, previous close,
        /// two offsets, two counts) and then the per-minute records. Today's records come before
        /// the previous day's on the wire.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // The header is one market byte followed by 7 ASCII bytes padded with NULs. After the
            // trailing NULs are trimmed, GetEmCode combines the two into the key; a null result
            // fails the decode. Several classes below read the same header.
            byte marketType = br.ReadByte();
            byte[] codebytes = br.ReadBytes(7);
            string _emCode = System.Text.Encoding.ASCII.GetString(codebytes);
            _emCode = _emCode.TrimEnd('\0');
            string emCode = DataPacket.GetEmCode((ReqMarketType)marketType, _emCode);
            if (emCode == null)
            {
                return false;
            }
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            int code = DetailData.EmCodeToUnicode[emCode];

            // Each decode builds a new OneDayTrendDataRec for the id, replacing any earlier
            // TrendData on this instance.
            TrendData = new OneDayTrendDataRec(code);

            TrendData.Date = br.ReadInt32();
            TrendData.Time = br.ReadInt32();
            TrendData.High = br.ReadSingle();
            TrendData.Low = br.ReadSingle();
            TrendData.PreClose = br.ReadSingle();

            // PreOffset and Offset are only stored for the caller; nothing in this method uses
            // them to place records.
            PreOffset = br.ReadInt16();
            Offset = br.ReadInt16();

            PreMinNum = br.ReadInt16();
            MinNum = br.ReadInt16();
            // Both counts are checked against the array lengths before any minute is read, so a
            // failing packet leaves the arrays empty. Negative counts pass this check, and the
            // loops then run zero times.
            if (MinNum > TrendData.MintDatas.Length || PreMinNum > TrendData.PreMintDatas.Length)
            {
                return false;
            }
            // Each minute record is 12 bytes: price, volume and average price.
            for (int i = 0; i < MinNum; i++)
            {
                TrendData.MintDatas[i].Price = br.ReadSingle();
                TrendData.MintDatas[i].Volume = br.ReadInt32();
                TrendData.MintDatas[i].AverPrice = br.ReadSingle();
                // Amount is not sent on the wire; it is derived as volume times average price. For
                // example, 1000 at 10.5 gives 10500.
                TrendData.MintDatas[i].Amount = TrendData.MintDatas[i].Volume * TrendData.MintDatas[i].AverPrice;
            }

            for (int i = 0; i < PreMinNum; i++)
            {
                TrendData.PreMintDatas[i].Price = br.ReadSingle();
                TrendData.PreMintDatas[i].Volume = br.ReadInt32();
                TrendData.PreMintDatas[i].AverPrice = br.ReadSingle();
                TrendData.PreMintDatas[i].Amount = TrendData.PreMintDatas[i].Volume * TrendData.PreMintDatas[i].AverPrice;
            }
            return true;
        }
    }
    /// <summary>
    /// 期货指数分时走势数据包
    /// </summary>
    public class ResIndexFuturesTrendDataPacket : RealTimeDataPacket
    {
         /// <summary>
        /// 今日分时走势数据
        /// </summary>
        public OneDayTrendDataRec TrendData;

        /// <summary>
        /// 今日走势偏移量
        /// </summary>
        private short _offset;

        /// <summary>
        /// 今日走势偏移量
        /// </summary>
        public short Offset
        {
            get
            {
                return _offset;
            }
            private set
            {
                _offset = value;
            }
        }

        /// <summary>
        /// 当日分时数据个数
        /// </summary>
        private short _minNum;
        /// <summary>
        /// 当日分时数据个数
        /// </summary>
        public short MinNum
        {
            get
            {
                return _minNum;
            }
            private set
            {
                _minNum = value;
            }
        }


        /// <summary>
        /// Resolves the packed code with the same 04/05 rewrite as the detail packet, then reads a
        /// header and a count of minute records. It splits those records between the previous day
        /// and today according to Offset.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            string emCode = ConvertCode.ConvertIntToCode(br.ReadUInt32());
            if (emCode.StartsWith("04"))
            {
                if (emCode == "040120.CFE")
                {
                    emCode = "IF00C1.CFE";
                }
                else if (emCode == "040121.CFE")
                {
                    emCode = "IF00C2.CFE";
                }
                else if (emCode == "040122.CFE")
                {
                    emCode = "IF00C3.CFE";
                }
                else if (emCode == "040123.CFE")
                {
                    emCode = "IF00C4.CFE";
                }
                else
                {
                    string code = emCode.Substring(emCode.Length - 6, 2);
                    string month = string.Empty;
                    if (DateTime.Now.Month <= Convert.ToInt32(code))
                    {
                        month = "IF" + Convert.ToString(DateTime.Now.Year % 100);
                    }
                    else
                    {
                        month = "IF" + Convert.ToString(DateTime.Now.Year % 100 + 1);
                    }
                    emCode = month + code + ".CFE";
                }
            }
            else if (emCode.StartsWith("05"))
            {
                if (emCode == "050120.CFE")
                {
                    emCode = "TF00C1.CFE";
                }
                else if (emCode == "050121.CFE")
                {
                    emCode = "TF00C2.CFE";
                }
                else if (emCode == "050122.CFE")
                {
                    emCode = "TF00C3.CFE";
                }
                else if (emCode == "050123.CFE")
                {
                    emCode = "TF00C4.CFE";
                }
                else
                {
                    string code = emCode.Substring(emCode.Length - 6, 2);
                    string month = string.Empty;
                    if (DateTime.Now.Month <= Convert.ToInt32(code))
                    {
                        month = "TF" + Convert.ToString(DateTime.Now.Year % 100);
                    }
                    else
                    {
                        month = "TF" + Convert.ToString(DateTime.Now.Year % 100 + 1);
                    }
                    emCode = month + code + ".CFE";
                }

            }
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            int code1 = DetailData.EmCodeToUnicode[emCode];

            TrendData = new OneDayTrendDataRec(code1);

            // The header order differs from ResStockTrendDataPacket: date, then the int16 offset
            // before time, then open, high, low and the settlement price stored as PreClose. An
            // int32 and a double follow and are discarded before the count is read.
            TrendData.Date = br.ReadInt32();
            Offset = br.ReadInt16();
            TrendData.Time = br.ReadInt32();
            TrendData.Open = br.ReadSingle();
            TrendData.High = br.ReadSingle();
            TrendData.Low = br.ReadSingle();
            TrendData.PreClose = br.ReadSingle();//结算价
            br.ReadInt32();
            br.ReadDouble();
            MinNum = br.ReadInt16();
            // When Offset is below 5, the first 5 − Offset records belong to the previous day and
            // the rest to today. With Offset 2 and MinNum 10, 3 records go to PreMintDatas and 7
            // to MintDatas. With Offset 2 and MinNum 2, both go to the previous day and today's
            // count is −1, so that loop does not run.
            if (Offset < 5)  //网络传偏移量小于5时，前5根有昨日分时，后MinNum–5+Offset个有今日分时
            {
                int num = 0;
                // num is the smaller of MinNum and 5 − Offset.
                if(MinNum>5-Offset)
                {
                    num =5-Offset;
                }
                else
                {
                    num = MinNum;
                }
                // Both destinations are bounds-checked before anything is read.
                if (num > TrendData.PreMintDatas.Length || MinNum - (5 - Offset) > TrendData.MintDatas.Length)
                {
                    return false;
                }
                for (int i = 0; i < num; i++)
                {
                    TrendData.PreMintDatas[i].Price = br.ReadSingle();
                    TrendData.PreMintDatas[i].Volume = br.ReadInt32();
                    TrendData.PreMintDatas[i].AverPrice = br.ReadSingle();
                    // Open interest is read only when the slot is a OneMinuteIFDataRec, so a
                    // record is 16 bytes in that case.
                    if (TrendData.PreMintDatas[i] is OneMinuteIFDataRec)
                    {
                        (TrendData.PreMintDatas[i] as OneMinuteIFDataRec).OpenInterest = br.ReadInt32();
                    }
                }
                for (int i = 0; i < MinNum-(5-Offset); i++)
                {
                    TrendData.MintDatas[i].Price = br.ReadSingle();
                    TrendData.MintDatas[i].Volume = br.ReadInt32();
                    TrendData.MintDatas[i].AverPrice = br.ReadSingle();
                    // Today's slots must be OneMinuteIFDataRec. Otherwise the decode logs and
                    // returns false, with earlier slots already filled.
                    if(TrendData.MintDatas[i] is OneMinuteIFDataRec)
                    {
                        OneMinuteIFDataRec minData = TrendData.MintDatas[i] as OneMinuteIFDataRec;
                       
                        minData.OpenInterest = br.ReadInt32();
                    }
                    else
                    {
                        LogUtilities.LogMessage("ResIndexFuturesTrendDataPacket 解包错误");
                        return false;
                    }
                    
                }
            }
            else
            {
                // When Offset is 5 or more, every record belongs to today and is read with the
                // same 16-byte layout and type check.
                if (MinNum > TrendData.MintDatas.Length)
                {
                    return false;
                }
                for (int i = 0; i < MinNum; i++)
                {
                    TrendData.MintDatas[i].Price = br.ReadSingle();
                    TrendData.MintDatas[i].Volume = br.ReadInt32();
                    TrendData.MintDatas[i].AverPrice = br.ReadSingle();
                    if (TrendData.MintDatas[i] is OneMinuteIFDataRec)
                    {
                        OneMinuteIFDataRec minData = TrendData.MintDatas[i] as OneMinuteIFDataRec;

                        minData.OpenInterest = br.ReadInt32();
                    }
                    else
                    {
                        LogUtilities.LogMessage("ResIndexFuturesTrendDataPacket 解包错误");
                        return false;
                    }

                }
            }
            return true;
        }
    }
    /// <summary>
    /// 走势推送数据包
    /// </summary>
    public class ResStockTrendPushDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 今日分时走势数据
        /// </summary>
        public OneDayTrendDataRec TrendData;
        /// <summary>
        /// After the standard code header comes an int16 interval count, then 28-byte records: an
        /// ignored int32, price, volume, a double amount, buy volume and sell volume. Intervals
        /// above the array length fail before any record is read.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            byte marketType = br.ReadByte();
            byte[] codebytes = br.ReadBytes(7);
            string _emCode = System.Text.Encoding.ASCII.GetString(codebytes);
            _emCode = _emCode.TrimEnd('\0');
            string emCode = DataPacket.GetEmCode((ReqMarketType)marketType, _emCode);
            if (emCode == null)
            {
                return false;
            }
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            int code = DetailData.EmCodeToUnicode[emCode];
            TrendData = new OneDayTrendDataRec(code);
            short Intervals = br.ReadInt16();
            if (Intervals > TrendData.MintDatas.Length)
            {
                return false;
            }
            for (int i = 0; i < Intervals; i++)
            {
                br.ReadInt32();
                TrendData.MintDatas[i].Price = br.ReadSingle();
                TrendData.MintDatas[i].Volume = br.ReadInt32();
                // Here the amount comes from the wire, whereas ResStockTrendDataPacket computes it
                // from volume and average price.
                TrendData.MintDatas[i].Amount = br.ReadDouble();
                TrendData.MintDatas[i].BuyVolume = br.ReadInt32();
                TrendData.MintDatas[i].SellVolume = br.ReadInt32();
            }
            // The return value is whatever the base DecodingBody gives for the bytes that follow
            // the records.
            return base.DecodingBody(br);
        }
    }
    /// <summary>
    /// 主动盘买卖量对比分时数据包
    /// </summary>
    public class ResTrendAskBidDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 证券代码(唯一id)
        /// </summary>
        private int _code;
        /// <summary>
        /// 证券代码(唯一id)
        /// </summary>
        public int Code
        {
            get
            {
                return _code;
            }
            private set
            {
                _code = value;
            }
        }

        private short _indexOffset = 0;   //索引偏移点

        public short IndexOffset
        {
            get
            {
                return _indexOffset;
            }
            private set
            {
                _indexOffset = value;
            }
        }

        /// <summary>
        /// 分时数
        /// </summary>
        private short _num;

        public short Num
        {
            get
            {
                return _num;
            }
            private set
            {
                _num = value;
            }
        }

        /// <summary>
        /// 主动买量
        /// </summary>
        private int[] _buyVols;

        public int[] BuyVolumes
        {
            get
            {
                return _buyVols;
            }
            private set
            {
                _buyVols = value;
            }
        }

        /// <summary>
        /// 主动卖量
        /// </summary>
        private int[] _sellVols;

        public int[] SellVolumes
        {
            get
            {
                return _sellVols;
            }
            private set
            {
                _sellVols = value;
            }
        }

        /// <summary>
        /// Reads the standard code header, skips the trading day and time, then reads the offset, a
        /// count and that many buy/sell volume pairs. The result comes from the base DecodingBody.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            byte marketType = br.ReadByte();
            byte[] codebytes = br.ReadBytes(7);
            string _emCode = System.Text.Encoding.ASCII.GetString(codebytes);
            _emCode = _emCode.TrimEnd('\0');
            string emCode = DataPacket.GetEmCode((ReqMarketType)marketType, _emCode);
            if (emCode == null)
            {
                return false;
            }
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            Code = DetailData.EmCodeToUnicode[emCode];
            // 交易日 
            br.ReadInt32();
            // 时间
            br.ReadInt32();
            IndexOffset = br.ReadInt16();
            Num = br.ReadInt16();
            // Num sizes both arrays. A zero count gives empty arrays, and a negative count makes
            // the array creation throw an OverflowException.
            BuyVolumes = new int[Num];
            SellVolumes = new int[Num];
            // On the wire, buy and sell volumes alternate minute by minute, so each step reads 8
            // bytes.
            for (int i = 0; i < Num; i++)
            {
                BuyVolumes[i] = br.ReadInt32();
                SellVolumes[i] = br.ReadInt32();
            }
            return base.DecodingBody(br);
        }

    }
    /// <summary>
    /// 主动盘（大单，小单）内外盘差量分时数据包
    /// </summary>
    public class ResTrendInOutDiffDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 证券代码(唯一id)
        /// </summary>
        private int _code;
        /// <summary>
        /// 证券代码(唯一id)
        /// </summary>
        public int Code
        {
            get
            {
                return _code;
            }
            private set
            {
                _code = value;
            }
        }

        /// <summary>
        /// 偏移点
        /// </summary>
        private short _indexOffset = 0;   //索引偏移点

        /// <summary>
        /// 偏移点
        /// </summary>
        public short IndexOffset
        {
            get
            {
                return _indexOffset;
            }
            private set
            {
                _indexOffset = value;
            }
        }

        /// <summary>
        /// 内外盘差
        /// </summary>
        private int[] _inOutDiff;

        /// <summary>
        /// 内外盘差
        /// </summary>
        public int[] InOutDiff
        {
            get
            {
                return _inOutDiff;
            }
            private set
            {
                _inOutDiff = value;
            }
        }

        /// <summary>
        /// 分时数
        /// </summary>
        private short _num;

        /// <summary>
        /// 分时数
        /// </summary>
        public short Num
        {
            get
            {
                return _num;
            }
            private set
            {
                _num = value;
            }
        }
       
        /// <summary>
        /// Same header and skipped day and time as ResTrendAskBidDataPacket, then the offset, a
        /// count and one int32 per minute. Unlike that class, it returns true directly without
        /// calling the base DecodingBody.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            byte marketType = br.ReadByte();
            byte[] codebytes = br.ReadBytes(7);
            string _emCode = System.Text.Encoding.ASCII.GetString(codebytes);
            _emCode = _emCode.TrimEnd('\0');
            string emCode = DataPacket.GetEmCode((ReqMarketType)marketType, _emCode);
            if (emCode == null)
            {
                return false;
            }
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }
            Code = DetailData.EmCodeToUnicode[emCode];
            // 交易日 
            br.ReadInt32();
            // 时间
            br.ReadInt32();
            IndexOffset = br.ReadInt16();
            Num = br.ReadInt16();
            // The array is sized by the wire count, so a negative Num throws an OverflowException
            // here.
            InOutDiff = new int[Num];
            for (int i = 0; i < Num; i++)
            {
                // Example: a wire value of 500 is stored as −500. In unchecked arithmetic,
                // int.MinValue stays int.MinValue.
                InOutDiff[i] = br.ReadInt32()*-1;   //原来内外盘差是两个32位的分别为buy+和sell+,客户端为便于统计所以进行了乘以-1的操作
            }
            return true;
        }
    }

    /// <summary>
    /// 股票两条红绿柱的分时的数据包
    /// </summary>
    public class ResRedGreenDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 证券代码(唯一id)
        /// </summary>
        private int _code;

        /// <summary>
        /// 证券代码(唯一id)
        /// </summary>
        public int Code
        {
            get
            {
                return _code;
            }
            private set
            {
                _code = value;
            }
        }

        private short _indexOffset = 0;   //索引偏移点

        public short IndexOffset
        {
            get
            {
                return _indexOffset;
            }
            private set
            {
                _indexOffset = value;
            }
        }

        /// <summary>
        /// 红绿柱数据
        /// </summary>
        private OneMintRedGreen[] _redGreenDatas;  //红绿柱数据

        public OneMintRedGreen[] RedGreenDatas
        {
            get
            {
                return _redGreenDatas;
            }
            private set
            {
                _redGreenDatas = value;
            }
        }

        /// <summary>
        /// 分时数
        /// </summary>
        private short _num;  //分时数

        public short Num
        {
            get
            {
                return _num;
            }
            private set
            {
                _num = value;
            }
        }

        // 交易日
        private int _date;

        public int Date
        {
            get
            {
                return _date;
            }
            private set
            {
                _date = value;
            }
        }

        // 时间
        private int _time;

        public int Time
        {
            get
            {
                return _time;
            }
            private set
            {
                _time = value;
            }
        }

        /// <summary>
        /// 解析红绿柱分时数据
        /// </summary>
        /// <param name="br"></param>
        protected override bool DecodingBody(BinaryReader br)
        {
            // The market byte alone picks Code: MT_SH gives the id of "000001.SH" and MT_SZ the id
            // of "399001.SZ". The indexer throws a KeyNotFoundException if that key is missing.
            // Any other market leaves Code unchanged (0 on a new instance), and decoding still
            // continues.
            byte marketType = br.ReadByte();
            switch ((ReqMarketType)marketType)
            {
                case ReqMarketType.MT_SH:    
                    Code = DetailData.EmCodeToUnicode["000001.SH"];
                    break;
                case ReqMarketType.MT_SZ:
                    Code = DetailData.EmCodeToUnicode["399001.SZ"];
                    break;
                default:
                    break;
            }
            // 交易日 
            Date = br.ReadInt32();
            // 时间
            Time = br.ReadInt32();
            IndexOffset = br.ReadInt16();
            Num = br.ReadInt16();
            // The array length comes from the wire count. A negative count throws an
            // OverflowException, and zero gives an empty array.
            RedGreenDatas = new OneMintRedGreen[Num];
            for (int i = 0; i < Num; i++)
            {
                // Each minute holds two floats, Fast then Slow, so 8 bytes per entry.
                OneMintRedGreen oneMintData = new OneMintRedGreen();
                oneMintData.Fast = br.ReadSingle();
                oneMintData.Slow = br.ReadSingle();
                RedGreenDatas[i] = oneMintData;
            }

            return true;
        }
    }

    /// <summary>
    /// 行情索取历史k线的返回协议
    /// </summary>
    public class ResHisKLineDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 股票的code
        /// </summary>
        public int Code;

        // 周期
        public KLineCycle Cycle;

        /// <summary>
        /// 开始时间
        /// </summary>
        public int StartDate;
        /// <summary>
        /// 结束时间
        /// </summary>
        public int EndDate;

        // 返回消息总数
        public int KLineCount;

        /// <summary>
        /// 这个k线的分钟基线为量柱增量计算
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // Reads the code header, rewrites 04/05 futures codes only when the key ends in "CFE",
            // then reads a cycle byte (the wire value minus 1 becomes the KLineCycle) and a bar
            // count. It rebuilds each bar's date, time and volume before writing the whole array
            // through SetOneKLineData. Code is assigned only after the key and the count have both
            // passed their checks.
            byte marketType = br.ReadByte();
            byte[] codebytes = br.ReadBytes(7);
            string _emCode = System.Text.Encoding.ASCII.GetString(codebytes);
            _emCode = _emCode.TrimEnd('\0');
            string emCode = DataPacket.GetEmCode((ReqMarketType)marketType, _emCode);
            if (emCode == null)
            {
                return false;
            }
            // Same clock-dependent 04/05 rewrite as ResIndexFuturesDetailDataPacket.
            if (emCode.EndsWith("CFE")) //股指
            {
                if (emCode.StartsWith("04"))
                {
                    if (emCode == "040120.CFE")
                    {
                        emCode = "IF00C1.CFE";
                    }
                    else if (emCode == "040121.CFE")
                    {
                        emCode = "IF00C2.CFE";
                    }
                    else if (emCode == "040122.CFE")
                    {
                        emCode = "IF00C3.CFE";
                    }
                    else if (emCode == "040123.CFE")
                    {
                        emCode = "IF00C4.CFE";
                    }
                    else
                    {
                        string code = emCode.Substring(emCode.Length - 6, 2);
                        string month = string.Empty;
                        if (DateTime.Now.Month <= Convert.ToInt32(code))
                        {
                            month = "IF" + Convert.ToString(DateTime.Now.Year % 100);
                        }
                        else
                        {
                            month = "IF" + Convert.ToString(DateTime.Now.Year % 100 + 1);
                        }
                        emCode = month + code + ".CFE";
                    }
                }
                else if (emCode.StartsWith("05"))
                {
                    if (emCode == "050120.CFE")
                    {
                        emCode = "TF00C1.CFE";
                    }
                    else if (emCode == "050121.CFE")
                    {
                        emCode = "TF00C2.CFE";
                    }
                    else if (emCode == "050122.CFE")
                    {
                        emCode = "TF00C3.CFE";
                    }
                    else if (emCode == "050123.CFE")
                    {
                        emCode = "TF00C4.CFE";
                    }
                    else
                    {
                        string code = emCode.Substring(emCode.Length - 6, 2);
                        string month = string.Empty;
                        if (DateTime.Now.Month <= Convert.ToInt32(code))
                        {
                            month = "TF" + Convert.ToString(DateTime.Now.Year % 100);
                        }
                        else
                        {
                            month = "TF" + Convert.ToString(DateTime.Now.Year % 100 + 1);
                        }
                        emCode = month + code + ".CFE";
                    }

                }
            }
            if (!DetailData.EmCodeToUnicode.ContainsKey(emCode))
            {
                return false;
            }


            // 周期类型
            Cycle = (KLineCycle)(br.ReadByte() - 1);
            //量计算辅助变量
            int volumeTemp = 0;
            //量计算辅助变量
            double amountTemp = 0;
            //返回数据总数
            KLineCount = br.ReadInt32();
            // 每根k线占32字节
            if (KLineCount < 0 || (br.BaseStream.CanSeek && KLineCount > (br.BaseStream.Length - br.BaseStream.Position) / 32))
            {
                // A bar takes 32 bytes: date, four prices, an int32 volume and a double amount. A
                // negative count fails, and so does one larger than the remaining bytes / 32; with
                // 320 bytes left, at most 10 bars are accepted. On a non-seekable stream only the
                // negative check applies.
                return false;
            }
            Code = DetailData.EmCodeToUnicode[emCode];
            //对应的这个k线对某一天而言有多少个点
            int everyDayPoint = TimeUtilities.GetMintKLinePointOneDay(DetailData.EmCodeToUnicode[emCode], Cycle);
            // Bars are built in a local array and handed over in a single SetOneKLineData call
            // after the loop.
            OneKLineDataRec[] klineDataRecs = new OneKLineDataRec[KLineCount];
            int temp = 0;
            int temp2 = 0;

            for (int j = 0; j < KLineCount; j++)
            {
                OneKLineDataRec oneDay = new OneKLineDataRec();
                // The date arrives as a YYYYMMDD integer and is split with /10000, %10000/100 and
                // %100.
                temp = br.ReadInt32();
                oneDay.Year = (short)(temp / 10000);
                oneDay.Month = (byte)(temp % 10000 / 100);
                oneDay.Day = (byte)((temp % 10000) % 100);
                oneDay.Open = br.ReadSingle();
                oneDay.Close = br.ReadSingle();
                oneDay.High = br.ReadSingle();
                oneDay.Low = br.ReadSingle();
                int iTempVol = br.ReadInt32();
                double dTempAmount = br.ReadDouble();
                // The running totals reset on every everyDayPoint-th bar counted from the first,
                // so the first bar is taken to open a day. If everyDayPoint is 0, the modulo
                // throws a DivideByZeroException.
                if (j % everyDayPoint == 0)
                {
                    volumeTemp = 0;
                    amountTemp = 0;
                }
                switch (Cycle)
                {
                    // For minute cycles, volume and amount arrive as running totals within the day
                    // and are turned into per-bar increments. Totals of 100, 250 and 400 become
                    // 100, 150 and 150.
                    case KLineCycle.CycleMint1:
                    case KLineCycle.CycleMint5:
                    case KLineCycle.CycleMint15:
                    case KLineCycle.CycleMint30:
                    case KLineCycle.CycleMint60:
                    case KLineCycle.CycleMint120:
                        //在这里我们做量的基线为增量的计算
                        oneDay.Volume = iTempVol - volumeTemp;
                        volumeTemp = iTempVol;
                        oneDay.Amount = dTempAmount - amountTemp;
                        amountTemp = dTempAmount;
                        break;
                    // Any other cycle keeps the wire volume and amount as they are.
                    default:
                        //k线积累
                        oneDay.Volume = iTempVol;
                        oneDay.Amount = dTempAmount;
                        break;
                }
                //k线的时间
                temp2 = TimeUtilities.GetMintKLineTimeFromPoint(DetailData.EmCodeToUnicode[emCode], j % everyDayPoint, Cycle);
                // The bar time comes from the bar's position in its day as an HHMMSS integer, so
                // 93500 becomes hour 9, minute 35, second 0.
                oneDay.Hour = (byte)(temp2 / 10000);
                oneDay.Minute = (byte)(temp2 % 10000 / 100);
                oneDay.Second = (byte)(temp2 % 10000 % 100);
                // StartDate and EndDate hold the raw date integers of the first and last bars.
                // With zero bars, both keep their previous values.
                if (j == 0)
                {
                    StartDate = temp; 
                }
                if (j == KLineCount - 1)
                {
                    EndDate = temp;
                }
                klineDataRecs[j] = oneDay;
            }
            if (klineDataRecs != null && klineDataRecs.Length > 0)
            {
                // The fields are concatenated with no separators or padding, so the logged stamp
                // is not fixed-width.
                LogUtilities.LogMessage(emCode + "行情K线写入第一根:" + klineDataRecs[0].Year.ToString() + klineDataRecs[0].Month.ToString() + klineDataRecs[0].Day.ToString() + klineDataRecs[0].Hour.ToString() + klineDataRecs[0].Minute.ToString());
            }
            // The array is passed by ref, so the log after this call reads whatever array the call
            // leaves in klineDataRecs. With zero bars, an empty array is still passed.
            DllImportHelper.SetOneKLineData(Code, Cycle, IsDivideRightType.Non, ref klineDataRecs);
            if (klineDataRecs != null && klineDataRecs.Length > 0)
            {
                LogUtilities.LogMessage(emCode + "行情K线写入最后一根:" + klineDataRecs[klineDataRecs.Length - 1].Year.ToString() + klineDataRecs[klineDataRecs.Length - 1].Month.ToString() + klineDataRecs[klineDataRecs.Length - 1].Day.ToString() + klineDataRecs[klineDataRecs.Length - 1].Hour.ToString() + klineDataRecs[klineDataRecs.Length - 1].Minute.ToString());
            }
            return true;
        }
    }

    /// <summary>
    /// 分钟k线数据包
    /// </summary>
    public class ResMinKLineDataPacket : ResHisKLineDataPacket
    {

     
    }
}
