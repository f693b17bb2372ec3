using System.IO;
using LorreNor;
using Xunit;

namespace Client.Tests.LorreNor
{
    public class ConfigTests
    {
        public ConfigTests()
        {
            QuoteFrames.Isolate();
        }

        [Fact]
        public void ShippedQuoteConfigLoads()
        {
            Navigation home = NavigationManager.GetInstance().Navigations.Find(n => n.Name == "qm_defaultview");
            Assert.Equal("行情首页", home.Caption);
            Assert.Equal("SolveZa.QuoteMain.QM_DefaultView, SolveZa", home.Type);
            Assert.Contains("container=qm_defaultview", home.Url);

            ReportFile file = ReportFileCollection.GetInstance().ReportFiles["marketQuotation"];
            Assert.Equal("DifferRange", file.ReportConfigs["marketQuotation"].SortColumn);
            Assert.Equal(FieldIndex.Volume, ReportFieldCollection.GetInstance().ReportFields["Volume"].BindIndex);

            // One format group serves every market its Name lists, as the same dictionary.
            ReportColumnFormatCollection formats = ReportColumnFormatCollection.GetInstance();
            Assert.Same(formats.ColFormatCollection[MarketType.SHALev1], formats.ColFormatCollection[MarketType.SZINDEX]);
            Assert.Equal("N0", formats.ColFormatCollection[MarketType.SHALev1]["Volume"].ExportFormat);
            Assert.Equal("HelpBtn_01_Image", HelpButtonConfigManager.GetInstance().FetchHelpButtonCfg("ZengCangRange").BtnImageID);
        }

        [Fact]
        public void SavedStateReloadsAndAMissingOrBrokenFileLoadsEmpty()
        {
            string dir = TestFiles.NewDir();
            string file = Path.Combine(dir, "nav.config");
            Navigation saved = new Navigation { Name = "qm_shsz", Caption = "沪深行情", Type = "T, A", Url = "EM://quoteloader?a=1&b=2" };
            new XmlFileSerializer(file).Serialization(saved);

            Navigation loaded = new Navigation();
            new XmlFileSerializer(file).Deserialization(loaded);
            Assert.Equal(saved.Url, loaded.Url);
            Assert.Equal("沪深行情", loaded.DeepClone().Caption);

            File.WriteAllText(file, "<Navigation Name=");
            new XmlFileSerializer(file).Deserialization(loaded);
            Assert.Null(loaded.Name);
            new XmlFileSerializer(Path.Combine(dir, "none.config")).Deserialization(loaded);
            Assert.Null(loaded.Url);
        }
    }
}
