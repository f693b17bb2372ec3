/*
 * Reads a security code and a record count, then decodes that many per-bank rate quotes into
 * Details in stream order, so each record's fields must be read in exactly this sequence to keep
 * later records aligned.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LorreNor
{
	/// <summary>
	/// Decodes rate quotes from each offering bank. The bank name is an Int16-length-prefixed GBK
	/// string.
	/// </summary>
	public class ResShiborReportDataPacket : OrgDataPacket
	{
		public List<OfferBankDetail> Details;
		public int Code;
		public int DataNum;
		public ResShiborReportDataPacket()
		{
			this.Details = new List<OfferBankDetail>();
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			// The Int64 code is cast to int, so only its low 32 bits are kept.
			this.Code = (int)br.ReadInt64();
			this.DataNum = br.ReadInt32();
			// Capacity is reserved only for a positive count no larger than the remaining stream
			// bytes.
			if (this.Details != null && this.DataNum > 0 && br.BaseStream.CanSeek && this.DataNum <= br.BaseStream.Length - br.BaseStream.Position)
			{
				this.Details.Capacity = this.DataNum;
			}
			for (int i = 0; i < this.DataNum; i++)
			{
				OfferBankDetail offerBankDetail = new OfferBankDetail();
				offerBankDetail.Time = br.ReadInt32();
				offerBankDetail.Date = br.ReadInt32();
				offerBankDetail.Price = br.ReadSingle();
				offerBankDetail.BP = br.ReadSingle();
				short count = br.ReadInt16();
				offerBankDetail.OfferBank = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(count));
				this.Details.Add(offerBankDetail);
			}
			return true;
		}
	}
}
