/*
 * Decodes deal records for one overseas futures contract into OneStockDealDatas. Each record is
 * expanded into an index-futures deal with time parts, open and close volumes, and an open/close
 * status.
 */
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
	public class ResOSFuturesLMEDealDataPacket : OrgDataPacket
	{
		public OneStockDealDataRec OneStockDealDatas;
		public ResOSFuturesLMEDealDataPacket()
		{
			this.OneStockDealDatas = new OneStockDealDataRec();
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			this.OneStockDealDatas.Code = (int)br.ReadInt64();
			int num = br.ReadInt32();
			int capacity = (num > 0 && br.BaseStream.CanSeek && num <= br.BaseStream.Length - br.BaseStream.Position) ? num : 0;
			this.OneStockDealDatas.DealDatas = new List<OneDealDataRec>(capacity);
			for (int i = 0; i < num; i++)
			{
				OneIndexFuturesDealDataRec oneIndexFuturesDealDataRec = new OneIndexFuturesDealDataRec();
				// Time is hhmmss, so 143005 gives 14, 30 and 5.
				int num2 = br.ReadInt32();
				oneIndexFuturesDealDataRec.Hour = (byte)(num2 / 10000);
				oneIndexFuturesDealDataRec.Mint = (byte)(num2 % 10000 / 100);
				oneIndexFuturesDealDataRec.Second = (byte)(num2 % 100);
				br.ReadInt32();
				oneIndexFuturesDealDataRec.Price = br.ReadSingle();
				oneIndexFuturesDealDataRec.Volume = br.ReadInt64();
				oneIndexFuturesDealDataRec.Flag = br.ReadByte();
				oneIndexFuturesDealDataRec.UId = br.ReadInt32();
				int endVolume = br.ReadInt32();
				br.ReadSingle();
				// Open and close volumes split Volume around TradeNum with integer division, so
				// Volume 10 and TradeNum 4 give 7 and 3. TradeNum and both volumes are truncated
				// to short, while the status call gets the full Int32 value.
				oneIndexFuturesDealDataRec.TradeNum = (short)endVolume;
				oneIndexFuturesDealDataRec.OpenVolume = (short)((oneIndexFuturesDealDataRec.Volume + oneIndexFuturesDealDataRec.TradeNum) / 2L);
				oneIndexFuturesDealDataRec.CloseVolume = (short)((oneIndexFuturesDealDataRec.Volume - oneIndexFuturesDealDataRec.TradeNum) / 2L);
				oneIndexFuturesDealDataRec.OpenCloseStatus = DataPacket.GetIFOpenCloseStatus(oneIndexFuturesDealDataRec.Volume, endVolume, oneIndexFuturesDealDataRec.Flag);
				this.OneStockDealDatas.DealDatas.Add(oneIndexFuturesDealDataRec);
			}
			return true;
		}
	}
}
