/*
 * Decodes block rankings. It skips a header and derives BlockId, then reads typed records. Each
 * record stores a price and a rank-specific value in the field store and appends the security id
 * to the list for its rank type in Data.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
	public class ResRankOrgDataPacket : OrgDataPacket
	{
		private RankOrgDataRec _data;
		private string _blockId;
		public RankOrgDataRec Data
		{
			get
			{
				return this._data;
			}
			private set
			{
				this._data = value;
			}
		}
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
		protected override bool DecodingBody(BinaryReader br)
		{
			this.Data = new RankOrgDataRec();
			br.ReadByte();
			br.ReadInt32();
			br.ReadByte();
			long num = br.ReadInt64();
			string text = Convert.ToString(num);
			// A "91" prefix is removed, so 91123 becomes "123". Any other id stays as the full
			// decimal string.
			if (text.StartsWith("91"))
			{
				this.BlockId = text.Substring(2, text.Length - 2);
			}
			else
			{
				this.BlockId = text;
			}
			int num2 = br.ReadInt32();
			int num3 = 0;
			string text2 = string.Empty;
			for (int i = 0; i < num2; i++)
			{
				// These are reset for each record, so an earlier record's id cannot carry over
				// into a code that fails to map.
				num3 = 0;
				text2 = string.Empty;
				RankType rankType = (RankType)br.ReadInt32();
				num = br.ReadInt64();
				// Codes above 10^10 are mapped through the code table. One missing from
				// EmCodeToUnicode keeps id 0.
				if (num > 10000000000L)
				{
					text2 = ConvertCodeOrg.ConvertLongToCode(num);
				}
				else
				{
					num3 = Convert.ToInt32(num);
				}
				if (!string.IsNullOrEmpty(text2) && DetailData.EmCodeToUnicode.ContainsKey(text2))
				{
					num3 = DetailData.EmCodeToUnicode[text2];
				}
				DllImportHelper.SetFieldData<float>(num3, FieldIndex.Now, br.ReadSingle());
				// The width of the value after the price depends on the rank type. Every listed
				// type reads a double. A type that is not listed has its double read and discarded,
				// so later records stay aligned.
				switch (rankType)
				{
				case RankType.DiffRangeTop:
				case RankType.DiffRangeBottom:
					DllImportHelper.SetFieldData<float>(num3, FieldIndex.DifferRange, (float)br.ReadDouble());
					break;
				case RankType.Delta:
					DllImportHelper.SetFieldData<float>(num3, FieldIndex.Delta, (float)br.ReadDouble());
					break;
				case RankType.DiffRangeTop5Mint:
				case RankType.DiffRangeBottom5Mint:
					DllImportHelper.SetFieldData<float>(num3, FieldIndex.DifferRange5Mint, (float)br.ReadDouble());
					break;
				case RankType.Amount:
					DllImportHelper.SetFieldData<double>(num3, FieldIndex.Amount, br.ReadDouble());
					break;
				case RankType.WeiBiTop:
					DllImportHelper.SetFieldData<float>(num3, FieldIndex.Weibi, (float)br.ReadDouble());
					break;
				case RankType.VolumeRatio:
					DllImportHelper.SetFieldData<float>(num3, FieldIndex.VolumeRatio, (float)br.ReadDouble());
					break;
				case RankType.WeiBiBottom:
					DllImportHelper.SetFieldData<float>(num3, FieldIndex.Weibi, (float)br.ReadDouble());
					break;
				default:
					br.ReadDouble();
					break;
				}
				// Id 0 is kept out of the lists, even though its fields were written above. Ids
				// are appended in wire order, so each list keeps the order of the records.
				if (num3 != 0)
				{
					if (this.Data.RankData.ContainsKey(rankType))
					{
						this.Data.RankData[rankType].Add(num3);
					}
					else
					{
						// Lists are created lazily per rank type, so types never seen have no key
						// in RankData.
						List<int> list = new List<int>(10);
						list.Add(num3);
						this.Data.RankData[rankType] = list;
					}
				}
			}
			return true;
		}
	}
}
