/*
 * Decodes a list of records that pair a security with a futures contract. Each security's basic
 * fields are registered in the native store, and a CFERelation per security is collected into
 * DictCFERelationOfIndex, keyed by the security's int id. Each record is read in full in a fixed
 * order before anything is stored, so the stream stays aligned for the next record.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    public class ResCFERelationDataPacket : OrgDataPacket
    {
        /// <summary>
        ///将期货与股票的对应关系存储到hash表中
        /// </summary>
        public Dictionary<int, CFERelation> DictCFERelationOfIndex;

        protected override bool DecodingBody(BinaryReader br)
        {
            LogUtilities.LogMessage("[GLOBAL]收到金融期货的返回包!");
            int count;
            CFERelation cfeRelation;
            long securityId, futureCode;
            byte length;
            int uniCode;
            string str_Market, str_StockCode, strStockName, strFutureCode;
            short type;
            int index;
            string strErrorMessage;
            try
            {
                count = br.ReadInt32();
                // A zero count returns false and leaves DictCFERelationOfIndex as it was, which is
                // null if no earlier packet was decoded.
                if (count == 0)
                {
                    return false;
                }
                // The dictionary is recreated on each decode, so entries from a previous packet
                // are dropped rather than merged.
                DictCFERelationOfIndex = new Dictionary<int, CFERelation>(count);
                for (index = 0; index < count; index++)
                {
                    securityId = br.ReadInt64();
                    length = br.ReadByte();
                    str_Market = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(length));
                    length = br.ReadByte();
                    strStockName = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(length));
                    type = br.ReadInt16();
                    length = br.ReadByte();
                    str_StockCode = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(length));
                    length = br.ReadByte();
                    strFutureCode = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(length));
                    futureCode = br.ReadInt64();

                    // Convert.ToInt32 throws OverflowException for ids outside the int range; the
                    // catch below then ends the loop and leaves a partially filled dictionary.
                    uniCode = Convert.ToInt32(securityId);
                    // Basic fields are written for every record, including duplicates, so the
                    // native store ends with the last record's values for an id.
                    DllImportHelper.SetStockBasicField(uniCode, str_Market, type, strStockName);
                    // For a duplicate id the dictionary keeps the first record and ignores the
                    // later ones.
                    if (DictCFERelationOfIndex.TryGetValue(uniCode, out cfeRelation) == false)
                    {
                        cfeRelation = new CFERelation();
                        cfeRelation.CodeMarket = str_Market;
                        cfeRelation.FutureCode = futureCode;
                        cfeRelation.FuturePubCode = strFutureCode;
                        cfeRelation.Name = strStockName;
                        cfeRelation.SecurityId = uniCode;
                        cfeRelation.StockPubCode = str_StockCode;
                        cfeRelation.Type = type;

                        DictCFERelationOfIndex.Add(uniCode, cfeRelation);//先存储hash表
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged but not reported, so the method returns true even after a
                // failed read.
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
