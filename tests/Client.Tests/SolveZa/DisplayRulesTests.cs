using System.Drawing;
using DalsaVexDataCore;
using LorreNor;
using Xunit;

namespace Client.Tests.SolveZa
{
    /// <summary>Rules the quote screens rest on: field display text and colour, the 自选股 list of the stock menus.</summary>
    public class DisplayRulesTests
    {
        static DisplayRulesTests()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
        }

        [Fact]
        public void FieldText_FormatsByFormatNameAndColoursAgainstPreClose()
        {
            const int code = 990417;
            DllImportHelper.SetFieldData(code, FieldIndex.Zuoshoujia, 10f);
            DllImportHelper.SetFieldData(code, FieldIndex.Now, 9.5f);
            DllImportHelper.SetFieldData(code, FieldIndex.DifferRange, -0.05f);
            string text;
            SolidBrush brush;

            ReadFieldInfo.GetFieldInfo(code, "Now", out text, out brush);
            Assert.Equal("9.50", text);
            Assert.Same(QuoteDrawService.BrushColorDown, brush);
            // "Detail" names the same field in the panels; a change rate (stored as a fraction) shows in percent.
            ReadFieldInfo.GetFieldInfo(code, "DifferRangeDetail", out text, out brush);
            Assert.Equal("-5.00%", text);
            Assert.Same(QuoteDrawService.BrushColorDown, brush);
            // Turnover is a fraction shown in percent (not an amount); the volume ratio is a plain multiple.
            DllImportHelper.SetFieldData(code, FieldIndex.Turnover, 0.0162f);
            DllImportHelper.SetFieldData(code, FieldIndex.VolumeRatio, 0.8f);
            Assert.Equal("1.62%", ReadFieldInfo.GetFieldValue(code, "Turnover"));
            Assert.Equal("0.80", ReadFieldInfo.GetFieldValue(code, "VolumeRatio"));
            // The amplitude is a fraction too, shown in percent without a rise/fall colour.
            DllImportHelper.SetFieldData(code, FieldIndex.Delta, 0.0248f);
            ReadFieldInfo.GetFieldInfo(code, "Delta", out text, out brush);
            Assert.Equal("2.48%", text);
            Assert.Same(QuoteDrawService.BrushColorEqual, brush);
            // Share counts and net profit are abbreviated like amounts.
            DllImportHelper.SetFieldData(code, FieldIndex.ZGB, 8800000000L);
            Assert.Equal("88.00亿", ReadFieldInfo.GetFieldValue(code, "ZGB"));
            // An unknown format name shows the empty mark instead of failing.
            ReadFieldInfo.GetFieldInfo(code, "NoSuchField", out text, out brush);
            Assert.Equal(ZeroRule.HorStr, text);
        }

        [Fact]
        public void UserBlock_AddsOnceAndDeletesOnlyWhatItHolds()
        {
            DataCenterCore dc = DataCenterCore.CreateInstance();
            const int code = 990418;
            lock (DetailData.EmCodeToUnicode) DetailData.EmCodeToUnicode["990418.SH"] = code;
            dc.DeleteUserSecurity("0.U", code);
            Assert.True(DataCenterCore.IsCustomerBlock("0.U"));
            Assert.False(DataCenterCore.IsCustomerBlock("001004"));

            Assert.True(dc.AddUserSecurity("0.U", code));
            Assert.False(dc.AddUserSecurity("0.U", code));
            Assert.False(dc.AddUserSecurity("9.X", code));
            Assert.True(dc.DeleteUserSecurity("0.U", code));
            Assert.False(dc.DeleteUserSecurity("0.U", code));
        }
    }
}
