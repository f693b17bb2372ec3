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
    }
}
