using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using LanraVel;
using LordeRex.Util;

namespace LordeRex.Unit
{
    /// <summary>
    /// 单位（量纲）数据：由单位明细表 MOD_UNIT（MdataDir\ParameterType\UnitDetails.xml）按单位类型分组。
    /// 单位参数的值为 "单位类型:基准单位名:单位名"（如 "1:元:万元"）
    /// </summary>
    public class UnitDataHandle
    {
        private static List<UnitItem> unitItems;

        /// <summary>
        /// 全部单位分类；首次使用时读取单位明细表
        /// </summary>
        public static List<UnitItem> UnitItems
        {
            get
            {
                if (unitItems == null)
                {
                    unitItems = Load(new ParameterTypeHelper().GetUnitDetails());
                }
                return unitItems;
            }
            set { unitItems = value; }
        }

        /// <summary>
        /// 单位明细表 -&gt; 单位分类（同一 UNITTYPE 为一类，类内按 UNITCOEFFICIENT 由小到大）
        /// </summary>
        public static List<UnitItem> Load(DataTable details)
        {
            List<UnitItem> items = new List<UnitItem>();
            if (details == null || !details.Columns.Contains("UNITTYPE"))
            {
                return items;
            }
            DataView view = new DataView(details);
            view.Sort = "UNITTYPE, UNITCOEFFICIENT";
            foreach (DataRowView row in view)
            {
                string code = Convert.ToString(row["UNITTYPE"], CultureInfo.InvariantCulture);
                UnitItem item = items.Find(x => x.Code == code);
                if (item == null)
                {
                    item = new UnitItem(code, Convert.ToString(row["UNITTYPENAME"]), new List<UnitNameValue>());
                    items.Add(item);
                }
                int coefficient = Convert.ToInt32(row["UNITCOEFFICIENT"]);
                item.Units.Add(new UnitNameValue(Convert.ToString(row["UNITNAME"]), ProportionText(coefficient)));
            }
            return items;
        }

        /// <summary>
        /// 10 的 coefficient 次方写成单位值文本：0 -&gt; 1，2 -&gt; 100，4 -&gt; 1W，8 -&gt; 1Y，-2 -&gt; 0.01
        /// </summary>
        private static string ProportionText(int coefficient)
        {
            if (coefficient < 0)
            {
                return (1m / (decimal)Math.Pow(10, -coefficient)).ToString(CultureInfo.InvariantCulture);
            }
            string text = ((decimal)Math.Pow(10, coefficient % 4)).ToString(CultureInfo.InvariantCulture);
            if (coefficient / 4 % 2 == 1)
            {
                text += "W";
            }
            for (int i = 0; i < coefficient / 8; i++)
            {
                text += "Y";
            }
            return text;
        }

        private static string[] Split(string unitValue)
        {
            return (unitValue ?? string.Empty).Split(':');
        }

        /// <summary>
        /// 单位值所属的单位分类；找不到时为null
        /// </summary>
        public static UnitItem GetUnitItem(string unitValue)
        {
            string code = Split(unitValue)[0];
            return UnitItems.Find(x => x.Code == code);
        }

        private static UnitNameValue Find(string unitValue, int part)
        {
            string[] parts = Split(unitValue);
            UnitItem item = GetUnitItem(unitValue);
            if (item == null || parts.Length <= part)
            {
                return null;
            }
            return item.Units.Find(x => x.Name == parts[part]);
        }

        /// <summary>
        /// 单位值所选的单位；找不到时为null
        /// </summary>
        public static UnitNameValue GetUnit(string unitValue)
        {
            return Find(unitValue, 2);
        }

        /// <summary>
        /// 单位值的基准单位；找不到时为null
        /// </summary>
        public static UnitNameValue GetBaseUnit(string unitValue)
        {
            return Find(unitValue, 1);
        }

        /// <summary>
        /// 所选单位相对基准单位的倍数（如 "1:元:万元" 为 10000）；单位不明时为 1
        /// </summary>
        public static decimal GetUnitProportion(string unitValue)
        {
            UnitNameValue unit = GetUnit(unitValue);
            UnitNameValue baseUnit = GetBaseUnit(unitValue);
            if (unit == null || baseUnit == null || baseUnit.GetValue() == 0)
            {
                return 1;
            }
            return unit.GetValue() / baseUnit.GetValue();
        }
    }
}
