/*
 * Decodes a versioned info-list response: a UInt16 record count and an action byte, followed by
 * that many records. Records are grouped in Data by their int code and then by InfoType.
 * Subclasses set InfoType and UrlHeader in their constructors and may override GetOneRecord to
 * read trailing fields after the base ones. The private dictionary, list and record fields are
 * scratch state reused across records within one Decoding call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LorreNor
{
    public class ResVersionedInfoDataPacket : InfoOrgBaseDataPacket
    {
        public ushort Count;
        public string UrlHeader;
        public ReturnVersionAction Action;
        public InfoMineOrg InfoType;
       
        public Dictionary<int, Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>> Data;

        private Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> innerDict;
        private List<OneInfoMineOrgDataRec> recs;
        private OneInfoMineOrgDataRec rec;

        public ResVersionedInfoDataPacket()
        {
            Data = new Dictionary<int, Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>>(1);
        }

        /// <summary>
        /// Reads an Int32 code, an Int32 version, two Int16-length-prefixed UTF-8 strings (info
        /// code, then title) and two Int32 publish values. Url is UrlHeader followed by the info
        /// code.
        /// </summary>
        public virtual OneInfoMineOrgDataRec GetOneRecord(BinaryReader br, out int code)
        {
            OneInfoMineOrgDataRec rec = new OneInfoMineOrgDataRec();
            code = br.ReadInt32();
            int version = br.ReadInt32();
            short len = br.ReadInt16();
            rec.InfoCode = Encoding.UTF8.GetString(br.ReadBytes(len));
            short len2 = br.ReadInt16();
            rec.Title = Encoding.UTF8.GetString(br.ReadBytes(len2));
            rec.PublishDate = br.ReadInt32();
            rec.PublishTime = br.ReadInt32();
            //刷新版本
            if (Action == ReturnVersionAction.ReWrite)
            {
                // Only a ReWrite action records the version in the cache, so Action must be read
                // before any record.
                InfoVersionCache cache = InfoVersionCache.CreateInstance();
                cache.TrySetLatestVersion(code, InfoType, version);
            }
            rec.InfoType = InfoType;
            rec.Code = code;
            rec.Url =  UrlHeader + rec.InfoCode;
            return rec;
        }

        private void ReadOneRecord(BinaryReader br)
        {
            int code;

            rec = GetOneRecord(br, out code);

            if (!Data.TryGetValue(code, out innerDict))
            {
                innerDict = new Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>(8);
                Data[code] = innerDict;
            }
            if (!innerDict.TryGetValue(InfoType, out recs))
            {
                // All records in one packet share InfoType, so Count is an upper bound on this
                // list's size.
                recs = new List<OneInfoMineOrgDataRec>(Count);
                innerDict[InfoType] = recs;
            }

            recs.Add(rec);
        }

        public override bool Decoding(BinaryReader br)
        {
            Count = br.ReadUInt16();
            Action = (ReturnVersionAction)br.ReadByte();
            for (ushort i = 0; i < Count; ++i)
            {
                ReadOneRecord(br);
            }
            return true;
        }
    }
}
