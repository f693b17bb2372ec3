using System;
using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// 行情内核：字段存储（每个证券代码一组字段）、K线存储、交易日、资金流向，以及指标公式（DllImportHelper.Formula.cs）。
    /// 原内核为本地库，这里全部以托管代码实现；所有方法线程安全。
    /// </summary>
    public static partial class DllImportHelper
    {
        private static readonly object _sync = new object();
        private static readonly Dictionary<int, Dictionary<FieldIndex, object>> _fields = new Dictionary<int, Dictionary<FieldIndex, object>>();
        private static readonly Dictionary<string, OneKLineDataRec[]> _klines = new Dictionary<string, OneKLineDataRec[]>();
        private static readonly Dictionary<TypeCode, int> _tradeDates = new Dictionary<TypeCode, int>();
        private static readonly Dictionary<int, List<OneMintTrendCaptialFlowDataRec>> _fundFlowTrend = new Dictionary<int, List<OneMintTrendCaptialFlowDataRec>>();
        private static readonly Dictionary<int, SortedList<int, TrendCaptialFlowDataRec>> _fundFlowKLine = new Dictionary<int, SortedList<int, TrendCaptialFlowDataRec>>();

        #region 字段存储
        /// <summary>写一个字段</summary>
        public static void SetFieldData<T>(int code, FieldIndex field, T value)
        {
            lock (_sync)
            {
                Dictionary<FieldIndex, object> row;
                if (!_fields.TryGetValue(code, out row))
                {
                    row = new Dictionary<FieldIndex, object>();
                    _fields[code] = row;
                }
                row[field] = value;
            }
        }

        /// <summary>读一个字段，没有返回 null</summary>
        public static object GetFieldData(int code, FieldIndex field)
        {
            // C_Name、CnName（中文名称）与 StockName 是同一字段；Close（解包代码读作昨收）与 PreClose 是同一字段
            field = field == FieldIndex.C_Name || field == FieldIndex.CnName ? FieldIndex.StockName : field == FieldIndex.Close ? FieldIndex.PreClose : field;
            lock (_sync)
            {
                Dictionary<FieldIndex, object> row;
                object value;
                if (_fields.TryGetValue(code, out row) && row.TryGetValue(field, out value))
                {
                    return value;
                }
                return null;
            }
        }

        private static double GetNumber(int code, FieldIndex field)
        {
            object value = GetFieldData(code, field);
            if (value == null)
            {
                return 0;
            }
            if (value is string)
            {
                double d;
                return double.TryParse((string)value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0;
            }
            try
            {
                return Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException)
            {
                return 0;
            }
        }

        public static float GetFieldDataSingle(int code, FieldIndex field)
        {
            return (float)GetNumber(code, field);
        }

        public static double GetFieldDataDouble(int code, FieldIndex field)
        {
            return GetNumber(code, field);
        }

        public static int GetFieldDataInt32(int code, FieldIndex field)
        {
            double d = GetNumber(code, field);
            return d > int.MaxValue || d < int.MinValue ? 0 : (int)d;
        }

        public static long GetFieldDataInt64(int code, FieldIndex field)
        {
            return (long)GetNumber(code, field);
        }

        /// <summary>读字符串字段，没有返回空串</summary>
        public static string GetFieldDataString(int code, FieldIndex field)
        {
            object value = GetFieldData(code, field);
            if (value == null)
            {
                return string.Empty;
            }
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>写代码列表字段（存副本）</summary>
        public static void SetFieldDataListInt(int code, FieldIndex field, List<int> list)
        {
            SetFieldData(code, field, list == null ? null : new List<int>(list));
        }

        /// <summary>读代码列表字段，没有返回 null</summary>
        public static List<int> GetFieldDataListInt(int code, FieldIndex field)
        {
            List<int> list = GetFieldData(code, field) as List<int>;
            return list == null ? null : new List<int>(list);
        }

        /// <summary>该代码是否已有字段</summary>
        public static bool FiledDataContainCode(int code)
        {
            lock (_sync)
            {
                return _fields.ContainsKey(code);
            }
        }

        /// <summary>已有字段的全部代码</summary>
        public static List<int> GetAllCodes()
        {
            lock (_sync)
            {
                return new List<int>(_fields.Keys);
            }
        }

        /// <summary>
        /// 登记证券基本信息：代码、名称、类型，并登记 EmCode -> 内码。
        /// </summary>
        public static void SetStockBasicField(int code, string emCode, int typeCode, string name)
        {
            // 只给了内部代码（如 code=101 的页面地址）时保留已登记的字段
            if (string.IsNullOrEmpty(emCode) && typeCode == 0 && string.IsNullOrEmpty(name))
            {
                return;
            }
            ReqMarketType market;
            string shortCode;
            DataPacket.ParseCode(emCode, out market, out shortCode);
            SetFieldData(code, FieldIndex.Code, emCode);
            SetFieldData(code, FieldIndex.WindCode, emCode);
            SetFieldData(code, FieldIndex.SHORTCODE, emCode);
            SetFieldData(code, FieldIndex.CODE, shortCode);
            SetFieldData(code, FieldIndex.RawInputCode, shortCode);
            SetFieldData(code, FieldIndex.FIELD_SECURITY_CODE, emCode);
            SetFieldData(code, FieldIndex.FIELD_TRADING_CODE, shortCode);
            SetFieldData(code, FieldIndex.Name, name);
            SetFieldData(code, FieldIndex.StockName, name);
            SetFieldData(code, FieldIndex.Quote_Name, name);
            SetFieldData(code, FieldIndex.SecurityCode, shortCode);
            SetFieldData(code, FieldIndex.StockCode, emCode);
            SetFieldData(code, FieldIndex.MarketType, typeCode);
            // 经济数据库里个股关联指标表（宏观监控）以证券代码为键
            SetFieldData(code, FieldIndex.nameRowKey, emCode);
            if (!string.IsNullOrEmpty(emCode))
            {
                lock (DetailData.EmCodeToUnicode)
                {
                    DetailData.EmCodeToUnicode[emCode] = code;
                }
            }
        }

        /// <summary>类型码为字符串（证券表的 StrTypeCode）</summary>
        public static void SetStockBasicField(int code, string emCode, string typeCode, string name)
        {
            int type;
            int.TryParse(typeCode, out type);
            SetStockBasicField(code, emCode, type, name);
        }

        /// <summary>证券类型</summary>
        public static MarketType GetMarketType(int code)
        {
            return (MarketType)GetFieldDataInt32(code, FieldIndex.MarketType);
        }

        /// <summary>
        /// 报价字段写完后计算派生字段：涨跌、涨跌幅、振幅、均价。
        /// </summary>
        public static void CalculateFieldData(int code, int requestType)
        {
            float now = GetFieldDataSingle(code, FieldIndex.Now);
            float preClose = GetFieldDataSingle(code, FieldIndex.PreClose);
            if (EqualZero(now) || EqualZero(preClose))
            {
                return;
            }
            SetFieldData<float>(code, FieldIndex.Difference, now - preClose);
            SetFieldData<float>(code, FieldIndex.DifferRange, (now - preClose) / preClose);
            float high = GetFieldDataSingle(code, FieldIndex.High);
            float low = GetFieldDataSingle(code, FieldIndex.Low);
            if (!EqualZero(high) && !EqualZero(low))
            {
                SetFieldData<float>(code, FieldIndex.Delta, (high - low) / preClose);
            }
            long volume = GetFieldDataInt64(code, FieldIndex.Volume);
            double amount = GetFieldDataDouble(code, FieldIndex.Amount);
            if (volume > 0 && amount > 0)
            {
                SetFieldData<float>(code, FieldIndex.AveragePrice, (float)(amount / volume));
            }
        }
        #endregion

        #region K线存储
        private static string KLineKey(int code, KLineCycle cycle, IsDivideRightType divide)
        {
            return code + "|" + (int)cycle + "|" + (int)divide;
        }

        /// <summary>
        /// 写一段K线：与已存的按日期时间合并（同一时刻以新数据为准），结果按时间排序后写回 datas。
        /// </summary>
        public static void SetOneKLineData(int code, KLineCycle cycle, IsDivideRightType divide, ref OneKLineDataRec[] datas)
        {
            if (datas == null)
            {
                return;
            }
            string key = KLineKey(code, cycle, divide);
            lock (_sync)
            {
                SortedDictionary<long, OneKLineDataRec> merged = new SortedDictionary<long, OneKLineDataRec>();
                OneKLineDataRec[] old;
                if (_klines.TryGetValue(key, out old))
                {
                    foreach (OneKLineDataRec rec in old)
                    {
                        merged[rec.DateTimeKey] = rec;
                    }
                }
                foreach (OneKLineDataRec rec in datas)
                {
                    if (rec != null)
                    {
                        merged[rec.DateTimeKey] = rec;
                    }
                }
                OneKLineDataRec[] all = new OneKLineDataRec[merged.Count];
                merged.Values.CopyTo(all, 0);
                _klines[key] = all;
                datas = all;
            }
        }

        /// <summary>读已存K线（按时间升序），没有返回空数组</summary>
        public static OneKLineDataRec[] GetKLineData(int code, KLineCycle cycle, IsDivideRightType divide)
        {
            lock (_sync)
            {
                OneKLineDataRec[] all;
                if (_klines.TryGetValue(KLineKey(code, cycle, divide), out all))
                {
                    return (OneKLineDataRec[])all.Clone();
                }
                return new OneKLineDataRec[0];
            }
        }

        /// <summary>
        /// 按范围读已存K线：All 全部；SizeToNow 最近 size 根；StartDateToNow 自 start（yyyyMMdd）起；
        /// StartDateToEndDate 在 start 与 end 之间；StartDateToSize 自 start 起 size 根；SizeToEndDate 到 end 为止 size 根
        /// </summary>
        public static OneStockMemKLineDataRec GetKLineData(int code, IsDivideRightType divide, KLineCycle cycle, ReqKLineDataRange range, int start, int sizeOrEnd)
        {
            List<OneKLineDataRec> all = new List<OneKLineDataRec>(GetKLineData(code, cycle, divide));
            if (all.Count == 0)
            {
                return null;
            }
            Func<OneKLineDataRec, int> date = k => k.Year * 10000 + k.Month * 100 + k.Day;
            switch (range)
            {
                case ReqKLineDataRange.SizeToNow:
                    all = all.GetRange(Math.Max(0, all.Count - start), Math.Min(all.Count, start));
                    break;
                case ReqKLineDataRange.StartDateToNow:
                    all = all.FindAll(k => date(k) >= start);
                    break;
                case ReqKLineDataRange.StartDateToEndDate:
                    all = all.FindAll(k => date(k) >= start && date(k) <= sizeOrEnd);
                    break;
                case ReqKLineDataRange.StartDateToSize:
                    all = all.FindAll(k => date(k) >= start);
                    all = all.GetRange(0, Math.Min(all.Count, sizeOrEnd));
                    break;
                case ReqKLineDataRange.SizeToEndDate:
                    all = all.FindAll(k => date(k) <= sizeOrEnd);
                    all = all.GetRange(Math.Max(0, all.Count - start), Math.Min(all.Count, start));
                    break;
            }
            return new OneStockMemKLineDataRec { Code = code, OneDayDataList = all };
        }
        #endregion

        #region 交易日、资金流向
        /// <summary>登记市场当前交易日</summary>
        public static void SetTradeData(TypeCode market, int date)
        {
            lock (_sync)
            {
                _tradeDates[market] = date;
            }
        }

        /// <summary>市场当前交易日，没有返回 0</summary>
        public static int GetTradeData(TypeCode market)
        {
            lock (_sync)
            {
                int date;
                return _tradeDates.TryGetValue(market, out date) ? date : 0;
            }
        }

        /// <summary>追加一分钟分时资金流向（同一时间覆盖）</summary>
        public static void SetFundFlowTrend(int code, OneMintTrendCaptialFlowDataRec item)
        {
            lock (_sync)
            {
                List<OneMintTrendCaptialFlowDataRec> list;
                if (!_fundFlowTrend.TryGetValue(code, out list))
                {
                    list = new List<OneMintTrendCaptialFlowDataRec>();
                    _fundFlowTrend[code] = list;
                }
                list.RemoveAll(x => x.Date == item.Date && x.Time == item.Time);
                list.Add(item);
            }
        }

        /// <summary>分时资金流向</summary>
        public static List<OneMintTrendCaptialFlowDataRec> GetFundFlowTrend(int code)
        {
            lock (_sync)
            {
                List<OneMintTrendCaptialFlowDataRec> list;
                return _fundFlowTrend.TryGetValue(code, out list) ? new List<OneMintTrendCaptialFlowDataRec>(list) : new List<OneMintTrendCaptialFlowDataRec>();
            }
        }

        /// <summary>写一日资金流向（按日期覆盖）</summary>
        public static void SetFundFlowKLine(int code, TrendCaptialFlowDataRec item)
        {
            lock (_sync)
            {
                SortedList<int, TrendCaptialFlowDataRec> list;
                if (!_fundFlowKLine.TryGetValue(code, out list))
                {
                    list = new SortedList<int, TrendCaptialFlowDataRec>();
                    _fundFlowKLine[code] = list;
                }
                list[item.Date] = item;
            }
        }

        /// <summary>日资金流向（按日期升序）</summary>
        public static List<TrendCaptialFlowDataRec> GetFundFlowKLine(int code)
        {
            lock (_sync)
            {
                SortedList<int, TrendCaptialFlowDataRec> list;
                return _fundFlowKLine.TryGetValue(code, out list) ? new List<TrendCaptialFlowDataRec>(list.Values) : new List<TrendCaptialFlowDataRec>();
            }
        }
        #endregion

        #region 工具
        /// <summary>浮点数是否为 0</summary>
        public static bool EqualZero(double value)
        {
            return Math.Abs(value) < float.Epsilon;
        }

        /// <summary>Java 有符号字节（补码）转 int：0x80 以上为负</summary>
        public static int ConvertJavaSignedByte2Int(byte b)
        {
            return (sbyte)b;
        }
        #endregion
    }
}
