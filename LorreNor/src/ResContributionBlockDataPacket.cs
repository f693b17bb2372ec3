/*
 * Decodes an index-contribution response into a list of ContributionDataRec. A market byte of 0 or
 * 1 sets Mt to SZ or SH, and any other value ends decoding with false. A count follows, then that
 * many 11-byte records, each a 7-byte code and a float.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 指数贡献度响应包
    /// </summary>
    public class ResContributionBlockDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 贡献度数据
        /// </summary>
        private List<ContributionDataRec> _contributionData;

        private ReqMarketType _mt;
        /// <summary>
        /// 贡献度数据
        /// </summary>
        public List<ContributionDataRec> ContributionData
        {
            get { return _contributionData; }
            private set { _contributionData = value; }
        }

        public ReqMarketType Mt
        {
            get { return _mt; }
            private set { _mt = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            byte type = br.ReadByte();   /// 市场
            Mt = ReqMarketType.MT_NA;
            if (type == 0)
            {
                Mt = ReqMarketType.MT_SZ;
            }
            else if (type == 1)
            {
                Mt = ReqMarketType.MT_SH;
            }

            if (Mt == ReqMarketType.MT_NA)
            {
                return false;
            }

            // A count of zero or less leaves an empty list, and decoding returns true.
            int count = br.ReadInt32();
            ContributionData = new List<ContributionDataRec>();
            for (int i = 0; i < count; i++)
            {
                ContributionDataRec item = new ContributionDataRec();

                byte[] code = br.ReadBytes(7);
                string stVal = Encoding.ASCII.GetString(code).TrimEnd('\0');

                // Codes are resolved under MT_Plate whatever Mt holds, so Mt only gates decoding
                // and is exposed to callers. An unresolved code returns false, with the list
                // holding the records read so far.
                string stCode = DataPacket.GetEmCode(ReqMarketType.MT_Plate, stVal);
                if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
                {
                    return false;
                }
                item.Code = DetailData.EmCodeToUnicode[stCode];
                
                item.Price = br.ReadSingle();
                ContributionData.Add(item);
            }
            return true;
        }
    }
}
