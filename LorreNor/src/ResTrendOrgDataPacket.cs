/*
 * Decodes a one-day intraday trend reply for one security into a OneDayTrendDataRec. After
 * resolving the Int64 code, DecodingBody reads High, Open, Low, PreClose and Date. It then reads a
 * block of PreMinNum previous minute records and a block of current minute records, each record 36
 * bytes. Previous records fill PreMintDatas by position, while current records go into MintDatas
 * at the slot that TimeUtilities.GetPointFromTime gives for their time.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 请求分时数据的结果数据包
    /// </summary>
    public class ResTrendOrgDataPacket : OrgDataPacket
    {
        private OneDayTrendDataRec _trendData;

        private short _preOffset;
        private short _offset;

        private short _preMinNum;
        private short _minNum;

        public OneDayTrendDataRec TrendData
        {
            get { return _trendData; }
            private set { _trendData = value; }
        }

        public short PreOffset
        {
            get { return _preOffset; }
            private set { _preOffset = value; }
        }

        public short Offset
        {
            get { return _offset; }
            private set { _offset = value; }
        }

        public short PreMinNum
        {
            get { return _preMinNum; }
            set { _preMinNum = value; }
        }

        public short MinNum
        {
            get { return _minNum; }
            set { _minNum = value; }
        }

        /// <summary>
        /// The smallest MintDatas slot written while decoding; it stays int.MaxValue when no
        /// current-minute record maps to a slot.
        /// </summary>
        public int FirstIndex = int.MaxValue;
        


        public ResTrendOrgDataPacket()
            : base()
        {
            RequestType = FuncTypeOrg.TrendOrg;
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            //读取股票代码            
            long code = br.ReadInt64();

            string strCode = string.Empty;

            int Code = 0;

            //判断是否是旧统一码
            if (code > 10000000000)
            {
                strCode = ConvertCodeOrg.ConvertLongToCode(code);
            }
            else
            {
                Code = Convert.ToInt32(code);
            }

            //转换为统一码
            if (!string.IsNullOrEmpty(strCode))
            {
                if (DetailData.EmCodeToUnicode.ContainsKey(strCode))
                {
                    Code = DetailData.EmCodeToUnicode[strCode];
                }
            }


            // Market type and market time are looked up before the zero-code check, so both
            // lookups run even for a code that then returns false.
            MarketType _marketType = DllImportHelper.GetMarketType(Code);

            MarketTime mTime = TimeUtilities.GetMarketTime(_marketType);

            //如果为空或者为0则返回false
            if (strCode == null || Code == 0)
            {
                return false;
            }

            // Each decode creates a new record for TrendData, so values from an earlier reply on
            // this instance are not carried over.
            TrendData = new OneDayTrendDataRec(Code);

            TrendData.High = br.ReadSingle();
            TrendData.Open = br.ReadSingle();
            TrendData.Low = br.ReadSingle();
            TrendData.PreClose = br.ReadSingle();

            TrendData.Date = br.ReadInt32();

            PreMinNum = br.ReadInt16();
            // Every previous record is read so the stream stays aligned, but only the first
            // iDataCount records fit into PreMintDatas; the rest are skipped after reading.
            int iDataCount = Math.Min(PreMinNum, TrendData.PreMintDatas.Length);
            for (int i = 0; i < PreMinNum; ++i)
            {
                br.ReadInt32();//1.取时间 应舍弃
                float prePrice = br.ReadSingle();
                int preVolume = br.ReadInt32();//3.今成量  //卖量+买量+中立
                double preAmount = br.ReadDouble();//4. 总金额
                float preAverPrice = br.ReadSingle();   // 5.均价线
                int preSellVolume = br.ReadInt32();  //6. 卖量
                int preBuyVolume = br.ReadInt32();     //7. 买量
                int ii = br.ReadInt32();                    //8. 交易笔数

                if (i >= iDataCount)
                {
                    continue;
                }

                TrendData.PreMintDatas[i].Price = prePrice;
                TrendData.PreMintDatas[i].Volume = preVolume;
                TrendData.PreMintDatas[i].Amount = preAmount;
                TrendData.PreMintDatas[i].AverPrice = preAverPrice;
                TrendData.PreMintDatas[i].SellVolume = preSellVolume;
                TrendData.PreMintDatas[i].BuyVolume = preBuyVolume;
                // NeiWaiCha is 2 × ii − Volume: Volume 1000 and ii 300 give ipan 700 and NeiWaiCha
                // −400. Convert.ToInt32 throws OverflowException outside the int range.
                long ipan = TrendData.PreMintDatas[i].Volume - ii;
                TrendData.PreMintDatas[i].NeiWaiCha = Convert.ToInt32(ii - ipan);

            }

            MinNum = br.ReadInt16();
            // The loop runs for at most MintDatas.Length records, however large MinNum is.
            int count = Math.Min(MinNum, TrendData.MintDatas.Length);
            long pan = 0;


            for (int i = 0; i < count; ++i)
            {
                int i1 = br.ReadInt32();//1. 取时间

                // Times below the first session's Open value get 240000 added, so 13000 becomes
                // 253000 and sorts after every unshifted time.
                if (i1 < mTime.TrendTimeList[0].Open)
                {
                    i1 += 240000;
                }

                // rt is the MintDatas slot for this time; a negative result means the time has no
                // slot.
                int rt = TimeUtilities.GetPointFromTime(i1, Code);


                // A record that maps to a slot overwrites that slot, so when two records share a
                // slot, the later one remains.
                if (rt >= 0)
                {
                    float fP = br.ReadSingle();//2.价格 //当到一分钟的.9火时.改变一分钟的数据
                    TrendData.MintDatas[rt].Price = fP;
                    int fV = br.ReadInt32();//3.今成量  //卖量+买量+中立 
                    TrendData.MintDatas[rt].Volume = fV;
                    TrendData.MintDatas[rt].Amount = br.ReadDouble();//4. 总金额
                    TrendData.MintDatas[rt].AverPrice = br.ReadSingle();   // 5.均价线
                    TrendData.MintDatas[rt].SellVolume = br.ReadInt32();  //6. 卖量
                    TrendData.MintDatas[rt].BuyVolume = br.ReadInt32();     //7. 买量
                    int iii = br.ReadInt32();                    //8. 交易笔数
                    long ipp = TrendData.MintDatas[rt].Volume - iii;
                    TrendData.MintDatas[rt].NeiWaiCha = Convert.ToInt32(iii - ipp);
                    pan += TrendData.MintDatas[rt].Volume;

                    if (rt < FirstIndex)
                    {
                        FirstIndex = rt;
                    }

                    // Only the first and last records of the loop are logged, and only if they
                    // mapped to a slot.
                    if (i == 0 || i == count - 1)
                    {
                        LogUtilities.LogMessage("dev ResTrendOrg  markettype: " + _marketType + "  " + DllImportHelper.GetFieldDataString(Code, FieldIndex.Name) + "   date " + TrendData.Date + " point: " + i + "\t" + i1 + " price:  " + fP + " volume:   " + fV);
                    }

                }
                else
                {
                    // An unmapped record's remaining seven fields are still read, so the next time
                    // value lands at the right offset.
                    br.ReadSingle();//2.价格
                    br.ReadInt32();//3.今成量
                    br.ReadDouble();//4. 总金额
                    br.ReadSingle();//5.均价线
                    br.ReadInt32();//6. 卖量
                    br.ReadInt32();//7. 买量
                    br.ReadInt32();//8. 交易笔数
                }


            }


            return true;
        }
    }
}
