/*
 * Reads unit coefficients and rescales values between units by powers of ten. GetUnitCoefficient
 * filters the unit details table by UNITRELATIONCODE and takes UNITCOEFFICIENT from the matching
 * row. GetShowUnitValue multiplies a value by 10 to the original coefficient and divides by 10 to
 * the display coefficient, for DECIMAL and INTEGER type codes only.
 */
using LordeRex.Util;
using System;
using System.Data;
using LordeRex.Entity;

namespace PelveNor.Utils
{
    /// <summary>
    /// 值单位帮助类
    /// </summary>
    public class UnitHelper
    {
        /// <summary>
        /// 获得单位系数
        /// </summary>
        /// <param name="unitRelationCode"></param>
        /// <returns></returns>
        public static int GetUnitCoefficient(string unitRelationCode)
        {
            int unitCoefficient = 0;
            ParameterTypeHelper helper = new ParameterTypeHelper();
            DataTable dt = helper.GetUnitDetails();

            DataView dv = dt.DefaultView;

            if (dt != null)
            {
                dv.RowFilter = "UNITRELATIONCODE=" + unitRelationCode;
            }

            if (dv.Count > 0)
            {
                // Only the first matching row counts. A code with no row leaves the result at 0.
                unitCoefficient = Convert.ToInt32(dv[0]["UNITCOEFFICIENT"]);
            }
            return unitCoefficient;
        }

        /// <summary>
        /// 根据指标原值单位系数、显示值单位系数及指标原值获得显示值
        /// </summary>
        /// <param name="originalValueCoefficient"></param>
        /// <param name="showValueCoefficient"></param>
        /// <param name="originalValue"></param>
        /// <returns></returns>
        public static object GetShowUnitValue(int originalValueCoefficient, int showValueCoefficient, int typeCode,object originalValue)
        {
            // typeCode is compared with DataTypeCode members cast to int.
            if (typeCode == (int)DataTypeCode.DECIMAL)
            {
                // For example, 5 with coefficients 4 and 0 gives 5 × 10000 / 1 = 50000. A negative
                // coefficient yields a fraction, such as 10^-2 = 0.01.
                return (Convert.ToDecimal(originalValue) * (Convert.ToDecimal(Math.Pow(10, originalValueCoefficient))) / (Convert.ToDecimal(Math.Pow(10, showValueCoefficient))));
            }
            else if (typeCode == (int)DataTypeCode.INTEGER)
            {
                // Scaled in decimal; a whole result that fits Int32 is returned as int, otherwise as
                // decimal, e.g. 12345 with coefficients 0 and 4 gives 1.2345.
                decimal showValue = (Convert.ToDecimal(originalValue) * (Convert.ToDecimal(Math.Pow(10, originalValueCoefficient))) / (Convert.ToDecimal(Math.Pow(10, showValueCoefficient))));
                if (showValue == decimal.Truncate(showValue) && showValue >= int.MinValue && showValue <= int.MaxValue)
                {
                    return (int)showValue;
                }
                return showValue;
            }
            else
            {
                // Any other type code returns the value unchanged and ignores both coefficients.
                return originalValue;
            }
        }
    }
}
