/*
 * Decodes a non-monetary fund detail reply body, storing each value in the per-code field store
 * through DllImportHelper.SetFieldData and keeping only Code on the packet. The layout follows the
 * other fund detail packets up to the FundFmanager string, then ends with FundManagername and
 * FundStrTgrcom. The six income/rank pairs use locals named preYear6 down to preYear, and they
 * land in FundIncomeYear1 through FundIncomeYear6 in read order. Reads are positional, so their
 * sequence is the wire format.
 */
using System.Text;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 业务代码952 - 取非货币型基金详情
    /// </summary>
    public class ResNonMonetaryFundDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 代码
        /// </summary>
        public int Code;

        /// <summary>
        /// Returns true once all reads finish. A truncated body surfaces as an EndOfStreamException
        /// from BinaryReader, not as false.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // The 8-byte code is narrowed to int, so only the low 32 bits are kept in the default
            // unchecked context. Every store below is keyed by this value.
            Code = (int)br.ReadInt64();

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.FundLatestDate, br.ReadInt32());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundPernav, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundDecZdf, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundAccunav, br.ReadSingle());

            // The first pair read goes to the Year1 indexes: preYear6Income fills FundIncomeYear1,
            // and the pair read last, preYearIncome, fills FundIncomeYear6.
            float preYear6Income = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear1, preYear6Income);
            // One length byte precedes each string, which limits it to 255 bytes, and a zero
            // length yields an empty string. Bytes are decoded with Encoding.Default, so the text
            // depends on the platform's default encoding.
            byte preYear6IncomeRankByteCount = br.ReadByte();
            string preYear6IncomeRank = Encoding.Default.GetString(br.ReadBytes(preYear6IncomeRankByteCount));
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear1, preYear6IncomeRank);

            float preYear5Income = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear2, preYear5Income);
            byte preYear5IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear2, Encoding.Default.GetString(br.ReadBytes(preYear5IncomeRankByteCount)));

            float preYear4Income = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear3, preYear4Income);
            byte preYear4IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear3, Encoding.Default.GetString(br.ReadBytes(preYear4IncomeRankByteCount)));

            float preYear3Income = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear4, preYear3Income);
            byte preYear3IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear4, Encoding.Default.GetString(br.ReadBytes(preYear3IncomeRankByteCount)));

            float preYear2Income = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear5, preYear2Income);
            byte preYear2IncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear5, Encoding.Default.GetString(br.ReadBytes(preYear2IncomeRankByteCount)));

            float preYearIncome = br.ReadSingle();
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear6, preYearIncome);
            byte preYearIncomeRankByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundIncomeRankYear6, Encoding.Default.GetString(br.ReadBytes(preYearIncomeRankByteCount)));
            // After the sixth pair come seven Nvgr floats from 4w through f. Then FundIncomeYear
            // follows, and then the founding and end dates as 4-byte ints.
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

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNav, br.ReadSingle());

            byte strSgshztByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundStrSgshzt, Encoding.Default.GetString(br.ReadBytes(strSgshztByteCount)));

            byte fManagerByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundFmanager, Encoding.Default.GetString(br.ReadBytes(fManagerByteCount)));

            byte managerNameByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundManagername, Encoding.Default.GetString(br.ReadBytes(managerNameByteCount)));

            // The last string fills FundStrTgrcom, where the other fund detail packets read
            // manager or trustee names. A sender must emit the strings in exactly this order.
            byte strTgrcomByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundStrTgrcom, Encoding.Default.GetString(br.ReadBytes(strTgrcomByteCount)));

            return true;
        }
    }
}
