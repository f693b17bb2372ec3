using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using Client.Tests.GalraNix;
using Client.Tests.TorroVan;
using GaldaLix.ComponentUI.Event;
using GaldaLix.ComponentUI.UserControls;
using GaldaLix.Initialize;
using GalraNix.Entity;
using GalraNix.Globals;
using Xunit;

namespace Client.Tests.GaldaLix
{
    /// <summary>The add-in's business layer over BrisaTia and the data stand-in, its initializer factory and tree pickers.</summary>
    public class GaldaLixTests
    {
        public GaldaLixTests()
        {
            OfficeAddinApp.Use();
        }

        [Fact]
        public void StockQuoteThroughTheBusinessLayerUsesTheDailySource()
        {
            DataSet ds = StockBLL.GetStockQuote(new[] { "000902.SZ" }, new DateTime(2024, 1, 4), new DateTime(2024, 1, 8));

            Assert.Equal(new[] { 22.40, 22.95, 22.61 }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => (double)r["NEW"]));
        }

        [Fact]
        public void InitializerIsFoundByTypeNameOnlyInThisAssembly()
        {
            Assert.IsType<AuthenticateInitializer>(Singleton<InitializerFactory>.Instance.Create(InitializerType.Authenticate));
            Assert.Null(Singleton<InitializerFactory>.Instance.Create(InitializerType.Castle));
        }

        [Fact]
        public void CommandsAreTakenFromTheAssemblyHoldingRenreLinCommand()
        {
            Assert.IsType<global::RenreLin.Command.Common>(global::GaldaLix.Factory.CommandInstance.CommonCommand);
            Assert.IsType<global::RenreLin.Command.Initialize>(global::GaldaLix.Factory.CommandInstance.InitializeCommand);
        }

        [Fact]
        public void ParameterAliasesConvertBetweenValueAndDisplayName()
        {
            // the shipped ParameterAliasDisplay.xml (under the add-in's root) has no aliases
            string target = System.IO.Path.Combine(Singleton<global::GalraNix.Helper.PathHelper>.Instance.RootPath, "data/mdata/ParameterType/ParameterAliasDisplay.xml");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
            if (!System.IO.File.Exists(target)) System.IO.File.Copy(TestFiles.BinPath("data/mdata/ParameterType/ParameterAliasDisplay.xml"), target);
            Assert.Null(global::GaldaLix.OfficeData.ParameterAliasHelper.FindKeyValue("2", "EM_CLOSE"));

            var alias = new global::BrisaTia.Entity.ParameterAlias { TypeCode = "2", FuncName = "EM_CLOSE", Conversion = new System.Collections.Generic.List<ExcelKeyValueType<string, string>> { new ExcelKeyValueType<string, string>("1", "合并报表") } };
            Assert.Equal("1", global::GaldaLix.OfficeData.ParameterAliasHelper.ConvertAliasToName(alias, "合并报表"));
            Assert.Equal("合并报表", global::GaldaLix.OfficeData.ParameterAliasHelper.ConvertNameToAlias(alias, "1"));
            Assert.Equal(string.Empty, global::GaldaLix.OfficeData.ParameterAliasHelper.ConvertNameToAlias(alias, "9"));
        }

        [Fact]
        public void PickupSearchesTextTypedDuringAPassGoesOnAfterAFailedPassAndEndsOnDispose()
        {
            var seen = new List<string>();
            var inPass = new ManualResetEventSlim();
            var typed = new ManualResetEventSlim();
            var pickup = new AsyncPickup();
            pickup.SearchContext += delegate
            {
                string text = pickup.WorkingValue;
                lock (seen) seen.Add(text);
                if (text == "a") { inPass.Set(); typed.Wait(5000); }
                if (text == "zz") throw new InvalidOperationException("search failed");
            };
            Func<string, bool> searched = text => SpinWait.SpinUntil(() => { lock (seen) return seen.Contains(text); }, 5000);

            // a key typed while the pass for "a" runs is searched after it
            pickup.Change("a");
            Assert.True(inPass.Wait(5000));
            pickup.Change("ab");
            typed.Set();
            Assert.True(searched("ab"));

            // a pass that throws does not end the searching
            pickup.Change("zz");
            Assert.True(searched("zz"));
            pickup.Change("zzz");
            Assert.True(searched("zzz"));

            // closing the picker ends its (foreground) thread
            pickup.Dispose();
            Assert.True(pickup.PickupThread.Join(5000));
        }
    }

    /// <summary>The indicator picker (SearchTreeView_Indicator over the shipped catalogue): typed text lists its matches.</summary>
    [Collection("WinForms")]
    public class IndicatorSearchTests
    {
        [Fact]
        public void SuggestionsFollowTheCatalogueOrder()
        {
            OfficeAddinApp.Use();
            using var shell = global::Client.Tests.QuateMex.QuateMexApp.Start();
            using var form = new Form();
            var picker = new SearchTreeView_Indicator(true, false, true);
            form.Controls.Add(picker);
            form.Show();
            Assert.True(Dialogs.PumpUntil(() => picker.IsLoadComplete));

            // pinyin "z": the 周… indicators (4th, 8th, 12th in the catalogue) before the 指数… ones (15th on)
            Dialogs.Field<TextBox>(picker, "txtlikeName").Text = "z";
            ListView tips = Dialogs.Field<ListView>(picker, "lvTip1");
            Assert.True(Dialogs.PumpUntil(() => tips.Items.Count > 0));
            Assert.Equal(new[] { "周开盘价", "周收盘价", "周成交量", "指数开盘价" }, tips.Items.Cast<ListViewItem>().Take(4).Select(i => i.Text));
            picker.PickupCalculator.Dispose();
        }
    }
}
