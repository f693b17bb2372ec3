using System.Collections.Generic;

namespace QuateMex
{
    /// <summary>
    /// 单位（量纲）数据，以本程序集的 UnitItem/UnitNameValue 给出；单位明细由 LordeRex.Unit.UnitDataHandle 读取。
    /// 单位参数的值为 "单位类型:基准单位名:单位名"（如 "1:元:万元"）
    /// </summary>
    public class UnitDataHandle
    {
        /// <summary>
        /// 单位值所属的单位分类；找不到时为null
        /// </summary>
        public static UnitItem GetUnitItem(string unitValue)
        {
            LordeRex.Unit.UnitItem item = LordeRex.Unit.UnitDataHandle.GetUnitItem(unitValue);
            if (item == null)
            {
                return null;
            }
            List<UnitNameValue> units = new List<UnitNameValue>();
            foreach (LordeRex.Unit.UnitNameValue unit in item.Units)
            {
                units.Add(Convert(unit));
            }
            return new UnitItem(item.Code, item.Text, units);
        }

        /// <summary>
        /// 单位值所选的单位；找不到时为null
        /// </summary>
        public static UnitNameValue GetUnit(string unitValue)
        {
            return Convert(LordeRex.Unit.UnitDataHandle.GetUnit(unitValue));
        }

        /// <summary>
        /// 单位值的基准单位；找不到时为null
        /// </summary>
        public static UnitNameValue GetBaseUnit(string unitValue)
        {
            return Convert(LordeRex.Unit.UnitDataHandle.GetBaseUnit(unitValue));
        }

        /// <summary>
        /// 所选单位相对基准单位的倍数（如 "1:元:万元" 为 10000）；单位不明时为 1
        /// </summary>
        public static decimal GetUnitProportion(string unitValue)
        {
            return LordeRex.Unit.UnitDataHandle.GetUnitProportion(unitValue);
        }

        private static UnitNameValue Convert(LordeRex.Unit.UnitNameValue unit)
        {
            return unit == null ? null : new UnitNameValue(unit.Name, unit.Value);
        }
    }
}
