namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// 固定利率债券的现金流(CFAMOUNTS、BNDDURY、BNDCONVY、BNDCONVP 共用，首次提交缺少这些算法，按标准公式写成)：
    /// 票息日由到期日按 12/Period 个月向前推；Basis 0 实际/实际、1 为 30/360、2 实际/360、3 实际/365；
    /// 第一笔现金流距结算日 w = 结算日到下一票息日天数 / 本票息期天数 个票息期，应计利息 = 票面 × 票息/Period × (1 - w)。
    /// 参数可为单值或数组(数组按债券逐个对应)，日期可为 DateTime、matlab 序列日(datenum)或 Excel 序列日。
    /// </summary>
    internal class BondCashFlow
    {
        public double Coupon;
        public DateTime Settle;
        public DateTime Maturity;
        public double Period;
        public double Basis;
        public bool EndMonthRule;
        public double Face = 100;

        /// <summary>结算日之后的票息日(升序)</summary>
        public List<DateTime> Dates = new List<DateTime>();
        /// <summary>各笔现金流距结算日的票息期数</summary>
        public List<double> Times = new List<double>();
        /// <summary>各笔现金流(票息，最后一笔含本金)</summary>
        public List<double> Amounts = new List<double>();
        public double AccruedInterest;

        /// <summary>
        /// 按参数位置 Yield/Price, CouponRate, Settle, Maturity, Period, Basis, EndMonthRule 取出各债券
        /// </summary>
        public static List<BondCashFlow> FromParams(object[] param, int firstIndex)
        {
            if (param.Length < firstIndex + 3)
            {
                throw new Exception("Finance:bond:tooFewInputs, Too few inputs");
            }
            double[] coupon = Doubles(param[firstIndex]);
            DateTime[] settle = ToDates(param[firstIndex + 1]);
            DateTime[] maturity = ToDates(param[firstIndex + 2]);
            double[] period = param.Length > firstIndex + 3 ? Doubles(param[firstIndex + 3]) : null;
            double[] basis = param.Length > firstIndex + 4 ? Doubles(param[firstIndex + 4]) : null;
            double[] eom = param.Length > firstIndex + 5 ? Doubles(param[firstIndex + 5]) : null;
            double[] face = param.Length > firstIndex + 6 ? Doubles(param[firstIndex + 6]) : null;
            int n = Math.Max(coupon.Length, Math.Max(settle.Length, maturity.Length));
            List<BondCashFlow> bonds = new List<BondCashFlow>();
            for (int i = 0; i < n; i++)
            {
                BondCashFlow bond = new BondCashFlow();
                bond.Coupon = Pick(coupon, i, 0);
                bond.Settle = settle[Math.Min(i, settle.Length - 1)];
                bond.Maturity = maturity[Math.Min(i, maturity.Length - 1)];
                bond.Period = Pick(period, i, 2);
                bond.Basis = Pick(basis, i, 0);
                bond.EndMonthRule = Pick(eom, i, 1) != 0;
                bond.Face = Pick(face, i, 100);
                bond.Build();
                bonds.Add(bond);
            }
            return bonds;
        }

        private void Build()
        {
            if (Settle >= Maturity)
            {
                throw new Exception("Finance:bond:invalidDates, Settle must be before Maturity.");
            }
            if (Period < 0 || Period == 5 || Period > 12 || (Period > 0 && 12 % Period != 0))
            {
                throw new Exception("Finance:bond:invalidPeriod, Period must be 0, 1, 2, 3, 4, 6 or 12.");
            }
            double p = Period == 0 ? 2 : Period;
            int months = (int)(12 / p);
            DateTime next = Maturity;
            DateTime previous = Maturity;
            for (int k = 1; previous > Settle; k++)
            {
                next = previous;
                previous = CouponDate(-months * k);
                if (previous > Settle)
                {
                    Dates.Insert(0, previous);
                }
            }
            Dates.Add(Maturity);
            double w = DayCount(Settle, next) / DayCount(previous, next);
            double couponAmount = Period == 0 ? 0 : Face * Coupon / Period;
            for (int k = 0; k < Dates.Count; k++)
            {
                Times.Add(w + k);
                Amounts.Add(couponAmount + (k == Dates.Count - 1 ? Face : 0));
            }
            AccruedInterest = couponAmount * (1 - w);
            Period = p;
        }

        private DateTime CouponDate(int monthOffset)
        {
            DateTime date = Maturity.AddMonths(monthOffset);
            if (EndMonthRule && Maturity.Day == DateTime.DaysInMonth(Maturity.Year, Maturity.Month))
            {
                date = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
            }
            return date;
        }

        private double DayCount(DateTime from, DateTime to)
        {
            if (Basis == 1)
            {
                int d1 = Math.Min(from.Day, 30);
                int d2 = to.Day == 31 && d1 == 30 ? 30 : to.Day;
                return (to.Year - from.Year) * 360 + (to.Month - from.Month) * 30 + (d2 - d1);
            }
            return (to - from).TotalDays;
        }

        /// <summary>收益率 y 下的全价(含应计利息)</summary>
        public double DirtyPrice(double y)
        {
            double sum = 0;
            for (int k = 0; k < Amounts.Count; k++)
            {
                sum += Amounts[k] / Math.Pow(1 + y / Period, Times[k]);
            }
            return sum;
        }

        /// <summary>净价对应的到期收益率(二分法)</summary>
        public double YieldFromCleanPrice(double cleanPrice)
        {
            double lo = -Period + 1e-6, hi = 10;
            for (int i = 0; i < 300; i++)
            {
                double mid = (lo + hi) / 2;
                if (DirtyPrice(mid) - AccruedInterest > cleanPrice) lo = mid; else hi = mid;
            }
            return (lo + hi) / 2;
        }

        /// <summary>Macaulay 久期(票息期)</summary>
        public double PeriodDuration(double y)
        {
            double weighted = 0;
            for (int k = 0; k < Amounts.Count; k++)
            {
                weighted += Times[k] * Amounts[k] / Math.Pow(1 + y / Period, Times[k]);
            }
            return weighted / DirtyPrice(y);
        }

        /// <summary>凸性(票息期的平方)</summary>
        public double PeriodConvexity(double y)
        {
            double weighted = 0;
            for (int k = 0; k < Amounts.Count; k++)
            {
                weighted += Times[k] * (Times[k] + 1) * Amounts[k] / Math.Pow(1 + y / Period, Times[k] + 2);
            }
            return weighted / DirtyPrice(y);
        }

        /// <summary>久期结果：ModDuration、YearDuration、PerDuration(各为 债券数 × 1)</summary>
        public static Hashtable Durations(List<BondCashFlow> bonds, double[] yields)
        {
            double[,] mod = new double[bonds.Count, 1], year = new double[bonds.Count, 1], per = new double[bonds.Count, 1];
            for (int i = 0; i < bonds.Count; i++)
            {
                BondCashFlow bond = bonds[i];
                double y = yields[i];
                per[i, 0] = bond.PeriodDuration(y);
                year[i, 0] = per[i, 0] / bond.Period;
                mod[i, 0] = year[i, 0] / (1 + y / bond.Period);
            }
            return new Hashtable() { { "ModDuration", mod }, { "YearDuration", year }, { "PerDuration", per } };
        }

        /// <summary>凸性结果：YearConvexity、PerConvexity(各为 债券数 × 1)</summary>
        public static Hashtable Convexities(List<BondCashFlow> bonds, double[] yields)
        {
            double[,] year = new double[bonds.Count, 1], per = new double[bonds.Count, 1];
            for (int i = 0; i < bonds.Count; i++)
            {
                per[i, 0] = bonds[i].PeriodConvexity(yields[i]);
                year[i, 0] = per[i, 0] / (bonds[i].Period * bonds[i].Period);
            }
            return new Hashtable() { { "YearConvexity", year }, { "PerConvexity", per } };
        }

        public static double[] Doubles(object value)
        {
            if (value == null) return null;
            if (value is double[]) return (double[])value;
            if (value is double?[]) return Array.ConvertAll((double?[])value, v => v ?? double.NaN);
            if (value is object[]) return Array.ConvertAll((object[])value, v => v == null ? double.NaN : Convert.ToDouble(v));
            if (value is double[,])
            {
                double[,] m = (double[,])value;
                double[] flat = new double[m.Length];
                int k = 0;
                foreach (double v in m) flat[k++] = v;
                return flat;
            }
            return new double[] { Convert.ToDouble(value) };
        }

        public static DateTime[] ToDates(object value)
        {
            if (value is DateTime) return new DateTime[] { (DateTime)value };
            if (value is DateTime[]) return (DateTime[])value;
            if (value is string) return new DateTime[] { Convert.ToDateTime(value) };
            return Array.ConvertAll(Doubles(value), FromSerial);
        }

        /// <summary>matlab 序列日(大于 500000)或 Excel 序列日</summary>
        public static DateTime FromSerial(double serial)
        {
            return serial > 500000 ? new MatLabFun().datevec(serial) : DateTime.FromOADate(serial);
        }

        private static double Pick(double[] values, int i, double missing)
        {
            if (values == null || values.Length == 0) return missing;
            double v = values[Math.Min(i, values.Length - 1)];
            return double.IsNaN(v) ? missing : v;
        }
    }
}
