using System;
using System.Data;
using System.Linq;
using CyriTo;
using Client.Tests.GalraNix;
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
    }
}
