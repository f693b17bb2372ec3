using System;
using System.Collections.Generic;
using System.Data;
using GalraNix.Globals;
using RenreLin.CellParser;
using RenreLin.Functions.Convertor;
using RenreLin.Functions.Parser;
using RenreLin.OfficeData;
using RenreLin.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Client.Tests.RenreLin
{
    /// <summary>
    /// The add-in's Excel writers and its EM formula preparation over the in-memory workbook stand-in.
    /// </summary>
    public class ExcelWriterTests
    {
        static Excel.Worksheet NewWorkbook()
        {
            // the add-in's app context (log configuration)
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            ExcelGlobals.Init(new ApplicationClass());
            ExcelGlobals.Workbooks.Add(Type.Missing);
            return ExcelGlobals.CurrentWorksheet;
        }

        static object Cell(Excel.Worksheet sheet, string address)
        {
            return sheet.get_Range(address, Type.Missing).Value2;
        }

        [Fact]
        public void TableIsWrittenWithItsCaptionsFromTheAnchorCell()
        {
            Excel.Worksheet sheet = NewWorkbook();
            DataTable table = new DataTable();
            table.Columns.Add("SECUCODE").Caption = "代码";
            table.Columns.Add("CLOSE", typeof(double)).Caption = "收盘价";
            // captions, then the rows below them, each block widened to fit (the writers the history-quote job uses)
            Excel.Range b2 = sheet.get_Range("B2", Type.Missing);
            ExcelHelper.GenerateTableCaptions(b2, table);
            ExcelHelper.FillRange(b2.NextCell(Direct.Down, 1), new object[,] { { "600000.SH", 10.5 }, { "000001.SZ", 12.25 } }, true);
            Assert.Equal("代码", Cell(sheet, "B2"));
            Assert.Equal("收盘价", Cell(sheet, "C2"));
            Assert.Equal("600000.SH", Cell(sheet, "B3"));
            Assert.Equal(12.25, Convert.ToDouble(Cell(sheet, "C4")));
            Assert.Null(Cell(sheet, "B5"));
            Assert.Equal("$D$2", b2.NextCell(Direct.Right, 2).get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
            Assert.Equal("$B$5", b2.NextCell(Direct.Down, 3).get_Address(true, true, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing));
        }

        [Fact]
        public void NewSheetNamesLoseCharactersExcelRefusesAndBadAddressesGiveNoRange()
        {
            NewWorkbook();
            Excel.Worksheet sheet = ExcelHelper.CreateNewWorkSheet("历史/行情*[日]");
            Assert.Equal("历史 行情  日", sheet.Name);
            Assert.Null(ExcelHelper.GetRangeFromAddress(new List<string>() { "not an address" }));
            Assert.NotNull(ExcelHelper.GetRangeFromAddress(new List<string>() { "A1:B2" }));
        }

        [Fact]
        public void CellReferencesInAFormulaBecomeQuotedValues()
        {
            Excel.Worksheet sheet = NewWorkbook();
            sheet.get_Range("A1", Type.Missing).Value2 = "600000.SH";
            sheet.get_Range("B1", Type.Missing).Value = new DateTime(2020, 1, 2);
            sheet.get_Range("C1", Type.Missing).Value2 = "PE";
            // text outside references is upper-cased; a reference already in quotes keeps them; an empty cell is dropped
            Assert.Equal("EM_S(\"600000.SH\",\"2020-01-02\",\"PE\",)",
                CellParserBase.ParseCellReferencedValue(sheet, "em_s(A1,B1,\"C1\",D9)"));
        }

        [Fact]
        public void FunctionParametersSplitOnlyOnTopLevelCommas()
        {
            Assert.Equal(new List<string>() { "\"a,b\"", "{1,2}", "C3" }, ParserBase.ParseParametersToList("\"a,b\", {1,2}, C3"));
            Assert.Empty(ParserBase.ParseParametersToList(""));
        }

        [Fact]
        public void ForeignFormulasConvertToEmFunctions()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            var convertor = global::GalraNix.Entity.Singleton<ConvertorFactory>.Instance.Create(Language.EMFunction.ToString());
            // the name ends at its own bracket, so a nested call stays an argument
            Assert.Equal("EM_CLOSE(A1,TODAY())", convertor.GenerateTargetFunction("=s_dq_close(A1,TODAY())", Category.PelriVex.ToString()));
            // a target parameter spanning arguments 1 and 2 takes both; a function without a target keeps its own name
            var span = new FFMappingFunctionTargetFunction { Name = "EM_X", TargetParameters = new[] {
                new FFMappingFunctionTargetFunctionTargetParameter { SubRelatedParameters = "0" },
                new FFMappingFunctionTargetFunctionTargetParameter { SubRelatedParameters = "1,2" } } };
            var args = new[] { new FFMappingFunctionParameter { Name = "code", Value = "A1" },
                new FFMappingFunctionParameter { Name = "field", Value = "close" }, new FFMappingFunctionParameter { Name = "period", Value = "D" } };
            Assert.Equal("EM_X(A1,close,D)", convertor.GenerateTargetFunction(convertor.BuildFullFunction(new FFMappingFunction(args, span, "wsi", "PelriVex"))));
            Assert.Equal("wsi(code,field,period)", convertor.GenerateTargetFunction(convertor.BuildFullFunction(new FFMappingFunction(args, null, "wsi", "PelriVex"))));
        }

        [Fact]
        public void EMFormulaAddressesAreListedOnceEach()
        {
            NewWorkbook();
            ExcelHelper.AppendEMFunctionAddress("A10");
            ExcelHelper.AppendEMFunctionAddress("A1");
            ExcelHelper.AppendEMFunctionAddress("a1");
            Assert.Equal(new[] { "A10", "A1" }, ExcelHelper.GetAllEMFunctionAddress());
        }
    }
}
