/*
 * Decodes a list of security renames, writes each new name into the field store and pushes the
 * result to the block and keyboard-assist services. Each entry's code is resolved to an internal
 * id, and only ids that already have a Code field are updated. Both summary strings are pushed
 * once after the loop, and empty strings are pushed when the list is empty.
 */
using System;
using System.IO;
using System.Text;

namespace LorreNor
{
	public class ResChangeNameDataPacket : OrgDataPacket
	{
		protected override bool DecodingBody(BinaryReader br)
		{
			int num = br.ReadInt32();
			string text = string.Empty;
			string stockName = string.Empty;
			if (num > 0)
			{
				StringBuilder stringBuilder = new StringBuilder(100);
				StringBuilder stringBuilder2 = new StringBuilder(100);
				for (int i = 0; i < num; i++)
				{
					long num2 = br.ReadInt64();
					byte count = br.ReadByte();
					stockName = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(count));
					count = br.ReadByte();
					string secuAsstName = Encoding.GetEncoding("GBK").GetString(br.ReadBytes(count));
					string text2 = string.Empty;
					int num3 = 0;
					// Codes above 10^10 are mapped through the code table. A mapped code absent
					// from EmCodeToUnicode leaves the id at 0.
					if (num2 > 10000000000L)
					{
						text2 = ConvertCodeOrg.ConvertLongToCode(num2);
					}
					else
					{
						num3 = Convert.ToInt32(num2);
					}
					if (!string.IsNullOrEmpty(text2) && DetailData.EmCodeToUnicode.ContainsKey(text2))
					{
						num3 = DetailData.EmCodeToUnicode[text2];
					}
					text = DllImportHelper.GetFieldDataString(num3, FieldIndex.Code);
					if (!string.IsNullOrEmpty(text))
					{
						DllImportHelper.SetFieldData<string>(num3, FieldIndex.Name, stockName);
						// Entries are separated by "}". For example, code 600000 with names A and
						// B gives "600000~A$B}" here and "600000~A}" in the block string.
						stringBuilder.AppendFormat("{0}~{1}${2}", text, stockName, secuAsstName);
						stringBuilder.Append("}");
						stringBuilder2.AppendFormat("{0}~{1}", text, stockName);
						stringBuilder2.Append("}");
					}
				}
				this.UpdateBlockInfo(stringBuilder2.ToString(), stringBuilder.ToString());
				stringBuilder2.Length = 0;
				stringBuilder.Length = 0;
			}
			else
			{
				this.UpdateBlockInfo(string.Empty, string.Empty);
			}
			return true;
		}
		private void UpdateBlockInfo(string blockServiceInfo, string secuAsstInfo)
		{
			DraviNix.ClientCallBack.GetInstance().BlockService.UpdateStockInfo(blockServiceInfo);
			DraviNix.ClientCallBack.GetInstance().SecuAsstService.UpdateStockInfo(secuAsstInfo);
			string messageInfo = string.Format("[ChangeName] 更名成功!板块更新信息:{0}, 键盘精灵更新信息:{1}", blockServiceInfo, secuAsstInfo);
			LogUtilities.LogMessage(messageInfo);
		}
	}
}
