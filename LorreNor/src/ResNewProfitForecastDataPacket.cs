/*
 * Decodes three earnings-per-share forecasts for one security and stores them in reverse wire
 * order. The code is always mapped through ConvertLongToCode and EmCodeToUnicode. An unmapped code
 * makes the decode return false before any forecast is read.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
	public class ResNewProfitForecastDataPacket : OrgDataPacket
	{
		private const int RecCount = 3;
		public OneProfitForecastOrgDataRec ProfitForecastDataByOneCode;
		public int Code;
		public ResNewProfitForecastDataPacket()
		{
			this.ProfitForecastDataByOneCode = new OneProfitForecastOrgDataRec();
		}
		protected override bool DecodingBody(BinaryReader br)
		{
			long code = br.ReadInt64();
			string key = ConvertCodeOrg.ConvertLongToCode(code);
			if (!DetailData.EmCodeToUnicode.TryGetValue(key, out this.Code))
			{
				return false;
			}
			this.ProfitForecastDataByOneCode.Code = this.Code;
			// Both lists are sized for the three PredictYear/BasicEPS pairs the loop reads.
			this.ProfitForecastDataByOneCode.ProfitForecastData = new List<ProfitForecast>(3);
			List<ProfitForecast> list = new List<ProfitForecast>(3);
			for (int i = 0; i < 3; i++)
			{
				ProfitForecast item = default(ProfitForecast);
				item.PredictYear = br.ReadInt32();
				item.BasicEPS = br.ReadSingle();
				list.Add(item);
			}
			// Reversing puts the last record read first.
			list.Reverse();
			this.ProfitForecastDataByOneCode.ProfitForecastData.AddRange(list);
			return true;
		}
	}
}
