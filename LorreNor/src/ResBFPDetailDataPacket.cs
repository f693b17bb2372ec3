/*
 * Decodes a fund detail reply body and writes each value into the per-code field store through
 * DllImportHelper.SetFieldData, keeping only Code on the packet itself. The body is a fixed
 * sequence: an 8-byte code, the latest date and three net-value floats, six pairs of an income
 * float and a length-prefixed rank string, a block of Nvgr floats, founding and end dates, then a
 * run of length-prefixed strings broken by the FundNav float. Fields carry no tags, so the order
 * of reads is the wire layout, and moving or dropping one read shifts every later field.
 */
using System.Text;
using System.IO;

namespace LorreNor
{
    public class ResBFPDetailDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 代码
        /// </summary>
        public int Code;

        /// <summary>
        /// Returns true once every read completes. A body shorter than this layout ends in an
        /// EndOfStreamException from BinaryReader rather than a false result.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            // The code travels as 8 bytes but is kept as int. In the default unchecked context
            // only the low 32 bits survive, so 0x100000005 becomes 5. Every later SetFieldData
            // call is keyed by this value.
            Code = (int)br.ReadInt64();

            DllImportHelper.SetFieldData<int>(Code, FieldIndex.FundLatestDate, br.ReadInt32());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundPernav, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundDecZdf, br.ReadSingle());
            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundAccunav, br.ReadSingle());

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundIncomeYear1, br.ReadSingle());
            // Each rank string is preceded by one length byte, so it holds 0 to 255 bytes, and a
            // zero length stores an empty string. Bytes are decoded with Encoding.Default, so the
            // text follows the platform's default encoding.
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

            // The body ends with five length-prefixed strings around the FundNav float.
            // FundManagername and FundManagerName are two separately named field indexes, filled
            // by the last two strings.
            byte paranameByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundParaname, Encoding.Default.GetString(br.ReadBytes(paranameByteCount)));

            DllImportHelper.SetFieldData<float>(Code, FieldIndex.FundNav, br.ReadSingle());

            byte strSgshztByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundStrSgshzt, Encoding.Default.GetString(br.ReadBytes(strSgshztByteCount)));

            byte fManagerByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundFmanager, Encoding.Default.GetString(br.ReadBytes(fManagerByteCount)));

            byte managerByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundManagername, Encoding.Default.GetString(br.ReadBytes(managerByteCount)));

            byte managerNameByteCount = br.ReadByte();
            DllImportHelper.SetFieldData<string>(Code, FieldIndex.FundManagerName, Encoding.Default.GetString(br.ReadBytes(managerNameByteCount)));
            return true;
        }
    }
}
