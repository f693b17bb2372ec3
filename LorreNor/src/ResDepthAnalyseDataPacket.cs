/*
 * Decodes a depth-analysis body for one security. It resolves the code, derives financial ratios
 * into the field store, fills a shareholder record, then groups quarterly profits by year. Reads
 * are strictly sequential, so the discarded reads keep later fields aligned.
 */
using System;
using System.IO;

namespace LorreNor
{
	public class ResDepthAnalyseDataPacket : OrgDataPacket
	{
		private int _code;
		private ShareHolderDataRec _holderDataRec;
		private ProfitTrendDataRec _profitTrend;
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
		/// <summary>
		/// The bounds are the smallest positive subnormal and its negative, so this holds only for
		/// 0 and -0. NaN gives false.
		/// </summary>
		public static bool IsEqualZero(float f)
		{
			return f > -1E-45f && f < 1.40129846E-45f;
		}
		public static bool IsEqualZero(double d)
		{
			return d > -5E-324 && d < 4.9E-324;
		}
		public ShareHolderDataRec HolderDataRec
		{
			get
			{
				return this._holderDataRec;
			}
			private set
			{
				this._holderDataRec = value;
			}
		}
		public ProfitTrendDataRec ProfitTrend
		{
			get
			{
				return this._profitTrend;
			}
			private set
			{
				this._profitTrend = value;
			}
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			long num = br.ReadInt64();
			// Code is reset first, so a large code missing from the table yields 0 rather than the
			// value from an earlier decode.
			this.Code = 0;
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
			int num2 = br.ReadInt32();
			int fieldValue = br.ReadInt32();
			br.ReadSingle();
			double num3 = br.ReadDouble();
			float num4 = br.ReadSingle();
			br.ReadSingle();
			float fieldValue2 = br.ReadSingle();
			float num5 = br.ReadSingle();
			float fieldValue3 = (float)br.ReadDouble();
			float num6 = (float)br.ReadDouble();
			float num7 = (float)br.ReadDouble();
			// Gprofit is stored only when finite. A double too large for float also becomes
			// infinite through the cast above.
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.IncomeRatio, fieldValue3);
			DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.NetProfitYOY, num6);
			if (!double.IsInfinity(num7))
			{
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.Gprofit, num7);
			}
			if (!ResDepthAnalyseDataPacket.IsEqualZero(num3))
			{
				// NetProfitMargin is num4 / num3, so 2 over 10 gives 0.2. A zero divisor skips the
				// write instead of storing infinity.
				float fieldValue4 = Convert.ToSingle((double)num4 / num3);
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.NetProfitMargin, fieldValue4);
			}
			if (!ResDepthAnalyseDataPacket.IsEqualZero(num5))
			{
				// DebtRatio likewise divides fieldValue2 by num5, and only when num5 is not zero.
				DllImportHelper.SetFieldData<float>(this.Code, FieldIndex.DebtRatio, fieldValue2 / num5);
			}
			this.HolderDataRec = new ShareHolderDataRec();
			this.HolderDataRec.GmCount = br.ReadInt32();
			this.HolderDataRec.SmCount = br.ReadInt32();
			this.HolderDataRec.SbCount = br.ReadInt32();
			this.HolderDataRec.QfiiCount = br.ReadInt32();
			this.HolderDataRec.ShareHolderNum = br.ReadInt32();
			this.HolderDataRec.ShareHolderNumYOY = br.ReadSingle();
			this.HolderDataRec.ShareHolderNumHis = br.ReadInt32();
			this.HolderDataRec.ShareHolderNumHisYOY = br.ReadSingle();
			this.HolderDataRec.GmCountHis = br.ReadInt32();
			this.HolderDataRec.SmCountHis = br.ReadInt32();
			this.HolderDataRec.SbCountHis = br.ReadInt32();
			this.HolderDataRec.QfiiCountHis = br.ReadInt32();
			this.HolderDataRec.ShareAvg = br.ReadSingle();
			this.HolderDataRec.ShareAvgHis = br.ReadSingle();
			this.HolderDataRec.ReportDate = num2;
			this.HolderDataRec.LastDate = fieldValue;
			int num8 = br.ReadInt32();
			this.ProfitTrend = new ProfitTrendDataRec();
			// Dates are yyyymmdd, and records sharing a year (Date / 10000) are merged. Month 3,
			// 6, 9 or 12 fills Profit1 to Profit4, so 20230630 sets Profit2 of the 2023 entry.
			for (int i = 0; i < num8; i++)
			{
				int num9 = br.ReadInt32();
				float profit = br.ReadSingle();
				bool flag = false;
				foreach (OneYearProfitTrendDataRec current in this.ProfitTrend.ProfitTrend)
				{
					if (current.Date / 10000 == num9 / 10000)
					{
						int num10 = num9 % 10000 / 100;
						switch (num10)
						{
						case 3:
							current.Profit1 = profit;
							break;
						case 6:
							current.Profit2 = profit;
							break;
						case 9:
							current.Profit3 = profit;
							break;
						default:
							if (num10 == 12)
							{
								current.Profit4 = profit;
							}
							break;
						}
						flag = true;
					}
				}
				// A new year is inserted at index 0, so years sent in ascending order end up
				// newest first. Any other month still counts as a match for an existing year but
				// fills no slot.
				if (!flag)
				{
					OneYearProfitTrendDataRec oneYearProfitTrendDataRec = new OneYearProfitTrendDataRec();
					oneYearProfitTrendDataRec.Date = num9;
					int num11 = num9 % 10000 / 100;
					switch (num11)
					{
					case 3:
						oneYearProfitTrendDataRec.Profit1 = profit;
						break;
					case 6:
						oneYearProfitTrendDataRec.Profit2 = profit;
						break;
					case 9:
						oneYearProfitTrendDataRec.Profit3 = profit;
						break;
					default:
						if (num11 == 12)
						{
							oneYearProfitTrendDataRec.Profit4 = profit;
						}
						break;
					}
					this.ProfitTrend.ProfitTrend.Insert(0, oneYearProfitTrendDataRec);
				}
			}
			return true;
		}
	}
}
