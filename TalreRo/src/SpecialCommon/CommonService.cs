using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using LanraVel;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialCommon
{
    /// <summary>
    /// 专题公共服务: logging, reflection helpers for the XML layouts, disposal, and the date helpers the filter
    /// bars use; also the current report family (TypeName) and client kind (ISCLIENT).
    /// </summary>
    public static class CommonService
    {
        /// <summary>
        /// 专题类型 (report family; the first three letters of a topic's category code name most of them).
        /// </summary>
        public enum SpeicalType
        {
            Normal, MAC, SPE, FSPE, BSPE, HSPE, USPE, MSPE, ISPE, FTSPE, RPT, FUTURE, MacType, MacIndustry,
            ThemeShareType, ThemeFundType, ThemeComStatisticsType, ThemeSubjectType, ThemeHSType, Ggg, Jgfxzand,
            OverseasWisdomBase, ETF, FUND, BROKER, f10_bond_structure, f10_bond_side
        }

        /// <summary>
        /// 当前专题类型
        /// </summary>
        public static SpeicalType TypeName = SpeicalType.SPE;

        /// <summary>
        /// 运行环境 (client, layout configurator, Office add-in)
        /// </summary>
        public static ClientType ISCLIENT = ClientType.Client;

        /// <summary>
        /// 当前专题是否显示板块树
        /// </summary>
        public static bool IsShowBlock;

        /// <summary>
        /// 交易日表: each calendar day mapped to the last trading day on or before it (InitTimeData).
        /// </summary>
        public static Dictionary<DateTime, DateTime> DateExchange = new Dictionary<DateTime, DateTime>();

        private static readonly object LogLock = new object();

        /// <summary>
        /// Appends a line to the special-topic log (TalreRo.log in the temp folder).
        /// </summary>
        public static void Log(string message)
        {
            try
            {
                lock (LogLock)
                {
                    File.AppendAllText(Path.Combine(Path.GetTempPath(), "TalreRo.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
            }
        }

        public static void Log(Exception ex)
        {
            if (ex != null) Log(ex.GetType().Name + ": " + ex.Message + Environment.NewLine + ex.StackTrace);
        }

        /// <summary>
        /// Sets a public property (or field) of a component by name, converting the value to the member's type;
        /// an unknown name is ignored.
        /// </summary>
        public static void SetProperty(object target, string name, object value)
        {
            if (target == null || string.IsNullOrEmpty(name)) return;
            Type t = target.GetType();
            PropertyInfo p = null;
            try
            {
                p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            }
            catch (AmbiguousMatchException)
            {
                for (Type b = t; b != null && p == null; b = b.BaseType)
                    p = b.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            }
            if (p != null && p.CanWrite)
            {
                p.SetValue(target, ChangeType(value, p.PropertyType), null);
                return;
            }
            FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (f != null) f.SetValue(target, ChangeType(value, f.FieldType));
        }

        private static object ChangeType(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            string s = value as string;
            if (s != null) return EntityXmlConvert(s, type);
            Type u = Nullable.GetUnderlyingType(type) ?? type;
            if (u.IsEnum) return Enum.ToObject(u, value);
            return Convert.ChangeType(value, u, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static object EntityXmlConvert(string s, Type type)
        {
            Type u = Nullable.GetUnderlyingType(type) ?? type;
            if (u == typeof(Color)) return ColorTranslator.FromHtml(s);
            if (u.IsEnum) return Enum.Parse(u, s, true);
            if (u == typeof(bool)) return s.Trim().ToLowerInvariant() == "true" || s.Trim() == "1";
            return Convert.ChangeType(s, u, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 专题背景色
        /// </summary>
        public static Color SetBackColor()
        {
            return Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Disposes a control after taking it out of its parent; null is ignored.
        /// </summary>
        public static void DisposeControl(Control control)
        {
            if (control == null || control.IsDisposed) return;
            if (control.Parent != null) control.Parent.Controls.Remove(control);
            control.Dispose();
        }

        public static void DisposeDataTable(DataTable table)
        {
            if (table == null) return;
            table.Clear();
            table.Dispose();
        }

        /// <summary>
        /// Creates a component from its type name (the XML "type" key, see FindType). The owning layout, when
        /// given, becomes the component's page (IMainForm.MainForm), or is passed to a constructor that takes it.
        /// </summary>
        public static object CreateControlInstance(string typeName, params object[] args)
        {
            Type t = FindType(typeName);
            if (t == null) return null;
            object owner = args != null && args.Length > 0 ? args[0] : null;
            if (owner != null)
            {
                foreach (ConstructorInfo ci in t.GetConstructors())
                {
                    ParameterInfo[] ps = ci.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(owner)) return ci.Invoke(new[] { owner });
                }
            }
            object instance = Activator.CreateInstance(t);
            var component = instance as TalreRo.BaseControls.IMainForm;
            var page = owner as TalreRo.BaseControls.IForm;
            if (component != null && page != null) component.MainForm = page;
            return instance;
        }

        private static Dictionary<string, Type> _types;

        /// <summary>
        /// Component and attribute types of the layouts by class name, longest name first, so that a layout's
        /// type string picks the most specific class containing it (CommonContant.Types, FindType).
        /// </summary>
        public static Dictionary<string, Type> ControlTypes
        {
            get
            {
                if (_types == null)
                {
                    var map = new Dictionary<string, Type>();
                    foreach (Type t in typeof(CommonService).Assembly.GetTypes()
                        .Where(t => t.IsPublic && !t.IsAbstract && (typeof(IEMComponenet).IsAssignableFrom(t) || typeof(SydeVel.EMAttribute).IsAssignableFrom(t)))
                        .OrderByDescending(t => t.Name.Length))
                    {
                        if (!map.ContainsKey(t.Name)) map[t.Name] = t;
                    }
                    _types = map;
                }
                return _types;
            }
        }

        /// <summary>
        /// The type whose name (a key of ControlTypes) the given type string contains; null when none does.
        /// </summary>
        public static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            foreach (KeyValuePair<string, Type> kv in ControlTypes)
                if (name.Contains(kv.Key)) return kv.Value;
            return null;
        }

        public static string Serialize(object obj)
        {
            if (obj == null) return null;
            var ser = new XmlSerializer(obj.GetType());
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                ser.Serialize(w, obj);
            }
            return sb.ToString();
        }

        public static string Serialize<T>(T obj)
        {
            return Serialize((object)obj);
        }

        public static object Deserialize(string xml, Type type)
        {
            if (string.IsNullOrEmpty(xml) || type == null) return null;
            var ser = new XmlSerializer(type);
            using (var r = new StringReader(xml))
            {
                return ser.Deserialize(r);
            }
        }

        /// <summary>
        /// Copy of a filter or column list with each item cloned, so edits of the copy stay off the original.
        /// </summary>
        public static List<T> Clone<T>(IEnumerable<T> list) where T : ICloneable
        {
            if (list == null) return null;
            var copy = new List<T>();
            foreach (T f in list) copy.Add(f == null ? default(T) : (T)f.Clone());
            return copy;
        }

        /// <summary>
        /// Fills DateExchange from the trading calendar (MOD_TRADEDATE) of the data server: every day from the
        /// first trading day to the last maps to the last trading day not after it.
        /// </summary>
        public static void InitTimeData()
        {
            ResultData rd = new DorsaTec.DataQuery().QueryStatics(new DataTransmission { DataSource = "MOD_TRADEDATE", Filters = new List<Expression>() });
            DataSet ds = rd == null ? null : rd.Data;
            if (ds == null || ds.Tables.Count == 0) return;
            var days = new List<DateTime>();
            foreach (DataRow r in ds.Tables[0].Rows)
                if (r["DAT_TDATE"] is DateTime) days.Add(((DateTime)r["DAT_TDATE"]).Date);
            days.Sort();
            lock (DateExchange)
            {
                DateExchange.Clear();
                for (int i = 0; i < days.Count; i++)
                {
                    DateTime end = i + 1 < days.Count ? days[i + 1] : days[i].AddDays(1);
                    for (DateTime d = days[i]; d < end; d = d.AddDays(1)) DateExchange[d] = days[i];
                }
            }
        }

        /// <summary>
        /// The last trading day on or before the date; the date itself when the calendar does not cover it.
        /// </summary>
        public static DateTime GetTradingDay(DateTime date)
        {
            DateTime t;
            return DateExchange.TryGetValue(date.Date, out t) ? t : date;
        }

        /// <summary>
        /// Index of the current month in a 12-month drop-down (0 = January), after the server date.
        /// </summary>
        public static int GetCurMonth()
        {
            return DorsaTec.DataQuery.ServerSysTime.Month - 1;
        }

        /// <summary>
        /// Index of the current quarter in a 4-quarter drop-down (0 = first quarter).
        /// </summary>
        public static int GetCurQnarter()
        {
            return (DorsaTec.DataQuery.ServerSysTime.Month - 1) / 3;
        }

        /// <summary>
        /// The date a CustomDate describes relative to the base date (see CustomDate.CalType).
        /// </summary>
        public static DateTime GetCustomDate(CustomDate custom, DateTime baseDate)
        {
            if (custom == null) return baseDate;
            DateTime d = baseDate.AddYears(custom.AddYears).AddMonths(custom.AddMonths).AddDays(custom.AddDays);
            switch (custom.CalType)
            {
                case "BeginMonth": return new DateTime(d.Year, d.Month, 1);
                case "EndMonth": return new DateTime(d.Year, d.Month, 1).AddMonths(1).AddDays(-1);
                case "EndQuarter":
                    int q = (d.Month - 1) / 3 * 3 + 1;
                    return new DateTime(d.Year, q, 1).AddDays(-1);
                case "EndYear": return new DateTime(d.Year, 1, 1).AddDays(-1);
                default: return d;
            }
        }

        /// <summary>
        /// Upper bound of a spinner bound to a custom date: MaxValueType "Year" gives the year, "Month" the month,
        /// otherwise the day of the computed date.
        /// </summary>
        public static int GetMaxValue(CustomDate custom, DateTime baseDate)
        {
            DateTime d = GetCustomDate(custom, baseDate);
            switch (custom == null ? null : custom.MaxValueType)
            {
                case "Year": return d.Year;
                case "Month": return d.Month;
                default: return d.Day;
            }
        }
    }
}
