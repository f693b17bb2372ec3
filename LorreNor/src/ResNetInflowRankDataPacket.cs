/*
 * Decodes a block's net-inflow ranking. It skips a header, keeps the block id, and for each stock
 * writes big and super order flows plus three position-change ranges into the field store. The
 * first half of the records form TopStocks and the rest form BottomStocks.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
	public class ResNetInflowRankDataPacket : OrgDataPacket
	{
		private string _blockId;
		private List<int> _topStocks;
		private List<int> _bottomStocks;
		public string BlockId
		{
			get
			{
				return this._blockId;
			}
			private set
			{
				this._blockId = value;
			}
		}
		public List<int> TopStocks
		{
			get
			{
				return this._topStocks;
			}
			private set
			{
				this._topStocks = value;
			}
		}
		public List<int> BottomStocks
		{
			get
			{
				return this._bottomStocks;
			}
			private set
			{
				this._bottomStocks = value;
			}
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			br.ReadByte();
			br.ReadInt32();
			br.ReadByte();
			this.BlockId = Convert.ToString(br.ReadInt64());
			int num = br.ReadInt32();
			// The capacity is trusted only when the count fits in the remaining bytes of a
			// seekable stream. Otherwise the lists start empty and grow.
			int capacity = (num > 0 && br.BaseStream.CanSeek && num <= br.BaseStream.Length - br.BaseStream.Position) ? num : 0;
			this.TopStocks = new List<int>(capacity / 2);
			this.BottomStocks = new List<int>(capacity / 2);
			byte count = br.ReadByte();
			// A one-byte count of two-byte items comes before the records, and those items are
			// skipped.
			br.ReadBytes(count * 2);
			long num2 = 0L;
			long num3 = 0L;
			long num4 = 0L;
			long num5 = 0L;
			for (int i = 0; i < num; i++)
			{
				br.ReadInt64();
				long num6 = br.ReadInt64();
				int num7 = 0;
				string text = string.Empty;
				if (num6 > 10000000000L)
				{
					text = ConvertCodeOrg.ConvertLongToCode(num6);
				}
				else
				{
					num7 = Convert.ToInt32(num6);
				}
				if (!string.IsNullOrEmpty(text) && DetailData.EmCodeToUnicode.ContainsKey(text))
				{
					num7 = DetailData.EmCodeToUnicode[text];
				}
				num2 = br.ReadInt64();
				num3 = br.ReadInt64();
				num4 = br.ReadInt64();
				num5 = br.ReadInt64();
				DllImportHelper.SetFieldData<int>(num7, FieldIndex.BuyBig, (int)num2);
				DllImportHelper.SetFieldData<int>(num7, FieldIndex.SellBig, (int)num3);
				DllImportHelper.SetFieldData<int>(num7, FieldIndex.BuySuper, (int)num4);
				DllImportHelper.SetFieldData<int>(num7, FieldIndex.SellSuper, (int)num5);
				// Main net flow is (BuyBig - SellBig) + (BuySuper - SellSuper), so 500 - 300 + 200
				// - 100 = 300. Convert.ToInt32 throws on a result outside Int32, while the casts
				// above truncate.
				DllImportHelper.SetFieldData<int>(num7, FieldIndex.MainNetFlow, Convert.ToInt32(num2 - num3 + (num4 - num5)));
				DllImportHelper.SetFieldData<float>(num7, FieldIndex.ZengCangRange, br.ReadSingle());
				DllImportHelper.SetFieldData<float>(num7, FieldIndex.ZengCangRangeDay3, br.ReadSingle());
				DllImportHelper.SetFieldData<float>(num7, FieldIndex.ZengCangRangeDay5, br.ReadSingle());
				// With 5 records, i < 2 puts two in TopStocks and three in BottomStocks.
				if (i < num / 2)
				{
					this.TopStocks.Add(num7);
				}
				else
				{
					this.BottomStocks.Add(num7);
				}
			}
			return true;
		}
	}
}
