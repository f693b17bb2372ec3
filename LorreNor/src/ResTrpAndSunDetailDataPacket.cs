/*
 * Decodes a fund detail body and writes each value into the per-code field store via
 * DllImportHelper.SetFieldData, keeping only Code on the packet. Its layout follows the same
 * sequence as the other fund detail packets up to FundFmanager, then ends with FundTrusteName and
 * FundManagerName strings. Fixed-size fields carry no length or tag, so the read order is the wire
 * format and must match the sender byte for byte.
 */
using System.Text;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 业务代码951 - 取TRP/SUNSYS/GJQD详情
    /// </summary>
    public class ResTrpAndSunDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 代码
        /// </summary>
        public int Code;

        /// <summary>
        /// Returns true whenever the reads complete. A short body raises EndOfStreamException from
        /// BinaryReader partway through instead of returning false.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // The code is sent as 8 bytes and cast to int, so only its low 32 bits are kept in the
            // default unchecked context. All stores below use this key.
            Code = (int)br.ReadInt64();

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.FundLatestDate, br.ReadInt32());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundPernav, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundDecZdf, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundAccunav, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear1, br.ReadSingle());
            // Each rank string has a one-byte length prefix (0 to 255 bytes), and a zero length
            // stores an empty string. Decoding uses Encoding.Default, so the result follows the
            // platform's default encoding.
            byte year1IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear1, Encoding.Default.GetString(br.ReadBytes(year1IncomeRankByteCount)));

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear2, br.ReadSingle());
            byte year2IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear2, Encoding.Default.GetString(br.ReadBytes(year2IncomeRankByteCount)));

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear3, br.ReadSingle());
            byte year3IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear3, Encoding.Default.GetString(br.ReadBytes(year3IncomeRankByteCount)));

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear4, br.ReadSingle());
            byte year4IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear4, Encoding.Default.GetString(br.ReadBytes(year4IncomeRankByteCount)));

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear5, br.ReadSingle());
            byte year5IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear5, Encoding.Default.GetString(br.ReadBytes(year5IncomeRankByteCount)));

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear6, br.ReadSingle());
            byte year6IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear6, Encoding.Default.GetString(br.ReadBytes(year6IncomeRankByteCount)));
            // The six pairs are followed by seven Nvgr floats, then FundIncomeYear, then two int
            // dates for founding and end.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr4w, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr13w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr26w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr52w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr156w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgr208w, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNvgrf, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear, br.ReadSingle());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.FundFounddate, br.ReadInt32());
            DllImportHelper.SetFieldData<int>(Code, FieldIndex.FundEnddate, br.ReadInt32());

            byte paranameByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundParaname, Encoding.Default.GetString(br.ReadBytes(paranameByteCount)));
            // FundNav sits between the FundParaname and FundStrSgshzt strings, so it is read only
            // after the first length-prefixed string has been consumed.
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNav, br.ReadSingle());

            byte strSgshztByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundStrSgshzt, Encoding.Default.GetString(br.ReadBytes(strSgshztByteCount)));

            byte fManagerByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundFmanager, Encoding.Default.GetString(br.ReadBytes(fManagerByteCount)));
            // The last two strings fill FundTrusteName and FundManagerName. Each string's length
            // byte is read immediately before its bytes.
            byte trusteNameByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundTrusteName, Encoding.Default.GetString(br.ReadBytes(trusteNameByteCount)));
            byte managerNameByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundManagerName, Encoding.Default.GetString(br.ReadBytes(managerNameByteCount)));
            return true;
        }
    }
}
