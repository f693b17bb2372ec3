/*
 * Builds a market trade-date request. After the base header it writes a market count byte and then
 * each TypeCode as an Int16.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{

    public class ReqMarketTradeDateDataPacket : OrgDataPacket
    {
        public List<TypeCode> TypeCodeList; //市场 分类代码对应表
        public ReqMarketTradeDateDataPacket()
        {
            RequestType = FuncTypeOrg.MarketTradeDate;
        }
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            // A null or empty list is replaced by every TypeCode value except Na, and that list is
            // kept in the field, so later calls send the same full list.
            if (TypeCodeList == null || TypeCodeList.Count < 1)
            {
                TypeCodeList = new List<TypeCode>(1);
                Array arry = Enum.GetValues(typeof(TypeCode));
                foreach (var a in arry)
                {
                    if ((TypeCode)a != TypeCode.Na)
                        TypeCodeList.Add((TypeCode)a);
                }
            }
            if (TypeCodeList != null)
            {
                bw.Write((byte)TypeCodeList.Count);//所取得的市场个数
                for (byte i = 0; i < TypeCodeList.Count; i++)
                {
                    //市场
                    bw.Write((Int16)(TypeCodeList[i]));
                }
            }
        }
    }
}
