/*
 * Decodes a static initialization packet: a stock count, then for each stock a code followed by a
 * fixed run of values. Each value is written through DllImportHelper.SetFieldData into a fixed
 * FieldIndex slot. There are no field ids or masks, so the order of reads is the wire layout.
 * Unlike the report packets, nothing here catches exceptions or tracks changed fields, and a log
 * line is written once all stocks are read.
 */
using System;
using System.IO;
using LanraVel;



namespace LorreNor
{
    public class ResReportInitDataPacket : OrgDataPacket
    {
        protected override bool DecodingBody(BinaryReader br)
        {
            int stockCount = br.ReadInt32();
            for (int i = 0; i < stockCount; i++)
            {
                // The code is mapped the same way as in ReadFieldIndex: above 10000000000 it goes
                // through the EmCodeToUnicode lookup, otherwise it is used directly.
                long longCode = br.ReadInt64();
                int unicode = 0;
                string emc = string.Empty;
                if (longCode > 10000000000L)
                {
                    emc = ConvertCodeOrg.ConvertLongToCode(longCode);
                }
                else
                {
                    unicode = Convert.ToInt32(longCode);
                }

                if (!string.IsNullOrEmpty(emc) && DetailData.EmCodeToUnicode.ContainsKey(emc))
                {
                    unicode = DetailData.EmCodeToUnicode[emc];
                }

                // Each stock takes 124 bytes: an 8-byte code, twelve floats (eleven prices and the
                // average volume), six doubles, three Int32 values, then one float and one Int32.
                DllImportHelper.SetFieldData(unicode, FieldIndex.HighW52, br.ReadSingle());

                DllImportHelper.SetFieldData(unicode, FieldIndex.LowW52, br.ReadSingle());

                //前复权昨收盘价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreClose, br.ReadSingle());

                //前复权3日均价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreCloseDay3, br.ReadSingle());

                //前复权5日均价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreCloseDay5, br.ReadSingle());

                //前复权10日均价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreCloseDay10, br.ReadSingle());

                //前复权20日均价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreCloseDay20, br.ReadSingle());

                //前复权60日均价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreCloseDay60, br.ReadSingle());

                //前复权120日均价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreCloseDay120, br.ReadSingle());

                //前复权250日均价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreCloseDay250, br.ReadSingle());

                //前复权YTD日均价
                DllImportHelper.SetFieldData(unicode, FieldIndex.PreCloseDayYTD, br.ReadSingle());

                //5日均量
                long avgVol = Convert.ToInt64(br.ReadSingle());
                // The float volume is rounded to a long by Convert.ToInt64, half to even.
                DllImportHelper.SetFieldData(unicode, FieldIndex.VolumeAvgDay5, avgVol);

                //4日均量
                DllImportHelper.SetFieldData(unicode, FieldIndex.AmountDay4, br.ReadDouble());

                //19日均量
                DllImportHelper.SetFieldData(unicode, FieldIndex.AmountDay19, br.ReadDouble());

                //59日均量
                DllImportHelper.SetFieldData(unicode, FieldIndex.AmountDay59, br.ReadDouble());

                //4日资金净流入
                DllImportHelper.SetFieldData(unicode, FieldIndex.NetFlowDay4, br.ReadDouble());

                //19日资金净流入
                DllImportHelper.SetFieldData(unicode, FieldIndex.NetFlowDay19, br.ReadDouble());

                //59日资金净流入
                DllImportHelper.SetFieldData(unicode, FieldIndex.NetFlowDay59, br.ReadDouble());

                //4日资金净流入大单天数
                DllImportHelper.SetFieldData(unicode, FieldIndex.NetInFlowRedDay4, br.ReadInt32());

                //19日资金净流入大单天数
                DllImportHelper.SetFieldData(unicode, FieldIndex.NetInFlowRedDay19, br.ReadInt32());

                //59日资金净流入大单天数
                DllImportHelper.SetFieldData(unicode, FieldIndex.NetInFlowRedDay59, br.ReadInt32());

                //机构评级
                DllImportHelper.SetFieldData(unicode, FieldIndex.InvestGrade, br.ReadSingle());

                //机构数目
                DllImportHelper.SetFieldData(unicode, FieldIndex.InvestGradeNum, br.ReadInt32());
            }
            LogUtilities.LogMessage("收到静态数据初始化包");
            // A short stream makes BinaryReader throw EndOfStreamException, which is not caught
            // here; otherwise the method returns true.
            return true;
        }
    }
}
