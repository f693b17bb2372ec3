/*
 * Reads a version number and a length-prefixed payload, then classifies the reply as no change,
 * update or full. Only for an update does it record the version in the static
 * DictUpdateAndWritedVersion under key true. The payload is read to advance the stream and then
 * zeroed; nothing else uses it here.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace LorreNor
{
    public class ResGlobalData : OrgDataPacket
    {
        public string joinString = string.Empty;
        public int latestVersion;
        public int len;
        /// <summary>
        /// Static, so every instance shares it; this class only writes the key true.
        /// </summary>
        public static Dictionary<bool, int> DictUpdateAndWritedVersion = new Dictionary<bool, int>(1);

        enum Globa1DataOperateState
        {
            NoChange = 0,
            Update = 1,
            Total = 2,
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            try
            {
                latestVersion = br.ReadInt32();
                len = br.ReadInt32();
                byte[] bytes = br.ReadBytes(len);

                Globa1DataOperateState response = GetGlobalDataOperateState(latestVersion, len);
                if (response == Globa1DataOperateState.Update)
                {
                    DictUpdateAndWritedVersion[true] = latestVersion;
                }
                Array.Clear(bytes, 0, bytes.Length);
            }
            catch (Exception)
            {
                // Any failure returns false; ReadBytes with a negative len throws
                // ArgumentOutOfRangeException and lands here.
                return false;
            }
            return true;
        }

        private Globa1DataOperateState GetGlobalDataOperateState(int latestVersion, int len)
        {
            // Version 0 means Total whatever the length. Otherwise length decides: version 12 with
            // len 0 gives NoChange, and version 12 with len 300 gives Update.
            if (latestVersion == 0)
            {
                return Globa1DataOperateState.Total;
            }
            if (len == 0)
            {
                return Globa1DataOperateState.NoChange;
            }
            return Globa1DataOperateState.Update;
        }


    }
}
