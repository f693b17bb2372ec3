using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace ZenraBex
{
	public static class Utils
	{
		public static DateTime FromOADate(ushort uDate)
		{
			int num = uDate;
			if (uDate <= 30000)
			{
				num = uDate + 30000;
			}
			return DateTime.FromOADate(num);
		}

		public static string GetMessageFromException(Exception e, string message)
		{
			StringBuilder stringBuilder = new StringBuilder(512);
			if (message == null)
			{
				message = ((e != null) ? (message + ": " + e.Message) : string.Empty);
			}
			stringBuilder.Append(message);
			if (e != null)
			{
				if (e.InnerException == null)
				{
					stringBuilder.AppendFormat(" StackTrace:{0}", e.StackTrace);
				}
				for (Exception innerException = e.InnerException; innerException != null; innerException = innerException.InnerException)
				{
					stringBuilder.AppendFormat("{0}, StackTrace:{1}", innerException.Message, innerException.StackTrace);
				}
			}
			return stringBuilder.ToString();
		}

		public static DateTime GetBeijingTime()
		{
			DateTime result = DateTime.Now;
			WebRequest webRequest = null;
			WebResponse webResponse = null;
			try
			{
				webRequest = WebRequest.Create("http://www.beijing-time.org/time.asp");
				webResponse = webRequest.GetResponse();
				_ = string.Empty;
				int num = 0;
				string text;
				StringBuilder stringBuilder = new StringBuilder(18);
				using (Stream stream = webResponse.GetResponseStream())
				{
					using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
					{
						while ((text = streamReader.ReadLine()) != null)
						{
							if (num != 0)
							{
								string text2 = text.Substring(text.IndexOf("=", 0, text.Length, StringComparison.Ordinal) + 1);
								switch (num)
								{
								case 1:
								case 2:
									stringBuilder.Append(text2 + "-");
									break;
								case 3:
									stringBuilder.Append(text2 + " ");
									break;
								case 5:
								case 6:
									stringBuilder.Append(text2 + ":");
									break;
								case 7:
									stringBuilder.Append(text2);
									break;
								}
							}
							num++;
						}
						stringBuilder.Replace(";", string.Empty);
					}
				}
				if (stringBuilder.Length > 0)
				{
					result = DateTime.Parse(stringBuilder.ToString());
				}
				return result;
			}
			finally
			{
				if (webResponse != null)
				{
					webResponse.Close();
				}
				if (webRequest != null)
				{
					webRequest.Abort();
				}
			}
		}

		public static int BinarySearch<T>(ICollection<T> sortedList, T value, bool noValueGetForward, bool isLessMinGetMin, bool isThanMaxGetMax) where T : IComparable
		{
			IList<T> list = sortedList as IList<T>;
			if (list == null || list.Count == 0)
			{
				return int.MaxValue;
			}
			int num = 0;
			int num2 = list.Count - 1;
			int num3 = 0;
			if (value.CompareTo(list[num]) < 0)
			{
				if (isLessMinGetMin)
				{
					return num;
				}
				return int.MaxValue;
			}
			if (value.CompareTo(list[num2]) > 0)
			{
				if (isThanMaxGetMax)
				{
					return num2;
				}
				return int.MaxValue;
			}
			while (num <= num2)
			{
				num3 = num + (num2 - num >> 1);
				T val = list[num3];
				if (value.CompareTo(val) == 0)
				{
					return num3;
				}
				if (val.CompareTo(value) > 0)
				{
					num2 = num3 - 1;
				}
				else
				{
					num = num3 + 1;
				}
			}
			if (noValueGetForward)
			{
				return num2;
			}
			return num;
		}

		public static int BinarySearch(IList<ushort> list, ref ushort value, bool noValueGetForward, bool isLessMinGetMin, bool isThanMaxGetMax, bool isSorted)
		{
			int num = int.MaxValue;
			if (list != null && list.Count > 0)
			{
				if (!isSorted)
				{
					if (list is Array array)
					{
						Array.Sort(array);
					}
					else
					{
						((List<ushort>)list).Sort();
					}
				}
				int num2 = 0;
				int num3 = list.Count - 1;
				if (value < list[num2])
				{
					if (isLessMinGetMin)
					{
						num = num2;
					}
				}
				else if (value > list[num3])
				{
					if (isThanMaxGetMax)
					{
						num = num3;
					}
				}
				else
				{
					while (num2 <= num3)
					{
						int num4 = num2 + (num3 - num2 >> 1);
						ushort num5 = list[num4];
						if (num5 == value)
						{
							return num4;
						}
						if (num5 > value)
						{
							num3 = num4 - 1;
						}
						else
						{
							num2 = num4 + 1;
						}
					}
					if (noValueGetForward)
					{
						num = num3;
					}
					else
					{
						num = num2;
					}
				}
				if (num != int.MaxValue)
				{
					value = list[num];
				}
			}
			return num;
		}

		public static DataTable ReadCurveTree(string fileName)
		{
			DataTable dataTable = null;
			if (!string.IsNullOrEmpty(fileName))
			{
				if (!File.Exists(fileName))
				{
					throw new Exception("曲线树文件不存在");
				}
				using FileStream input = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				using BinaryReader binaryReader = new BinaryReader(input);
				try
				{
					dataTable = new DataTable();
					dataTable.Columns.Add("Id");
					dataTable.Columns.Add("Name");
					dataTable.Columns.Add("PId");
					dataTable.Columns.Add("Type");
					dataTable.Columns.Add("Code");
					SerializeHelper.ReadVariableString(binaryReader, leaveOpen: false);
					DataRow dataRow = null;
					int num = binaryReader.ReadInt32();
					for (int i = 0; i < num; i++)
					{
						dataRow = dataTable.NewRow();
						dataRow[0] = SerializeHelper.ReadVariableString(binaryReader, leaveOpen: false);
						dataRow[1] = SerializeHelper.ReadVariableString(binaryReader, leaveOpen: false);
						dataRow[2] = SerializeHelper.ReadVariableString(binaryReader, leaveOpen: false);
						dataRow[3] = SerializeHelper.ReadVariableString(binaryReader, leaveOpen: false);
						dataRow[4] = SerializeHelper.ReadVariableString(binaryReader, leaveOpen: false);
						dataTable.Rows.Add(dataRow);
					}
				}
				catch
				{
					dataTable = null;
				}
			}
			return dataTable;
		}

		public static DataTable ReadBondInfo(string fileName)
		{
			DataTable dataTable = null;
			if (!string.IsNullOrEmpty(fileName))
			{
				if (!File.Exists(fileName))
				{
					throw new Exception("债券基本信息文件不存在");
				}
				using FileStream input = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				using BinaryReader binaryReader = new BinaryReader(input);
				try
				{
					dataTable = new DataTable();
					dataTable.Columns.Add("emCode", typeof(string));
					dataTable.Columns.Add("bondName", typeof(string));
					dataTable.Columns.Add("couponKind", typeof(string));
					dataTable.Columns.Add("tradeMarket", typeof(string));
					dataTable.Columns.Add("dueDate", typeof(string));
					dataTable.Columns.Add("bondType", typeof(string));
					dataTable.Columns.Add("taxBondType", typeof(string));
					dataTable.Columns.Add("couponType", typeof(string));
					binaryReader.ReadString();
					int recordNumber = binaryReader.ReadInt32();
					for (int i = 0; i < recordNumber; i++)
					{
						DataRow dataRow = dataTable.NewRow();
						dataRow["emCode"] = binaryReader.ReadString();
						dataRow["bondName"] = binaryReader.ReadString();
						dataRow["couponKind"] = binaryReader.ReadString();
						dataRow["tradeMarket"] = binaryReader.ReadString();
						dataRow["dueDate"] = binaryReader.ReadString();
						dataRow["bondType"] = binaryReader.ReadString();
						dataRow["taxBondType"] = binaryReader.ReadString();
						dataRow["couponType"] = binaryReader.ReadString();
						dataTable.Rows.Add(dataRow);
					}
				}
				catch
				{
					dataTable = null;
				}
			}
			return dataTable;
		}

		public static void CalcPremiumRatio(double dirtyPrice, double conversionValue, double pureBondValue, out double conversionStockPremiumRatio, out double pureBondPremiumRatio, out double arbitrageSpace)
		{
			conversionStockPremiumRatio = double.MaxValue;
			pureBondPremiumRatio = double.MaxValue;
			arbitrageSpace = double.MaxValue;
			if (!(dirtyPrice == double.MaxValue) && dirtyPrice != 0.0)
			{
				if (conversionValue != double.MaxValue)
				{
					conversionStockPremiumRatio = (dirtyPrice - conversionValue) / conversionValue * 100.0;
					arbitrageSpace = conversionValue - dirtyPrice;
				}
				if (pureBondValue != double.MaxValue && pureBondValue != 0.0)
				{
					pureBondPremiumRatio = (dirtyPrice - pureBondValue) / pureBondValue * 100.0;
				}
			}
		}

		public static double CalcWarrantPrice(double dirtyPrice, double pureBondValue, double conversionRatio)
		{
			if (dirtyPrice == double.MaxValue || pureBondValue == double.MaxValue || conversionRatio == double.MaxValue || conversionRatio == 0.0)
			{
				return double.MaxValue;
			}
			return (dirtyPrice - pureBondValue) / conversionRatio;
		}

		public static double CalcBalanceAndTurnover(double restTurnover, double amount, out double turnover)
		{
			turnover = double.MaxValue;
			double result = double.MaxValue;
			if (restTurnover != double.MaxValue)
			{
				if (amount != double.MaxValue)
				{
					amount /= 10000.0;
					turnover = amount / restTurnover * 100.0;
				}
				result = restTurnover / 10000.0;
			}
			return result;
		}

		public static double CalcStockRange(double stockPrice, double stockPrePrice)
		{
			double result = double.MaxValue;
			if (stockPrice != double.MaxValue && stockPrePrice != double.MaxValue)
			{
				result = (stockPrice - stockPrePrice) / stockPrePrice * 100.0;
			}
			return result;
		}

		public static double CalcConversionValueAndPjdjAndType(double pureBondValue, double conversionPrice, double stockPrice, out double pjdj, out string convertibleBondType)
		{
			pjdj = double.MaxValue;
			convertibleBondType = null;
			double result = double.MaxValue;
			if (conversionPrice != double.MaxValue && stockPrice != double.MaxValue)
			{
				double num = 100.0 / conversionPrice;
				result = stockPrice * num;
				if (pureBondValue != double.MaxValue && pureBondValue != 0.0)
				{
					pjdj = (result / pureBondValue - 1.0) * 100.0;
					if (pjdj > 120.0)
					{
						convertibleBondType = "偏股型";
					}
					else if (pjdj >= 80.0 && pjdj <= 120.0)
					{
						convertibleBondType = "平衡型";
					}
					else
					{
						convertibleBondType = "偏债型";
					}
				}
			}
			return result;
		}
	}
}
