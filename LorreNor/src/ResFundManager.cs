/*
 * Decodes a fund's manager history into a list of records held on the packet itself, rather than
 * written to the shared field store.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace LorreNor
{
    public class ResFundManager : OrgDataPacket
    {
        private int _code;
        public int Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        private List<FundManagerDataRec> data;
        public List<FundManagerDataRec> Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Each decode replaces the list, so records from an earlier packet are dropped. With a
        /// count of zero, Data becomes an empty list, not null.
        /// </summary>
        protected override bool DecodingBody(BinaryReader br)
        {
            Code = (int)br.ReadInt64();
            int count = br.ReadInt32();
            data = new List<FundManagerDataRec>();

            for (int i = 0; i < count; i++)
            {
                FundManagerDataRec rec = new FundManagerDataRec();
  
                byte ManagerStrlen = br.ReadByte();  //基金经理名字，字节长度
                rec.ManagerName = System.Text.Encoding.Default.GetString(br.ReadBytes(ManagerStrlen));  //基金经理                
                rec.StartDate = br.ReadInt32();  //   任职起始日期 
                rec.EndDate = br.ReadInt32();  // 任职截止日期
                rec.YieldSinces = br.ReadSingle();    // 在任回报，从任职经理任职开始至报告期现在的总收益                 
                rec.AyieldSinces = br.ReadSingle(); //年回报，从任职经理任职开始至报告期现在的年平均复利收益
                // The rank text has its own length byte, which limits it to 255 bytes, and the
                // growth rate follows it.
                byte RankStrlen = br.ReadByte();
                rec.Rank = System.Text.Encoding.Default.GetString(br.ReadBytes(RankStrlen));  // 排名列表
                rec.Cyjzhb = br.ReadSingle();   // 区间净值增长率
                data.Add(rec);

            }

            return true;
        }
    }
}
