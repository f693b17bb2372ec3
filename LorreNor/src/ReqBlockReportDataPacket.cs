/*
 * Builds org-channel request bodies for block, index and bond-dashboard report subscriptions.
 * ReqBlockReportDataPacket takes one id and prefixes it with "91". After the base header it writes
 * the response flag, the push flag, the id count, each id as an Int64, the field-type flag, the
 * field count and each field index as an Int16. Its three subclasses keep that layout and change
 * only RequestType. ReqBondDashboardPublicMarketOpeartion writes the same layout from fixed
 * constants rather than from caller-set fields.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace LorreNor
{
    public class ReqBlockReportDataPacket : OrgDataPacket
    {
        public bool IsResponseData;
        public byte FieldFlag;
        private List<string> _idInput;
        private byte _numFieldIndex;
        private List<Int16> _fieldIndexList;
        /// <summary>
        /// Setting the list also caches its count as the byte that Coding writes and loops over, so
        /// the list must be reassigned after items are added or removed. A list of more than 255
        /// items makes Convert.ToByte throw.
        /// </summary>
        public List<Int16> FieldIndexList
        {
            set
            {
                _fieldIndexList = value;
                _numFieldIndex = Convert.ToByte(_fieldIndexList.Count);
            }
            get { return _fieldIndexList; }
        }

        public ReqBlockReportDataPacket(string id)
        {
            RequestType = FuncTypeOrg.BlockReport;
            IsResponseData = true;
            IsPush = true;
            // The id must be digits, because Coding parses "91" + id with Convert.ToInt64; for
            // example, id "123" is sent as 91123.
            _idInput = new List<String>(1) { "91" + id};
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);

            bw.Write(IsResponseData);  //	1	是否需要返回字段数据 
            bw.Write(IsPush);  //	1	是否订阅推送>
            bw.Write((Int16)_idInput.Count);  //	2	请求的ID总数	
            for (int i = 0; i < _idInput.Count; i++)
            bw.Write(Convert.ToInt64(_idInput[i]));	//	8	id编码	和代码对应表的termcode相同
            bw.Write(FieldFlag);  //	1	字段类型标志
            bw.Write(_numFieldIndex);  //	1	请求字段个数	最大15个
            // If FieldIndexList was never assigned, the cached count stays 0 and no indices are
            // written.
            for (int i = 0; i < _numFieldIndex; i++)
                bw.Write(FieldIndexList[i]);  //	2	请求的字段索引号
        }
    }

    public class ReqBondDashboardPublicMarketOpeartion : OrgDataPacket
    { 
        public const bool IsResponseData = true;
        public const byte FieldFlag = 0x02;
        public const byte NumFieldIndex = 5;
        public Int16[] FieldIndexList = new Int16[] { 17001, 17002, 17003, 17004, 17005 }; 
        public string[]  _idInput = new string[] { "911" };

        public ReqBondDashboardPublicMarketOpeartion()
        {
            RequestType = FuncTypeOrg.BondPublicOpeartion;
            IsPush = true;
        }
        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw); 

            bw.Write(IsResponseData);  //	1	是否需要返回字段数据 
            bw.Write(IsPush);  //	1	是否订阅推送>
            bw.Write((Int16)_idInput.Length);  //	2	请求的ID总数	
            for (int i = 0; i < _idInput.Length; i++)
                bw.Write(Convert.ToInt64(_idInput[i]));	//	8	id编码	和代码对应表的termcode相同
            bw.Write(FieldFlag);  //	1	字段类型标志
            bw.Write(NumFieldIndex);  //	1	请求字段个数	最大15个
            // Exactly five indices are written because NumFieldIndex is 5, which matches the five
            // entries in FieldIndexList.
            for (int i = 0; i < NumFieldIndex; i++)
                bw.Write(FieldIndexList[i]);  //	2	请求的字段索引号
        }
    }

    public class ReqBlockIndexReportOrgDataPacket : ReqBlockReportDataPacket
    {
        public ReqBlockIndexReportOrgDataPacket(string id)
            : base(id)
        {
            RequestType = FuncTypeOrg.BlockIndexReport;
        }
    }

    public class ReqGlobalIndexReportOrgDataPacket : ReqBlockReportDataPacket
    {
        public ReqGlobalIndexReportOrgDataPacket(string id)
            : base(id)
        {
            RequestType = FuncTypeOrg.GlobalIndexReport;
        }
    }

    public class ReqEmIndexReportOrgDataPacket : ReqBlockReportDataPacket
    {
        public ReqEmIndexReportOrgDataPacket(string id)
            : base(id)
        {
            RequestType = FuncTypeOrg.EmIndexReport;
        }
    }
}
