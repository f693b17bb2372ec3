/*
 * Decodes option block membership. For each block type it reads a list of stocks, writes their
 * basic fields and block type into the field store, and collects per-block records in
 * DictStocksOfOptionBlcok. Any exception is logged and the method still returns true, keeping
 * whatever was filled.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
	public class ResOptionBlockDataPacket : OrgDataPacket
	{
		/// <summary>
		/// Keyed by block type, then by stock. It stays null when the packet holds no blocks.
		/// </summary>
		public Dictionary<OptionBlockType, Dictionary<StockInfoBase, StockOptionRec>> DictStocksOfOptionBlcok;
		protected override bool DecodingBody(BinaryReader br)
		{
			try
			{
				LogUtilities.LogMessage("[GLOBAL]收到期权板块数据的返回包!");
				int num = br.ReadByte();
				if (num > 0)
				{
					this.DictStocksOfOptionBlcok = new Dictionary<OptionBlockType, Dictionary<StockInfoBase, StockOptionRec>>(num);
					for (int i = 0; i < num; i++)
					{
						OptionBlockType optionBlockType = (OptionBlockType)br.ReadByte();
						int num2 = br.ReadInt32();
						Dictionary<StockInfoBase, StockOptionRec> dictionary;
						// A repeated block type reuses its inner dictionary, so its stocks are
						// merged instead of replaced.
						if (!this.DictStocksOfOptionBlcok.TryGetValue(optionBlockType, out dictionary))
						{
							dictionary = new Dictionary<StockInfoBase, StockOptionRec>();
							this.DictStocksOfOptionBlcok[optionBlockType] = dictionary;
						}
						for (int j = 0; j < num2; j++)
						{
							int num3 = (int)br.ReadInt64();
							byte count = br.ReadByte();
							string stockCode = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(count));
							count = br.ReadByte();
							string stockName = System.Text.Encoding.GetEncoding("GBK").GetString(br.ReadBytes(count));
							short setValue = br.ReadInt16();
							DllImportHelper.SetStockBasicField(num3, stockCode, setValue, stockName);
							DllImportHelper.SetFieldData<OptionBlockType>(num3, FieldIndex.OptionBlockType, optionBlockType);
							StockInfoBase key = new StockInfoBase(num3, stockCode, stockName);
							StockOptionRec stockOptionRec;
							// A key already present in the inner dictionary reuses its record, and
							// the reads below overwrite all of its fields.
							if (!dictionary.TryGetValue(key, out stockOptionRec))
							{
								stockOptionRec = new StockOptionRec();
								dictionary[key] = stockOptionRec;
							}
							// Four pairs of an Int32 and an Int64 block id follow, then a total
							// block id. All of them must be read to keep the stream aligned.
							stockOptionRec.JGYF_DY = br.ReadInt32();
							stockOptionRec.BlockId_DY = br.ReadInt64();
							stockOptionRec.JGYF_XY = br.ReadInt32();
							stockOptionRec.BlockId_XY = br.ReadInt64();
							stockOptionRec.JGYF_XJ = br.ReadInt32();
							stockOptionRec.BlockId_XJ = br.ReadInt64();
							stockOptionRec.JGYF_GJ = br.ReadInt32();
							stockOptionRec.BlockId_GJ = br.ReadInt64();
							stockOptionRec.BlockIdTotal = br.ReadInt64();
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogUtilities.LogMessage(ex.Message);
			}
			return true;
		}
		private void UpdateBlockInfo(string blockServiceInfo, string secuAsstInfo)
		{
		}
	}
}
