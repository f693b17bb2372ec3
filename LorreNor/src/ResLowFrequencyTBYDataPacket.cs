/*
 * Decodes low-frequency bond deals: a code, a count, then that many fixed-width trade records.
 * Each record is appended to Details as a bond deal with price, volume, direction flag, id and
 * yield.
 */
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
	public class ResLowFrequencyTBYDataPacket : OrgDataPacket
	{
		public List<OneDealDataRec> Details;
		public int Code;
		public int DataNum;
		public ResLowFrequencyTBYDataPacket()
		{
			this.Details = new List<OneDealDataRec>();
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			this.Code = (int)br.ReadInt64();
			this.DataNum = br.ReadInt32();
			if (this.Details != null && this.DataNum > 0 && br.BaseStream.CanSeek && this.DataNum <= br.BaseStream.Length - br.BaseStream.Position)
			{
				this.Details.Capacity = this.DataNum;
			}
			for (int i = 0; i < this.DataNum; i++)
			{
				OneBondDealDataRec oneBondDealDataRec = new OneBondDealDataRec();
				// Time is packed as hhmmss, so 93015 gives Second 15, Mint 30 and Hour 9.
				int num = br.ReadInt32();
				oneBondDealDataRec.Second = (byte)(num % 100);
				oneBondDealDataRec.Mint = (byte)((num % 10000 - oneBondDealDataRec.Second) / 100);
				oneBondDealDataRec.Hour = (byte)((num - oneBondDealDataRec.Hour * 100 - oneBondDealDataRec.Second) / 10000);
				// This discarded read, and the one before the yield, keep each record aligned.
				br.ReadInt32();
				oneBondDealDataRec.Price = br.ReadSingle();
				oneBondDealDataRec.Volume = br.ReadInt64();
				oneBondDealDataRec.Flag = br.ReadByte();
				oneBondDealDataRec.UId = br.ReadInt32();
				br.ReadInt32();
				oneBondDealDataRec.BondYtm = br.ReadSingle();
				this.Details.Add(oneBondDealDataRec);
			}
			return true;
		}
	}
}
