/*
 * Decodes a list of securities, each followed by two groups of linked codes, and stores a
 * relationship built from three parallel lists in the shared ABHRelationCache. The first group
 * holds only codes. Each entry in the second group also carries market, name and type, which are
 * pushed into the native basic-field store as they are read. Only the first code of each group is
 * kept, and an empty group records 0, so index i in every list refers to the same security.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    public class ResABHRelationDataPacket : OrgDataPacket
    {
        protected override bool DecodingBody(BinaryReader br)
        {
            int count;
            int stocksId;
            int coutn_AB;
            int count_H;
            byte length;
            List<int> listA,listH, listAB_H, listAB_A, listAB;
            string strErrorMessage;

            string str_Market, strStockName;
            short type;
            int uniCode;
            int index;
            int index_A, index_H, index_AB;

            try
            {
                count = br.ReadInt32();
                // A zero count returns false before any list is built, so the cache keeps whatever
                // relationship an earlier packet stored.
                if (count == 0)
                {
                    return false;
                }
                listA = new List<int>(count);
                listAB_A = new List<int>(count);
                listAB_H = new List<int>(count);
                for (index = 0; index < count; index++)
                {
                    stocksId = (int)br.ReadInt64();
                    listA.Add(stocksId);

                    // Group sizes are single bytes, so a group holds at most 255 codes.
                    coutn_AB = br.ReadByte();
                    listAB = new List<int>(coutn_AB);
                    for (index_AB = 0; index_AB < coutn_AB; index_AB++)
                    {
                        uniCode = (int)br.ReadInt64();
                        listAB.Add(uniCode);
                    }
                    // A placeholder 0 for an empty group keeps listAB_A the same length as listA.
                    if (listAB.Count > 0)
                    {
                        listAB_A.Add(listAB[0]);
                    }
                    else
                    {
                        listAB_A.Add(0);
                    }


                    // Every entry in this group must be read in full, because its strings and type
                    // sit inline in the stream; stopping after the first entry would shift all
                    // later records.
                    count_H = br.ReadByte();
                    listAB = new List<int>(count_H);
                    for (index_H = 0; index_H < count_H; index_H++)
                    {
                        uniCode = (int)br.ReadInt64();
                        length = br.ReadByte();
                        // Strings are prefixed with a one-byte length and decoded as GBK.
                        str_Market = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(length));
                        length = br.ReadByte();
                        strStockName = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(length));
                        type = br.ReadInt16();

                        DllImportHelper.SetStockBasicField(uniCode, str_Market, type, strStockName);

                        listAB.Add(uniCode);
                    }
                    if (listAB.Count > 0)
                    {
                        listAB_H.Add(listAB[0]);
                    }
                    else
                    {
                        listAB_H.Add(0);
                    }

                }
                // The cache is replaced only after all records have parsed; an exception midway
                // skips this assignment.
                ABHRelationCache.CreateInstance().Cache = new ABHRelationship(listA, listAB_A, listAB_H);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the method still returns true even
                // when the stream ended early and no cache was written.
                strErrorMessage = string.Format("EXCEPTION: {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace);
                LogUtilities.LogMessage(strErrorMessage);
            }

            return true;
        }

        void UpdateBlockInfo(string blockServiceInfo, string secuAsstInfo)
        {

        }
    }
}
