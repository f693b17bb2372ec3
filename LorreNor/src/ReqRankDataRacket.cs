using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// Ranking request. The body is just the ranking type.
    /// </summary>
    public class ReqRankDataRacket:RealTimeDataPacket
    {
         public ReqSecurityType SType;
        /// <summary>
        ///  排行数据请求构造函数
        /// </summary>
        public ReqRankDataRacket()
        {
            RequestType = FuncTypeRealTime.Rank;
        }

        /// <summary>
        ///  包体编码
        /// </summary>
        /// <returns>包体对应的byte流数据</returns>
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            //9 	1 	排名类型	2008 资金流入排名；2009 资金流出排名 ；2010 振幅排名；2012 领涨排名 2013 领跌排名 2014 涨速排名 2015 跌速排名 2016 换手率排名 2026上涨股数排名 2027下跌股数排名 2028上涨家数排名 2029下跌家数排名 2030平盘家数排名
            bw.Write((Byte)SType);
        }
    }
}
