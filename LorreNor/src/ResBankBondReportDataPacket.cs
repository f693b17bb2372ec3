/*
 * Decodes a bank bond quote report body into Details: an instrument code, a record count, then
 * that many bid/offer records read field by field in wire order. Strings carry an Int16
 * byte-length prefix and are decoded as GBK.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LorreNor
{
	public class ResBankBondReportDataPacket : OrgDataPacket
	{
		public List<BidDetail> Details;
		public int Code;
		public int DataNum;
		public ResBankBondReportDataPacket()
		{
			this.Details = new List<BidDetail>();
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			this.Code = (int)br.ReadInt64();
			this.DataNum = br.ReadInt32();
			// The count becomes the list capacity only when it is no larger than the bytes left in
			// a seekable stream, so a corrupt count cannot force a huge allocation. Reading still
			// loops DataNum times either way.
			if (this.Details != null && this.DataNum > 0 && br.BaseStream.CanSeek && this.DataNum <= br.BaseStream.Length - br.BaseStream.Position)
			{
				this.Details.Capacity = this.DataNum;
			}
			for (int i = 0; i < this.DataNum; i++)
			{
				BidDetail bidDetail = new BidDetail();
				bidDetail.Id = br.ReadInt64();
				bidDetail.Time = br.ReadInt32();
				bidDetail.Date = br.ReadInt32();
				short count = br.ReadInt16();
				bidDetail.BidInitiator = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(count));
				bidDetail.BidCleanPrice = br.ReadSingle();
				bidDetail.BidYield = br.ReadSingle();
				bidDetail.BidSettlementSpeed = br.ReadInt32();
				bidDetail.BidTotalFaceValue = br.ReadDouble();
				bidDetail.DeltaCleanPrice = br.ReadSingle();
				bidDetail.DeltaYield = br.ReadSingle();
				count = br.ReadInt16();
				bidDetail.OfferInitiator = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(count));
				bidDetail.OfferCleanPrice = br.ReadSingle();
				bidDetail.OfferYield = br.ReadSingle();
				bidDetail.OfferSettlementSpeed = br.ReadInt32();
				bidDetail.OfferTotalFaceValue = br.ReadDouble();
				this.Details.Add(bidDetail);
			}
			return true;
		}
	}
}
