/*
 * Decodes a batch of per-security finance records and writes each value into the native field
 * store through DllImportHelper.SetFieldData, keyed by an int code. Each record starts with an
 * Int64 code that is either used directly or resolved through ConvertCodeOrg and
 * DetailData.EmCodeToUnicode. The reads follow a fixed 92-byte layout: five Int64 values, twelve
 * floats and one Int32.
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
    /// 返回财务数据包
    /// </summary>
    public class ResFinanceOrgDataPacket : OrgDataPacket
    {
        protected override bool DecodingBody(BinaryReader br)
        {
            // The count is an Int32; zero or a negative value decodes no records and still returns
            // true.
            int count = br.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                long code = br.ReadInt64();

                int unicode = 0;

                // Codes above 10000000000 are converted to a string code and looked up in
                // EmCodeToUnicode; smaller ones are used as the int code. Convert.ToInt32 throws
                // OverflowException for values above int.MaxValue.
                string strCode = string.Empty;

                //判断是否是旧统一码
                if (code > 10000000000)
                {
                    strCode = ConvertCodeOrg.ConvertLongToCode(code);
                }
                else
                {
                    unicode = Convert.ToInt32(code);
                }

                // If the string code is absent from the map, unicode keeps its initial 0.
                if (!string.IsNullOrEmpty(strCode))
                {
                    if (DetailData.EmCodeToUnicode.ContainsKey(strCode))
                    {
                        unicode = DetailData.EmCodeToUnicode[strCode];
                    }
                }

                long ZGB = br.ReadInt64();//总股本
                DllImportHelper.SetFieldData<long>(unicode, FieldIndex.ZGB, ZGB);//总股本

                // An Int64 between ZGB and netAShare is consumed without being stored, which keeps
                // the later reads aligned.
                br.ReadInt64();

                long netAShare = br.ReadInt64();//净资产A

                DllImportHelper.SetFieldData<long>(unicode, FieldIndex.NetAShare, netAShare);//净资产A

                long netBShare = br.ReadInt64();//净资产B

                DllImportHelper.SetFieldData<long>(unicode, FieldIndex.NetBShare, netBShare);//净资产B

                float EPS_QMTB = br.ReadSingle();//摊薄每股收益
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.EpsQMTB, EPS_QMTB);

                float MGJZC = br.ReadSingle();//每股净资产
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.MGJZC, MGJZC);

                float JZC = br.ReadSingle();//净资产
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.JZC, JZC);

                float ZYYWSR = br.ReadSingle();//主营业务收入
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.ZYYWSR, ZYYWSR);

                float ZYYWLR = br.ReadSingle();//主营业务利润
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.ZYYWLR, ZYYWLR);

                float ZZC = br.ReadSingle();//总资产
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.ZZC, ZZC);

                float TotalLiab = br.ReadSingle();//总负债
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.TotalLiab, TotalLiab);

                float OWnerEqu = br.ReadSingle();//归属母公司股东的权益
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.OWnerEqu, OWnerEqu);

                float CapRes = br.ReadSingle();//资本公积金
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.CapRes, CapRes);

                float XSJLL = br.ReadSingle();//销售净利率

                float EPS_QMTBY = br.ReadSingle();//摊薄每股收益(元)2014A
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.EpsQMTBY, EPS_QMTBY);

                float EPS_TTM = br.ReadSingle();//每股收益
                DllImportHelper.SetFieldData<float>(unicode, FieldIndex.EpsTTM, EPS_TTM);

                // BGQDate closes the record, so the next iteration starts at the next Int64 code.
                int BGQDate = br.ReadInt32();

                DllImportHelper.SetFieldData<int>(unicode, FieldIndex.BGQDate, BGQDate);


            }
            return true;
        }
    }
    
}
