using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using LanraVel;
using LordeRex.DataParamToolTipFrm;
using LordeRex.Entity;
using LordeRex.ParameterForm;
using Xunit;

namespace Client.Tests.LordeRex
{
    [Collection("WinForms")]
    public class ParameterDialogTests
    {
        static List<ObjectParamter> Params(params string[] nameTypeValue)
        {
            var list = new List<ObjectParamter>();
            for (int i = 0; i < nameTypeValue.Length; i += 3)
                list.Add(new ObjectParamter { Name = nameTypeValue[i], Description = nameTypeValue[i], Type = nameTypeValue[i + 1], DefaultValue = nameTypeValue[i + 2] });
            return list;
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (var x in All(child)) yield return x;
            }
        }

        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

        // Runs a modal dialog; the action works on it from a timer inside its message loop.
        static DialogResult ShowModal(Form form, Action<Form> act)
        {
            using (var timer = new Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    if (!form.Visible) return;
                    timer.Stop();
                    act(form);
                };
                timer.Start();
                return form.ShowDialog();
            }
        }

        [Fact]
        public void SettingsDialogEditsTheSelectedIndicatorAndReturnsIt()
        {
            LordeRexApp.Use();
            var col1 = new GridColumn { FieldName = "F1" };
            var col2 = new GridColumn { FieldName = "F2" };
            var first = Params("天数", "300", "20", "报告期", "118", "LordeRex.TimeParameter.GetLastYear");
            List<ParamSettingItem> returned = null;
            using (var frm = new ParamsSettingFrm())
            {
                frm.InsertParam(col1, first, null, "指标一");
                frm.InsertParam(col2, Params("天数", "300", "5"), null, "指标二");
                frm.StartLoad();
                frm.SelectDefault(col1);
                frm.ModifyParamListEvent += items => returned = items;
                var result = ShowModal(frm, f =>
                {
                    var item = Field<DevExpress.XtraEditors.ListBoxControl>(f, "paramList").SelectedItem as ParamSettingItem;
                    All(item.FrmDataParamUC).OfType<CustomTextBox>().Single().Text = "30";
                    Field<Button>(f, "btnConfirm").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
            }
            var saved = Assert.Single(returned);
            Assert.Same(col1, saved.Column);
            Assert.Equal("30", saved.FrmDataParamUC.CurrentList[0].DefaultValue);
            Assert.Equal("LordeRex.TimeParameter.GetLastYear", saved.FrmDataParamUC.CurrentList[1].DefaultValue);
            Assert.Equal("20", first[0].DefaultValue);
        }

        [Fact]
        public void BatchModeCopiesTheSelectedValuesToParametersOfTheSameType()
        {
            LordeRexApp.Use();
            List<ParamSettingItem> returned = null;
            using (var frm = new ParamsSettingFrm())
            {
                frm.InsertParamForBlock("A", Params("天数", "300", "20"), null, "指标一");
                frm.InsertParamForBlock("B", Params("天数", "300", "5", "机构", "287", "80000031"), null, "指标二");
                frm.StartLoadForBlock();
                frm.SelectedDefaultForBlock("A");
                frm.ModifyParamListEvent += items => returned = items;
                frm.Show();
                Application.DoEvents();
                Field<RadioButton>(frm, "rdMultiModify").Checked = true;
                Field<Button>(frm, "btnApply").PerformClick();
                Assert.True(frm.Visible);
            }
            Assert.Equal(new[] { "A", "B" }, returned.Select(i => i.IndicatorNo));
            Assert.Equal("20", returned[1].FrmDataParamUC.CurrentList[0].DefaultValue);
            Assert.Equal("80000031", returned[1].FrmDataParamUC.CurrentList[1].DefaultValue);
        }

        static ReportDateItem Periods(params ReportDateByQuarter[] quarters) =>
            new ReportDateItem { BeginYear = "2020", EndYear = "2021", ReportQuarterDate = quarters };

        [Fact]
        public void BatchModeHandsOnTheReportPeriodsOfEachIndicator()
        {
            LordeRexApp.Use();
            List<ParamSettingItem> returned = null;
            using (var frm = new ParamsSettingFrm())
            {
                frm.InsertParamForBlock("A", Params("报告期", "118", "2019-06-30"), null, "指标一");
                frm.InsertParamForBlock("B", Params("报告期", "118", "2019-12-31"), null, "指标二");
                frm.StartLoadForBlock();
                frm.SelectedDefaultForBlock("A");
                frm.ModifyParamListEvent += items => returned = items;
                frm.Show();
                Application.DoEvents();
                Field<RadioButton>(frm, "rdMultiModify").Checked = true;
                var selected = (ParamSettingItem)Field<DevExpress.XtraEditors.ListBoxControl>(frm, "paramList").SelectedItem;
                selected.FrmDataParamUC.CurrentList[0].DefaultValue = Periods(ReportDateByQuarter.QuarterFour);
                Field<Button>(frm, "btnApply").PerformClick();
            }
            Assert.Equal(new[] { "A", "B" }, returned.Select(i => i.IndicatorNo));
            foreach (var item in returned)
                Assert.Equal(new[] { "2020-12-31", "2021-12-31" }, item.MultiReportList.Select(p => p.DefaultValue));
        }

        [Fact]
        public void ConfirmWithAReportPeriodWithoutQuartersKeepsTheDialogOpen()
        {
            LordeRexApp.Use();
            List<ParamSettingItem> returned = null;
            string warning = null;
            using (var frm = new ParamsSettingFrm())
            using (var timer = new Timer { Interval = 300 })
            {
                frm.InsertParamForBlock("A", Params("报告期", "118", "2019-06-30"), null, "指标一");
                frm.StartLoadForBlock();
                frm.SelectedDefaultForBlock("A");
                frm.ModifyParamListEvent += items => returned = items;
                frm.Show();
                Application.DoEvents();
                var selected = (ParamSettingItem)Field<DevExpress.XtraEditors.ListBoxControl>(frm, "paramList").SelectedItem;
                selected.FrmDataParamUC.CurrentList[0].DefaultValue = Periods();
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms)
                    {
                        if (!box.Visible || !box.Modal) continue;
                        timer.Stop();
                        warning = string.Join("|", All(box).Select(c => c.Text));
                        box.Close();
                        return;
                    }
                };
                timer.Start();
                Field<Button>(frm, "btnConfirm").PerformClick();
                Assert.Contains("至少选择一个报告期", warning);
                Assert.True(frm.Visible);
            }
            Assert.Null(returned);
        }

        static void Load(Control editor)
        {
            using (var host = new Form())
            {
                host.Controls.Add(editor);
                host.Show();
                Application.DoEvents();
                host.Controls.Remove(editor);
            }
        }

        [Fact]
        public void DateEditorsShowTheStoredChoiceAndKeepIt()
        {
            var years = new[] { "2019", "2020", "2021" }.Select(y => new DropDownItem { Name = y + "年", Value = y }).ToList();
            foreach (var editor in new BaseUserControl[] { new RangeDateFrm(), new OfficeRangeDateFrm() })
            {
                var one = new ObjectParamter { Name = "年度", DefaultValue = "2020" };
                editor.InitializeData(one, years);
                Load(editor);
                Assert.Equal("2020", one.DefaultValue);
                Assert.Equal("2020", ((DropDownItem)Field<DevExpress.XtraEditors.ComboBoxEdit>(editor, "cbList").SelectedItem).Value);
            }
            var range = new ObjectParamter { Name = "年度", DefaultValue = "2015-2024" };
            var office = new OfficeRangeDateFrm();
            office.InitializeData(range, years);
            Load(office);
            Assert.Equal("2015-2024", range.DefaultValue);
            // a stored date that is no quarter end selects only the year; picking a quarter then stores both
            var single = new global::LordeRex.ParameterForm.Office.OfficeSingleReportDataParaFrm();
            var report = new ObjectParamter { Name = "报告期", DefaultValue = "2015-05-15" };
            single.InitializeData(report);
            Load(single);
            var year = Field<DevExpress.XtraEditors.ComboBoxEdit>(single, "cobox_year");
            year.SelectedIndex = year.SelectedIndex + 1;
            Field<DevExpress.XtraEditors.ComboBoxEdit>(single, "cobox_quarterly").SelectedIndex = 1;
            Assert.Equal("2014-6-30", report.DefaultValue);
            // no stored date: today is chosen
            var start = new StartDateParaFrm();
            var day = new ObjectParamter { Name = "起始日期", Type = "100", DefaultValue = null };
            start.InitializeData(day);
            Load(start);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd 00:00:00"), day.DefaultValue);
        }

        [Fact]
        public void EachParameterTypeGetsItsEditorAndReturnsTheChosenValues()
        {
            LordeRexApp.Use();
            var list = Params("报告期", "118", "2019-06-30", "起始日期", "100", "GetThisYearFirstDay", "行业", "217", "",
                "复权方式", "219", "", "单位", "261", "1:元:万元", "机构", "287", "80000155", "分布", "202", "21", "天数", "300", "20");
            list.Add(new ObjectParamter { Name = "隐藏", Type = "300", DefaultValue = "x", IsHide = true });
            var unit = new UnitCodeItem { UnitType = "1", ShowUnitCode = "2", UnitName = "万元" };
            using (var frm = new DataParamFrm())
            {
                frm.InitParamFrmSetting(list, unit);
                var result = ShowModal(frm, f =>
                {
                    var editors = All(f).OfType<BaseUserControl>().Where(c => !(c is ConfirmFrm)).ToList();
                    Assert.Equal(new[] { typeof(ReportDateParaFrm), typeof(StartDateParaFrm), typeof(FundIndustryCategory), typeof(DropDownParamFrm),
                        typeof(DropDownParamFrm), typeof(DropDownParamFrm), typeof(CascadeParamFrm), typeof(TextBoxParamFrm), typeof(DropDownParamFrm) },
                        editors.Select(e => e.GetType()));
                    // the stored choices are shown
                    Assert.Equal("前复权", Field<DevExpress.XtraEditors.ComboBoxEdit>(editors[3], "cbList").Text);
                    Assert.Equal("万元", Field<DevExpress.XtraEditors.ComboBoxEdit>(editors[4], "cbList").Text);
                    Assert.Equal("国泰君安", Field<DevExpress.XtraEditors.ComboBoxEdit>(editors[5], "cbList").Text);
                    Assert.Equal("增持", Field<DevExpress.XtraEditors.ComboBoxEdit>(editors[6], "comboBoxSecond").Text);
                    // new choices
                    Field<RadioButton>(editors[0], "radioButton3").PerformClick();
                    Field<DevExpress.XtraEditors.ComboBoxEdit>(editors[3], "cbList").SelectedIndex = 2;
                    Field<DevExpress.XtraEditors.ComboBoxEdit>(editors[4], "cbList").SelectedIndex = 2;
                    Field<DevExpress.XtraEditors.ComboBoxEdit>(editors[8], "cbList").SelectedIndex = 2;
                    All(f).OfType<Button>().First(b => b.Text == "确定").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                var values = frm.CurrentList.ToDictionary(p => p.Name, p => p.DefaultValue);
                Assert.Equal("LordeRex.TimeParameter.GetThisYearFirstQuarter", values["报告期"]);
                Assert.Equal("GetThisYearFirstDay", values["起始日期"]);
                Assert.Equal("2", JSONHelper.DeserializeObject<List<NameValue>>(values["复权方式"].ToString()).Single(v => v.Selected).Value);
                Assert.Equal("1:元:亿元", values["单位"]);
                Assert.Equal("21", values["分布"]);
                Assert.Equal("x", values["隐藏"]);
                Assert.Equal("3", frm.CurrentUnitCodeItem.ShowUnitCode);
                Assert.Equal(8, frm.CurrentUnitCodeItem.UnitCoefficient);
                Assert.Null(frm.MultiReportList);
            }
            Assert.Equal("2", unit.ShowUnitCode);
        }

        [Fact]
        public void MultiReportPeriodsExpandByYearThenQuarter()
        {
            LordeRexApp.Use();
            using (var frm = new DataParamFrm())
            {
                frm.InitParamFrmSetting(Params("报告期", "118", "LordeRex.TimeParameter.GetLastYear"), null);
                var result = ShowModal(frm, f =>
                {
                    var rd = All(f).OfType<ReportDateParaFrm>().Single();
                    Field<CheckBox>(rd, "chMulti").Checked = true;
                    Field<DevExpress.XtraEditors.ComboBoxEdit>(rd, "comboBoxYearBegin").Text = "2020";
                    Field<DevExpress.XtraEditors.ComboBoxEdit>(rd, "comboBoxYearEnd").Text = "2021";
                    Field<CheckBox>(rd, "cbSeason1").Checked = true;
                    Field<CheckBox>(rd, "cbSeason4").Checked = true;
                    All(f).OfType<Button>().First(b => b.Text == "确定").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.IsType<ReportDateItem>(frm.CurrentList[0].DefaultValue);
                Assert.Equal(new[] { "2020-03-31", "2020-12-31", "2021-03-31", "2021-12-31" }, frm.MultiReportList.Select(p => p.DefaultValue));
            }
        }

        [Fact]
        public void ReportYearListTakesTheKeyboard()
        {
            LordeRexApp.Use();
            using (var frm = new DataParamFrm())
            {
                frm.InitParamFrmSetting(Params("报告期", "118", "2019-06-30"), null);
                var result = ShowModal(frm, f =>
                {
                    var year = Field<DevExpress.XtraEditors.ComboBoxEdit>(All(f).OfType<ReportDateParaFrm>().Single(), "comboBoxYear1");
                    year.ShowPopup();
                    // under mono the open drop-down holds the keyboard: the main loop hands it the keys (Down, Down, Enter)
                    var popup = (Control)typeof(DevExpress.XtraEditors.PopupBaseEdit).GetField("dropDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(year);
                    foreach (Keys k in new[] { Keys.Down, Keys.Down, Keys.Enter })
                    {
                        var m = Message.Create(popup.Handle, 0x100, (IntPtr)k, IntPtr.Zero);
                        popup.PreProcessMessage(ref m);
                    }
                    All(f).OfType<Button>().First(b => b.Text == "确定").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("2017-06-30", frm.CurrentList[0].DefaultValue);
            }
        }

        [Fact]
        public void CancelReturnsNothing()
        {
            LordeRexApp.Use();
            using (var frm = new DataParamFrm())
            {
                frm.InitParamFrmSetting(Params("天数", "300", "20"), null);
                var result = ShowModal(frm, f =>
                {
                    All(f).OfType<CustomTextBox>().Single().Text = "99";
                    All(f).OfType<Button>().First(b => b.Text == "取消").PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        [Fact]
        public void TooltipShowsTheParameterDescription()
        {
            var tip = new DataParamToolTipFrm();
            // the shared window is set up again for each indicator: its size stays
            tip.InitParamFrmSetting("净利润", "【释义】");
            tip.InitParamFrmSetting("净利润", "【释义】");
            var size = tip.Size;
            tip.InitParamFrmSetting("营业收入", "【释义】\r\n报告期内的营业收入。");
            Assert.Equal(size, tip.Size);
            var result = ShowModal(tip, f =>
            {
                Assert.Contains(All(f), c => c.Text == "【释义】\r\n报告期内的营业收入。");
                All(f).OfType<Button>().First(b => b.Text == "取消").PerformClick();
            });
            Assert.Equal("营业收入", tip.Text);
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Same(DataParamToolTipFrm.GetInstance(), DataParamToolTipFrm.GetInstance());
        }
    }
}
