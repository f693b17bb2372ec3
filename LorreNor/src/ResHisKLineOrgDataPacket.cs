/*
 * Decodes a historical K-line reply for one security and stores the bars through
 * DllImportHelper.SetOneKLineData with IsDivideRightType.Non. The Int64 code is resolved to an int
 * Code, and the cycle is mapped by enum member name from KLineCycleOrg to KLineCycle. KLineCount
 * fixed-size bar records are then unpacked into OneKLineDataRec values. Code, Cycle, KLineCount,
 * StartDate and EndDate stay readable on the packet after decoding.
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
    /// 请求历史数据的结果数据包
    /// </summary>
    public class ResHisKLineOrgDataPacket : OrgDataPacket
    {

        /// <summary>
        /// 请求的股票代码
        /// </summary>
        public int Code;

        /// <summary>
        /// 请求的K线周期
        /// </summary>
        public KLineCycle Cycle;

        /// <summary>
        /// 返回的历史K线数量（注意：有的时候会和请求的数量不一样，成交量为0的历史K线，将不返回）
        /// </summary>
        public int KLineCount;

        /// <summary>
        /// 返回的历史K线的开始日期时间
        /// </summary>
        public int StartDate;

        /// <summary>
        /// 返回的历史K线的结束日期时间
        /// </summary>
        public int EndDate;


        protected override bool DecodingBody(BinaryReader br)
        {
            //读取股票代码            
            long code = br.ReadInt64();

            string strCode = string.Empty;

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

            //如果为空或者为0则返回false
            if (strCode == null || Code == 0)
            {
                // Returning here leaves the rest of the body unread and leaves Cycle, KLineCount
                // and the dates untouched.
                return false;
            }

            KLineCycleOrg cyleID = (KLineCycleOrg)(br.ReadInt16());
            // Enum.Parse matches by member name, so each KLineCycleOrg name must also exist in
            // KLineCycle, or an ArgumentException is thrown.
            Cycle = (KLineCycle)Enum.Parse(typeof(KLineCycle), cyleID.ToString());

            KLineCount = br.ReadInt32();

            LogUtilities.LogMessage(Code + "从服务器接收后的K线数量是" + KLineCount);

            int _iKLineDate = 0;
            int _iKLineTime = 0;

            // Each bar is 60 bytes: date and time Int32s, four floats, an Int64 volume, a double
            // amount and 20 trailing bytes that are skipped.
            OneKLineDataRec[] Datas = new OneKLineDataRec[KLineCount];
            for (int i = 0; i < KLineCount; ++i)
            {
                OneKLineDataRec kLine = new OneKLineDataRec();

                //KLine.Date为08年4月14日的状态，View.Price_XAxis.GetLocation（）函数需要固定格式的时间，所以这里要自己转换------------
                _iKLineDate = br.ReadInt32();
                _iKLineTime = br.ReadInt32();

                // Example: date 20140414 gives Year 2014, Month 4 and Day 14, and time 93000 gives
                // Hour 9, Minute 30 and Second 0.
                kLine.Year = (short)(_iKLineDate / 10000);
                kLine.Month = (byte)(_iKLineDate % 10000 / 100);
                kLine.Day = (byte)(_iKLineDate % 10000 % 100);

                kLine.Hour = (byte)(_iKLineTime / 10000);
                kLine.Minute = (byte)(_iKLineTime % 10000 / 100);
                kLine.Second = (byte)(_iKLineTime % 10000 % 100);

                // On the wire the prices come in the order High, Open, Low, Close.
                kLine.High = br.ReadSingle();
                kLine.Open = br.ReadSingle();
                kLine.Low = br.ReadSingle();
                kLine.Close = br.ReadSingle();
                kLine.Volume = br.ReadInt64();
                kLine.Amount = br.ReadDouble();

                br.ReadInt64();
                br.ReadInt64();
                br.ReadSingle();

                // StartDate and EndDate come from the first and last bar as read; with zero bars
                // neither one is assigned.
                if (i == 0)
                {
                    StartDate = _iKLineDate;
                }
                if (i == KLineCount - 1)
                {
                    EndDate = _iKLineDate;
                }

                Datas[i] = kLine;
            }

            if(Datas!=null && Datas.Length>0)
            {
                LogUtilities.LogMessage(strCode+ "行情K线写入第一根:" +
                                Datas[0].Year.ToString() + Datas[0].Month.ToString() + Datas[0].Day.ToString() + Datas[0].Hour.ToString() + Datas[0].Minute.ToString());
            }
            // Datas is passed by ref, so the logging after this call reads whatever array the
            // helper leaves in it.
            DllImportHelper.SetOneKLineData(Code, Cycle, IsDivideRightType.Non, ref Datas);
            if (Datas != null && Datas.Length > 0)
            {
                LogUtilities.LogMessage(strCode + "行情K线写入最后一根:" +
                                Datas[Datas.Length - 1].Year.ToString() + Datas[Datas.Length - 1].Month.ToString() + Datas[Datas.Length - 1].Day.ToString() + Datas[Datas.Length - 1].Hour.ToString() + Datas[Datas.Length - 1].Minute.ToString());
            }
            return true;
        }
    }
}
