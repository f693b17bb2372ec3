/*
 * Decodes index statistics for one security. It stores four previous-close reference values and
 * the 52-week high and low from the packet. It then rewrites the 52-week high and low by combining
 * other stored high and low fields.
 */
using System;
using System.IO;

namespace LorreNor
{
	public class ResIndexStaticOrgDataPacket : OrgDataPacket
	{
		private int _code;
		public int Code
		{
			get
			{
				return this._code;
			}
			private set
			{
				this._code = value;
			}
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			long num = br.ReadInt64();
			string text = string.Empty;
			if (num > 10000000000L)
			{
				text = ConvertCodeOrg.ConvertLongToCode(num);
			}
			else
			{
				this.Code = Convert.ToInt32(num);
			}
			if (!string.IsNullOrEmpty(text) && DetailData.EmCodeToUnicode.ContainsKey(text))
			{
				this.Code = DetailData.EmCodeToUnicode[text];
			}
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.PreCloseDay5, br.ReadSingle());
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.PreCloseDay20, br.ReadSingle());
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.PreCloseDay60, br.ReadSingle());
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.PreCloseDayYTD, br.ReadSingle());
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.HighW52, br.ReadSingle());
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.LowW52, br.ReadSingle());
			float num2 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.HighW52Ipo);
			float num3 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.LowW52Ipo);
			float highD250 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.HighD250);
			float lowD250 = DllImportHelper.GetFieldDataSingle(this.Code, FieldIndex.LowD250);
			// The high is the larger of the two stored highs. The low takes the smaller only when
			// both are nonzero; otherwise Max picks whichever is nonzero, so 0 and 8.5 give 8.5.
			num2 = Math.Max(num2, highD250);
			if (num3 != 0f && lowD250 != 0f)
			{
				num3 = Math.Min(num3, lowD250);
			}
			else
			{
				num3 = Math.Max(num3, lowD250);
			}
			// These writes replace the HighW52 and LowW52 values stored from the packet above.
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.HighW52, num2);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.LowW52, num3);
			return true;
		}
	}
}
