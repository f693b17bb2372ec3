/*
 * Decodes a fund's heavy-stock holdings. After the fund id and a record count, each record names
 * one stock with its report date, held shares, held value and value ratio, and these are written
 * under the stock's own id. The accepted stock ids are finally stored on the fund id under
 * FundHoldShareList, so each id in that list leads to the stock's stored fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 基金重仓股返回包
    /// </summary>
    public class ResFundHeaveStockReport : OrgDataPacket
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
                // Unlike the other report packets here, the report date leads each record, ahead
                // of the name and code strings.
                int BGQDate = br.ReadInt32();

                byte stockNameLen = br.ReadByte();
                string SecucName = System.Text.Encoding.Default.GetString(br.ReadBytes(stockNameLen));

                byte stockCodeLen = br.ReadByte();
                string SecucCode = System.Text.Encoding.Default.GetString(br.ReadBytes(stockCodeLen));

                float FundHoldShare = br.ReadSingle();
                float FundHoldValue = br.ReadSingle();
                float FundStockValueRange = br.ReadSingle();
                int code = (int)br.ReadInt64();
                Int16 MarketType = br.ReadInt16();

                // All fields are consumed before this check, so the next record starts at the
                // right byte.
                if (code == 0) continue;   //如果加载不出股票代码的，跳过不加载

                DllImportHelper.SetStockBasicField(code, SecucCode, (int)MarketType,SecucName);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundHoldShare, FundHoldShare);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundHoldValue, FundHoldValue);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundStockValueRange, FundStockValueRange);
                DllImportHelper.SetFieldData<int>(code, FieldIndex.BGQDate, BGQDate);  //设置报告期
                report.Add(code);
            }
            DllImportHelper.SetFieldDataListInt(Code, FieldIndex.FundHoldShareList, report);
            return true;
        }
    }
}
