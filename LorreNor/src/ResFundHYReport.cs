/*
 * Decodes a fund's industry allocation. The packet starts with the fund id and a record count, and
 * each record describes one industry. That industry is registered as its own item with its holding
 * value, ratios and report date. The ids of accepted industries are then stored as a list on the
 * fund id under FundHoldHYList.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 基金行业配置
    /// </summary>
    public class ResFundHYReport : OrgDataPacket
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
                // Length bytes limit each string to 255 bytes. The name comes before the report
                // date and the numbers, while the industry code follows them.
                byte hyNameLen = br.ReadByte();
                string hyName = System.Text.Encoding.Default.GetString(br.ReadBytes(hyNameLen));
                int bgqDate = br.ReadInt32();
                float fundHoldValue = br.ReadSingle();
                float fundStockValueRange = br.ReadSingle();
                float fundScpz = br.ReadSingle();

                byte hyCodeLen = br.ReadByte();
                string hyCode = System.Text.Encoding.Default.GetString(br.ReadBytes(hyCodeLen));

                int code = (int)br.ReadInt64();
                short mktType = br.ReadInt16();

                // Every field is read before this skip, which keeps the reader aligned. A record
                // with id zero is neither stored nor listed.
                if (code == 0) continue;   //如果加载不出股票代码的，跳过不加载

                DllImportHelper.SetStockBasicField(code, hyCode, mktType, hyName);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundHoldValue, fundHoldValue);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundStockValueRange, fundStockValueRange);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundScpz,fundScpz);
                DllImportHelper.SetFieldData<int>(code, FieldIndex.BGQDate, bgqDate);  //设置报告期

                report.Add(code);
            }
            DllImportHelper.SetFieldDataListInt(Code, FieldIndex.FundHoldHYList, report); 
            return true;
        }
    }
}
