/*
 * Supplies MATLAB-style bond calendar and day-count routines that work on serial date numbers. The
 * coupon-date entry points (cpndaten, cpndatenq, cpndatepq, cfdates, cfdatesq) share one pipeline:
 * put a zero coupon-rate array in front of the arguments, normalise everything into per-bond
 * arrays through instargbondmod, adjust Period by basis, and pick a reference date from Maturity
 * or the supplied coupon dates. They then count whole coupon periods in months and turn each
 * offset into a calendar date with dateoffset, whose day numbers come from DateTable. datenum and
 * datevec convert between DateTime and serial numbers with a shift of 367, and cpnpersz builds on
 * cpndatepq and cpndatenq, while daysdif and Yearfrac pick among daysact, the days360 variants and
 * days365 by basis. The class holds no fields, so the methods can be called in any order, and
 * Isisma is called on fresh instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// Bond date and day-count helpers modelled on MATLAB financial functions. Dates travel as
    /// serial numbers (see datenum), and most entry points take an object[] of parallel per-bond
    /// arrays.
    /// </summary>
    public class MatLabFun
    {
        #region function1 -- cpndatepq
        /// <summary>
        /// Returns one coupon date per bond, found by stepping from the reference date (maturity,
        /// or a supplied first or last coupon date) in whole coupon periods until the date passes
        /// Settle or reaches Maturity.
        /// </summary>
        public List<double> cpndatepq(object[] param)
        {
            #region objVar
            // instargbondmod expects CouponRate in slot 0, so a zero coupon array is put in front
            // of the caller's arguments. Its length comes from param[1], so param[1] must be a
            // double[].
            List<double> tempDoubles = new List<double>();
            for (int d = 0; d < (param[1] as double[]).Length; d++)
                tempDoubles.Add(0);
            List<object> tempParamsList = new List<object> { tempDoubles.ToArray() };
            tempParamsList.AddRange(param);
            // instargbondmod turns every argument into per-bond arrays and fills defaults for
            // missing trailing arguments (Period 2, Basis 0, EndMonthRule 1, Face 100, null
            // dates). It throws when Settle is after Maturity or the coupon dates are out of
            // order, so the arrays read below have already passed those checks.
            Hashtable bondmodHashTable = this.instargbondmod(tempParamsList.ToArray());
            double[] CouponRate = bondmodHashTable["CouponRate"] as double[];
            double[] Settle = bondmodHashTable["Settle"] as double[];
            double[] Maturity = bondmodHashTable["Maturity"] as double[];
            // Period is copied into a List, so the per-bond adjustments below change this method's
            // copy only and not the array stored in the Hashtable.
            List<double> Period = new List<double>();
            Period.AddRange(bondmodHashTable["Period"] as double[]);
            double[] Basis = bondmodHashTable["Basis"] as double[];
            double[] EndMonthRule = bondmodHashTable["EndMonthRule"] as double[];
            double?[] IssueDate = bondmodHashTable["IssueDate"] as double?[];
            double?[] FirstCouponDate = bondmodHashTable["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = bondmodHashTable["LastCouponDate"] as double?[];
            double?[] StartDate = bondmodHashTable["StartDate"] as double?[];
            double[] Face = bondmodHashTable["Face"] as double[];
            #endregion
            // Isisma marks bases 8 to 12. For every other basis, a period of 0 becomes 2.
            bool[] basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                // basfOne is reused as a scratch flag. After this line it is true only for a bond
                // whose basis is outside 8 to 12 and whose own Period is 0. Example: Basis 0 with
                // Period 0 becomes Period 2, while Basis 0 with Period 4 is left alone.
                basfOne[index] = basfOne[index] == false && Period[index] == 0;
                if (basfOne[index])
                {
                    Period[index] = 2;
                }
            }
            // For bases 8 to 12, the period becomes 1 whenever any bond has a period of 1 or 0.
            basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                // The first loop has already turned zeros on other bases into 2, so the zero test
                // here can only match a 0 left on a basis 8 to 12 bond. Example: Periods {1, 4}
                // with Bases {8, 9} both end as 1, because the list holds a 1.
                basfOne[index] = basfOne[index] && (Period.FindAll(item => item == 1).Count > 0 ||
                                                    Period.FindAll(item => item == 0).Count > 0);
                if (basfOne[index])
                {
                    Period[index] = 1;
                }
            }
            List<double> lastCouponDateFlag = new List<double>();
            // Only the first entry of LastCouponDate and FirstCouponDate is inspected, so the
            // override below applies to bond 0 at most.
            lastCouponDateFlag.Add(LastCouponDate == null || LastCouponDate[0] == null ? 0 : 1);
            List<double> firstCouponDateFlag = new List<double>();
            firstCouponDateFlag.Add(FirstCouponDate == null || FirstCouponDate[0] == null ? 0 : 1);
            // This is the reference date that coupon dates are counted back from. FirstCouponDate
            // is applied last, so it wins when both coupon dates are given.
            double[] maturityReplaceDoubles = new double[Maturity.Length];
            // Maturity itself stays untouched, because the stepping loop below still compares each
            // coupon date with the real maturity rather than with the reference date.
            Maturity.CopyTo(maturityReplaceDoubles, 0);
            for (int index = 0; index < lastCouponDateFlag.Count; index++)
            {
                if (lastCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(LastCouponDate[index]);
                }
            }
            for (int index = 0; index < firstCouponDateFlag.Count; index++)
            {
                if (firstCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(FirstCouponDate[index]);
                }
            }
            // An EndMonthRule of 0 is passed to dateoffset as offset 4; any other value is passed
            // as 0.
            List<double> eomFlagDoubles = new List<double>();
            foreach (double deom in EndMonthRule)
            {
                if (deom == 0)
                {
                    eomFlagDoubles.Add(4);
                }
                else
                {
                    eomFlagDoubles.Add(0);
                }
            }
            #region matLabVar
            // Reference dates become DateTime values so their day, month and year can be fed to
            // dateoffset and to the month-gap formula.
            List<DateTime> dateTimes = new List<DateTime>();
            foreach (double mrd in maturityReplaceDoubles)
            {
                dateTimes.Add(this.datevec(mrd));
            }
            List<DateTime> dateTimesb = new List<DateTime>();
            foreach (double s in Settle)
            {
                dateTimesb.Add(this.datevec(s));
            }
            // Month gap from the reference date to Settle, rounded up to a whole number of coupon
            // periods. Example: Period 2 and a gap of -13 months give ceil(-13*2/12) = -2, so -2*6
            // = -12 months.
            List<double?> cpnNums = new List<double?>();
            for (int d = 0; d < dateTimes.Count; d++)
            {
                // mt is Settle's month minus the reference month, counted in whole calendar months
                // with days ignored. When the reference date is Maturity it is zero or negative,
                // because instargbondmod keeps Settle on or before Maturity.
                double mt = 12 * (dateTimesb[d].Year - dateTimes[d].Year) +
                          (dateTimesb[d].Month - dateTimes[d].Month);
                mt = (Math.Ceiling(mt * Period[d] / 12) * 12 / Period[d]);
                cpnNums.Add(mt);
            }
            // Next receives one serial date per bond, in the same order as Settle.
            List<double> Next = new List<double>();
            int bondIndex = 0;
            while (bondIndex < dateTimes.Count)
            {
                // Single-element arrays are passed in dateoffset's order: day, month, year, month
                // offset, end-of-month code. The returned CpnDay, CpnMonth and CpnYear arrays
                // therefore hold one element each.
                Hashtable fin = this.dateoffset(new object[] { new double[] { dateTimes[bondIndex].Day }, new double[] { dateTimes[bondIndex].Month }, new double[] { dateTimes[bondIndex].Year }, new double?[] { cpnNums[bondIndex] }, new double[] { eomFlagDoubles[bondIndex] } });
                double dat = 0;
                // Each coupon date that is still on or before Settle and before Maturity moves the
                // offset one period later. dateoffset is called with one element, so this advances
                // at most once per bond.
                for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                {
                    // The parts are rebuilt into a DateTime and turned into a serial number so
                    // they can be compared with Settle and Maturity, which are serial numbers. A
                    // null part converts to 0 through Convert.ToInt32, and the DateTime
                    // constructor throws for a day, month or year of 0.
                    dat = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                    // Example: with Period 2, a computed date equal to Settle and still before
                    // Maturity adds 12/2 = 6 months to the offset, so the recomputed date lies one
                    // coupon period later.
                    if (dat <= Settle[bondIndex] && dat < Maturity[bondIndex])
                        cpnNums[bondIndex] += (12) / Period[bondIndex];
                }
                // The date is recomputed with the adjusted offset. This is the value returned for
                // the bond.
                fin = this.dateoffset(new object[] { new double[] { dateTimes[bondIndex].Day }, new double[] { dateTimes[bondIndex].Month }, new double[] { dateTimes[bondIndex].Year }, new double?[] { cpnNums[bondIndex] }, new double[] { eomFlagDoubles[bondIndex] } });
                // This second call uses the adjusted offset. If no step was taken, it yields the
                // same date as the first call.
                for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                {
                    dat = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                    Next.Add(dat);
                }
                bondIndex++;
            }
            #endregion
            // The list order matches the input bond order. cpnpersz relies on this when it pairs
            // the list with cpndatenq's list by index.
            return Next;

        }

        #endregion

        #region function2 -- cpnpersz
        /// <summary>
        /// Returns the number of days in the coupon period that contains Settle, one value per
        /// bond.
        /// </summary>
        public List<double> cpnpersz(params object[] param)
        {
            // Only the count is checked here. Types and date order are validated later by
            // instargbondmod.
            if (param.Length < 2)
            {
                throw new Exception("finance:cpnpersz:missingInputs,'You must enter Settle and Maturity");
            }
            #region objVar
            List<double> tempDoubles = new List<double>();
            // param[1] is the caller's Maturity, so the zero coupon array gets one entry per
            // maturity. That is the same count instargbondmod uses for its defaults.
            for (int d = 0; d < (param[1] as double[]).Length; d++)
                tempDoubles.Add(0);
            List<object> tempParamsList = new List<object> { tempDoubles.ToArray() };
            tempParamsList.AddRange(param);
            Hashtable bondmodHashTable = this.instargbondmod(tempParamsList.ToArray());
            double[] Settle = bondmodHashTable["Settle"] as double[];
            double[] Maturity = bondmodHashTable["Maturity"] as double[];
            List<double> Period = new List<double>();
            Period.AddRange(bondmodHashTable["Period"] as double[]);
            double[] Basis = bondmodHashTable["Basis"] as double[];
            double[] EndMonthRule = bondmodHashTable["EndMonthRule"] as double[];
            double?[] IssueDate = bondmodHashTable["IssueDate"] as double?[];
            double?[] FirstCouponDate = bondmodHashTable["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = bondmodHashTable["LastCouponDate"] as double?[];
            double?[] StartDate = bondmodHashTable["StartDate"] as double?[];
            double[] Face = bondmodHashTable["Face"] as double[];
            #endregion
            // next and last come from cpndatepq and cpndatenq and are read pairwise by index, so
            // both lists must have one entry per bond.
            List<double> next = this.cpndatepq(new object[] { Settle, Maturity, Period.ToArray(), Basis, EndMonthRule, IssueDate, FirstCouponDate, LastCouponDate, StartDate });
            List<double> last = this.cpndatenq(new object[] { Settle, Maturity, Period.ToArray(), Basis, EndMonthRule, IssueDate, FirstCouponDate, LastCouponDate, StartDate });
            List<double> csdDoubles = new List<double>();
            for (int listindex = 0; listindex < next.Count; listindex++)
            {
                // The actual day count is the default. It is overwritten below for 30/360-style
                // and 365-day bases.
                csdDoubles.Add(this.daysact(new object[] { next[listindex], last[listindex] }));
            }
            // Each condition below repeats the same basis set and differs only in the Period
            // value, so at most one of them can match a given bond.
            for (int listindex = 0; listindex < Period.Count; listindex++)
            {
                // For bases 1, 2, 4, 5, 6, 9 and 11 the period length is fixed at 360/Period.
                // Example: Period 4 gives 90. Periods outside 1, 2, 3, 4, 6 and 12 keep the actual
                // count.
                if ((Basis[listindex] == 1 || Basis[listindex] == 2 || Basis[listindex] == 4 || Basis[listindex] == 5 ||
                     Basis[listindex] == 6 || Basis[listindex] == 9 || Basis[listindex] == 11) && Period[listindex] == 1)
                {
                    csdDoubles[listindex] = 360;
                }
                if ((Basis[listindex] == 1 || Basis[listindex] == 2 || Basis[listindex] == 4 || Basis[listindex] == 5 ||
                     Basis[listindex] == 6 || Basis[listindex] == 9 || Basis[listindex] == 11) && Period[listindex] == 2)
                {
                    csdDoubles[listindex] = 180;
                }
                if ((Basis[listindex] == 1 || Basis[listindex] == 2 || Basis[listindex] == 4 || Basis[listindex] == 5 ||
                     Basis[listindex] == 6 || Basis[listindex] == 9 || Basis[listindex] == 11) && Period[listindex] == 3)
                {
                    csdDoubles[listindex] = 120;
                }
                if ((Basis[listindex] == 1 || Basis[listindex] == 2 || Basis[listindex] == 4 || Basis[listindex] == 5 ||
                     Basis[listindex] == 6 || Basis[listindex] == 9 || Basis[listindex] == 11) && Period[listindex] == 4)
                {
                    csdDoubles[listindex] = 90;
                }
                if ((Basis[listindex] == 1 || Basis[listindex] == 2 || Basis[listindex] == 4 || Basis[listindex] == 5 ||
                     Basis[listindex] == 6 || Basis[listindex] == 9 || Basis[listindex] == 11) && Period[listindex] == 6)
                {
                    csdDoubles[listindex] = 60;
                }
                if ((Basis[listindex] == 1 || Basis[listindex] == 2 || Basis[listindex] == 4 || Basis[listindex] == 5 ||
                     Basis[listindex] == 6 || Basis[listindex] == 9 || Basis[listindex] == 11) && Period[listindex] == 12)
                {
                    csdDoubles[listindex] = 30;
                }
            }
            // Bases 3, 7 and 10 are outside the 360-day set above, so this loop and the previous
            // one never change the same entry. This loop replaces the actual count from the first
            // loop.
            for (int d = 0; d < Basis.Length; d++)
            {
                // Bases 3, 7 and 10 use the no-leap-day count. days365 converts its arguments with
                // Convert.ToDateTime, so each element must convert to a DateTime.
                if (Basis[d] == 3 || Basis[d] == 7 || Basis[d] == 10)
                {
                    // datevec converts both serial numbers to DateTime first. days365 then returns
                    // last minus next under the 365-day rule.
                    csdDoubles[d] = this.days365(new object[] { this.datevec(next[d]), this.datevec(last[d]) });
                }
            }
            // One value per entry of next, in bond order.
            return csdDoubles;
        }

        #endregion

        #region function3 -- datemnth
        /// <summary>
        /// Moves a date by a whole number of months. Arguments are start date, months, day flag (0
        /// keeps the day, 1 gives the first of the month, 2 gives the last), basis, and
        /// end-of-month flag.
        /// </summary>
        public double datemnth(object[] param)
        {
            // Only the count is checked here. param[0] must convert with Convert.ToDateTime, so a
            // serial double in that slot throws InvalidCastException.
            if (param.Length < 2)
            {
                throw new Exception("finance:datemnth:missingInputs,Please enter data for at least the start date and the number of months");
            }
            // Optional arguments default to 0 when absent. Day flag 0 keeps the day, basis 0 adds
            // no February or 30-day cap, and end-of-month flag 0 leaves the end-of-month step off.
            double daysOfMonth = 0;
            if (param.Length >= 3)
            {
                daysOfMonth = Convert.ToDouble(param[2]);
            }
            double basisFlag = 0;
            if (param.Length >= 4)
            {
                basisFlag = Convert.ToDouble(param[3]);
            }
            double endMonthFlag = 0;
            if (param.Length >= 5)
            {
                endMonthFlag = Convert.ToDouble(param[4]);
            }
            // The trip through datenum and back through datevec drops any time of day, so the
            // result is a whole serial day.
            double startDate = datenum(Convert.ToDateTime(param[0]));
            // Fractional month counts are rounded to the nearest whole month before use.
            double numMonths = Math.Round(Convert.ToDouble(param[1]), 0);
            // These flag checks run after conversion, so a value that cannot be converted fails in
            // Convert before it reaches these messages.
            if (daysOfMonth != 0 && daysOfMonth != 1 && daysOfMonth != 2)
            {
                throw new Exception("finance:datemnth:invalidDayFlag,Invalid day flag specified");
            }
            if (endMonthFlag != 0 && endMonthFlag != 1)
            {
                throw new Exception("finance:datemnth:invalidEOM,Invalid day flag specified");
            }
            DateTime startDt = datevec(startDate);
            // lastDay keeps the original day for the end-of-month test at the end. day is the
            // working copy that the caps below reduce.
            int day, year = startDt.Year, month = startDt.Month, lastDay = startDt.Day;
            day = lastDay;
            // This is the length of the start month. The end-of-month rule compares lastDay with
            // it.
            int lastDayOfMonth = this.eomday(new object[] { year, month });
            // rem keeps the sign of its first argument, so 12 is added and rem taken again to get
            // a 1-based month. Example: January minus 2 months gives rem(-2,12) = -2, then
            // rem(10,12)+1 = 11 (November), and the year changes by floor(-2/12) = -1.
            double temp = rem(month + numMonths - 1, 12);
            year += Convert.ToInt32(Math.Floor((month + numMonths - 1) / 12));
            // Example: December plus one month gives temp = rem(12, 12) = 0, the x-equals-y case.
            // Then month = rem(12, 12) + 1 = 1, and the year rises by floor(12/12) = 1.
            month = Convert.ToInt32(rem(Convert.ToDouble(temp) + 12, 12)) + 1;
            // monthRange is the target month's length under the Gregorian rule. Both the clipping
            // and day flag 2 use it.
            int monthRange = this.eomday(new object[] { year, month });
            // Under bases 3 and 10, February is capped at 28 days even in leap years.
            if (month == 2 && monthRange > 28 && (basisFlag == 3 || basisFlag == 10)) monthRange = 28;
            // The day is clipped to the target month's length. Example: 31 January plus one month
            // gives 28 or 29 February.
            if (day > monthRange) day = monthRange;
            if (month == 2 && day > 28 && (basisFlag == 3 || basisFlag == 10)) day = 28;
            if (daysOfMonth == 1) day = 1;
            // Example: day flag 2 in February 2024 under basis 3 gives 28, because monthRange was
            // already capped above.
            if (daysOfMonth == 2) day = monthRange;
            // Within this group of bases, only basis 1 caps the day at 30.
            if (basisFlag == 1 || basisFlag == 4 || basisFlag == 5 || basisFlag == 6 || basisFlag == 11)
                if (basisFlag == 1 && day > 30)
                    day = 30;
            // With the end-of-month flag set, a start on the last day of its month always lands on
            // the last day of the target month. This step runs last and overrides the day flag.
            if (lastDay == lastDayOfMonth && endMonthFlag == 1)
            {
                day = monthRange;
            }
            // day now lies between 1 and monthRange, and eomday uses the same leap rule as
            // DateTime, so the day is valid for the target month.
            return datenum(new DateTime(year, month, day));
        }

        #endregion

        #region function4 -- datenum

        /// <summary>
        /// Convert a DateTime structure to a MATLAB serial date number, similar to how doubles are stored in excel.
        /// </summary>
        /// <param name="dateTime">The DateTime structure to convert.</param>
        /// <returns>The serial date number representing the DateTime.</returns>
        public double datenum(DateTime dateTime)
        {
            // Whole days since DateTime.MinValue plus 367. Example: 0001-01-01 maps to 367. The
            // time of day is dropped because .Days truncates.
            return Convert.ToDouble((dateTime - new System.DateTime()).Days) + 367;
        }

        #endregion

        #region function5 -- dateoffset
        /// <summary>
        /// Offsets reference dates by MonthOffset months. It returns parallel CpnDay, CpnMonth and
        /// CpnYear arrays, and an entry is null wherever its MonthOffset is null.
        /// </summary>
        public Hashtable dateoffset(object[] param)
        {
            // The fifth argument, the per-entry offset code, is optional.
            if (param.Length < 4)
            {
                throw new Exception("finance:dateoffset:missingInputs, 4 Inputs Required (RefDay, RefMonth, RefYear, MonthOffset)");
            }
            // The three arrays are allocated at full length here. They are filled in the loop
            // below, depending on whether each MonthOffset is null.
            double?[] RefDay = new double?[(param[0] as double[]).Length];
            double?[] RefMon = new double?[(param[1] as double[]).Length];
            double?[] RefYear = new double?[(param[2] as double[]).Length];
            // MonthOffset must be a double?[] of the same length as the day, month and year
            // arrays, because all four are indexed together.
            double?[] MonthOffs = param[3] as double?[];
            // Offset holds one table-block selector per entry. The coupon callers pass 4 when
            // EndMonthRule is 0 and 0 otherwise.
            List<double> Offset = new List<double>();
            // With no offset argument, every entry uses offset 0.
            if (param.Length < 5 || param[4] == null)
            {
                foreach (double? d in RefDay)
                {
                    Offset.Add(0);
                }
            }
            else
            {
                // When given, param[4] must be a double[] at least as long as MonthOffs, because
                // the lookup below indexes it per entry.
                Offset.AddRange(param[4] as double[]);
            }
            // The loop length comes from MonthOffs, so the day, month and year arrays must hold at
            // least that many entries.
            for (int i = 0; i < MonthOffs.Length; i++)
            {
                if (MonthOffs[i] == null)
                {
                    // A null offset nulls the reference parts, and later steps carry that null
                    // through to the month, year and day results.
                    RefDay[i] = null;
                    RefMon[i] = null;
                    RefYear[i] = null;
                }
                else
                {
                    RefDay[i] = (param[0] as double[])[i];
                    RefMon[i] = (param[1] as double[])[i];
                    RefYear[i] = (param[2] as double[])[i];
                }
            }
            // Month holds the 1-based target month of each entry, or null.
            List<double?> Month = new List<double?>();
            for (int i = 0; i < RefMon.Length; i++)
            {
                // Same month arithmetic as in datemnth: rem, then add 12, then rem again, then add
                // 1 for a 1-based month in the range 1 to 12.
                double? d = MonthOffs[i] == null
                                ? MonthOffs[i]
                                : rem(Convert.ToDouble(RefMon[i]) + Convert.ToDouble(MonthOffs[i]) - 1, 12);
                if (d != null)
                    d = rem(Convert.ToDouble(d) + 12, 12) + 1;
                Month.Add(d);

            }
            List<double?> YearOffs = new List<double?>();
            for (int i = 0; i < RefYear.Length; i++)
            {
                // The year moves by floor((RefMon + MonthOffs - 1) / 12). Example: month 11 plus 3
                // gives floor(13/12) = 1.
                YearOffs.Add(MonthOffs[i] == null
                                 ? MonthOffs[i]
                                 : RefYear[i] +
                                   Math.Floor((Convert.ToDouble(RefMon[i]) + Convert.ToDouble(MonthOffs[i]) - 1) / 12));
            }
            // ERM starts as a copy of the reference days. Entries of 28 or more are replaced by
            // table lookups below.
            List<double?> ERM = new List<double?>();
            for (int i = 0; i < RefDay.Length; i++)
            {
                ERM.Add(RefDay[i]);
            }
            for (int i = 0; i < ERM.Count; i++)
            {
                // Days below 28 are kept as they are. Days of 28 or more, and null days, are
                // looked up in DateTable.
                if (ERM[i] == null || ERM[i] >= 28)
                {
                    // d1 is the reference month and d2 the target month. They serve as row keys in
                    // the lookup index.
                    double d1 = Convert.ToDouble(RefMon[i]);
                    double d2 = Convert.ToDouble(Month[i]);
                    // A February reference month, or a February target month, counts as row 13 in
                    // place of its month number. This depends on the year test written here.
                    bool b1 = Convert.ToInt32(RefMon[i]) == 2 &&
                              ((rem(Convert.ToDouble(RefYear[i]), 4) == 0 &&
                                rem(Convert.ToDouble(RefYear[i]), 100) != 0) ||
                               rem(Convert.ToDouble(RefYear[i]), 400) == 0);
                    // The year tested here is YearOffs, the already shifted year, so February's
                    // leap status is judged in the year where the date lands.
                    bool b2 = Convert.ToInt32(Month[i]) == 2 &&
                              ((rem(Convert.ToDouble(YearOffs[i]), 4) == 0 &&
                                rem(Convert.ToDouble(YearOffs[i]), 100) != 0) ||
                               rem(Convert.ToDouble(YearOffs[i]), 400) == 0);
                    if (b1) d1 = 13;
                    if (b2) d2 = 13;
                    // temp is the day minus 27: day 28 gives 1 and day 31 gives 4. The index then
                    // uses temp - 1, which runs from 0 to 3.
                    double temp = Convert.ToDouble(ERM[i]) - 27;
                    // t1 - 1 equals Offset[i]. An offset of 0 adds nothing to the index, and an
                    // offset of 4 adds 4 × 676 = 2704.
                    double t1 = Offset[i] + 1;
                    // Lookup index = d2 + 13*(day-28) + 52*(d1-1) + 676*offset. Example: reference
                    // month 3, target month 5, day 30 and offset 0 give 5 + 26 + 104 = 135.
                    double total = d2 + 13 * (temp - 1);
                    total += 52 * (d1 - 1) + 676 * (t1 - 1);
                    // GetDateByIndex receives the integer index computed above. The day it returns
                    // replaces ERM[i] as the coupon day.
                    ERM[i] = new DateTable().GetDateByIndex(Convert.ToInt32(total));
                }
            }

            // CpnMonth and CpnYear are null wherever MonthOffs is null. Callers read all three
            // arrays back with as double?[].
            return
                new Hashtable
                    {
                        {"CpnDay", ERM.ToArray()},
                        {"CpnMonth", Month.ToArray()},
                        {"CpnYear", YearOffs.ToArray()}
                    };
        }

        #endregion

        #region function6 -- datevec
        /// <summary>
        /// Convert a Matlab serial date number to DateTime struct.
        /// </summary>
        /// <param name="dateTime">The MATLAB serial date number to convert.</param>
        /// <returns>The DateTime structure.</returns>
        public DateTime datevec(double dateTime)
        {
            // Inverse of datenum. Any fractional part is kept as time of day by AddDays.
            dateTime -= 367;
            // new DateTime() is DateTime.MinValue, 0001-01-01. Example: 367 gives 0001-01-01 and
            // 368 gives 0001-01-02, which is datenum in reverse.
            DateTime dt = new DateTime();
            return dt.AddDays(dateTime);
        }

        #endregion

        #region function7 -- days360
        /// <summary>
        /// 30/360 count with February end-of-month handling. Both arguments must be doubles (serial
        /// numbers) or convertible to DateTime. The type is judged from the first argument only.
        /// </summary>
        public double days360(object[] param)
        {
            // Exactly two arguments are accepted. The two checks throw for fewer or more.
            if (param.Length < 2)
            {
                throw new Exception("finance:days360:missingInputs,Please enter StartDate and EndDate.");
            }
            if (param.Length > 2)
            {
                throw new Exception("finance:days360:tooManyInputs,Too many input arguments - Type 'help days36, for more information");
            }
            DateTime temp1 = new DateTime(), temp2 = new DateTime();
            // A double first argument sends both arguments through datevec. Anything else goes
            // through Convert.ToDateTime, so a DateTime pair or convertible strings work.
            if (param[0].GetType() == typeof(double))
            {
                temp1 = this.datevec(Convert.ToDouble(param[0]));
                temp2 = this.datevec(Convert.ToDouble(param[1]));
            }
            else
            {
                temp1 = Convert.ToDateTime(param[0]);
                temp2 = Convert.ToDateTime(param[1]);
            }
            double sD = this.datenum(temp1);
            double eD = this.datenum(temp2);
            // A leap year here means any year divisible by 4.
            bool isLeapStart = temp1.Year % 4 == 0;
            bool isLeapEnd = temp2.Year % 4 == 0;
            bool isFebruaryStart = temp1.Month == 2;
            bool isFebruaryEnd = temp2.Month == 2;
            bool is28Start = temp1.Day == 28;
            bool is29Start = temp1.Day == 29;
            bool is28End = temp2.Day == 28;
            bool is29End = temp2.Day == 29;
            // && binds tighter than ||, so this reads as (non-leap, February, day 28) or (leap,
            // February, day 29). Example: 2023-02-28 is true, while 2024-02-28 is false because
            // 2024 is divisible by 4.
            bool isLastDayOfFebruaryStart = isLeapStart == false && isFebruaryStart && is28Start ||
                                            isLeapStart && isFebruaryStart && is29Start;
            bool isLastDayOfFebruaryEnd = isLeapEnd == false && isFebruaryEnd && is28End ||
                                          isLeapEnd && isFebruaryEnd && is29End;
            // Only this combined flag lets the end date become 30. An end date on the last day of
            // February is otherwise left as it is.
            bool isLastDayOfFebruaryBoth = isLastDayOfFebruaryStart && isLastDayOfFebruaryEnd;
            // When both dates are the last day of February, both move to day 30. The end date must
            // change before the start date changes, because the check reads the original start.
            int day1 = temp1.Day, day2 = temp2.Day;
            if (isLastDayOfFebruaryBoth)
            {
                // The day numbers are held apart from the dates, so day 30 can stand for the last
                // day of February.
                day2 = 30;
            }
            // Example: 2023-02-28 to 2023-03-31 sets day1 to 30, so the end day 31 also becomes 30
            // below. That gives 30 × 1 + 30 - 30 = 30 days.
            if (isLastDayOfFebruaryStart)
            {
                day1 = 30;
            }
            // is31End reads day2, so an end date already moved to 30 by the February step does not
            // count as 31.
            bool is31End = day2 == 31;
            // An end on day 31 becomes 30 only when the start day (after the February step) is 30
            // or 31.
            bool isStartWithMon30Mon31 = day1 == 30 || day1 == 31;
            bool changeLastDay = is31End && isStartWithMon30Mon31;
            if (changeLastDay)
            {
                day2 = 30;
            }
            bool is31Start = day1 == 31;
            if (is31Start)
            {
                day1 = 30;
            }
            // Example: 2021-01-31 to 2021-03-31 becomes 30 January to 30 March, which is 60 days.
            return 360 * (temp2.Year - temp1.Year) + 30 * (temp2.Month - temp1.Month) + day2 -
                   day1;
        }

        #endregion

        #region function8 -- days360e
        /// <summary>
        /// 30E/360: any day 31 becomes 30 at either end, independently of the other date.
        /// </summary>
        public double days360e(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("finance:days360:missingInputs,Please enter StartDate and EndDate.");
            }
            if (param.Length > 2)
            {
                throw new Exception("finance:days360:tooManyInputs,Too many input arguments - Type 'help days36, for more information");
            }
            // Both arguments go through Convert.ToDateTime, so serial doubles throw. daysdif hands
            // this method datevec results.
            DateTime temp1 = Convert.ToDateTime(param[0]), temp2 = Convert.ToDateTime(param[1]);
            bool is31Start = temp1.Day == 31;
            bool is31End = temp2.Day == 31;
            if (is31Start)
            {
                // The replacement keeps the year and month and drops any time of day.
                temp1 = new DateTime(temp1.Year, temp1.Month, 30);
            }
            if (is31End)
            {
                temp2 = new DateTime(temp2.Year, temp2.Month, 30);
            }
            // Example: 2021-01-31 to 2021-02-28 becomes 30 January to 28 February, so 30 × 1 + 28
            // - 30 = 28 days.
            return 360 * (temp2.Year - temp1.Year) + 30 * (temp2.Month - temp1.Month) + temp2.Day -
                   temp1.Day;
        }

        #endregion

        #region function9 -- days360isda
        /// <summary>
        /// 30/360 ISDA: the start day 31 becomes 30 first. An end day 31 becomes 30 only when the
        /// start day is then 30.
        /// </summary>
        public double days360isda(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("finance:days360:missingInputs,Please enter StartDate and EndDate.");
            }
            if (param.Length > 2)
            {
                throw new Exception("finance:days360:tooManyInputs,Too many input arguments - Type 'help days36, for more information");
            }
            // As in days360e, both arguments must convert with Convert.ToDateTime.
            DateTime temp1 = Convert.ToDateTime(param[0]), temp2 = Convert.ToDateTime(param[1]);
            bool is31Start = temp1.Day == 31;
            if (is31Start)
            {
                temp1 = new DateTime(temp1.Year, temp1.Month, 30);
            }
            bool is31End = temp2.Day == 31;
            // temp1 is read after the start adjustment, so an original start day of 31 also counts
            // as 30 here.
            bool istemp1Is30 = temp1.Day == 30;
            bool changeLastDay = is31End && istemp1Is30;
            if (changeLastDay)
            {
                temp2 = new DateTime(temp2.Year, temp2.Month, 30);
            }
            // Example: 2021-01-30 to 2021-03-31 gives 30 × 2 + 30 - 30 = 60. For 2021-02-15 to
            // 2021-03-31 the end stays at 31, giving 30 + 31 - 15 = 46.
            return 360 * (temp2.Year - temp1.Year) + 30 * (temp2.Month - temp1.Month) + temp2.Day -
                   temp1.Day;
        }
        #endregion

        #region function10 -- days360psa
        /// <summary>
        /// 30/360 PSA: a start on the last day of February is treated as day 30 before the end-date
        /// rule runs.
        /// </summary>
        public double days360psa(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("finance:days360:missingInputs,Please enter StartDate and EndDate.");
            }
            if (param.Length > 2)
            {
                throw new Exception("finance:days360:tooManyInputs,Too many input arguments - Type 'help days36, for more information");
            }
            // Convert.ToDateTime is used again, so serial doubles are not accepted here either.
            DateTime temp1 = Convert.ToDateTime(param[0]), temp2 = Convert.ToDateTime(param[1]);
            double sD = this.datenum(temp1);
            double eD = this.datenum(temp2);
            // Leap status means a year divisible by 4, as in days360.
            bool isLeapStart = temp1.Year % 4 == 0;
            bool isLeapEnd = temp2.Year % 4 == 0;
            bool isFebruaryStart = temp1.Month == 2;
            bool isFebruaryEnd = temp2.Month == 2;
            bool is28Start = temp1.Day == 28;
            bool is29Start = temp1.Day == 29;
            bool is28End = temp2.Day == 28;
            bool is29End = temp2.Day == 29;
            bool isLastDayOfFebruaryStart = isLeapStart == false && isFebruaryStart && is28Start ||
                                            isLeapStart && isFebruaryStart && is29Start;
            // The start day is held apart from the date, so a start on the last day of February
            // can count as day 30.
            int day1 = temp1.Day;
            if (isLastDayOfFebruaryStart)
            {
                day1 = 30;
            }
            bool is31End = temp2.Day == 31;
            // The end-date change triggers only when day1 is 30, either as given or from the
            // February step. A start day of 31 leaves day1 at 31.
            bool is31Start = day1 == 30;
            bool changeLastDay = is31End && is31Start;
            if (changeLastDay)
            {
                temp2 = new DateTime(temp2.Year, temp2.Month, 30);
            }
            // The start day comes from day1 rather than temp1.Day, so the February step counts.
            // Example: 2024-02-29 to 2024-03-15 gives 30 × 1 + 15 - 30 = 15.
            return 360 * (temp2.Year - temp1.Year) + 30 * (temp2.Month - temp1.Month) + temp2.Day -
                   day1;
        }
        #endregion

        #region function11 -- days365
        /// <summary>
        /// 365-day count that ignores leap days. total holds the cumulative days before each month
        /// in a non-leap year. Example: 15 January to 1 March gives 59 - 0 + 1 - 15 = 45.
        /// </summary>
        public double days365(object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("finance:days360:missingInputs,Please enter StartDate and EndDate.");
            }
            if (param.Length > 2)
            {
                throw new Exception("finance:days360:tooManyInputs,Too many input arguments - Type 'help days36, for more information");
            }
            // Both arguments must convert with Convert.ToDateTime. cpnpersz and daysdif pass
            // datevec results.
            DateTime temp1 = Convert.ToDateTime(param[0]), temp2 = Convert.ToDateTime(param[1]);
            double[] total = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
            // A leap day counts the same as 1 March. Example: 2024-02-29 to 2024-03-01 gives 59 -
            // 31 + 1 - 29 = 0.
            return 365 * (temp2.Year - temp1.Year) + total[temp2.Month - 1] - total[temp1.Month - 1] + temp2.Day -
                   temp1.Day;
        }

        #endregion

        #region function12 -- daysact
        /// <summary>
        /// One argument returns its serial number. Two arguments return the second serial number
        /// minus the first, which is negative when the dates are reversed.
        /// </summary>
        public double daysact(object[] param)
        {
            // One or two arguments are accepted. The two checks throw otherwise.
            if (param.Length > 2)
            {
                throw new Exception("Argument Over");
            }
            if (param.Length < 1)
            {
                throw new Exception("Argument Lost");
            }
            if (param.Length == 1)
            {
                // A single double is returned unchanged, because it is already a serial number.
                if (param[0].GetType() == typeof(double))
                {
                    return Convert.ToDouble(param[0]);
                }
                // Any other single argument must convert to DateTime, and its serial number is
                // returned.
                return datenum(Convert.ToDateTime(param[0]));
            }
            // The type test reads only param[0], so a double first argument means param[1] must
            // also convert to double.
            return param[0].GetType() == typeof(double) && param[0].GetType() == typeof(double)
                       ? Convert.ToDouble(param[1]) -
                         Convert.ToDouble(param[0])
                       : this.datenum(Convert.ToDateTime(param[1])) -
                         this.datenum(Convert.ToDateTime(param[0]));
        }

        #endregion

        #region function13 -- daysdif
        /// <summary>
        /// Days between D1 and D2 under param[2] as the basis. D1 and D2 may be DateTime or serial
        /// doubles. param[2] must exist; bases outside 0 to 12 return 0.
        /// </summary>
        public double daysdif(params object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("finance:daysdif:invalidNumberOfInputs,Please enter D1 and D2.");
            }
            double D1 = 0;
            // GetType is called on param[0] directly, so a null D1 throws NullReferenceException
            // before these type checks run.
            if (param[0].GetType() == typeof(DateTime))
            {
                D1 = this.datenum(Convert.ToDateTime(param[0]));
            }
            else if (param[0].GetType() == typeof(double))
            {
                D1 = Convert.ToDouble(param[0]);
            }
            else
            {
                throw new Exception("D1 is error");
            }
            double D2 = 0;
            if (param[1].GetType() == typeof(DateTime))
            {
                D2 = this.datenum(Convert.ToDateTime(param[1]));
            }
            else if (param[1].GetType() == typeof(double))
            {
                D2 = Convert.ToDouble(param[1]);
            }
            else
            {
                throw new Exception("D2 is error");
            }
            double Basis = Convert.ToDouble(param[2]);
            double days = 0;
            // Each branch below tests a separate set of bases, so at most one of them assigns
            // days.
            if (Basis == 0 || Basis == 2 || Basis == 3 || Basis == 8 || Basis == 9 || Basis == 10 || Basis == 12)
            {
                // Bases 0, 2, 3, 8, 9, 10 and 12 count actual days.
                days = this.daysact(new object[]{D1,D2});
            }
            if (Basis == 1)
            {
                // days360 receives serial doubles. The other counters use Convert.ToDateTime, so
                // they receive dates from datevec.
                days = this.days360(new object[] { D1, D2 });
            }
            if (Basis == 4)
            {
                days = this.days360psa(new object[] { this.datevec(D1), this.datevec(D2) });
            }
            if (Basis == 5)
            {
                days = this.days360isda(new object[] { this.datevec(D1), this.datevec(D2) });
            }
            if (Basis == 6 || Basis == 11)
            {
                days = this.days360e(new object[] { this.datevec(D1), this.datevec(D2) });
            }
            if (Basis == 7)
            {
                days = this.days365(new object[] { this.datevec(D1), this.datevec(D2) });
            }
            return days;
        }

        #endregion

        #region function14 -- eomday
        /// <summary>
        /// Last day of the month using the Gregorian rule. Example: 1900 gives 28 and 2000 gives
        /// 29. month must be 1 to 12, or the array index throws.
        /// </summary>
        public int eomday(object[] param)
        {
            // Convert.ToInt32 accepts int or double inputs. A fractional double rounds to the
            // nearest integer.
            int year = Convert.ToInt32(param[0]);
            int month = Convert.ToInt32(param[1]);
            int[] endDays = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
            int i;

            i = endDays[month - 1];
            if (month == 2)
            {
                // Example: 2024 gives remainder 0 by 4 and 24 by 100, so February has 29 days.
                // 1900 fails both tests, so it has 28.
                if (rem(year, 4) == 0 && rem(year, 100) != 0 || rem(year, 400) == 0)
                {
                    i = 29;
                }
            }
            return i;
        }

        #endregion

        #region function15 -- cfdates
        /// <summary>
        /// Builds a matrix of cash-flow dates, one row per bond. Empty cells are null, and columns
        /// that are null for every bond are removed.
        /// </summary>
        public double?[,] cfdates(object[] param)
        {
            #region objVar
            // param[1] is the caller's Maturity, so one zero coupon is made per maturity. That
            // matches instargbondmod's default count.
            List<double> tempDoubles = new List<double>();
            for (int d = 0; d < (param[1] as double[]).Length; d++)
                tempDoubles.Add(0);
            List<object> tempParamsList = new List<object> { tempDoubles.ToArray() };
            tempParamsList.AddRange(param);
            Hashtable bondmodHashTable = this.instargbondmod(tempParamsList.ToArray());
            double[] CouponRate = bondmodHashTable["CouponRate"] as double[];
            double[] Settle = bondmodHashTable["Settle"] as double[];
            double[] Maturity = bondmodHashTable["Maturity"] as double[];
            List<double> Period = new List<double>();
            Period.AddRange(bondmodHashTable["Period"] as double[]);
            double[] Basis = bondmodHashTable["Basis"] as double[];
            double[] EndMonthRule = bondmodHashTable["EndMonthRule"] as double[];
            double?[] IssueDate = bondmodHashTable["IssueDate"] as double?[];
            double?[] FirstCouponDate = bondmodHashTable["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = bondmodHashTable["LastCouponDate"] as double?[];
            double?[] StartDate = bondmodHashTable["StartDate"] as double?[];
            double[] Face = bondmodHashTable["Face"] as double[];
            // isBXlist is filled from the unmodified Period list, before the basis adjustments
            // below can turn a 0 into 2 or 1.
            List<int> isBXlist = new List<int>();
            #endregion
            foreach (double d1 in Period)
            {
                // Bonds with Period 0 are flagged. Later they keep only the maturity date in
                // column 0.
                isBXlist.Add(d1 == 0 ? 1 : 0);//because bXandAdjFlag is not use,so like that.
            }
            bool[] basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                // The test looks at the whole Period list. Once any bond has Period 0, every bond
                // with a basis outside 8 to 12 gets Period 2, even one whose own Period was 4.
                basfOne[index] = basfOne[index] == false && Period.FindAll(item => item == 0).Count > 0;
                if (basfOne[index])
                {
                    Period[index] = 2;
                }
            }
            basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                // This is the same second pass as in cpndatepq: bases 8 to 12 move to Period 1
                // when the list holds any 1 or 0.
                basfOne[index] = basfOne[index] && (Period.FindAll(item => item == 1).Count > 0 || Period.FindAll(item => item == 0).Count > 0);
                if (basfOne[index])
                {
                    Period[index] = 1;
                }
            }
            // Unlike cpndatepq, every bond's coupon dates are inspected here, so the reference
            // date can differ per bond.
            List<double> lastCouponDateFlag = new List<double>();
            // Each coupon date is converted directly. A null entry gives 0, so it is treated as
            // not supplied.
            foreach (double? lc in LastCouponDate)
            {
                lastCouponDateFlag.Add(Convert.ToDouble(lc));
            }
            List<double> firstCouponDateFlag = new List<double>();
            foreach (double? fc in FirstCouponDate)
            {
                firstCouponDateFlag.Add(Convert.ToDouble(fc));
            }
            double[] maturityReplaceDoubles = new double[Maturity.Length];
            Maturity.CopyTo(maturityReplaceDoubles, 0);
            for (int index = 0; index < lastCouponDateFlag.Count; index++)
            {
                if (lastCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(LastCouponDate[index]);
                }
            }
            for (int index = 0; index < firstCouponDateFlag.Count; index++)
            {
                if (firstCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(FirstCouponDate[index]);
                }
            }
            #region matlabVar
            // cpndaten receives the reference date in its Maturity slot. Next is therefore, per
            // bond, the next coupon after Settle, capped at that reference date.
            List<double> Next = this.cpndaten(new object[]{ Settle, maturityReplaceDoubles, Period.ToArray(), Basis, EndMonthRule, IssueDate, FirstCouponDate, LastCouponDate});
            List<DateTime> dateTimes = new List<DateTime>();
            foreach (double nextDate in Next)
            {
                dateTimes.Add(this.datevec(nextDate));
            }
            List<DateTime> dateTimesMaturity = new List<DateTime>();
            foreach (double maturityDate in maturityReplaceDoubles)
            {
                dateTimesMaturity.Add(this.datevec(maturityDate));
            }
            List<DateTime> dateTimesNewSettle = new List<DateTime>();
            foreach (double s in Settle)
            {
                dateTimesNewSettle.Add(this.datevec(s));
            }
            // Prev1 and Prev2 are period indexes measured from Settle, one pair per bond.
            List<double> Prev1 = new List<double>();
            List<double> Prev2 = new List<double>();
            // These starting values make the first bond set both extremes.
            double minPrev2 = double.MinValue;
            double minPrev1 = double.MaxValue;
            // Prev1 and Prev2 bound the range of coupon periods per bond: from one period before
            // the next coupon to one period after the reference date. They are counted in periods
            // relative to Settle.
            for (int d = 0; d < dateTimes.Count; d++)
            {
                //Prev1 maybe the last coupondateless settle
                double temp2 = 12 * (dateTimes[d].Year - dateTimesNewSettle[d].Year) +
                               (dateTimes[d].Month - dateTimesNewSettle[d].Month);

                double temp3 = 12 * (dateTimesMaturity[d].Year - dateTimesNewSettle[d].Year) +
                               (dateTimesMaturity[d].Month - dateTimesNewSettle[d].Month);

                // Example: the next coupon is 4 months after Settle, the reference date is 30
                // months after, and Period is 2. Prev1 = floor(4 × 2 / 12) - 1 = -1 and Prev2 =
                // ceil(30 × 2 / 12) + 1 = 6, so the indexes run from -1 to 6.
                Prev1.Add(Math.Floor(temp2 * Period[d] / 12) - 1);
                Prev2.Add(Math.Ceiling(temp3 * Period[d] / 12) + 1);
                // minPrev2 keeps the largest Prev2 and minPrev1 the smallest Prev1. Together they
                // set the shared column count n1.
                if (minPrev2 < Prev2[d])
                    minPrev2 = Prev2[d];
                if (minPrev1 > Prev1[d])
                    minPrev1 = Prev1[d];
            }
            // If any bond has Period 0, every bond's period range is reset to 0.
            for (int d = 0; d < isBXlist.Count; d++)
            {
                if (isBXlist[d] == 1)
                    for (int i = 0; i < Prev1.Count; i++)
                        Prev1[i] = 0;
                if (isBXlist[d] == 1)
                    for (int i = 0; i < Prev2.Count; i++)
                        Prev2[i] = 0;
            }
            // One row per Settle entry.
            int m1 = Settle.Length;
            // The width spans the smallest Prev1 to the largest Prev2 over all bonds; in the
            // example above, -1 to 6 gives 8 columns. The extremes were taken before the Period 0
            // reset, so that reset does not narrow the matrix.
            int n1 = Convert.ToInt32(minPrev2 - minPrev1 + 1);
            double?[,] cfmonths = new double?[m1, n1];
            for (int d = 0; d < m1; d++)
            {
                List<double> cfmonthsTemp = new List<double>();
                // Each row starts at column 0 with its own Prev1. Rows are therefore left-aligned,
                // and cells past a row's own range stay null.
                for (int i = Convert.ToInt32(Prev1[d]); i <= Prev2[d]; i++)
                {
                    cfmonthsTemp.Add(i);
                }
                for (int i = 0; i < cfmonthsTemp.Count; i++)
                {
                    // Period indexes become month offsets. Example: Period 2 and index 3 give 18
                    // months.
                    cfmonths[d, i] = 12 / Period[d] * cfmonthsTemp[i];
                }
            }
            double[,] cfd1 = new double[dateTimes.Count, 1];
            double[,] cfm1 = new double[dateTimes.Count, 1];
            double[,] cfy1 = new double[dateTimes.Count, 1];
            for (int d = 0; d < dateTimes.Count; d++)
            {
                // The names are crossed here: cfd1 holds years and cfy1 holds days. The dateoffset
                // call below passes them in matching order (cfy1 as day, cfd1 as year).
                cfd1[d, 0] = dateTimes[d].Year;
                cfm1[d, 0] = dateTimes[d].Month;
                cfy1[d, 0] = dateTimes[d].Day;
            }
            // repmat copies each one-column matrix across every column, so each cell carries its
            // bond's reference date parts.
            cfd1 = MatrixOperations.repmat(cfd1, 1, cfmonths.GetLength(1));
            cfm1 = MatrixOperations.repmat(cfm1, 1, cfmonths.GetLength(1));
            cfy1 = MatrixOperations.repmat(cfy1, 1, cfmonths.GetLength(1));
            // A new double matrix starts at 0, so only EndMonthRule 0 needs setting to 4. These
            // are the same codes as eomFlagDoubles in cpndatepq.
            double[,] eom1 = new double[EndMonthRule.Length, 1];
            for (int d = 0; d < EndMonthRule.Length; d++)
            {
                if (EndMonthRule[d] == 0)
                    eom1[d, 0] = 4;
            }
            eom1 = MatrixOperations.repmat(eom1, 1, cfmonths.GetLength(1));
            // Each month offset in the matrix is replaced by the coupon date it yields, stored as
            // a serial number.
            for (int s = 0; s < cfmonths.GetLength(1); s++)
                for (int d = 0; d < cfmonths.GetLength(0); d++)
                {
                    // One dateoffset call runs per cell. A null cell passes a null MonthOffset, so
                    // dateoffset returns nulls and the cell stays null.
                    Hashtable fin = this.dateoffset(new object[] { new[] { cfy1[d, s] }, new[] { cfm1[d, s] }, new[] { cfd1[d, s] }, new[] { cfmonths[d, s] }, new[] { eom1[d, s] } });
                    for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                    {
                        // A cell is overwritten with a serial date only when all three returned
                        // parts are present.
                        if ((fin["CpnDay"] as double?[])[j] != null && (fin["CpnMonth"] as double?[])[j] != null && (fin["CpnYear"] as double?[])[j] != null)
                            cfmonths[d, s] = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                    }
                }
            // m and x both come from LastCouponDate's length. All three matrices are bonds by
            // columns.
            int m = LastCouponDate.GetLength(0);
            int n = cfmonths.GetLength(1);
            double?[,] LCMisDblonescell = new double?[m, n];
            int x = LastCouponDate.GetLength(0);
            int y = cfmonths.GetLength(1);
            double?[,] FCMisDblonescell = new double?[x, y];
            int m2 = Maturity.GetLength(0);
            int n2 = cfmonths.GetLength(1);
            double?[,] maturityReplaceMatrix = new double?[m2, n2];
            for (int s = 0; s < maturityReplaceMatrix.GetLength(1); s++)
                for (int d = 0; d < maturityReplaceMatrix.GetLength(0); d++)
                {
                    // Each row repeats that bond's original Maturity, LastCouponDate and
                    // FirstCouponDate in every column, so the clamps below compare cell by cell.
                    maturityReplaceMatrix[d, s] = Maturity[d];
                    LCMisDblonescell[d, s] = LastCouponDate[d];
                    FCMisDblonescell[d, s] = FirstCouponDate[d];
                }
            // Each date is clamped to the coupon date bounds and to Maturity. Dates before Settle
            // are blanked, except the maturity date itself.
            for (int d = 0; d < cfmonths.GetLength(0); d++)
                for (int s = 0; s < cfmonths.GetLength(1); s++)
                {
                    // In C#, a comparison involving a null is false, so null cells and null coupon
                    // dates pass through these clamps untouched.
                    if (FCMisDblonescell[d, s] != null && cfmonths[d, s] < FCMisDblonescell[d, s])
                    {
                        cfmonths[d, s] = FCMisDblonescell[d, s];
                    }
                    // Any date past Maturity is pulled back to Maturity, so several cells can end
                    // up equal. unique removes those duplicates below.
                    if (cfmonths[d, s] > maturityReplaceMatrix[d, s])
                    {
                        cfmonths[d, s] = maturityReplaceMatrix[d, s];
                    }
                    if (LCMisDblonescell[d, s] != null && cfmonths[d, s] > LCMisDblonescell[d, s] && cfmonths[d, s] < maturityReplaceMatrix[d, s])
                    {
                        cfmonths[d, s] = LCMisDblonescell[d, s];
                    }
                    // Example: with Settle 740000, a cell at 739900 that is not the maturity
                    // becomes null. A cell equal to Maturity is kept even when it falls before
                    // Settle.
                    if (cfmonths[d, s] < Settle[d] && cfmonths[d, s] != maturityReplaceMatrix[d, s])
                    {
                        cfmonths[d, s] = null;
                    }
                }
            // For flagged bonds, the bond's own row is blanked and its first cell set to the
            // reference date.
            for (int d = 0; d < isBXlist.Count; d++)
            {
                if (isBXlist[d] != 0)
                {
                    for (int s = 0; s < cfmonths.GetLength(1); s++)
                    {
                        cfmonths[d, s] = null;
                        // This assignment repeats on every pass of the inner loop. Column 0 is
                        // cleared at s = 0 and then set again, so it ends as the reference date
                        // while the other cells are null.
                        cfmonths[d, 0] = maturityReplaceDoubles[d];
                    }
                }
            }
            // Each row is de-duplicated, sorted and null-padded through unique.
            for (int count = 0; count < m1; count++)
            {
                List<double?> tempcfmonths = new List<double?>();
                for (int s = 0; s < cfmonths.GetLength(1); s++)
                {
                    tempcfmonths.Add(cfmonths[count, s]);
                }
                // Example: the row {740100, 740100, null, 740000} comes back as b = {740000,
                // 740100, null}, so the row becomes {740000, 740100, null, null}.
                Hashtable unique = this.unique(new object[] { tempcfmonths.ToArray(), 0 });
                // b can be shorter than the row, because duplicate values are removed. The loop
                // below pads the remaining cells with null.
                double?[] cft1 = unique["b"] as double?[];
                for (int s = 0; s < cfmonths.GetLength(1); s++)
                {
                    if (s < cft1.Length && cft1[s] != null)
                        cfmonths[count, s] = cft1[s];
                    else
                    {
                        cfmonths[count, s] = null;
                    }
                }
            }
            // Counts columns that hold at least one date. The copy below keeps that many leading
            // columns.
            int days = 0;
            // days counts the columns that hold at least one date in any row.
            for (int d = 0; d < cfmonths.GetLength(1); d++)
            {
                bool flag = true;
                for (int i = 0; i < cfmonths.GetLength(0); i++)
                {
                    if (cfmonths[i, d] != null)
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag == false)
                    days++;
            }
            double?[,] cfmonths2 = new double?[cfmonths.GetLength(0), days];
            for (int d = 0; d < cfmonths2.GetLength(1); d++)
                for (int i = 0; i < cfmonths2.GetLength(0); i++)
                {
                    cfmonths2[i, d] = cfmonths[i, d];
                }
            double?[,] cft = cfmonths2;
            #endregion
            // The cells hold serial dates. A row with fewer dates than the width ends in nulls.
            return cft;
        }

        #endregion

        #region function16 -- cfdatesq
        /// <summary>
        /// Like cfdates, but also accepts periods before Settle (StartDate slot) and after maturity
        /// (Face slot). Those extend the window of cash-flow dates kept per row.
        /// </summary>
        public double?[,] cfdatesq(object[] param)
        {
            #region objVar
            List<double> tempDoubles = new List<double>();
            for (int d = 0; d < (param[1] as double[]).Length; d++)
                tempDoubles.Add(0);
            List<object> tempParamsList = new List<object> { tempDoubles.ToArray() };
            tempParamsList.AddRange(param);
            // As in cfdates, the zero prefix shifts the caller's ninth and tenth arguments into
            // instargbondmod's StartDate and Face slots. They are read back from those keys below.
            Hashtable bondmodHashTable = this.instargbondmod(tempParamsList.ToArray());
            double[] CouponRate = bondmodHashTable["CouponRate"] as double[];
            double[] Settle = bondmodHashTable["Settle"] as double[];
            double[] Maturity = bondmodHashTable["Maturity"] as double[];
            List<double> Period = new List<double>();
            Period.AddRange(bondmodHashTable["Period"] as double[]);
            double[] Basis = bondmodHashTable["Basis"] as double[];
            double[] EndMonthRule = bondmodHashTable["EndMonthRule"] as double[];
            double?[] IssueDate = bondmodHashTable["IssueDate"] as double?[];
            double?[] FirstCouponDate = bondmodHashTable["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = bondmodHashTable["LastCouponDate"] as double?[];
            // Both start null and are set below according to the argument count. Each is read per
            // bond at column 0, and again at its last column.
            double[,] PricingRuleNum = null;
            double[,] Redemp = null;
            int m3 = Settle.Length;
            #endregion
            // With 8 or fewer arguments, no extra periods are added on either side.
            if (param.Length <= 8)
            {
                // Zeros(m3, 1) gives one zero per bond. Redemp refers to the same matrix, so
                // neither side of the window is widened.
                PricingRuleNum = MatrixOperations.Zeros(m3, 1);
                Redemp = PricingRuleNum;
            }
            else
            {
                if (param.Length == 9)
                {
                    Redemp = MatrixOperations.Zeros(m3, 1);
                    // With nine arguments, the ninth is read back from the StartDate key. A null
                    // entry throws, and a scalar argument gives a one-entry array.
                    double?[] badperiods = bondmodHashTable["StartDate"] as double?[];
                    foreach (double? badp in badperiods)
                    {
                        Object o1 = badp;
                        if (o1 == null)
                        {
                            throw new Exception("finance:cfdatesq:negPerBefSet,PeriodsBeforeSettle must be non-negative");
                        }
                    }
                    // VectorToMatrix builds the matrix from the per-bond array. Its column 0 is
                    // read in the window formulas and its last column in the shift step.
                    PricingRuleNum = MatrixOperations.VectorToMatrix(bondmodHashTable["StartDate"] as double?[], false);
                }
                if (param.Length == 10)
                {
                    // param[9] is the caller's tenth argument, which the prefix places in the Face
                    // slot.
                    if (param[9] == null)
                    {
                        throw new Exception("finance:cfdatesq:negPerAftMat,PeriodsAfterMaturity must be non-negative");
                    }
                    double?[] badperiods1 = bondmodHashTable["StartDate"] as double?[];
                    foreach (double? badp1 in badperiods1)
                    {
                        Object o1 = badp1;
                        if (o1 == null)
                        {
                            throw new Exception("finance:cfdatesq:negPerBefSet,PeriodsBeforeSettle must be non-negative");
                        }
                    }
                    PricingRuleNum = MatrixOperations.VectorToMatrix(bondmodHashTable["StartDate"] as double?[], false);
                    // The periods after maturity come back from the Face key as a double[]. A null
                    // result falls back to zeros below.
                    Redemp = MatrixOperations.VectorToMatrix(bondmodHashTable["Face"] as double[], false);
                    if (Redemp == null)
                    {
                        Redemp = MatrixOperations.Zeros(m3, 1);
                    }
                }
            }
            bool[] basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                // This is the same any-zero test as in cfdates: one Period 0 anywhere sends every
                // bond with a basis outside 8 to 12 to Period 2.
                basfOne[index] = basfOne[index] == false && Period.FindAll(item => item == 0).Count > 0;
                if (basfOne[index])
                {
                    Period[index] = 2;
                }
            }
            basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                basfOne[index] = basfOne[index] && (Period.FindAll(item => item == 1).Count > 0 || Period.FindAll(item => item == 0).Count > 0);
                if (basfOne[index])
                {
                    Period[index] = 1;
                }
            }
            List<double> lastCouponDateFlag = new List<double>();
            // As in cpndatepq, each flag list holds a single entry.
            lastCouponDateFlag.Add(LastCouponDate == null || LastCouponDate[0] == null ? 0 : 1);
            List<double> firstCouponDateFlag = new List<double>();
            firstCouponDateFlag.Add(FirstCouponDate == null || FirstCouponDate[0] == null ? 0 : 1);
            double[] maturityReplaceDoubles = new double[Maturity.Length];
            Maturity.CopyTo(maturityReplaceDoubles, 0);
            for (int index = 0; index < lastCouponDateFlag.Count; index++)
            {
                if (lastCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(LastCouponDate[index]);
                }
            }
            for (int index = 0; index < firstCouponDateFlag.Count; index++)
            {
                if (firstCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(FirstCouponDate[index]);
                }
            }
            #region matlabVar
            List<DateTime> dateTimes = new List<DateTime>();
            foreach (double lc in maturityReplaceDoubles)
            {

                dateTimes.Add(this.datevec(lc));
            }

            // The previous coupon date is taken from the reference date against itself, and the
            // next coupon date is taken from Settle.
            List<double> cpndatepblist = this.cpndatepq(new object[]{maturityReplaceDoubles, maturityReplaceDoubles, Period.ToArray(), Basis, EndMonthRule, IssueDate, FirstCouponDate, LastCouponDate});
            List<DateTime> pdvec = new List<DateTime>();
            foreach (double d3 in cpndatepblist)
            {
                pdvec.Add(this.datevec(d3));
            }
            // cpndatenq steps from the reference date until the coupon date passes Settle, with no
            // Maturity test.
            List<double> cpndatenblist = this.cpndatenq(new object[]{Settle, maturityReplaceDoubles, Period.ToArray(), Basis, EndMonthRule, IssueDate, FirstCouponDate, LastCouponDate});
            List<DateTime> ndvec = new List<DateTime>();
            foreach (double d2 in cpndatenblist)
            {
                ndvec.Add(this.datevec(d2));
            }
            List<DateTime> SettDtNew = new List<DateTime>();
            foreach (double d1 in Settle)
            {
                SettDtNew.Add(this.datevec(d1));
            }
            List<double> Prev1 = new List<double>();
            List<double> Prev2 = new List<double>();
            // m1 ends as the largest Prev2 and n1 as the smallest Prev1. The starting values make
            // the first bond set both.
            double m1 = double.MinValue;
            double n1 = double.MaxValue;
            for (int d = 0; d < pdvec.Count; d++)
            {
                //Prev1 maybe the last coupondateless settle
                double tempPrev2 = 12 * (ndvec[d].Year - SettDtNew[d].Year) +
                               (ndvec[d].Month - SettDtNew[d].Month);

                double tempPrev3 = 12 * (pdvec[d].Year - SettDtNew[d].Year) +
                               (pdvec[d].Month - SettDtNew[d].Month);

                // The window widens by PricingRuleNum periods before and by Redemp periods after.
                // Both are read from column 0.
                Prev1.Add(Math.Floor(tempPrev2 * Period[d] / 12) - PricingRuleNum[d, 0] - 1);
                // Example: Period 2, next coupon 3 months after Settle, reference date 24 months
                // after, PricingRuleNum 1 and Redemp 0. Prev1 = floor(0.5) - 1 - 1 = -2 and Prev2
                // = ceil(4) + 0 + 1 = 5, so there are 8 indexes.
                Prev2.Add(Math.Ceiling(tempPrev3 * Period[d] / 12) + Redemp[d, 0] + 1);
                if (m1 < Prev2[d])
                    m1 = Prev2[d];
                if (n1 > Prev1[d])
                    n1 = Prev1[d];
            }
            // allCols spans every bond's range, so narrower rows leave trailing nulls.
            double allCols = m1 - n1 + 1;
            int m2 = Convert.ToInt32(m3);
            int n2 = Convert.ToInt32(allCols);
            double?[,] cfmonths = new double?[m2, n2];
            for (int d = 0; d < m3; d++)
            {
                List<double> cfmonthsTemp = new List<double>();
                for (int i = Convert.ToInt32(Prev1[d]); i <= Prev2[d]; i++)
                {
                    cfmonthsTemp.Add(i);
                }
                for (int i = 0; i < cfmonthsTemp.Count; i++)
                {
                    // Period indexes become month offsets as in cfdates, at 12/Period months per
                    // index.
                    cfmonths[d, i] = 12 / Period[d] * cfmonthsTemp[i];
                }
            }
            // As in cfdates, cfd holds years and cfy holds days. The dateoffset call below passes
            // cfy as the day and cfd as the year.
            double[,] cfd = new double[dateTimes.Count, 1];
            double[,] cfm = new double[dateTimes.Count, 1];
            double[,] cfy = new double[dateTimes.Count, 1];
            for (int d = 0; d < dateTimes.Count; d++)
            {
                cfd[d, 0] = dateTimes[d].Year;
                cfm[d, 0] = dateTimes[d].Month;
                cfy[d, 0] = dateTimes[d].Day;
            }
            cfd = MatrixOperations.repmat(cfd, 1, cfmonths.GetLength(1));
            cfm = MatrixOperations.repmat(cfm, 1, cfmonths.GetLength(1));
            cfy = MatrixOperations.repmat(cfy, 1, cfmonths.GetLength(1));
            // EndMonthRule 0 maps to code 4. Any other value stays 0.
            double[,] eom = new double[EndMonthRule.Length, 1];
            for (int d = 0; d < EndMonthRule.Length; d++)
            {
                if (EndMonthRule[d] == 0)
                    eom[d, 0] = 4;
            }
            eom = MatrixOperations.repmat(eom, 1, cfmonths.GetLength(1));

            for (int s = 0; s < cfmonths.GetLength(1); s++)
                for (int d = 0; d < cfmonths.GetLength(0); d++)
                {
                    // One call runs per cell. Null cells pass a null offset and stay null.
                    Hashtable fin = this.dateoffset(new object[] { new[] { cfy[d, s] }, new[] { cfm[d, s] }, new[] { cfd[d, s] }, new[] { cfmonths[d, s] }, new[] { eom[d, s] } });
                    for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                    {
                        if ((fin["CpnDay"] as double?[])[j] != null && (fin["CpnMonth"] as double?[])[j] != null && (fin["CpnYear"] as double?[])[j] != null)
                            cfmonths[d, s] = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                    }
                }
            // For each bond, the 1-based columns on or before Settle and those after Maturity are
            // found. The row is then shifted so it starts PricingRuleNum columns before the last
            // Settle column and ends Redemp columns after the first column past Maturity.
            for (int d = 0; d < Settle.Length; d++)
            {
                List<int> cfmrow = new List<int>();
                List<int> cfmmrow = new List<int>();
                for (int j = 0; j < cfmonths.GetLength(1); j++)
                {
                    // Positions are stored 1-based. i1 and j1 below are 1-based too, and imj turns
                    // them back into 0-based columns.
                    if (cfmonths[d, j] != null && cfmonths[d, j] <= Settle[d])
                        cfmrow.Add(j + 1);
                    if (cfmonths[d, j] != null && cfmonths[d, j] > Maturity[d])
                        cfmmrow.Add(j + 1);
                }
                // Without any column on or before Settle, the row starts at column 1. Without any
                // column past Maturity, j1 stays 0 and the row is left empty.
                int i1 = 1;
                if (cfmrow.Count != 0)
                    i1 = cfmrow[cfmrow.Count - 1] - Convert.ToInt32(PricingRuleNum[d, PricingRuleNum.GetLength(1) - 1]) +
                         1;
                int j1 = 0;
                if (cfmmrow.Count != 0)
                    j1 = cfmmrow[0] + Convert.ToInt32(Redemp[d, Redemp.GetLength(1) - 1]) - 1;
                List<int> imj = new List<int>();
                for (int i = i1; i <= j1; i++)
                {
                    imj.Add(i - 1);
                }
                // When i1 is at least 1, each source column imj[i] is at or to the right of i.
                // Copying left to right therefore reads cells that have not been overwritten yet.
                for (int i = 0; i < cfmonths.GetLength(1); i++)
                {
                    if (i < imj.Count)
                        cfmonths[d, i] = cfmonths[d, imj[i]];
                    else
                    {
                        cfmonths[d, i] = null;
                    }
                }
            }
            // k counts every non-null cell in the matrix, not only the columns, so the result can
            // be wider than its filled part.
            int k = 0;
            for (int j = 0; j < cfmonths.GetLength(1); j++)
            {
                for (int i = 0; i < cfmonths.GetLength(0); i++)
                {
                    if (cfmonths[i, j] != null)
                        k++;
                }
            }
            // Values are copied to the same [i, j] position, so every column index that holds a
            // value must be below k.
            double?[,] cfmk = new double?[cfmonths.GetLength(0), k];
            for (int j = 0; j < cfmonths.GetLength(1); j++)
            {
                for (int i = 0; i < cfmonths.GetLength(0); i++)
                {
                    if (cfmonths[i, j] != null)
                        cfmk[i, j] = cfmonths[i, j];
                }
            }
            double?[,] cft = cfmk;
            #endregion
            // Serial dates, with nulls in the unused cells.
            return cft;
        }

        #endregion

        #region function17 -- cpndaten
        /// <summary>
        /// Next coupon date strictly after Settle for each bond. It is capped at Maturity, and it
        /// becomes Maturity for Period 0 or when Settle is on or after LastCouponDate.
        /// </summary>
        public List<double> cpndaten(object[] param)
        {
            #region objVar
            List<double> tempDoubles = new List<double>();
            for (int d = 0; d < (param[1] as double[]).Length; d++)
                tempDoubles.Add(0);
            List<object> tempParamsList = new List<object> { tempDoubles.ToArray() };
            tempParamsList.AddRange(param);
            // The zero-coupon prefix and the parsing are the same as in the other coupon-date
            // methods. When called from cfdates, param[1] is the reference date passed in the
            // Maturity slot.
            Hashtable bondmodHashTable = this.instargbondmod(tempParamsList.ToArray());
            double[] CouponRate = bondmodHashTable["CouponRate"] as double[];
            double[] Settle = bondmodHashTable["Settle"] as double[];
            double[] Maturity = bondmodHashTable["Maturity"] as double[];
            List<double> Period = new List<double>();
            Period.AddRange(bondmodHashTable["Period"] as double[]);
            double[] Basis = bondmodHashTable["Basis"] as double[];
            double[] EndMonthRule = bondmodHashTable["EndMonthRule"] as double[];
            double?[] IssueDate = bondmodHashTable["IssueDate"] as double?[];
            double?[] FirstCouponDate = bondmodHashTable["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = bondmodHashTable["LastCouponDate"] as double?[];
            double?[] StartDate = bondmodHashTable["StartDate"] as double?[];
            double[] Face = bondmodHashTable["Face"] as double[];
            // isBXlist is filled from the unmodified Period, so a bond that was given Period 0 is
            // still recognised after the adjustments turn its Period into 2 or 1.
            List<double> isBXlist = new List<double>();
            #endregion
            foreach (double d1 in Period)
            {
                isBXlist.Add(d1 == 0 ? 1 : 0);//because bXandAdjFlag is not use,so like that.
            }
            bool[] basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                basfOne[index] = basfOne[index] == false && Period.FindAll(item => item == 0).Count > 0;
                if (basfOne[index])
                {
                    Period[index] = 2;
                }
            }
            basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                basfOne[index] = basfOne[index] && (Period.FindAll(item => item == 1).Count > 0 || Period.FindAll(item => item == 0).Count > 0);
                if (basfOne[index])
                {
                    Period[index] = 1;
                }
            }
            List<double> lastCouponDateFlag = new List<double>();
            // Every bond's coupon date entry is read, unlike cpndatepq, which checks only the
            // first.
            foreach (double? lc in LastCouponDate)
            {
                lastCouponDateFlag.Add(Convert.ToDouble(lc));
            }
            List<double> firstCouponDateFlag = new List<double>();
            foreach (double? fc in FirstCouponDate)
            {
                firstCouponDateFlag.Add(Convert.ToDouble(fc));
            }
            // The reference date per bond starts as Maturity. It is replaced by LastCouponDate,
            // and then by FirstCouponDate, when those are present.
            double[] maturityReplaceDoubles = new double[Maturity.Length];
            Maturity.CopyTo(maturityReplaceDoubles, 0);
            for (int index = 0; index < lastCouponDateFlag.Count; index++)
            {
                if (lastCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(LastCouponDate[index]);
                }
            }
            for (int index = 0; index < firstCouponDateFlag.Count; index++)
            {
                if (firstCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(FirstCouponDate[index]);
                }
            }
            // These are the same end-of-month codes as in cpndatepq: 4 for EndMonthRule 0,
            // otherwise 0.
            List<double> eomFlagDoubles = new List<double>();
            foreach (double deom in EndMonthRule)
            {
                if (deom == 0)
                {
                    eomFlagDoubles.Add(4);
                }
                else
                {
                    eomFlagDoubles.Add(0);
                }
            }
            #region matlabVar
            List<DateTime> dateTimes = new List<DateTime>();
            foreach (double n in maturityReplaceDoubles)
            {
                dateTimes.Add(this.datevec(n));
            }
            List<DateTime> dateTimes1 = new List<DateTime>();
            foreach (double n in Settle)
            {
                dateTimes1.Add(this.datevec(n));
            }
            List<double?> cpnNums = new List<double?>();
            for (int i = 0; i < dateTimes.Count; i++)
            {
                double temp = 12 * (dateTimes1[i].Year - dateTimes[i].Year) + (dateTimes1[i].Month - dateTimes[i].Month);
                // The rounding to whole coupon periods is the same as in cpndatepq. Example:
                // Period 4 and a gap of -7 months give ceil(-7 × 4 / 12) × 3 = -2 × 3 = -6 months.
                temp = Math.Ceiling(temp * Period[i] / 12) * 12 / Period[i];
                cpnNums.Add(temp);
            }
            List<double> cpndatenbp = new List<double>();
            for (int i = 0; i < dateTimes.Count; i++)
            {
                Hashtable fin = this.dateoffset(new object[] {new double[] {dateTimes[i].Day},
                                                               new double[] {dateTimes[i].Month},
                                                               new double[] {dateTimes[i].Year},
                                                               new double?[] {cpnNums[i]},
                                                               new double[] {eomFlagDoubles[i]}});
                double temp = 0;
                for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                {
                    temp = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                    // This is the same step test as in cpndatepq: one period later while the date
                    // is on or before Settle and before Maturity.
                    if (temp <= Settle[i] && temp < Maturity[i])
                    {
                        cpnNums[i] += 12 / Period[i];
                    }
                }
                fin = this.dateoffset(new object[] { new double[] { dateTimes[i].Day },
                                                               new double[] { dateTimes[i].Month },
                                                               new double[] { dateTimes[i].Year },
                                                               new double?[] { cpnNums[i] },
                                                               new double[] { eomFlagDoubles[i] } });
                for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                {
                    temp = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                    // cpndatenbp gets one date per bond in bond order, so index i lines up with
                    // Settle and Maturity below.
                    cpndatenbp.Add(temp);
                }
            }

            // A second step is made when the date found is still on or before Settle. Its result
            // replaces the date at index i.
            for (int i = 0; i < Settle.Length; i++)
            {
                // Example: with Period 2, a date still equal to Settle after the first step moves
                // another 6 months, and the offset is kept in cpnNums.
                if (cpndatenbp[i] <= Settle[i] && cpndatenbp[i] < Maturity[i])
                {
                    cpnNums[i] += 12 / Period[i];
                    Hashtable fin = this.dateoffset(new object[] { new double[] { dateTimes[i].Day },
                                                               new double[] { dateTimes[i].Month },
                                                               new double[] { dateTimes[i].Year },
                                                               new double?[] { cpnNums[i] },
                                                               new double[] { eomFlagDoubles[i] } });
                    for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                    {
                        double temp = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                        cpndatenbp[i] = temp;
                    }
                }
            }

            for (int i = 0; i < Settle.Length; i++)
            {
                // Before the first coupon date, the next coupon date is FirstCouponDate itself.
                if (FirstCouponDate[i] != null && Settle[i] < Convert.ToDouble(FirstCouponDate[i]))
                {
                    cpndatenbp[i] = Convert.ToDouble(FirstCouponDate[i]);
                }
                // instargbondmod requires FirstCouponDate to be on or before LastCouponDate.
                // Settle therefore cannot be both before the first coupon date and on or after the
                // last, so at most one of these two overrides applies.
                if (LastCouponDate[i] != null && Settle[i] >= Convert.ToDouble(LastCouponDate[i]))
                    cpndatenbp[i] = Maturity[i];
            }
            for (int i = 0; i < isBXlist.Count; i++)
                if (isBXlist[i] == 1)
                    cpndatenbp[i] = Maturity[i];
            // This final cap keeps every returned date at or before the Maturity this method
            // received. When called from cfdates, that is the reference date.
            for (int i = 0; i < cpndatenbp.Count; i++)
            {
                if (cpndatenbp[i] > Maturity[i])
                    cpndatenbp[i] = Maturity[i];
            }
            #endregion
            return cpndatenbp;
        }

        #endregion

        #region function18 -- cpndatenq
        /// <summary>
        /// Coupon date for each bond, reached by stepping periods until the date passes Settle.
        /// Unlike cpndatepq, there is no Maturity condition.
        /// </summary>
        public List<double> cpndatenq(object[] param)
        {
            #region objVar
            List<double> tempDoubles = new List<double>();
            for (int d = 0; d < (param[1] as double[]).Length; d++)
                tempDoubles.Add(0);
            List<object> tempParamsList = new List<object> { tempDoubles.ToArray() };
            tempParamsList.AddRange(param);
            // The prefix and parsing are the same as in cpndatepq. Here too, param[1] sets the
            // bond count.
            Hashtable bondmodHashTable = this.instargbondmod(tempParamsList.ToArray());
            double[] CouponRate = bondmodHashTable["CouponRate"] as double[];
            double[] Settle = bondmodHashTable["Settle"] as double[];
            double[] Maturity = bondmodHashTable["Maturity"] as double[];
            List<double> Period = new List<double>();
            Period.AddRange(bondmodHashTable["Period"] as double[]);
            double[] Basis = bondmodHashTable["Basis"] as double[];
            double[] EndMonthRule = bondmodHashTable["EndMonthRule"] as double[];
            double?[] IssueDate = bondmodHashTable["IssueDate"] as double?[];
            double?[] FirstCouponDate = bondmodHashTable["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = bondmodHashTable["LastCouponDate"] as double?[];
            double?[] StartDate = bondmodHashTable["StartDate"] as double?[];
            double[] Face = bondmodHashTable["Face"] as double[];
            #endregion
            bool[] basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                basfOne[index] = basfOne[index] == false && Period.FindAll(item => item == 0).Count > 0;
                if (basfOne[index])
                {
                    Period[index] = 2;
                }
            }
            basfOne = new MatLabFun().Isisma(Basis);
            for (int index = 0; index < basfOne.Length; index++)
            {
                basfOne[index] = basfOne[index] && (Period.FindAll(item => item == 1).Count > 0 ||
                                                    Period.FindAll(item => item == 0).Count > 0);
                if (basfOne[index])
                {
                    Period[index] = 1;
                }
            }
            List<double> lastCouponDateFlag = new List<double>();
            // As in cpndatepq, each flag list holds a single entry.
            lastCouponDateFlag.Add(LastCouponDate == null || LastCouponDate[0] == null ? 0 : 1);
            List<double> firstCouponDateFlag = new List<double>();
            firstCouponDateFlag.Add(FirstCouponDate == null || FirstCouponDate[0] == null ? 0 : 1);
            double[] maturityReplaceDoubles = new double[Maturity.Length];
            Maturity.CopyTo(maturityReplaceDoubles, 0);
            for (int index = 0; index < lastCouponDateFlag.Count; index++)
            {
                if (lastCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(LastCouponDate[index]);
                }
            }
            for (int index = 0; index < firstCouponDateFlag.Count; index++)
            {
                if (firstCouponDateFlag[index] != 0 /*false*/)
                {
                    maturityReplaceDoubles[index] = Convert.ToDouble(FirstCouponDate[index]);
                }
            }
            List<double> eomFlagDoubles = new List<double>();
            foreach (double deom in EndMonthRule)
            {
                if (deom == 0)
                {
                    eomFlagDoubles.Add(4);
                }
                else
                {
                    eomFlagDoubles.Add(0);
                }
            }
            #region matlabVar
            List<DateTime> dateTimes = new List<DateTime>();
            foreach (double n in maturityReplaceDoubles)
            {
                dateTimes.Add(this.datevec(n));
            }
            List<DateTime> dateTimes1 = new List<DateTime>();
            foreach (double n in Settle)
            {
                dateTimes1.Add(this.datevec(n));
            }
            List<double?> cpnNums = new List<double?>();
            for (int i = 0; i < dateTimes.Count; i++)
            {
                double temp = 12 * (dateTimes1[i].Year - dateTimes[i].Year) + (dateTimes1[i].Month - dateTimes[i].Month);
                // The rounding is the same as in cpndaten. Example: Period 2 and a gap of -13
                // months give -12 months.
                temp = Math.Ceiling(temp * Period[i] / 12) * 12 / Period[i];
                cpnNums.Add(temp);
            }
            List<double> Before = new List<double>();
            for (int i = 0; i < dateTimes.Count; i++)
            {
                Hashtable fin = this.dateoffset(new object[]{new double[]{dateTimes[i].Day},
                                                               new double[]{dateTimes[i].Month},
                                                               new double[]{dateTimes[i].Year},
                                                               new double?[]{cpnNums[i]},
                                                               new double[]{eomFlagDoubles[i]}});
                double temp = 0;
                for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                {
                    temp = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                    // There is no Maturity test, so the offset moves one period whenever the date
                    // is on or before Settle. The result can therefore lie past Maturity when
                    // Settle falls on Maturity.
                    if (temp <= Settle[i])
                    {
                        cpnNums[i] += 12 / Period[i];
                    }
                }
                fin = this.dateoffset(new object[]{new double[]{dateTimes[i].Day},
                                                               new double[]{dateTimes[i].Month},
                                                               new double[]{dateTimes[i].Year},
                                                               new double?[]{cpnNums[i]},
                                                               new double[]{eomFlagDoubles[i]}});
                for (int j = 0; j < (fin["CpnDay"] as double?[]).Length; j++)
                {
                    temp = this.datenum(new DateTime(Convert.ToInt32((fin["CpnYear"] as double?[])[j]), Convert.ToInt32((fin["CpnMonth"] as double?[])[j]), Convert.ToInt32((fin["CpnDay"] as double?[])[j])));
                    // Before gets one date per bond in bond order. cpnpersz pairs it with
                    // cpndatepq's list by index.
                    Before.Add(temp);
                }
            }
            #endregion
            return Before;
        }

        #endregion

        #region function19 -- Instargbond
        /// <summary>
        /// Parses and validates bond arguments in the order CouponRate, Settle, Maturity, Period,
        /// Basis, EndMonthRule, IssueDate, FirstCouponDate, LastCouponDate, StartDate, Face. It
        /// returns a Hashtable of per-bond arrays keyed by those names.
        /// </summary>
        public Hashtable Instargbond(params object[] param)
        {
            #region check param is valid

            // The count includes CouponRate in slot 0, so 3 means CouponRate, Settle and Maturity.
            if (param.Length < 3)
                throw new Exception("finance:instargbondmod:notEnoughInputs,Settle and Maturity are required.");
            if (param.Length > 11)
                throw new Exception("finance:instargbondmod:tooManyInputs,Too many input arguments.");
            #endregion
            List<double> couponRateList = new List<double>();
            List<double> newSettleList = new List<double>();
            List<double> maturityList = new List<double>();
            List<double> periodList = new List<double>();
            List<double> basisList = new List<double>();
            List<double> endMonthRuleList = new List<double>();
            List<double?> issueDateList = new List<double?>();
            List<double?> firstCouponDateList = new List<double?>();
            List<double?> lastCouponDateList = new List<double?>();
            List<double?> startDateList = new List<double?>();
            List<double> faceList = new List<double>();
            #region analysis param,and change the initial type
            // Maturity sets the bond count. A scalar Settle, and every defaulted field, is
            // repeated once per maturity.
            if (param[2].GetType()!=typeof(DateTime[])&&param[2].GetType()!=typeof(double[]))
            {
                throw new Exception("Maturity is error.");
            }
            // DateTime values are converted with datenum. Double values are taken as serial
            // numbers already.
            if ((param[2].GetType() == typeof(DateTime[])))
            {
                foreach (DateTime dt in param[2] as DateTime[])
                {
                    maturityList.Add(this.datenum(dt));
                }
            }
            if ((param[2].GetType() == typeof(double[])))
            {
                foreach (double dt in param[2] as double[])
                {
                    maturityList.Add(dt);
                }
            }
            
            if (!(param[1].GetType() == typeof(DateTime) || param[1].GetType() == typeof(double) ||param[1].GetType()==typeof(DateTime[])||param[1].GetType()==typeof(double[])))
            {
                throw new Exception("Settle is error.");
            }
            if (param[1].GetType() == typeof(DateTime))
            {
                DateTime dt =Convert.ToDateTime(param[1]);
                foreach (double d in maturityList)
                {
                    newSettleList.Add(this.datenum(dt));
                }
            }
            if (param[1].GetType() == typeof(DateTime[]))
            {
                // An array Settle is taken as given. Its length is not compared with Maturity's
                // here, but the check loop below reads it at every coupon-rate index.
                DateTime[] dt = param[1] as DateTime[];
                foreach (DateTime d in dt)
                {
                    newSettleList.Add(this.datenum(d));
                }
            }
            if (param[1].GetType() == typeof (double))
            {
                double d = Convert.ToDouble(param[1]);
                foreach (double dl in maturityList)
                {
                    newSettleList.Add(d);
                }
            }
            if (param[1].GetType() == typeof (double[]))
            {
                double[] dt = param[1] as double[];
                foreach (double d in dt)
                {
                    newSettleList.Add(d);
                }
            }
            // Defaults: coupon rate 0, Period 2, Basis 0, EndMonthRule 1, Face 100. Unset dates
            // are null.
            if (param[0] == null || param[0].GetType() != typeof(double[]))
            {
                foreach (double d in maturityList)
                {
                    couponRateList.Add(0);
                }
            }
            else
            {
                couponRateList.AddRange(param[0] as double[]);
            }
            // A Period that is not a double[], such as a scalar double, is replaced by the default
            // rather than rejected.
            if (param.Length < 4 || param[3] == null || (param[3].GetType() != typeof(double[])))
            {
                foreach (double d in maturityList)
                {
                    periodList.Add(2);
                }
            }
            else
            {
                periodList.AddRange(param[3] as double[]);
            }
            if (param.Length < 5 || param[4] == null || (param[4].GetType() != typeof(double[])))
            {
                foreach (double d in maturityList)
                {
                    basisList.Add(0);
                }
            }
            else
            {
                basisList.AddRange(param[4] as double[]);
            }
            if (param.Length < 6 || param[5] == null || (param[5].GetType() != typeof(double[])))
            {
                foreach (double d in maturityList)
                {
                    endMonthRuleList.Add(1);
                }
            }
            else
            {
                endMonthRuleList.AddRange(param[5] as double[]);
            }
            // && binds tighter than ||, so the default applies when the argument is missing, null,
            // or of none of the five accepted types.
            if (param.Length < 7 || param[6] == null || param[6].GetType() != typeof(DateTime[])&&param[6].GetType() != typeof(double?[])&&param[6].GetType() != typeof(DateTime)&&param[6].GetType() != typeof(double)&&param[6].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    issueDateList.Add(null);
                }
            }
            else
            {
                if (param[6].GetType() == typeof(DateTime[]))
                {
                    foreach (DateTime dt in param[6] as DateTime[])
                    {
                        issueDateList.Add(this.datenum(dt));
                    }
                }
                // A nullable array keeps its nulls, so individual bonds can leave the date unset.
                if (param[6].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[6] as double?[])
                    {
                        issueDateList.Add(dt);
                    }
                }
                if (param[6].GetType() == typeof(DateTime))
                {
                    issueDateList.Add(this.datenum(Convert.ToDateTime(param[6])));
                }
                // A scalar date adds a single entry rather than one per bond, so with several
                // bonds, index access past 0 throws.
                if (param[6].GetType() == typeof(double?)|| param[6].GetType() == typeof(double))
                {
                    issueDateList.Add(Convert.ToDouble(param[6]));
                }
            }

            if (param.Length < 8 || param[7] == null || param[7].GetType() != typeof(DateTime[]) && param[7].GetType() != typeof(double?[]) && param[7].GetType() != typeof(DateTime) && param[7].GetType() != typeof(double) && param[7].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    firstCouponDateList.Add(null);
                }
            }
            else
            {
                if (param[7].GetType() == typeof(DateTime[]))
                {
                    foreach (DateTime dt in param[7] as DateTime[])
                    {
                        firstCouponDateList.Add(this.datenum(dt));
                    }
                }
                if (param[7].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[7] as double?[])
                    {
                        firstCouponDateList.Add(dt);
                    }
                }
                if (param[7].GetType() == typeof(DateTime))
                {
                    firstCouponDateList.Add(this.datenum(Convert.ToDateTime(param[7])));
                }
                if (param[7].GetType() == typeof(double?)|| param[7].GetType() == typeof(double))
                {
                    firstCouponDateList.Add(Convert.ToDouble(param[7]));
                }
            }

            if (param.Length < 9 || param[8] == null ||
                param[8].GetType() != typeof(DateTime[]) && param[8].GetType() != typeof(double?[]) &&
                param[8].GetType() != typeof(DateTime) && param[8].GetType() != typeof(double) &&
                param[8].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    lastCouponDateList.Add(null);
                }
            }
            else
            {
                if (param[8].GetType() == typeof(DateTime[]))
                {
                    foreach (DateTime dt in param[8] as DateTime[])
                    {
                        lastCouponDateList.Add(this.datenum(dt));
                    }
                }
                if (param[8].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[8] as double?[])
                    {
                        lastCouponDateList.Add(dt);
                    }
                }
                if (param[8].GetType() == typeof(DateTime))
                {
                    lastCouponDateList.Add(this.datenum(Convert.ToDateTime(param[8])));
                }
                if (param[8].GetType() == typeof(double?) || param[8].GetType() == typeof(double))
                {
                    lastCouponDateList.Add(Convert.ToDouble(param[8]));
                }
            }

            if (param.Length < 10 || param[9] == null ||
                param[9].GetType() != typeof(DateTime[]) && param[9].GetType() != typeof(double?[]) &&
                param[9].GetType() != typeof(DateTime) && param[9].GetType() != typeof(double) &&
                param[9].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    startDateList.Add(null);
                }
            }
            else
            {
                if (param[9].GetType() == typeof(DateTime[]))
                {
                    foreach (DateTime dt in param[9] as DateTime[])
                    {
                        startDateList.Add(this.datenum(dt));
                    }
                }
                if (param[9].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[9] as double?[])
                    {
                        startDateList.Add(dt);
                    }
                }
                if (param[9].GetType() == typeof(DateTime))
                {
                    startDateList.Add(this.datenum(Convert.ToDateTime(param[9])));
                }
                if (param[9].GetType() == typeof(double?) || param[9].GetType() == typeof(double))
                {
                    startDateList.Add(Convert.ToDouble(param[9]));
                }
            }

            // param[10] is not null-checked before GetType, so a null Face throws
            // NullReferenceException.
            if (param.Length < 11 || param[10].GetType() != typeof(double?[]) && param[10].GetType() != typeof(double[]) && param[10].GetType() != typeof(double)&&param[10].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    faceList.Add(100);
                }
            }
            else
            {
                if (param[10].GetType() == typeof(double[]))
                {
                    faceList.AddRange(param[10] as double[]);
                }
                if (param[10].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[10] as double?[])
                    {
                        faceList.Add(Convert.ToDouble(dt));
                    }
                }
                if (param[10].GetType() == typeof(double?) || param[10].GetType() == typeof(double))
                {
                    faceList.Add(Convert.ToDouble(param[10]));
                }
            }
            #endregion
            #region check input params
            // The loop runs over coupon rates, so every other list must be at least that long.
            // Here Settle equal to Maturity is rejected.
            for (int i = 0; i < couponRateList.Count; i++)
            {
                if (newSettleList[i] >= maturityList[i])
                {
                    throw new Exception(
                        "Finance:instargbond:invalidSettle,Settle must be less than Maturity for all Bonds.");
                }
                if (issueDateList[i] != null&& issueDateList[i] > newSettleList[i])
                {
                    throw new Exception("Finance:instargbond:invalidIssuedate,IssueDate must be less than or equal to Settle for all Bonds.");
                }
                // The Count checks let a short list, such as the single entry that a scalar date
                // produces, skip these tests for later bonds.
                if (firstCouponDateList.Count - 1 >= i && lastCouponDateList.Count - 1 >= i &&
                    firstCouponDateList[i] != null && lastCouponDateList[i] != null &&
                    firstCouponDateList[i] > lastCouponDateList[i])
                {
                    throw new Exception("Finance:instargbond:firstCouponDateMustComeBeforeLastCouponDate,FirstCouponDate must be less than or equal to LastCouponDate.");
                }
                if (firstCouponDateList.Count - 1 >= i && maturityList.Count - 1 >= i && firstCouponDateList[i] != null &&
                    firstCouponDateList[i] > maturityList[i])
                {
                    throw new Exception("Finance:instargbond:firstCouponDateMustComeBeforeMaturity,FirstCouponDate must be less than or equal to Maturity.");
                }
                if (firstCouponDateList.Count - 1 >= i && issueDateList.Count - 1 >= i &&
                    firstCouponDateList[i] != null && issueDateList[i] != null &&
                    firstCouponDateList[i] < issueDateList[i])
                {
                    throw new Exception("'Finance:instargbond:firstCouponDateMustComeAfterIssueDate,FirstCouponDate must be greater than or equal to IssueDate.");
                }
                if (lastCouponDateList.Count - 1 >= i && lastCouponDateList[i] != null &&
                    lastCouponDateList[i] > maturityList[i])
                {
                    throw new Exception("Finance:instargbond:LastCouponDateMustComeBeforeMaturity,LastCouponDate must be less than or equal to Maturity.");
                }
                if (lastCouponDateList.Count - 1 >= i && lastCouponDateList[i] != null &&
                    issueDateList.Count - 1 >= i && issueDateList[i] != null && lastCouponDateList[i] < issueDateList[i])
                {
                    throw new Exception("'Finance:instargbond:LastCouponDateMustComeAfterIssueDate,LastCouponDate must be greater than or equal to IssueDate.");
                }
                // Allowed periods are 0, 1, 2, 3, 4, 6 and 12.
                if (periodList[i] != 1 && periodList[i] != 2 && periodList[i] != 3 && periodList[i] != 4 && periodList[i] != 6 && periodList[i] != 12&&periodList[i]!=0)
                {
                    throw new Exception("Finance:instargbond:invalidPeriod,Invalid Period value for coupon payment frequency.");
                }
            }
            #endregion

            // Callers cast the values back with as. CouponRate, Settle, Maturity, Period, Basis,
            // EndMonthRule and Face are double[], and the four optional dates are double?[].
            return new Hashtable{
                {"CouponRate",couponRateList.ToArray()},
                {"Settle",newSettleList.ToArray()},
                {"Maturity",maturityList.ToArray()},
                {"Period",periodList.ToArray()},
                {"Basis",basisList.ToArray()},
                {"EndMonthRule",endMonthRuleList.ToArray()},
                {"IssueDate",issueDateList.ToArray()},
                {"FirstCouponDate",firstCouponDateList.ToArray()},
                {"LastCouponDate",lastCouponDateList.ToArray()},
                {"StartDate",startDateList.ToArray()},
                {"Face",faceList.ToArray()}
            };
        }

        #endregion

        #region function20 -- instargbond rewrite
        /// <summary>
        /// Same parsing as Instargbond. The one difference is that Settle equal to Maturity is
        /// accepted; only Settle after Maturity throws.
        /// </summary>
        public Hashtable instargbondmod(object[] param)
        {
            #region check param is valid

            // The argument-count limits are the same as in Instargbond. The count includes the
            // zero coupon array that the callers in this class put in slot 0.
            if (param.Length < 3)
                throw new Exception("finance:instargbondmod:notEnoughInputs,Settle and Maturity are required.");
            if (param.Length > 11)
                throw new Exception("finance:instargbondmod:tooManyInputs,Too many input arguments.");
            #endregion
            List<double> couponRateList = new List<double>();
            List<double> newSettleList = new List<double>();
            List<double> maturityList = new List<double>();
            List<double> periodList = new List<double>();
            List<double> basisList = new List<double>();
            List<double> endMonthRuleList = new List<double>();
            List<double?> issueDateList = new List<double?>();
            List<double?> firstCouponDateList = new List<double?>();
            List<double?> lastCouponDateList = new List<double?>();
            List<double?> startDateList = new List<double?>();
            List<double> faceList = new List<double>();
            #region analysis param,and change the initial type
            if (param[2].GetType() != typeof(DateTime[]) && param[2].GetType() != typeof(double[]))
            {
                throw new Exception("Maturity is error.");
            }
            if ((param[2].GetType() == typeof(DateTime[])))
            {
                foreach (DateTime dt in param[2] as DateTime[])
                {
                    maturityList.Add(this.datenum(dt));
                }
            }
            if ((param[2].GetType() == typeof(double[])))
            {
                foreach (double dt in param[2] as double[])
                {
                    maturityList.Add(dt);
                }
            }

            if (!(param[1].GetType() == typeof(DateTime) || param[1].GetType() == typeof(double) || param[1].GetType() == typeof(DateTime[]) || param[1].GetType() == typeof(double[])))
            {
                throw new Exception("Settle is error.");
            }
            if (param[1].GetType() == typeof(DateTime))
            {
                DateTime dt = Convert.ToDateTime(param[1]);
                foreach (double d in maturityList)
                {
                    newSettleList.Add(this.datenum(dt));
                }
            }
            if (param[1].GetType() == typeof(DateTime[]))
            {
                DateTime[] dt = param[1] as DateTime[];
                foreach (DateTime d in dt)
                {
                    newSettleList.Add(this.datenum(d));
                }
            }
            if (param[1].GetType() == typeof(double))
            {
                double d = Convert.ToDouble(param[1]);
                foreach (double dl in maturityList)
                {
                    newSettleList.Add(d);
                }
            }
            if (param[1].GetType() == typeof(double[]))
            {
                double[] dt = param[1] as double[];
                foreach (double d in dt)
                {
                    newSettleList.Add(d);
                }
            }
            // The coupon-date methods in this class always put a double[] of zeros here. This else
            // branch therefore runs, and the check loop below runs once per maturity.
            if (param[0] == null || param[0].GetType() != typeof(double[]))
            {
                foreach (double d in maturityList)
                {
                    couponRateList.Add(0);
                }
            }
            else
            {
                couponRateList.AddRange(param[0] as double[]);
            }
            // Callers pass their Period list as a double[], so a Period of 0 arrives here and
            // passes the check below.
            if (param.Length < 4 || param[3] == null || (param[3].GetType() != typeof(double[])))
            {
                foreach (double d in maturityList)
                {
                    periodList.Add(2);
                }
            }
            else
            {
                periodList.AddRange(param[3] as double[]);
            }
            if (param.Length < 5 || param[4] == null || (param[4].GetType() != typeof(double[])))
            {
                foreach (double d in maturityList)
                {
                    basisList.Add(0);
                }
            }
            else
            {
                basisList.AddRange(param[4] as double[]);
            }
            if (param.Length < 6 || param[5] == null || (param[5].GetType() != typeof(double[])))
            {
                foreach (double d in maturityList)
                {
                    endMonthRuleList.Add(1);
                }
            }
            else
            {
                endMonthRuleList.AddRange(param[5] as double[]);
            }
            // When a caller forwards the double?[] it read from an earlier parse, nulls pass
            // through per bond unchanged.
            if (param.Length < 7 || param[6] == null || param[6].GetType() != typeof(DateTime[]) && param[6].GetType() != typeof(double?[]) && param[6].GetType() != typeof(DateTime) && param[6].GetType() != typeof(double) && param[6].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    issueDateList.Add(null);
                }
            }
            else
            {
                if (param[6].GetType() == typeof(DateTime[]))
                {
                    foreach (DateTime dt in param[6] as DateTime[])
                    {
                        issueDateList.Add(this.datenum(dt));
                    }
                }
                if (param[6].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[6] as double?[])
                    {
                        issueDateList.Add(dt);
                    }
                }
                if (param[6].GetType() == typeof(DateTime))
                {
                    issueDateList.Add(this.datenum(Convert.ToDateTime(param[6])));
                }
                if (param[6].GetType() == typeof(double?) || param[6].GetType() == typeof(double))
                {
                    issueDateList.Add(Convert.ToDouble(param[6]));
                }
            }

            if (param.Length < 8 || param[7] == null || param[7].GetType() != typeof(DateTime[]) && param[7].GetType() != typeof(double?[]) && param[7].GetType() != typeof(DateTime) && param[7].GetType() != typeof(double) && param[7].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    firstCouponDateList.Add(null);
                }
            }
            else
            {
                if (param[7].GetType() == typeof(DateTime[]))
                {
                    foreach (DateTime dt in param[7] as DateTime[])
                    {
                        firstCouponDateList.Add(this.datenum(dt));
                    }
                }
                if (param[7].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[7] as double?[])
                    {
                        firstCouponDateList.Add(dt);
                    }
                }
                if (param[7].GetType() == typeof(DateTime))
                {
                    firstCouponDateList.Add(this.datenum(Convert.ToDateTime(param[7])));
                }
                if (param[7].GetType() == typeof(double?) || param[7].GetType() == typeof(double))
                {
                    firstCouponDateList.Add(Convert.ToDouble(param[7]));
                }
            }

            if (param.Length < 9 || param[8] == null ||
                param[8].GetType() != typeof(DateTime[]) && param[8].GetType() != typeof(double?[]) &&
                param[8].GetType() != typeof(DateTime) && param[8].GetType() != typeof(double) &&
                param[8].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    lastCouponDateList.Add(null);
                }
            }
            else
            {
                if (param[8].GetType() == typeof(DateTime[]))
                {
                    foreach (DateTime dt in param[8] as DateTime[])
                    {
                        lastCouponDateList.Add(this.datenum(dt));
                    }
                }
                if (param[8].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[8] as double?[])
                    {
                        lastCouponDateList.Add(dt);
                    }
                }
                if (param[8].GetType() == typeof(DateTime))
                {
                    lastCouponDateList.Add(this.datenum(Convert.ToDateTime(param[8])));
                }
                if (param[8].GetType() == typeof(double?) || param[8].GetType() == typeof(double))
                {
                    lastCouponDateList.Add(Convert.ToDouble(param[8]));
                }
            }

            if (param.Length < 10 || param[9] == null ||
                param[9].GetType() != typeof(DateTime[]) && param[9].GetType() != typeof(double?[]) &&
                param[9].GetType() != typeof(DateTime) && param[9].GetType() != typeof(double) &&
                param[9].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    startDateList.Add(null);
                }
            }
            else
            {
                if (param[9].GetType() == typeof(DateTime[]))
                {
                    foreach (DateTime dt in param[9] as DateTime[])
                    {
                        startDateList.Add(this.datenum(dt));
                    }
                }
                if (param[9].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[9] as double?[])
                    {
                        startDateList.Add(dt);
                    }
                }
                if (param[9].GetType() == typeof(DateTime))
                {
                    startDateList.Add(this.datenum(Convert.ToDateTime(param[9])));
                }
                if (param[9].GetType() == typeof(double?) || param[9].GetType() == typeof(double))
                {
                    startDateList.Add(Convert.ToDouble(param[9]));
                }
            }

            // With fewer than eleven entries, Face defaults to 100 per maturity. Only an eleventh
            // entry, the caller's tenth argument after the prefix, sets Face.
            if (param.Length < 11 || param[10].GetType() != typeof(double?[]) && param[10].GetType() != typeof(double[]) && param[10].GetType() != typeof(double) && param[10].GetType() != typeof(double?))
            {
                foreach (double d in maturityList)
                {
                    faceList.Add(100);
                }
            }
            else
            {
                if (param[10].GetType() == typeof(double[]))
                {
                    faceList.AddRange(param[10] as double[]);
                }
                if (param[10].GetType() == typeof(double?[]))
                {
                    foreach (double? dt in param[10] as double?[])
                    {
                        faceList.Add(Convert.ToDouble(dt));
                    }
                }
                if (param[10].GetType() == typeof(double?) || param[10].GetType() == typeof(double))
                {
                    faceList.Add(Convert.ToDouble(param[10]));
                }
            }
            #endregion
            #region check input params
            // The loop length is the coupon-rate count. With the zero prefix, that equals the
            // maturity count.
            for (int i = 0; i < couponRateList.Count; i++)
            {
                // Strictly greater, so a bond settling on its maturity date passes.
                if (newSettleList[i] > maturityList[i])
                {
                    throw new Exception(
                        "Finance:instargbond:invalidSettle,Settle must be less than Maturity for all Bonds.");
                }
                if (issueDateList[i] != null && issueDateList[i] > newSettleList[i])
                {
                    throw new Exception("Finance:instargbond:invalidIssuedate,IssueDate must be less than or equal to Settle for all Bonds.");
                }
                if (firstCouponDateList.Count - 1 >= i && lastCouponDateList.Count - 1 >= i &&
                    firstCouponDateList[i] != null && lastCouponDateList[i] != null &&
                    firstCouponDateList[i] > lastCouponDateList[i])
                {
                    throw new Exception("Finance:instargbond:firstCouponDateMustComeBeforeLastCouponDate,FirstCouponDate must be less than or equal to LastCouponDate.");
                }
                if (firstCouponDateList.Count - 1 >= i && maturityList.Count - 1 >= i && firstCouponDateList[i] != null &&
                    firstCouponDateList[i] > maturityList[i])
                {
                    throw new Exception("Finance:instargbond:firstCouponDateMustComeBeforeMaturity,FirstCouponDate must be less than or equal to Maturity.");
                }
                if (firstCouponDateList.Count - 1 >= i && issueDateList.Count - 1 >= i &&
                    firstCouponDateList[i] != null && issueDateList[i] != null &&
                    firstCouponDateList[i] < issueDateList[i])
                {
                    throw new Exception("'Finance:instargbond:firstCouponDateMustComeAfterIssueDate,FirstCouponDate must be greater than or equal to IssueDate.");
                }
                if (lastCouponDateList.Count - 1 >= i && lastCouponDateList[i] != null &&
                    lastCouponDateList[i] > maturityList[i])
                {
                    throw new Exception("Finance:instargbond:LastCouponDateMustComeBeforeMaturity,LastCouponDate must be less than or equal to Maturity.");
                }
                if (lastCouponDateList.Count - 1 >= i && lastCouponDateList[i] != null &&
                    issueDateList.Count - 1 >= i && issueDateList[i] != null && lastCouponDateList[i] < issueDateList[i])
                {
                    throw new Exception("'Finance:instargbond:LastCouponDateMustComeAfterIssueDate,LastCouponDate must be greater than or equal to IssueDate.");
                }
                // A Period of 0 is allowed here. The coupon-date methods handle such bonds through
                // isBXlist and the Period adjustments after parsing.
                if (periodList[i] != 1 && periodList[i] != 2 && periodList[i] != 3 && periodList[i] != 4 && periodList[i] != 6 && periodList[i] != 12 && periodList[i] != 0)
                {
                    throw new Exception("Finance:instargbond:invalidPeriod,Invalid Period value for coupon payment frequency.");
                }
            }
            #endregion

            return new Hashtable{
                {"CouponRate",couponRateList.ToArray()},
                {"Settle",newSettleList.ToArray()},
                {"Maturity",maturityList.ToArray()},
                {"Period",periodList.ToArray()},
                {"Basis",basisList.ToArray()},
                {"EndMonthRule",endMonthRuleList.ToArray()},
                {"IssueDate",issueDateList.ToArray()},
                {"FirstCouponDate",firstCouponDateList.ToArray()},
                {"LastCouponDate",lastCouponDateList.ToArray()},
                {"StartDate",startDateList.ToArray()},
                {"Face",faceList.ToArray()}
            };
        }
        #endregion

        #region function21 -- unique
        /// <summary>
        /// MATLAB中的unique函数部分功能的实现
        /// </summary>
        /// <param name="param">
        /// param[0]:输入数据(类型必须为double?[])
        /// </param>
        /// <returns>
        /// 返回新的没有重复值的数组
        /// </returns>
        public Hashtable unique(object[] param)
        {
            // "b" holds the values with duplicates removed, non-null values sorted ascending first
            // and nulls moved to the end. "m" holds 1-based positions from the input, reordered
            // alongside.
            List<double?> bDoubles=new List<double?>();
            // param[0] must be a double?[]. Any other type makes as return null, and AddRange then
            // throws ArgumentNullException.
            bDoubles.AddRange(param[0] as double?[]);
            List<double?> bOne=new List<double?>();
            bOne.AddRange(bDoubles);
            List<double> idbs = new List<double>();
            // idbs holds 1-based positions, from 1 to the input length.
            for (double d = 1; d <= bOne.Count; d++)
                idbs.Add(d);
            // Scanning from the right, each value removes every earlier equal value, so the last
            // occurrence and its position are kept. Example: {5, 3, 5} becomes {3, 5} with
            // positions {2, 3} before sorting.
            for (int i = bOne.Count - 1; i > 0; i--)
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    // Nulls never match, so repeated nulls all stay.
                    if (bOne[i] != null && bOne[j] != null && bOne[i] == bOne[j])
                    {
                        bOne.RemoveAt(j);
                        idbs.RemoveAt(j);
                        // After RemoveAt(j) the elements shift left by one, so i is decreased to
                        // keep pointing at the same value.
                        i--;
                    }
                }
            }
            List<double?> bmList=new List<double?>();
            for (int i = 0; i < bOne.Count; i++)
            {
                if (bOne[i]==null)
                {
                    // A null is moved to the end only while some non-null value still follows it.
                    // This stops once only nulls remain.
                    bool bl = true;
                    for (int j = i; j < bOne.Count; j++)
                    {
                        if (bOne[j] != null)
                        {
                            bl = false;
                            break;
                        }
                        else
                        {
                            bl = true;
                        }
                    }
                    if (bl)
                         break;
                    bOne.Add(null);
                    bOne.RemoveAt(i);
                    // The position moves to the end together with its null.
                    idbs.Add(idbs[i]);
                    idbs.RemoveAt(i);
                }
            }
            // bm1 and idb1 collect the non-null values and their positions, in their current
            // order.
            List<double> bm1 = new List<double>();
            List<double> idb1 = new List<double>();
            for (int i = 0; i < bOne.Count; i++)
            {
                if (bOne[i] != null)
                {
                    bm1.Add(Convert.ToDouble(bOne[i]));
                    idb1.Add(idbs[i]);
                }
            }
            // Bubble sort of the non-null values, with their positions swapped in step.
            for (int j = 0; j < bm1.Count - 1; j++)
            {
                for (int i = 0; i < bm1.Count - 1; i++)
                {
                    if (bm1[i] > bm1[i + 1])
                    {
                        double t1 = bm1[i];
                        bm1[i] = bm1[i + 1];
                        bm1[i + 1] = t1;
                        double t2 = idb1[i];
                        idb1[i] = idb1[i + 1];
                        idb1[i + 1] = t2;
                    }
                }
            }
            // The sorted values and their positions overwrite the first bm1.Count slots of bOne
            // and idbs.
            for (int i = 0; i < bm1.Count; i++)
            {
                bOne[i] = bm1[i];
                idbs[i] = idb1[i];
            }
            // Positions belonging to the trailing nulls are sorted ascending.
            for (int i = idb1.Count; i < idbs.Count; i++)
            {
                for (int j = i + 1; j < idbs.Count; j++)
                {
                    if (idbs[i] > idbs[j])
                    {
                        double t=idbs[j];
                        idbs[j]=idbs[i];
                        idbs[i] = t;
                    }
                }
            }
            bmList.AddRange(bOne);
            // b and m have the same length as the deduplicated list. The caller in this class,
            // cfdates, reads only b.
            return new Hashtable
                       {
                {"b", bmList.ToArray()},
                {"m", idbs.ToArray()}
                       };
        }
        #endregion

        #region function22 -- isisma
        /// <summary>
        /// MATLAB中的isisma函数（判断数组中的数是否在8和12之间）
        /// </summary>
        /// <param name="param">输入数组</param>
        /// <returns>返回bool数组，下标对应位置表示param[i]是否在8到12之间</returns>
        public bool[] Isisma(double[] param)
        {
            // True for values from 8 to 12 inclusive.
            List<bool> list = new List<bool>();
            foreach (double i in param)
            {
                // Example: {0, 8, 12, 13} gives {false, true, true, false}.
                list.Add(i >= 8 && i <= 12);
            }
            return list.ToArray();
        }
        #endregion

        #region function23 -- objfcn
        /// <summary>
        /// Argument order: CouponRate, Settle, Maturity, Period, Basis, YTMGuess2, TargetPrice,
        /// PriceFlag. It returns YTMGuess2 minus the call price (PriceFlag true) or put price
        /// (false) from BLSPRICE.
        /// </summary>
        public double objfcn(object[] param)
        {
            #region objVar
            // param must hold eight entries. Each one goes through Convert, so numeric strings are
            // also accepted.
            double CouponRate, Settle, Maturity, Period, Basis, YTMGuess2, TargetPrice;
            bool PriceFlag = true;
            CouponRate = Convert.ToDouble(param[0]);
            Settle = Convert.ToDouble(param[1]);
            Maturity = Convert.ToDouble(param[2]);
            Period = Convert.ToDouble(param[3]);
            Basis = Convert.ToDouble(param[4]);
            YTMGuess2 = Convert.ToDouble(param[5]);
            TargetPrice = Convert.ToDouble(param[6]);
            // Convert.ToBoolean accepts a bool, or a number where any nonzero value is true.
            PriceFlag = Convert.ToBoolean(param[7]);
            #endregion
            double a1 = 0;
            // Arguments are passed to BLSPRICE in the order Settle, Maturity, Period, Basis,
            // CouponRate, TargetPrice.
            Hashtable ht = new BLSPRICE().Run(new object[]{Settle,Maturity,Period,Basis,CouponRate,TargetPrice});
            if (PriceFlag)
            {
                // Example: YTMGuess2 of 5 and a Call value of 4.2 give 0.8.
                a1 = YTMGuess2 - Convert.ToDouble(ht["Call"]);
            }
            else
            {
                a1 = YTMGuess2 - Convert.ToDouble(ht["Put"]);
            }
            return a1;
        }

        #endregion

        #region function24 -- Rem
        /// <summary>
        /// Returns 0 when x equals y or y is 0. Otherwise it is C# %, whose result takes the sign
        /// of x. Example: rem(-2, 12) = -2.
        /// </summary>
        public double rem(double x, double y)
        {
            // Example: rem(12, 12) takes the equal case and returns 0, like 12 % 12. rem(7, 0)
            // returns 0, where 7 % 0 on doubles would give NaN.
            if (x != y && y != 0)
            {
                return x % y;
            }
            return 0;
        }

        #endregion

        #region function25 -- cov
        /// <summary>
        /// Covariance of x, or of the columns x and varargin[0]. varargin[0] needs at least
        /// x.Length values. A second argument of true divides by n instead of n - 1.
        /// </summary>
        public double[,] cov(double[] x, object[] varargin)
        {
            bool flag = false;
            // The divisor flag is read only when exactly two extra arguments are given. With one
            // extra argument, the second column comes from varargin[0] and the divisor is n - 1.
            if (varargin.Length == 2)
                flag = Convert.ToBoolean(varargin[varargin.Length - 1]);
            double[,] xMatrix;
            {
                if (varargin.Length > 0)
                {
                    // yd must be a double[]. Its first x.Length values fill column 1.
                    double[] yd = varargin[0] as double[];
                    xMatrix = new double[x.Length, 2];
                    for (int j = 0; j < xMatrix.GetLength(1); j++)
                    {
                        double[] temp;
                        if (j == 0)
                            temp = x;
                        else
                            temp = yd;
                        for (int i = 0; i < xMatrix.GetLength(0); i++)
                        {
                            xMatrix[i, j] = temp[i];
                        }
                    }
                }
                else
                {
                    // A single-column copy of x.
                    xMatrix = new double[x.Length,1];
                    for (int j = 0; j < xMatrix.GetLength(1); j++)
                    {
                        for (int i = 0; i < xMatrix.GetLength(0); i++)
                        {
                            xMatrix[i, j] = x[i];
                        }
                    }
                }
            }
            int m1 = xMatrix.GetLength(0);
            int n1 = xMatrix.GetLength(1);
            double[,] CovMatrix;
            // A single observation returns null.
            if (m1 == 1)
            {
                CovMatrix = null;
            }
            else
            {
                double[,] xc = new double[xMatrix.GetLength(0), xMatrix.GetLength(1)];
                double[] xMean = new double[n1];
                for (int j = 0; j < xMatrix.GetLength(1); j++)
                {
                    for (int i = 0; i < xMatrix.GetLength(0); i++)
                    {
                        xMean[j] += xMatrix[i, j];
                    }
                    // This is the column mean over m1 rows. xc below holds each value's deviation
                    // from it.
                    xMean[j] = xMean[j] / m1;
                    for (int i = 0; i < xMatrix.GetLength(0); i++)
                    {
                        xc[i, j] = xMatrix[i, j] - xMean[j];
                    }
                }
                // Computes xcᵀ·xc from the centred columns. Example: x = {1, 3} gives mean 2,
                // deviations ±1, a sum of 2, and variance 2 / (2 - 1) = 2.
                CovMatrix = MatrixOperations.MatrixOperate(MatrixOperations.MatrixTrasport(xc), xc, MatrixOperator.Mul);
                // Example: x = {1, 3} with the flag true divides the sum 2 by 2, giving 1.
                double denominator = flag ? m1 : m1 - 1;
                for (int i = 0; i < CovMatrix.GetLength(0); i++)
                {
                    for (int j = 0; j < CovMatrix.GetLength(1); j++)
                    {
                        CovMatrix[i, j] /= denominator;
                    }
                }
            }
            // One column gives a 1 × 1 matrix. Two columns give a 2 × 2 matrix, with the variances
            // on the diagonal and the covariance off it.
            return CovMatrix;
        }

        #endregion

        #region function26 -- ndgrid
        /// <summary>
        /// Two-vector grid: RowInd repeats x1 down rows and PadColInd repeats x2 across columns,
        /// both sized x1.Length by x2.Length. Exactly the first two arguments are used, and fewer
        /// than two throws.
        /// </summary>
        public Hashtable ndgrid(object[] param)
        {
            if (param.Length == 0)
            {
                throw new Exception("MATLAB:ndgrid:NotEnoughInputs, Not enough input arguments.");
            }
            int nOut = param.Length;
            int nIn = nOut;
            double[] x1 = param[0] as double[];
            double[] x2 = param[1] as double[];
            double[,] x11 = getresult(x1, x2.Length);
            // getresult(x2, x1.Length) is x2.Length by x1.Length, and transposing it gives
            // x1.Length by x2.Length with column j holding x2[j]. Example: x1 {1, 2} and x2 {5, 6,
            // 7} give RowInd {{1, 1, 1}, {2, 2, 2}} and PadColInd {{5, 6, 7}, {5, 6, 7}}.
            double[,] x21 = MatrixOperations.MatrixTrasport(getresult(x2, x1.Length));
            return new Hashtable{
                {"RowInd",x11},
                {"PadColInd",x21}
            };
        }
        /// <summary>
        /// Builds a par.Length by dim matrix where every row i is filled with par[i].
        /// </summary>
        private double[,] getresult(double[] par, int dim)
        {
            double[,] result = new double[par.Length,dim];
            for (int i = 0; i < result.GetLength(0); i++)
                for (int j = 0; j < result.GetLength(1); j++)
                {
                    result[i, j] = par[i];
                }
            return result;
        } 
        #endregion

        #region function27 -- yearfrac
        /// <summary>
        /// Year fraction between two dates under Basis 0 to 12, with basis 0 as the default. Both
        /// dates must convert to DateTime.
        /// </summary>
        public double Yearfrac(params object[] param)
        {
            if (param.Length < 2)
            {
                throw new Exception("Finance:yearfrac:tooFewInputs,Enter values for Date1 and Date2.!");
            }
            // Convert.ToDateTime means serial doubles throw InvalidCastException. Both arguments
            // must be DateTime values or convertible strings.
            double Date1 = datenum(Convert.ToDateTime(param[0]));
            double Date2 = datenum(Convert.ToDateTime(param[1]));
            int Basis = 0;
            if (param.Length > 2)
            {
                // Convert.ToInt32 rounds a fractional basis to the nearest integer, with ties
                // going to the even value.
                Basis = Convert.ToInt32(param[2]);
            }
            if (Basis < 0 || Basis > 12)
            {
                throw new Exception("Finance:yearfrac:invalidBasis, Invalid bond Basis.");
            }
            double yearfrac = 0;
            object[] daysActual;
            DateTime temp1, temp2;
            double temp3, temp4;
            // Bases 0 and 8 divide the actual days by the length of the year starting at Date1,
            // which is 365 or 366.
            if (Basis == 0 || Basis == 8)
                yearfrac = daysact(daysActual = new object[]{param[0],param[1]}) / daysact(new object[]{datenum(Convert.ToDateTime(param[0])), datenum(Convert.ToDateTime(param[0]).AddYears(1))});
            if (Basis == 1)
            {
                // days360 is handed the original arguments, so DateTime values take its
                // Convert.ToDateTime branch.
                yearfrac = days360(new object[]{param[0],param[1]}) / 360;
            }
            if (Basis == 2 || Basis == 9)
            {
                yearfrac = daysact(daysActual = new object[]{param[0],param[1]}) / 360;
            }
            if (Basis == 3 || Basis == 10)
            {
                // Actual days over a fixed 365. Example: 2024-01-01 to 2025-01-01 gives 366/365,
                // slightly more than 1.
                yearfrac = daysact(daysActual = new object[] { param[0], param[1] }) / 365;
            }
            if (Basis == 4)
            {
                yearfrac = days360psa(new object[] { param[0], param[1] }) / 360;
            }
            if (Basis == 5)
            {
                yearfrac = days360isda(new object[] { param[0], param[1] }) / 360;
            }
            if (Basis == 6 || Basis == 11)
            {
                yearfrac = days360e(new object[] { param[0], param[1] }) / 360;
            }
            if (Basis == 7)
            {
                // days365 ignores leap days, so a span of exactly one calendar year gives 1.
                yearfrac = days365(new object[] { param[0], param[1] }) / 365;
            }
            // Basis 12: the part of Date1's year from Date1 to year end, inclusive, plus the part
            // of Date2's year up to Date2, plus the whole years between. Example: 2021-07-01 to
            // 2022-07-01 gives 184/365 + 181/365 + 0 = 1.0.
            if (Basis == 12)
            {
                temp1 = Convert.ToDateTime(param[0]);
                temp2 = Convert.ToDateTime(param[1]);
                // The added 1 counts Date1's own day, because daysact returns 31 December minus
                // Date1.
                double twodates1 = 1;
                object[] tempp2 = {temp1, new DateTime(temp1.Year, 12, 31)};
                double temp11 = twodates1 + daysact(tempp2);
                DateTime temp12 = new DateTime(temp1.Year, 1, 1);
                temp12=temp12.AddYears(1);
                temp12=temp12.AddDays(-1);
                // temp12 is 31 December of Date1's year, so DayOfYear is the year's length.
                temp3 = temp11/temp12.DayOfYear;
                object[] tempp3 = {new DateTime(temp2.Year, 1, 1), temp2};
                // daysact returns Date2 minus 1 January, so 1 January itself contributes 0.
                double temp21 = daysact(tempp3);
                DateTime temp22 = new DateTime(temp2.Year, 1, 1);
                temp22 = temp22.AddYears(1);
                temp22 = temp22.AddDays(-1);
                temp4 = temp21 / temp22.DayOfYear;
                // Example: 2021-01-01 to 2021-12-31, within one year, gives 365/365 + 364/365 - 1,
                // about 0.997.
                yearfrac = temp3 + temp4 - temp1.Year + temp2.Year - 1;
            }
            return yearfrac;

        }

        #endregion

    }
}
