/*
 * Decodes a K-line reply for one security into OneKLineDataRec values and stores them through
 * DllImportHelper.SetOneKLineData with IsDivideRightType.Non. The record layout matches the
 * historical K-line reply, but the cycle and the count stay local and only Code is kept on the
 * packet.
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
    public class ResMintKLineOrgDataPacket : OrgDataPacket
    {

        /// <summary>
        /// 请求的股票代码
        /// </summary>
        public int Code;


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
                // Reached when Code is still 0; the cycle and the bars stay unread and nothing is
                // stored.
                return false;
            }

            KLineCycleOrg cyleID = (KLineCycleOrg)(br.ReadInt16());
            // The cycle is matched by enum member name, so the KLineCycleOrg and KLineCycle names
            // must agree, or Enum.Parse throws.
            KLineCycle Cycle = (KLineCycle)Enum.Parse(typeof(KLineCycle), cyleID.ToString());

            int KLineCount = br.ReadInt32();

            int _iKLineDate = 0;
            int _iKLineTime = 0;

            // KLineCount comes straight from the stream and sizes the array; a negative count
            // makes the allocation throw OverflowException.
            OneKLineDataRec[] Datas = new OneKLineDataRec[KLineCount];

            for (int i = 0; i < KLineCount; ++i)
            {
                OneKLineDataRec kLine = new OneKLineDataRec();

                _iKLineDate = br.ReadInt32();
                _iKLineTime = br.ReadInt32();

                // Date and time are packed decimal Int32s; for example, 20140414 and 150000 split
                // into 2014/4/14 and 15:00:00.
                kLine.Year = (short)(_iKLineDate / 10000);
                kLine.Month = (byte)(_iKLineDate % 10000 / 100);
                kLine.Day = (byte)(_iKLineDate % 10000 % 100);

                kLine.Hour = (byte)(_iKLineTime / 10000);
                kLine.Minute = (byte)(_iKLineTime % 10000 / 100);
                kLine.Second = (byte)(_iKLineTime % 10000 % 100);

                kLine.High = br.ReadSingle();
                kLine.Open = br.ReadSingle();
                kLine.Low = br.ReadSingle();
                kLine.Close = br.ReadSingle();
                kLine.Volume = br.ReadInt64();
                kLine.Amount = br.ReadDouble();

                // These 20 bytes close each 60-byte record and are read only to reach the next
                // one.
                br.ReadInt64();
                br.ReadInt64();
                br.ReadSingle();

                Datas[i] = kLine;
            }

            DllImportHelper.SetOneKLineData(Code, Cycle, IsDivideRightType.Non, ref Datas);

            return true;
        }
    }
}
