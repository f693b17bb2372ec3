using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;

namespace Client.Tests.ZalroVo
{
    /// <summary>The series transformation rules the formula windows run (FormulaLibary through the formulas).</summary>
    public class FormulaRuleTests
    {
        /// <summary>A monthly series of 2023 with the values 1..12 at the month ends.</summary>
        static MacroIndicatorValue Monthly()
        {
            var indicator = new MacroIndicator { MacroName = "m", CurrFrequency = DataFrequency.MonthlyUpdate, OriginalFrequency = DataFrequency.MonthlyUpdate };
            var series = Enumerable.Range(1, 12).Select(m => new KeyValuePair<DateTime, string>(new DateTime(2023, m, 1).AddMonths(1).AddDays(-1), m.ToString())).ToList();
            return new MacroIndicatorValue { Indicator = indicator, SeriesValues = series };
        }

        static string Text(MacroIndicatorValue v)
        {
            return string.Join(" ", v.SeriesValues.Select(x => x.Key.ToString("MM-dd") + "=" + x.Value));
        }

        [Fact]
        public void Monthly_to_season_groups_by_the_first_season_end_month()
        {
            var calendar = new FrequencyFormula { OptionFrequency = OptionFrequency.Season, DownFrequencyAim = DownFrequencyAction.SumValue, EndNo = 3, ObserveValue = 1, PreviousFrequency = DataFrequency.MonthlyUpdate };
            Assert.Equal("03-31=6 06-30=15 09-30=24 12-31=33", Text(calendar.GetCalculatedValue(Monthly())));
            // Seasons ending in Feb, May, Aug, Nov: Jan-Feb is the first (partial) season
            var shifted = new FrequencyFormula { OptionFrequency = OptionFrequency.Season, DownFrequencyAim = DownFrequencyAction.LastRecord, EndNo = 2, ObserveValue = 1, PreviousFrequency = DataFrequency.MonthlyUpdate };
            Assert.Equal("02-28=2 05-31=5 08-31=8 11-30=11 02-29=12", Text(shifted.GetCalculatedValue(Monthly())));
        }

        [Fact]
        public void Seasons_before_a_date_count_three_months_of_days()
        {
            Assert.Equal(180, UtilityDataHelp.ConvertLastNumber2DaysBefore(new KeyValuePair<TimeUnit, int>(TimeUnit.Season, 2)));
            Assert.Equal(90, UtilityDataHelp.ConvertLastNumber2DaysBefore(new KeyValuePair<TimeUnit, int>(TimeUnit.Month, 3)));
        }

        [Fact]
        public void Down_frequency_sum_skips_missing_values_and_weeks_start_on_monday()
        {
            // February is missing, April to June are all missing
            var value = Monthly();
            value.SeriesValues = value.SeriesValues.Select(x => new KeyValuePair<DateTime, string>(x.Key, x.Key.Month == 2 || x.Key.Month >= 4 && x.Key.Month <= 6 ? string.Empty : x.Value)).ToList();
            var seasons = new FrequencyFormula { OptionFrequency = OptionFrequency.Season, DownFrequencyAim = DownFrequencyAction.SumValue, EndNo = 3, ObserveValue = 1, PreviousFrequency = DataFrequency.MonthlyUpdate };
            Assert.Equal("03-31=4 06-30= 09-30=24 12-31=33", Text(seasons.GetCalculatedValue(value)));
            // daily data from Sat 2024-01-06: the weekend belongs to the week of Fri 01-05
            var indicator = new MacroIndicator { CurrFrequency = DataFrequency.DailyUpdate };
            var days = Enumerable.Range(5, 9).Select(d => new KeyValuePair<DateTime, string>(new DateTime(2024, 1, 1).AddDays(d), (d + 1).ToString())).ToList();
            Assert.Equal("01-05=13 01-12=77", Text(FormulaLibary.Week(new MacroIndicatorValue { Indicator = indicator, SeriesValues = days }, DownFrequencyAction.SumValue, false, false, 5, 1)));
        }

        [Fact]
        public void Down_frequency_refuses_an_end_month_outside_the_year()
        {
            var formula = new FrequencyFormula { OptionFrequency = OptionFrequency.Season, DownFrequencyAim = DownFrequencyAction.SumValue, EndNo = 13, ObserveValue = 1, PreviousFrequency = DataFrequency.MonthlyUpdate };
            Assert.Empty(formula.GetCalculatedValue(Monthly()).SeriesValues);
        }

        [Fact]
        public void Region_sum_by_calendar_year_runs_up_within_each_year()
        {
            var yearly = new RegionSumFormula { Frequency = OptionFrequency.Annual }.GetCalculatedValue(Monthly());
            Assert.Equal("01-31=1 02-28=3 03-31=6", Text(new MacroIndicatorValue { SeriesValues = yearly.SeriesValues.Take(3).ToList() }));
            Assert.Equal("78", yearly.SeriesValues[11].Value);
        }

        [Fact]
        public void Index_rebases_on_the_base_date_and_needs_a_value_there()
        {
            var index = new IndexFormula { Basetime = new DateTime(2023, 3, 31), BasePoint = 100 };
            MacroIndicatorValue result = index.GetCalculatedValue(Monthly());
            Assert.Equal("100", result.SeriesValues[2].Value);
            Assert.Equal("400", result.SeriesValues[11].Value);
            Assert.Empty(new IndexFormula { Basetime = new DateTime(2022, 3, 31), BasePoint = 100 }.GetCalculatedValue(Monthly()).SeriesValues);
        }

        [Fact]
        public void Round_standardize_and_summary_work_on_each_value()
        {
            var value = Monthly();
            value.SeriesValues = value.SeriesValues.Select(x => new KeyValuePair<DateTime, string>(x.Key, (double.Parse(x.Value) / 3).ToString())).ToList();
            Assert.Equal("0.33", new RoundFormula { Position = -2 }.GetCalculatedValue(value).SeriesValues[0].Value);
            var minMax = new StandardFormula { StandardType = StandardType.TheMinMax, MinValue = 0, MaxValue = 1 }.GetCalculatedValue(Monthly());
            Assert.Equal(new[] { "0", "1" }, new[] { minMax.SeriesValues[0].Value, minMax.SeriesValues[11].Value });
            var running = new SummaryFormula { CurrentSummaryType = SumType.AddUpValue }.GetCalculatedValue(Monthly());
            Assert.Equal("78", running.SeriesValues[11].Value);
        }

        [Fact]
        public void A_cloned_formula_keeps_its_kind_and_settings()
        {
            var plusTwo = (BaseFormula)new CalculateWithConstFormula { CalculateType = CalculateWithConstType.Addition, ConstValue = 2 }.Clone();
            Assert.Equal("14", plusTwo.GetCalculatedValue(Monthly()).SeriesValues[11].Value);
            var aim = new MacroIndicator { MacroName = "a" };
            var withIndicator = (BaseFormula)new CalculateWithIndicatorFormula { CalculateType = CalculateType.Division, AimIndicator = aim }.Clone();
            Assert.Same(aim, Assert.IsType<CalculateWithIndicatorFormula>(withIndicator).AimIndicator);
        }

        [Fact]
        public void Weekly_groups_are_dated_on_their_friday()
        {
            var indicator = new MacroIndicator { CurrFrequency = DataFrequency.DailyUpdate };
            // Mon 2024-01-01 .. Sun 2024-01-14
            var days = Enumerable.Range(0, 14).Select(d => new KeyValuePair<DateTime, string>(new DateTime(2024, 1, 1).AddDays(d), (d + 1).ToString())).ToList();
            MacroIndicatorValue weeks = FormulaLibary.Week(new MacroIndicatorValue { Indicator = indicator, SeriesValues = days }, DownFrequencyAction.SumValue, false, false, 5, 1);
            Assert.Equal("01-05=28 01-12=77", Text(weeks));
        }

        [Fact]
        public void Monthly_copied_to_weeks_lands_on_every_friday_of_the_month()
        {
            // Weeks end on Friday (5), so they begin on Saturday; Sun 2023-01-01 and Wed 2023-03-01 come before it
            var weekly = new FrequencyFormula { OptionFrequency = OptionFrequency.Week, UpFrequencyAim = UpFrequencyAction.Copy, EndNo = 5, PreviousFrequency = DataFrequency.MonthlyUpdate };
            var value = weekly.GetCalculatedValue(Monthly());
            Assert.Equal("01-06=1 01-13=1 01-20=1 01-27=1", Text(new MacroIndicatorValue { SeriesValues = value.SeriesValues.Where(x => x.Value == "1").ToList() }));
            Assert.Equal("03-03=3 03-10=3 03-17=3 03-24=3 03-31=3", Text(new MacroIndicatorValue { SeriesValues = value.SeriesValues.Where(x => x.Value == "3").ToList() }));
        }
    }
}
