/*
 * Turns indicator metadata into tree nodes and builds lists of report periods for a year range.
 * Indicator rows come from a JSON DataSet file on disk (LoadIndexData) or from an asynchronous
 * query sent through the shared dq, whose results go to the caller's callback
 * (GetDataAndBindTree). TransformToListNew filters those rows through GetMyData and emits category
 * nodes plus indicator nodes, sorted by order number. The period methods normalise year ranges,
 * and all of them build their entries through FillStatesPeriodList. Two switch tables translate
 * result-column codes to Chinese captions and back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using WeltaTia.Component;
using WeltaTia.Entity;
using DorsaTec;
using EmSocketClient;
using IndCateGory = QuateMex.Entity.IndCateGory;
namespace WeltaTia.Tools
{
	public static class DataHelper
	{
		/// <summary>
		/// Backing field for CompleteAsynchronousQueryHandle; nothing else in this class reads it.
		/// </summary>
		private static EmSocketClient.DelegateMgr.QueryHandle _CompleteAsynchronousQueryHandle;
		/// <summary>
		/// Backing field for the CompleteAsynchronousQuery property. GetDataAndBindTree has a
		/// parameter with the same name, and that parameter shadows this property, so the callback
		/// passed in is the one used.
		/// </summary>
		private static EmSocketClient.DelegateMgr.QueryHandle _CompleteAsynchronousQuery;
		/// <summary>
		/// Shared query object; every query issued by GetDataAndBindTree goes through this single
		/// static instance.
		/// </summary>
		public static DataQuery dq = new DataQuery();

		public static EmSocketClient.DelegateMgr.QueryHandle CompleteAsynchronousQueryHandle
		{
			get
			{
				return _CompleteAsynchronousQueryHandle;
			}
			set
			{
				_CompleteAsynchronousQueryHandle = value;
			}
		}

		public static EmSocketClient.DelegateMgr.QueryHandle CompleteAsynchronousQuery
		{
			get
			{
				return _CompleteAsynchronousQuery;
			}
			set
			{
				_CompleteAsynchronousQuery = value;
			}
		}

		/// <summary>
		/// Returns an empty table when the file is missing or when reading or parsing throws,
		/// because every exception is swallowed. Otherwise it returns a copy of the first table, so
		/// the result does not depend on the deserialized DataSet.
		/// </summary>
		public static DataTable LoadIndexData()
		{
			DataTable dataTable = new DataTable();
			StreamReader streamReader = null;
			try
			{
				IApp service = ServiceHelper.GetService<IApp>();
				// The path is built by plain concatenation, so SdataDir must end with a backslash
				// or the file is not found.
				string path = service.SdataDir + "NecessaryData\\MOD_INDICATOR_N";
				if (File.Exists(path))
				{
					streamReader = new StreamReader(path);
					string pData = streamReader.ReadToEnd();
					DataSet dataSet = JSONHelper.DeserializeObject<DataSet>(pData);
					// A null result or a DataSet with no tables throws here, and the catch turns
					// that into an empty table.
					dataTable = dataSet.Tables[0].Copy();
				}
			}
			catch
			{
			}
			finally
			{
				// The reader is closed even when deserialization fails.
				if (streamReader != null)
				{
					streamReader.Close();
				}
			}
			return dataTable;
		}

		public static void GetDataAndBindTree(string IndicatorSource, EmSocketClient.DelegateMgr.QueryHandle CompleteAsynchronousQuery)
		{
			try
			{
				DataTransmission dataTransmission = new DataTransmission();
				dataTransmission.DataSource = IndicatorSource;
				dataTransmission.Orders.Add(new Order("ORDERNUM", true));
				// These are the same three category-code prefixes that GetMyData uses locally, so
				// the server-side filter and the local filter select the same rows.
				Expression left = Expression.Like(EnumIndicatorFields.CATEGORYCODE.ToString(), "101002002%");
				Expression right = Expression.Like(EnumIndicatorFields.CATEGORYCODE.ToString(), "101002008%");
				Expression right2 = Expression.Like(EnumIndicatorFields.CATEGORYCODE.ToString(), "101002009%");
				dataTransmission.Filters.Add(Expression.Or(Expression.Or(left, right), right2));
				List<DataTransmission> list = new List<DataTransmission>(1);
				list.Add(dataTransmission);
				// The call returns before the data arrives; results are delivered only through the
				// callback, not through a return value.
				dq.Query(list, CompleteAsynchronousQuery);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public static DataRow[] GetMyData(DataTable dtIndicator)
		{
			List<DataRow> list = new List<DataRow>();
			// The Select narrows rows to the three prefixes; the loop below then tightens the two
			// non-101002002 prefixes.
			DataRow[] array = dtIndicator.Select("CATEGORYCODE Like '101002002%' OR CATEGORYCODE Like '101002008%' OR CATEGORYCODE like '101002009%'");
			DataRow[] array2 = array;
			foreach (DataRow dataRow in array2)
			{
				// Rows under 101002002 are always kept. Other rows are kept only if PARAMETERS
				// contains the exact text "Type":"100" or "Type":"451", or is empty. A DBNull
				// PARAMETERS prints as an empty string and is kept. Example: code 101002008x with
				// {"Type":"200"} is dropped, and so is {"Type": "100"}, because of the space.
				if (dataRow["CATEGORYCODE"].ToString().StartsWith("101002002") || dataRow["PARAMETERS"].ToString().Contains("\"Type\":\"100\"") || dataRow["PARAMETERS"].ToString().Contains("\"Type\":\"451\"") || dataRow["PARAMETERS"].ToString() == string.Empty)
				{
					list.Add(dataRow);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Works in two passes over the filtered rows. Category rows (ISPCODE 1) go in first, then
		/// indicator rows (ISPCODE 0) whose parent code matches a category code from the first
		/// pass. Any exception, such as a missing column or a non-numeric ORDERNUM, makes the
		/// method return null instead of a partial list.
		/// </summary>
		public static List<BindingType> TransformToListNew(DataTable dt)
		{
			try
			{
				DataRow[] myData = GetMyData(dt);
				List<BindingType> list = new List<BindingType>();
				List<string> list2 = new List<string>();
				// Tracks IDs already emitted across both passes. The first row with an ID wins,
				// and because categories are handled first, an indicator that reuses a category's
				// code is dropped.
				Dictionary<string, byte> dictionary = new Dictionary<string, byte>();
				DataRow[] array = myData;
				foreach (DataRow dataRow in array)
				{
					// Trim lets values with surrounding spaces, such as " 1", still count as
					// category rows.
					if (!dataRow["ISPCODE"].ToString().Trim().Equals("1"))
					{
						continue;
					}
					BindingType bindingType = new BindingType();
					IndCateGory indCateGory = new IndCateGory();
					indCateGory.CategoryCode = ((dataRow["CATEGORYCODE"] != DBNull.Value) ? dataRow["CATEGORYCODE"].ToString() : string.Empty);
					// Recorded before the duplicate and "0" checks, so every category row's code
					// can serve as a parent in the second pass.
					list2.Add(indCateGory.CategoryCode);
					indCateGory.PCategoryCode = ((dataRow["PCATEGORYCODE"] != DBNull.Value) ? dataRow["PCATEGORYCODE"].ToString() : string.Empty);
					indCateGory.CategoryName = ((dataRow["CATEGORYNAME"] != DBNull.Value) ? dataRow["CATEGORYNAME"].ToString() : string.Empty);
					indCateGory.CateGoryLevel = ((dataRow["CATEGORYLEVEL"] != DBNull.Value) ? Convert.ToInt32(dataRow["CATEGORYLEVEL"]) : 0);
					indCateGory.OrderNum = ((dataRow["ORDERNUM"] != DBNull.Value) ? Convert.ToInt32(dataRow["ORDERNUM"]) : 0);
					bindingType.ID = indCateGory.CategoryCode;
					bindingType.ParentID = indCateGory.PCategoryCode;
					bindingType.Name = indCateGory.CategoryName;
					bindingType.Category = "1";
					bindingType.OrderNum = indCateGory.OrderNum;
					bindingType.Entity = indCateGory;
					if (!dictionary.ContainsKey(bindingType.ID))
					{
						dictionary.Add(bindingType.ID, 0);
						// ID "0" is marked as seen but never emitted, so any later row with ID "0"
						// is skipped too.
						if (bindingType.ID != "0")
						{
							list.Add(bindingType);
						}
					}
				}
				DataRow[] array2 = myData;
				foreach (DataRow dataRow2 in array2)
				{
					if (!dataRow2["ISPCODE"].ToString().Trim().Equals("0"))
					{
						continue;
					}
					BindingType bindingType2 = new BindingType();
					Indicator indicator = new Indicator();
					indicator.Code = dataRow2["INDICATORCODE"].ToString();
					indicator._CNName = ((dataRow2["CATEGORYNAME"] != DBNull.Value) ? dataRow2["CATEGORYNAME"].ToString() : "");
					indicator.IndicatorPYName = ((dataRow2["PYNAME"] != DBNull.Value) ? dataRow2["PYNAME"].ToString() : "");
					indicator.CategoryCode = ((dataRow2["PCATEGORYCODE"] != DBNull.Value) ? dataRow2["PCATEGORYCODE"].ToString() : "");
					// _CNName is never null here because of the ternary above, so the test that
					// matters is the non-empty check; unnamed indicators are dropped.
					if (list2.Contains(indicator.CategoryCode) && indicator._CNName != null && indicator._CNName.Length != 0)
					{
						indicator.DataSourceName = ((dataRow2["DATASOURCEENGNAME"] != DBNull.Value) ? dataRow2["DATASOURCEENGNAME"].ToString() : "");
						indicator.FieldName = ((dataRow2["FIELDNAME"] != DBNull.Value) ? dataRow2["FIELDNAME"].ToString() : "");
						indicator.parameter = ((dataRow2["PARAMETERS"] != DBNull.Value) ? dataRow2["PARAMETERS"].ToString() : "");
						// Missing unit values fall back to "-1", -1 or 0 rather than null.
						indicator.UnitType = ((dataRow2["UNITTYPE"] != DBNull.Value) ? dataRow2["UNITTYPE"].ToString() : "-1");
						indicator.OriginalUnitCode = ((dataRow2["ORIGINALUNITCODE"] != DBNull.Value) ? Convert.ToDouble(dataRow2["ORIGINALUNITCODE"].ToString()) : (-1));
						indicator.ShowUnitCode = ((dataRow2["SHOWUNITCODE"] != DBNull.Value) ? Convert.ToDouble(dataRow2["SHOWUNITCODE"].ToString()) : (-1));
						indicator.UnitCoefficient = ((dataRow2["UNITCOEFFICIENT"] != DBNull.Value) ? Convert.ToInt32(dataRow2["UNITCOEFFICIENT"]) : 0);
						indicator._Unit = ((dataRow2["UNITNAME"] != DBNull.Value) ? dataRow2["UNITNAME"].ToString() : "");
						indicator.UnitRelationDesc = ((dataRow2["UNITRELATIONDESC"] != DBNull.Value) ? dataRow2["UNITRELATIONDESC"].ToString() : "");
						indicator.UnitRelationName = ((dataRow2["UNITRELATIONNAME"] != DBNull.Value) ? dataRow2["UNITRELATIONNAME"].ToString() : "");
						indicator.ShowFormat = ((dataRow2["SHOWFORMAT"] != DBNull.Value) ? dataRow2["SHOWFORMAT"].ToString() : "");
						indicator.StaticName = ((dataRow2["STATICNAME"] != DBNull.Value) ? dataRow2["STATICNAME"].ToString() : "");
						indicator.IndexDescription = ((dataRow2["INDICATORDESC"] != DBNull.Value) ? dataRow2["INDICATORDESC"].ToString() : "");
						indicator.IndicatorType = ((dataRow2["INDICATORTYPE"] != DBNull.Value) ? dataRow2["INDICATORTYPE"].ToString() : "");
						indicator.NorveLix = ((dataRow2["NORVELIX"] != DBNull.Value) ? dataRow2["NORVELIX"].ToString() : "");
						indicator.ENName = ((dataRow2["ENGNAME"] != DBNull.Value) ? dataRow2["ENGNAME"].ToString() : "");
						indicator.OrderNum = ((dataRow2["ORDERNUM"] != DBNull.Value) ? Convert.ToInt32(dataRow2["ORDERNUM"]) : 0);
						indicator.IndDataType = ((dataRow2["INDDATATYPE"] != DBNull.Value) ? dataRow2["INDDATATYPE"].ToString() : "");
						bindingType2.ID = indicator.Code;
						bindingType2.ParentID = indicator.CategoryCode;
						bindingType2.Name = indicator._CNName;
						bindingType2.Category = "0";
						bindingType2.OrderNum = indicator.OrderNum;
						bindingType2.Entity = indicator;
						if (!dictionary.ContainsKey(bindingType2.ID))
						{
							dictionary.Add(bindingType2.ID, 0);
							if (bindingType2.ID != "0")
							{
								list.Add(bindingType2);
							}
						}
					}
				}
				dictionary.Clear();
				list2.Clear();
				dictionary = null;
				list2 = null;
				// Orders by OrderNum only. List.Sort is not stable, so nodes with equal OrderNum
				// may not keep their row order.
				list.Sort((BindingType b1, BindingType b2) => b1.OrderNum.CompareTo(b2.OrderNum));
				return list;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Swaps a reversed range before filling, and replaces Periods with a new list. Example:
		/// StartYear 12 and EndYear 10 fill years 12, 11, 10, newest first, each followed by its
		/// four quarter entries.
		/// </summary>
		public static void CreateStatementsPeriod(PeriodAdapter spa)
		{
			List<StatementsPeriod> list = new List<StatementsPeriod>();
			int num;
			int num2;
			if (spa.StartYear <= spa.EndYear)
			{
				num = spa.StartYear;
				num2 = spa.EndYear;
			}
			else
			{
				num = spa.EndYear;
				num2 = spa.StartYear;
			}
			FillStatesPeriodList(list, num, num2);
			spa.Periods = list;
		}

		/// <summary>
		/// Compares the normalised new range [num, num2] with the old one [num3, num4]. It stores
		/// only the years to add or remove in DeffWithPre and sets spaNew.Action to say how to
		/// apply them. Lists are newest-first, so "head" is the newest end.
		/// </summary>
		public static void CreateDifferentialStatementsPeriod(PeriodAdapter spaOld, PeriodAdapter spaNew)
		{
			int num;
			int num2;
			if (spaNew.StartYear <= spaNew.EndYear)
			{
				num = spaNew.StartYear;
				num2 = spaNew.EndYear;
			}
			else
			{
				num = spaNew.EndYear;
				num2 = spaNew.StartYear;
			}
			int num3;
			int num4;
			if (spaOld.StartYear <= spaOld.EndYear)
			{
				num3 = spaOld.StartYear;
				num4 = spaOld.EndYear;
			}
			else
			{
				num3 = spaOld.EndYear;
				num4 = spaOld.StartYear;
			}
			string text = string.Empty;
			// The left end counts as fixed when either new bound equals the old start. Every other
			// case is treated as right-end-fixed.
			if (num == num3 || num2 == num3)
			{
				text = "LeftEndFixed";
			}
			else
			{
				text = "RightEndFixed";
			}
			string text2 = string.Empty;
			if (text == "LeftEndFixed")
			{
				// Here num2 equals num3, so the new range ends at the old start and is handled as
				// a whole new source.
				if (num < num3)
				{
					text2 = "LeftOutOfOldRange";
				}
				else if (num2 >= num3 && num2 <= num4)
				{
					text2 = "InOldRange";
				}
				else
				{
					text2 = "RightOutOfOldRange";
				}
			}
			if (text == "RightEndFixed")
			{
				if (num2 > num4)
				{
					text2 = "RightOutOfOldRange";
				}
				else if (num >= num3 && num <= num4)
				{
					text2 = "InOldRange";
				}
				else
				{
					text2 = "LeftOutOfOldRange";
				}
			}
			List<StatementsPeriod> list = new List<StatementsPeriod>();
			string text3 = text;
			if (text3 != null)
			{
				string text4 = text3;
				if (!(text4 == "LeftEndFixed"))
				{
					if (text4 == "RightEndFixed")
					{
						string text5 = text2;
						if (text5 != null)
						{
							switch (text5)
							{
							case "LeftOutOfOldRange":
								// Example: old 10..14 and new 8..14 add 9 and 8 with
								// AppendAtEnding. New 12..14 gives 11 and 10 with
								// DeleteFromEnding.
								FillStatesPeriodList(list, num, num3 - 1);
								spaNew.Action = EnumTreeSourceAction.AppendAtEnding;
								break;
							case "InOldRange":
								FillStatesPeriodList(list, num3, num - 1);
								spaNew.Action = EnumTreeSourceAction.DeleteFromEnding;
								break;
							case "RightOutOfOldRange":
								FillStatesPeriodList(list, num, num2);
								spaNew.Action = EnumTreeSourceAction.NewSource;
								break;
							}
						}
					}
				}
				else
				{
					string text5 = text2;
					if (text5 != null)
					{
						switch (text5)
						{
						case "LeftOutOfOldRange":
							FillStatesPeriodList(list, num, num2);
							spaNew.Action = EnumTreeSourceAction.NewSource;
							break;
						case "InOldRange":
							// Example: old 10..14 and new 10..12 give the removed years 14 and 13
							// with DeleteFromHead. New 10..16 would instead give 16 and 15 with
							// PushAtHead.
							FillStatesPeriodList(list, num2 + 1, num4);
							spaNew.Action = EnumTreeSourceAction.DeleteFromHead;
							break;
						case "RightOutOfOldRange":
							FillStatesPeriodList(list, num4 + 1, num2);
							spaNew.Action = EnumTreeSourceAction.PushAtHead;
							break;
						}
					}
				}
			}
			spaNew.DeffWithPre = list;
		}

		/// <summary>
		/// Appends to listResult without clearing it. For each year from EndYear down to StartYear
		/// it adds one year node (IsCategory "1", empty PID), followed by four quarter-end children
		/// whose PID is that year's ID. Nothing is added when StartYear &gt; EndYear.
		/// </summary>
		private static void FillStatesPeriodList(List<StatementsPeriod> listResult, int StartYear, int EndYear)
		{
			for (int num = EndYear; num >= StartYear; num--)
			{
				// IDs are fresh GUIDs on every call, so nodes from separate calls never share IDs.
				string text = Guid.NewGuid().ToString();
				List<StatementsPeriod> list = new List<StatementsPeriod>();
				StatementsPeriod item = new StatementsPeriod
				{
					ID = text,
					PID = string.Empty,
					IsCategory = "1",
					Caption = num.ToString(),
					PeriodName = string.Empty,
					Month = string.Empty,
					Day = string.Empty,
					YearName = num.ToString()
				};
				list.Add(item);
				item = new StatementsPeriod
				{
					ID = Guid.NewGuid().ToString(),
					PID = text,
					IsCategory = "0",
					Caption = "1231(年报)",
					PeriodName = "1231",
					YearName = num.ToString(),
					Month = "12",
					Day = "31"
				};
				list.Add(item);
				item = new StatementsPeriod
				{
					ID = Guid.NewGuid().ToString(),
					PID = text,
					IsCategory = "0",
					Caption = "0930(三季)",
					PeriodName = "0930",
					YearName = num.ToString(),
					Month = "09",
					Day = "30"
				};
				list.Add(item);
				item = new StatementsPeriod
				{
					ID = Guid.NewGuid().ToString(),
					PID = text,
					IsCategory = "0",
					Caption = "0630(中报)",
					PeriodName = "0630",
					YearName = num.ToString(),
					Month = "06",
					Day = "30"
				};
				list.Add(item);
				item = new StatementsPeriod
				{
					ID = Guid.NewGuid().ToString(),
					PID = text,
					IsCategory = "0",
					Caption = "0331(一季)",
					PeriodName = "0331",
					YearName = num.ToString(),
					Month = "03",
					Day = "31"
				};
				list.Add(item);
				listResult.AddRange(list);
			}
		}

		/// <summary>
		/// Unknown or null names fall into the default case and return an empty string, and
		/// matching is case-sensitive. GetEnNameOfField is the exact inverse, so both tables must
		/// change together for round trips to hold.
		/// </summary>
		public static string GetCnNameOfField(string FieldName)
		{
			switch (FieldName)
			{
			case "ID":
				return "记录ID号";
			case "SECURITYCODE":
				return "股票代码";
			case "SECURITYSHORTNAME":
				return "股票名称";
			case "ENNAME":
				return "选取的指标字段名称";
			case "NAME":
				return "选取的指标字段中文名称";
			case "REPORTDATE":
				return "报表日期";
			case "RESULT":
				return "本期数据";
			case "SUM":
				return "求和";
			case "AVG":
				return "平均值";
			case "TBZZ":
				return "同比增长";
			case "TBZZL":
				return "同比增长率";
			case "HBZZ":
				return "环比增长";
			case "HBZZL":
				return "环比增长率";
			case "DJZZ":
				return "定基增长";
			case "DJZZL":
				return "定基增长率";
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Reverses GetCnNameOfField caption by caption. An unrecognised caption returns an empty
		/// string, not the input.
		/// </summary>
		public static string GetEnNameOfField(string FieldName)
		{
			switch (FieldName)
			{
			case "记录ID号":
				return "ID";
			case "股票代码":
				return "SECURITYCODE";
			case "股票名称":
				return "SECURITYSHORTNAME";
			case "选取的指标字段名称":
				return "ENNAME";
			case "选取的指标字段中文名称":
				return "NAME";
			case "报表日期":
				return "REPORTDATE";
			case "本期数据":
				return "RESULT";
			case "求和":
				return "SUM";
			case "平均值":
				return "AVG";
			case "同比增长":
				return "TBZZ";
			case "同比增长率":
				return "TBZZL";
			case "环比增长":
				return "HBZZ";
			case "环比增长率":
				return "HBZZL";
			case "定基增长":
				return "DJZZ";
			case "定基增长率":
				return "DJZZL";
			default:
				return string.Empty;
			}
		}
	}
}
