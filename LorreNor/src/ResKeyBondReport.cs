/*
 * Decodes a fund's heavy-bond holdings. After the fund id and a record count, each record carries
 * one bond's names, report date, holding figures, term, text attributes, and its own id and
 * market. Bonds with a non-zero id are registered and given their fields in the shared field
 * store. Their ids are then stored as a list on the fund id under FundHoldBondList, and
 * ResFinanceKeyBondReport inherits this decoding unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 基金重仓债券
    /// </summary>
    public class ResKeyBondReport : OrgDataPacket
    {
        private int _code;
        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            Code = (int)br.ReadInt64();
            int count = br.ReadInt32();
            List<int> report = new List<int>();
            for (int i = 0; i < count; i++)
            {

                // Each string has a one-byte length prefix, so it is at most 255 bytes. Here the
                // name comes before the code, unlike the stock and fund reports, and the order
                // must match the sender exactly.
                byte bondNameTemp = br.ReadByte();
                string bondName = System.Text.Encoding.Default.GetString(br.ReadBytes(bondNameTemp));// 债券简称，String 
                byte bondCodeTemp1 = br.ReadByte();
                string bondCode = System.Text.Encoding.Default.GetString(br.ReadBytes(bondCodeTemp1));// 债券代码，String                                             
                int bondGGRQ = br.ReadInt32(); //int 报告期
                float fundHoldValue = br.ReadSingle();  //基金持有市值
                float fundNetValueRange = br.ReadSingle();  //占基金净值比
                float tomrtyyear = br.ReadSingle();// 期限 
                float bondRange = br.ReadSingle();// 占债券投资比，Single
                byte bondStrZtpjTemp = br.ReadByte();
                string bondStrZtpj = System.Text.Encoding.Default.GetString(br.ReadBytes(bondStrZtpjTemp));
                byte bondTypeTemp = br.ReadByte();
                string bondType = System.Text.Encoding.Default.GetString(br.ReadBytes(bondTypeTemp));//债券类别，String                
                byte bondMarketTemp = br.ReadByte();
                string bondMarket = System.Text.Encoding.Default.GetString(br.ReadBytes(bondMarketTemp));// 交易市场，String 
                int code = (int)br.ReadInt64();  // mid，  
                Int16 market = br.ReadInt16();  //市场
               //****** 缓存数据 **********///
                if (code == 0) continue;
                // This is reached only for a non-zero id. The zero-id skip above comes after every
                // field was read, so the next record still starts at the right byte.
                DllImportHelper.SetStockBasicField(code, bondCode, market, bondName);  // 缓存报告中的债券
                DllImportHelper.SetFieldData<int>(code, FieldIndex.BGQDate, bondGGRQ);  //报告日期
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundHoldValue,fundHoldValue); //基金持有市值
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundNetValueRange, fundNetValueRange); //占基金净值比
                DllImportHelper.SetFieldData<float>(code, FieldIndex.BondTomrtyyear, tomrtyyear); //期限
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundBondRange,bondRange);  //占债券投资比
                DllImportHelper.SetFieldData<string>(code, FieldIndex.BondStrZtpj, bondStrZtpj);
                DllImportHelper.SetFieldData<string>(code, FieldIndex.BondType, bondType);  //债券类型
                DllImportHelper.SetFieldData<string>(code, FieldIndex.BondMarket, bondMarket); //交易市场
                report.Add(code);   //把股票id加入到当期返回包里
            }
            // The list is written even when no record was kept.
            DllImportHelper.SetFieldDataListInt(Code, FieldIndex.FundHoldBondList, report);  //设置重仓债券获取到的ID列表
            return true;
        }
    }
}
