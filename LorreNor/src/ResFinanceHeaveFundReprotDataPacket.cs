/*
 * Decodes a list of heavy-position funds for the item whose id leads the packet. Each listed
 * fund's fields go into the shared field store through DllImportHelper, and the ids of the
 * accepted funds are then stored as a list on the leading id under FundFundReprot. The body is one
 * Int64 id, an Int32 record count, then that many records in a fixed field order. Every field must
 * be read in that order, even ones that are thrown away, or later records start at the wrong byte.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 重仓基金返回
    /// </summary>
    public class ResFinanceHeaveFundReprotDataPacket : OrgDataPacket
    {
        private int _code;
        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        /// <summary>
        /// Each string has a single length byte in front of it, so none can exceed 255 bytes.
        /// Strings are decoded with Encoding.Default, so the sender's byte encoding has to match
        /// it.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            Code = (int)br.ReadInt64();
            int count = br.ReadInt32();

            List<int> report = new List<int>();
            for (int i = 0; i < count; i++)
            {
                byte SecucCodeLen = br.ReadByte();
                string SecucCode = System.Text.Encoding.Default.GetString(br.ReadBytes(SecucCodeLen));

                byte SecucNameLen = br.ReadByte();
                string SecucName = System.Text.Encoding.Default.GetString(br.ReadBytes(SecucNameLen));

                byte SecurShortnameLen = br.ReadByte();
                // The short name is read only to move the reader past its bytes; nothing keeps it.
                br.ReadBytes(SecurShortnameLen);

                int ReportDate = br.ReadInt32();

                float FundHoldShare = br.ReadSingle();
                float FundHoldValue = br.ReadSingle();
                float FundNetValueRange = br.ReadSingle();
                float FudDecyearhb = br.ReadSingle();


                byte ParaNameLen = br.ReadByte();
                string ParaName = System.Text.Encoding.Default.GetString(br.ReadBytes(ParaNameLen));

                byte FundManagerLen = br.ReadByte();
                string FundManager = System.Text.Encoding.Default.GetString(br.ReadBytes(FundManagerLen));


                int LatestDate = br.ReadInt32();
                int code = (int)br.ReadInt64();
                Int16 MarketType = br.ReadInt16();

                // The skip comes after every field of the record has been read, so the reader
                // stays aligned for the next record. A skipped record is left out of the id list.
                if (code == 0) continue;   //如果加载不出股票代码的，跳过不加载

                DllImportHelper.SetStockBasicField(code, SecucCode, MarketType, SecucName);

                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundHoldShare, FundHoldShare);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundHoldValue, FundHoldValue);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundNetValueRange, FundNetValueRange);
                DllImportHelper.SetFieldData<float>(code, FieldIndex.FundDecYearhb, FudDecyearhb);

                DllImportHelper.SetFieldData<string>(code, FieldIndex.FundParaname, ParaName);
                DllImportHelper.SetFieldData<string>(code, FieldIndex.FundFmanager, FundManager);
                DllImportHelper.SetFieldData<int>(code, FieldIndex.FundLatestDate, LatestDate);

                DllImportHelper.SetFieldData<int>(code, FieldIndex.BGQDate, ReportDate);  //设置报告期

                report.Add(code);
            }
            DllImportHelper.SetFieldDataListInt(Code, FieldIndex.FundFundReprot, report);
            return true;
        }
    }
}
