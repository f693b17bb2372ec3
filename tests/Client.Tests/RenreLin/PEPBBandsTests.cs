using System;
using System.Linq;
using System.Windows.Forms;
using Client.Tests.DraviNix;
using Client.Tests.TorroVan;
using GalraNix.Globals;
using GalraNix.Manager;
using RenreLin.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Client.Tests.RenreLin
{
    [Collection("DraviNix")]
    public class PEPBBandsTests
    {
        private readonly HostFixture host;

        public PEPBBandsTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// PE/PB Bands (the ribbon's form over ClsPEPBBands): 确定 without a security asks for one; 600901.SH with PE bands on
        /// the reported EPS (5 lines from 8x, step 4) gives a sheet of the multiples and, per trade day, EPS, date (Excel reads it as a date), close and
        /// EPS × multiple (the 2022 report 1.11 in December 2023, the 2023 report 1.25 after).
        /// </summary>
        [Fact]
        public void Bands_of_the_chosen_stock_go_to_a_new_sheet()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            BlockHost.Ready(host);
            BlockHost.OnWindowThread();
            CacheManager.Instance.LoadAllCache();
            using var excel = new Form();
            var app = new ApplicationClass();
            app.Hwnd = excel.Handle.ToInt32();
            ExcelGlobals.Init(app);
            ExcelGlobal.Init(app);
            ExcelGlobals.Workbooks.Add(Type.Missing);
            using var form = global::TalvaTix.PE_PB_BandsForm.InstancePEPBBandsForm();
            form.Show();
            Dialogs.Pump();
            Button ok = All(form).OfType<Button>().Single(b => b.Text == "确定");
            Assert.Equal(new[] { "请选择证券" }, Dialogs.Answer(ok.PerformClick));

            All(form).OfType<global::GaldaLix.ComponentUI.UserControls.SecuritiesPool>().Single().SecurityCallBack(
                new global::LanraVel.Security { SecurityCode = "600901", EmCode = "600901.SH", Chinese = "示例银行", StrTypeCode = "1" });
            var dates = All(form).OfType<DateTimePicker>().ToList();
            dates[0].Value = new DateTime(2023, 12, 1);
            dates[1].Value = new DateTime(2024, 1, 9);
            Assert.Empty(Dialogs.Answer(ok.PerformClick));

            Excel.Worksheet sheet = ExcelGlobals.CurrentWorksheet;
            Assert.Equal("600901.SH PE Bands", sheet.Name);
            Func<string, object> cell = a => sheet.get_Range(a, Type.Missing).Value2;
            Assert.Equal(new object[] { "EPS/BPS", "交易日", "收盘价", "8x", "24x" }, new[] { cell("A2"), cell("B2"), cell("C2"), cell("D2"), cell("H2") });
            Assert.Equal(new object[] { 1.11, new DateTime(2023, 12, 1).ToOADate(), 5.33, 8.88, 26.64 }, new[] { cell("A3"), cell("B3"), cell("C3"), cell("D3"), cell("H3") });
            int last = 3;
            while (cell("B" + (last + 1)) != null) last++;
            Assert.Equal(new object[] { 1.25, new DateTime(2024, 1, 9).ToOADate(), 5.25, 10.0, 30.0 }, new[] { cell("A" + last), cell("B" + last), cell("C" + last), cell("D" + last), cell("H" + last) });
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }
    }
}
