using System;
using System.IO;
using CyriTo;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.Manager;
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

        /// <summary>The function add-in, listed but switched off (unticked among Excel's add-ins), is switched on again when loaded.</summary>
        [Fact]
        public void LoadingTheFunctionAddInSwitchesItOnAgain()
        {
            var app = new ApplicationClass();
            ExcelGlobal.Init(app);
            string xla = Path.Combine(TestFiles.NewDir(), "FenmeVan.xla");
            File.WriteAllText(xla, "");
            Assert.True(ExcelGlobal.LoadUDFs(xla));
            app.AddIns[1].Installed = false;

            Assert.True(ExcelGlobal.LoadUDFs(xla));
            Assert.True(app.AddIns[1].Installed);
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

        /// <summary>
        /// LoadAutoUpdate swaps in a pending RalraTo.exe.up, loads the updater and asks RalraTo.Program.CheckUpdate2 by
        /// reflection (no update server answers: nothing to do); without an updater it reports 1, as the code has it.
        /// </summary>
        [Fact]
        public void AutoUpdateSwapsThePendingUpdaterAndAsksItForPatches()
        {
            string install = TestFiles.NewDir();
            File.Copy(TestFiles.BinPath("RalraTo.exe"), Path.Combine(install, "RalraTo.exe.up"));
            File.WriteAllText(Path.Combine(install, "RalraTo.exe"), "old updater");
            Directory.CreateDirectory(Path.Combine(install, "config"));
            File.WriteAllText(Path.Combine(install, "config", "update.xml"), "<UpdateSettings><Version>1.0.0</Version>"
                + "<UpdatePath>http://127.0.0.1:1/update/</UpdatePath><RepairPath>http://127.0.0.1:1/GloabData/</RepairPath></UpdateSettings>");
            string name = global::AutoLoad.ConfigFilesClass.RalraToName;
            global::AutoLoad.ConfigFilesClass.RalraToName = "RalraTo.exe";
            try
            {
                Assert.Equal(0, UserManager.LoadAutoUpdate(install));
                Assert.False(File.Exists(Path.Combine(install, "RalraTo.exe.up")));
                Assert.NotEqual("old updater", File.ReadAllText(Path.Combine(install, "RalraTo.exe")).Substring(0, 11));
                Assert.Equal(1, UserManager.LoadAutoUpdate(TestFiles.NewDir()));
            }
            finally
            {
                global::AutoLoad.ConfigFilesClass.RalraToName = name;
            }
        }

        /// <summary>The operation cacher runs its operation once per argument and answers repeats from the cache.</summary>
        [Fact]
        public void OperationCacherRunsTheOperationOncePerArgument()
        {
            int runs = 0;
            var cacher = new OperationCacher(false);
            cacher.SetOperation(argument => { runs++; return new System.Collections.Generic.List<global::LanraVel.ObjectParamter>(); });

            var first = cacher.Operate("EM_CLOSE");
            Assert.Same(first, cacher.Operate("EM_CLOSE"));
            Assert.NotSame(first, cacher.Operate("EM_OPEN"));
            Assert.Equal(2, runs);
        }

        /// <summary>Malformed JSON text makes the shared parameter cacher's deserializer throw; the next text is still answered (no hang).</summary>
        [Fact]
        public void JsonCacherAnswersAfterMalformedText()
        {
            Assert.ThrowsAny<Exception>(() => JSONOperationCacher.Deserialize("[{\"Name\":"));
            var next = System.Threading.Tasks.Task.Run(() => JSONOperationCacher.Deserialize("[{\"Name\":\"code\"}]"));
            Assert.True(next.Wait(10000));
            Assert.Equal("code", Assert.Single(next.Result).Name);
        }
    }
}
