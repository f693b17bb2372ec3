using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LanraVel;
using LordeRex;
using LordeRex.CommData;
using LordeRex.Entity;
using LordeRex.Unit;
using LordeRex.Util;
using Xunit;

namespace Client.Tests.LordeRex
{
    [Collection("WinForms")]
    public class ParameterDataTests
    {
        [Fact]
        public void BrokerAndRateListsLoadFromTheDataFiles()
        {
            LordeRexApp.Use();
            var brokers = ParameterMethod.GetIndBrokerComs();
            // sorted by name; a code's first row wins
            Assert.Equal(4, brokers.Count);
            Assert.Equal(brokers.Select(b => b.Name).OrderBy(n => n, StringComparer.CurrentCulture), brokers.Select(b => b.Name));
            Assert.Equal("中信证券", ParameterMethod.GetCompanyNameByCode("80000031"));
            Assert.Null(ParameterMethod.GetCompanyNameByCode("1"));
            Assert.Equal(5, ParameterMethod.GetSPE_RESA().Count);
            Assert.Contains(ParameterMethod.GetRfinRate(), r => r.Value == "一年期国债收益率");
        }

        [Fact]
        public void MissingBrokerFileGivesEmptyLists()
        {
            LordeRexApp.Use(withData: false);
            Assert.Empty(ParameterMethod.GetIndBrokerComs());
            Assert.Empty(ParameterMethod.GetSPE_RESA());
        }

        [Fact]
        public void UnitsDownloadAndLoad()
        {
            string dir = LordeRexApp.Use(withData: false);
            var helper = new ParameterTypeHelper();
            Assert.Equal(0, helper.GetUnitDetails().Columns.Count);
            helper.SaveUnitDetails();
            Assert.True(File.Exists(Path.Combine(dir, "data", "mdata", "ParameterType", "UnitDetails.xml")));
            var table = helper.GetUnitDetails();
            Assert.Equal(8, table.Rows.Count);
            Assert.Equal(typeof(int), table.Columns["UNITCOEFFICIENT"].DataType);
            Assert.Equal(10000m, UnitDataHandle.GetUnitProportion("1:元:万元"));
            Assert.Equal(0.0001m, UnitDataHandle.GetUnitProportion("1:亿元:万元"));
            Assert.Equal(0.01m, UnitDataHandle.GetUnitProportion("3:倍:%"));
            Assert.Equal(1m, UnitDataHandle.GetUnitProportion("9:元:万元"));
            Assert.Equal(new[] { "股", "万股", "亿股" }, UnitDataHandle.GetUnitItem("2:股:股").Units.Select(u => u.Name));
            Assert.Equal("元", UnitDataHandle.GetBaseUnit("1:元:亿元").Name);
        }

        [Fact]
        public void ShippedParameterTypesTellDropDownSets()
        {
            LordeRexApp.Use();
            Assert.Equal("报告期", CreateParameter.GetParamType()[118].TYPENAME);
            Assert.True(CreateParameter.IsDropDownSet("219"));
            Assert.False(CreateParameter.IsDropDownSet("134"));
            Assert.False(CreateParameter.IsDropDownSet("999"));
            Assert.False(CreateParameter.IsDropDownSet("abc"));
            var sorted = new ParameterTypeHelper().GetParameterTypeXml().ToList();
            sorted.Sort(new ParameterTypeCompare());
            Assert.Equal(sorted.Select(t => t.TYPENAME).OrderBy(n => n, StringComparer.CurrentCulture), sorted.Select(t => t.TYPENAME));
        }

        [Fact]
        public void CreateSqlFillsTheTemplate()
        {
            string parameters = JSONHelper.SerializeObject(new List<ObjectParamter>
            {
                new ObjectParamter { Name = "code", DefaultValue = "600000" },
                new ObjectParamter { Name = "enddate", DefaultValue = "2024-03-31" },
                new ObjectParamter { Name = "start", DefaultValue = "LordeRex.TimeParameter.GetYear(2020)" },
            });
            string sql = CreateSql.GetSql("SELECT * FROM T WHERE CODE='$code' AND D<=$enddate AND D>=${start} AND X=$missing", parameters);
            Assert.Equal("SELECT * FROM T WHERE CODE='600000' AND D<=TO_DATE('2024-03-31','yyyy-MM-dd') AND D>=TO_DATE('2020-12-31','yyyy-MM-dd') AND X=$missing", sql);
            Assert.Equal("SELECT 1", CreateSql.GetSql("SELECT 1", ""));
            var name = new List<ObjectParamter> { new ObjectParamter { Name = "name", DefaultValue = "Moody's" } };
            Assert.Equal("SELECT * FROM T WHERE N='Moody''s'", CreateSql.GetSql("SELECT * FROM T WHERE N='$name'", name));
        }

        [Fact]
        public void TemplateDirectivesChooseTheClause()
        {
            var p = new List<ObjectParamter> { new ObjectParamter { Name = "type", DefaultValue = "2" }, new ObjectParamter { Name = "code", DefaultValue = "A" } };
            const string clause = "WHERE C='$code'#if($type == \"1\") AND T=1#elseif($type == 2) AND T=2#else AND T=0#end$!none ## comment\n#set($x = 5)AND X=$x";
            Assert.Equal("WHERE C='A' AND T=2 AND X=5", CreateSql.GetSql(clause, p));
            Assert.ThrowsAny<Exception>(() => CreateSql.GetSql("#if($code) open", p));
        }

        [Fact]
        public void TimeParameterDefaultsComputeTheDates()
        {
            int y = DateTime.Today.Year;
            Assert.Equal((y - 1) + "-12-31", TimeParameter.GetLastYear());
            Assert.Equal(y + "-03-31", TimeParameter.GetThisYearFirstQuarter());
            Assert.Equal((y - 1) + "-06-30", TimeParameter.GetLastYearSecondQuarter());
            Assert.Equal("2019-09-30", TimeParameter.GetYearThirdQuarter(2019));
            Assert.Equal(new DateTime(y, 1, 1).ToString("yyyy-MM-dd"), TimeParameter.GetThisYearFirstDay());
            Assert.Equal(DayOfWeek.Monday, DateTime.Parse(TimeParameter.GetThisWeekMondayDate()).DayOfWeek);
            // latest period: the last quarter end on or before today
            DateTime latest = DateTime.Parse(TimeParameter.GetLatestPhase());
            Assert.True(latest <= DateTime.Today && latest > DateTime.Today.AddMonths(-3));
            Assert.Equal(latest.Month % 3, 0);
            Assert.Equal(latest.AddDays(1).Day, 1);
            // trading days are weekdays where the calendar does not reach
            DateTime before = DateTime.Parse(TimeParameter.GetLastTradingDateBeforeEnd(3));
            Assert.True(before < DateTime.Parse(TimeParameter.GetLatestDay()));
            Assert.NotEqual(DayOfWeek.Saturday, before.DayOfWeek);
            Assert.NotEqual(DayOfWeek.Sunday, before.DayOfWeek);
        }

        [Fact]
        public void RelativeDatesShiftToTheEndDate()
        {
            Assert.True(TimeParameter.IsRelativeDate("LordeRex.TimeParameter.GetLastMonthDay"));
            Assert.False(TimeParameter.IsRelativeDate("GetThisYearFirstDay"));
            TimeSpan ts = TimeParameter.GetTimeSpan(DateTime.Today, DateTime.Today.AddDays(-7));
            Assert.Equal(new DateTime(2024, 3, 24), TimeParameter.GetDateTime(new DateTime(2024, 3, 31), ts));
        }

        [Fact]
        public void ToolMethodsAreCalledByName()
        {
            // as the indicator modules call it: load LordeRex.dll, create TimeParameter, invoke by name
            Assembly asm = Assembly.LoadFile(TestFiles.BinPath("LordeRex.dll"));
            Type t = asm.GetType("LordeRex.TimeParameter");
            string value = (string)t.GetMethod("GetLastYear").Invoke(asm.CreateInstance("LordeRex.TimeParameter"), null);
            Assert.Equal(TimeParameter.GetLastYear(), value);
            Assert.Equal("2021-03-31", GetMethodInfo.GetToolsMethodValue("LordeRex.TimeParameter.GetYearFirstQuarter(2021)"));
            Assert.Equal("2024-01-05", GetMethodInfo.GetToolsMethodValue("2024-01-05"));
            Assert.Equal("LordeRex.TimeParameter.NoSuchDay", GetMethodInfo.GetToolsMethodValue("LordeRex.TimeParameter.NoSuchDay"));
            Assert.Equal("LordeRex.TimeParameter.GetYear(x)", GetMethodInfo.GetToolsMethodValue("LordeRex.TimeParameter.GetYear(x)"));
        }

        [Fact]
        public void EtfCheckLooksUpTheSecurityCodes()
        {
            var saved = SystemInit.DictETFType;
            try
            {
                SystemInit.DictETFType = new Dictionary<string, string> { { "510300.SH", "股票ETF" } };
                Assert.True(CommonCheck.IsETFParameter(new Dictionary<string, string> { { "证券代码", "600000.SH,510300.sh" } }));
                Assert.False(CommonCheck.IsETFParameter(new Dictionary<string, string> { { "证券代码", "600000.SH" } }));
                SystemInit.DictETFType = null;
                Assert.False(CommonCheck.IsETFParameter(new Dictionary<string, string> { { "证券代码", "510300.SH" } }));
            }
            finally
            {
                SystemInit.DictETFType = saved;
            }
        }

        [Fact]
        public void SavingAReportPeriodWithoutQuartersWarnsAndStops()
        {
            LordeRexApp.Use();
            var uc = new global::LordeRex.ParameterForm.FrmDataParamUC();
            uc.InitParamFrmSetting(new List<ObjectParamter> { new ObjectParamter { Name = "报告期", Type = "300", DefaultValue = "x" } }, null);
            uc.CurrentList[0].DefaultValue = new ReportDateItem { BeginYear = "2020", EndYear = "2021", ReportQuarterDate = new ReportDateByQuarter[0] };
            var item = new global::LordeRex.ParameterForm.ParamSettingItem { FrmDataParamUC = uc };
            bool saved = true;
            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                string text = null;
                timer.Tick += (s, e) =>
                {
                    foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms)
                    {
                        if (!box.Visible || !box.Modal) continue;
                        timer.Stop();
                        text = string.Join("|", Controls(box).Select(c => c.Text));
                        box.Close();
                        return;
                    }
                };
                timer.Start();
                saved = item.SaveParameter();
                Assert.Contains("至少选择一个报告期", text);
            }
            Assert.False(saved);
        }

        static IEnumerable<System.Windows.Forms.Control> Controls(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control child in c.Controls)
            {
                yield return child;
                foreach (var x in Controls(child)) yield return x;
            }
        }
    }
}
