using System;
using System.IO;
using CyriTo;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.XmlConfigData;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Client.Tests.GalraNix
{
    /// <summary>The add-in's globals over the Excel stand-in, its password coding and local settings.</summary>
    public class GalraNixTests
    {
        public GalraNixTests()
        {
            OfficeAddinApp.Use();
        }

        [Fact]
        public void ExcelGlobalAddressesTheActiveWorkbookAndLoadsTheFunctionAddInOnce()
        {
            var app = new ApplicationClass();
            ExcelGlobal.Init(app);
            ExcelGlobal.Workbooks.Add(Type.Missing);

            ExcelGlobal.SendActionBackToExcel(() => ExcelGlobal.CurrentSingleCell.Value2 = 42.5);
            Excel.Range a1 = ((Excel._Worksheet)ExcelGlobal.CurrentWorksheet).Range["A1"];
            Assert.Equal(42.5, (double)a1.Value2);

            string xla = Path.Combine(TestFiles.NewDir(), "FenmeVan.xla");
            Assert.False(ExcelGlobal.LoadUDFs(xla));
            File.WriteAllText(xla, "");
            Assert.True(ExcelGlobal.LoadUDFs(xla));
            Assert.True(ExcelGlobal.LoadUDFs(xla));
            Assert.Equal(1, app.AddIns.Count);
        }

        [Fact]
        public void PasswordEncodingRoundTripsAndRejectsText()
        {
            string coded = Singleton<AppGlobal>.Instance.Encode("secret-1");

            Assert.NotEqual("secret-1", coded);
            Assert.Equal("secret-1", Singleton<AppGlobal>.Instance.Decode(coded));
            Assert.Null(Singleton<AppGlobal>.Instance.Decode("not base64!"));
        }

        [Fact]
        public void SettingsFileKeepsOneEntryPerKey()
        {
            string file = Path.Combine(TestFiles.NewDir(), "OfficeSettings.xml");
            File.WriteAllText(file, "<Configuration><Add Key=\"FTPAddress\" Value=\"ftp://127.0.0.1/\" /></Configuration>");
            var settings = new OfficeSettingsOperator(file);

            settings.Add(new[] { new ConfigurationAdd("FTPUser", "tpl"), new ConfigurationAdd("ftpaddress", "ftp://127.0.0.1:2121/") });

            var reread = new OfficeSettingsOperator(file);
            Assert.Equal("tpl", reread.GetConfiguration("FTPUser").Value);
            Assert.Equal("ftp://127.0.0.1:2121/", reread.GetConfiguration("FTPADDRESS").Value);
            Assert.Equal(2, System.Linq.Enumerable.Count(reread.GetConfigurations()));
            Assert.Null(reread.GetConfiguration("Missing"));
        }

        [Fact]
        public void DomainCacheDropsExpiredEntriesAndRefusesShortTimes()
        {
            DomainCache.SetData("galranix-test", "v");
            Assert.Equal("v", DomainCache.GetData<string>("galranix-test"));

            DomainCache.UpdateCachePolicy("galranix-test", DateTime.Now.AddSeconds(-1));
            DomainCache.ExpireCacheCollect();
            Assert.False(DomainCache.Contains("galranix-test"));
            Assert.Throws<Exception>(() => DomainCache.SetData("galranix-test", "v", 5));
        }
    }
}
