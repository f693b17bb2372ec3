/*
 * Decodes a set of ranking lists into RankData. After a security-type byte, each slot of
 * RankData.RankElementArray receives a list of exactly RankSize (20) entries, so the sender must
 * write 20 entries for every slot. Each entry is 32 bytes: a 7-byte code, a 9-byte name, three
 * floats and an Int32.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 排行包响应
    /// </summary>
    public class ResRankDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 每个排行数据个数
        /// </summary>
        private const int RankSize = 20;

        /// <summary>
        /// 每条排行记录
        /// </summary>
        private RankDataRec _rankData;

        /// <summary>
        /// 每条排行记录
        /// </summary>
        public RankDataRec RankData
        {
            get { return _rankData; }
            private set { _rankData = value; }
        }

        public ResRankDataPacket()
        {
            RankData = new RankDataRec();
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            //市场类型
            RankData.SType = (ReqSecurityType)br.ReadByte();

            for (int i = 0; i < RankData.RankElementArray.Length; i++)
            {
                List<RankElement> rankElemnts = new List<RankElement>(RankSize);
                ///行情数据
                for (int j = 0; j < RankSize; j++)
                {
                    RankElement rankEle = new RankElement();

                    ///< 股票代码
                    byte[] byteShortCode = new byte[7];
                    byteShortCode = br.ReadBytes(7);
                    string shortCode;
                    shortCode = Encoding.ASCII.GetString(byteShortCode).TrimEnd('\0');

                    /// 填值
                    if (shortCode == null || !DetailData.EmCodeToUnicode.ContainsKey(shortCode))
                    {
                        return false;
                    }
                    // Unlike the other packets, this one looks up the trimmed code in
                    // EmCodeToUnicode directly, without GetEmCode, so the code must already be in
                    // the map's key form. An unknown code ends decoding with false and leaves the
                    // earlier slots filled.
                    rankEle.Code = DetailData.EmCodeToUnicode[shortCode];

                    byte[] byteName = new byte[9];
                    byteName = br.ReadBytes(9);
                    string string_name = null;
                    // Names use Encoding.Default and, like the codes, are trimmed of trailing
                    // nulls.
                    string_name = Encoding.Default.GetString(byteName).TrimEnd('\0');
                    rankEle.Name = string_name;

                    rankEle.PreClose = br.ReadSingle();     /// 昨收
                    rankEle.Now = br.ReadSingle();          /// 最新价
                    rankEle.Volume = br.ReadInt32();        /// 现量
                    rankEle.IndexValue = br.ReadSingle();   /// 指标

                    rankElemnts.Add(rankEle);
                }

                RankData.RankElementArray[i] = rankElemnts;
            }

            return true;
        }
    }
}
