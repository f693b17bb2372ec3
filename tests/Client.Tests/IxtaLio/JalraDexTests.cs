using System.Collections.Generic;
using System.IO;
using ExcelHost;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Client.Tests.IxtaLio
{
    public class JalraDexTests
    {
        /// <summary>
        /// The finance worksheet functions as cells of the Excel stand-in compute them (JalraDex over RenreLin's algorithms):
        /// Black-Scholes for S=100, K=95, r=5%, T=0.5, sigma=20%; a text price is a #VALUE! cell; bond price and yield, and
        /// MATLAB's yldmat example (yield 0.0607).
        /// </summary>
        [Fact]
        public void Job2_WorksheetFunctionsGiveTheBlackScholesValues()
        {
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry><Functions type=\"IxtaLio.JalraDex\" assembly=\"IxtaLio\" /></Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            try
            {
                session.Start(null, new List<string>());
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                Range cells = sheet.Range["A1", "A4"];
                cells.Formula = new object[,] { { "=blsprice(100,95,0.05,0.5,0.2,0)" }, { "=BLSPRICE(100,95,0.05,0.5,0.2,1)" },
                    { "=blsdelta(100,95,0.05,0.5,0.2,0)" }, { "=blsprice(\"abc\",95,0.05,0.5,0.2,0)" } };
                object[,] values = (object[,])cells.Value2;
                Assert.Equal(9.8727, (double)values[1, 1], 3);
                Assert.Equal(2.5272, (double)values[2, 1], 3);
                Assert.Equal(0.7291, (double)values[3, 1], 3);
                Assert.Equal(-2146826273, values[4, 1]); // #VALUE!
                // a 5% semi-annual bond settled 1997-01-20, maturing 2002-06-15: priced at a 4% yield, and the yield of a 95 price
                Range bond = sheet.Range["B1", "B3"];
                bond.Formula = new object[,] { { "=bndprice(0.04,0.05,\"1997-01-20\",\"2002-06-15\",0,2,0)" }, { "=bndyield(95,0.05,\"1997-01-20\",\"2002-06-15\",0,2,0)" },
                    { "=yldmat(\"2000-02-07\",\"2000-04-13\",\"1999-10-11\",99.98,100,0.0608,1)" } };
                values = (object[,])bond.Value2;
                Assert.Equal(104.8106, (double)values[1, 1], 3);
                Assert.Equal(0.0610, (double)values[2, 1], 3);
                Assert.Equal(0.0607136, (double)values[3, 1], 7);
            }
            finally
            {
                session.Window.Close();
            }
        }

        /// <summary>
        /// A one-cell reference computes as its value written in: the Black-Scholes inputs, a bond price and a typed
        /// settlement date in cells, and pvvar's rate in a cell beside its flow and date ranges (which still come as ranges).
        /// </summary>
        [Fact]
        public void Job2_OneCellReferencesGiveTheCellsValues()
        {
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry><Functions type=\"IxtaLio.JalraDex\" assembly=\"IxtaLio\" /></Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            try
            {
                session.Start(null, new List<string>());
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.Range["A1", "F5"].Formula = new object[,] {
                    { "100", "95.82093524", "=blsprice(A1,A2,A3,A4,A5,0)", "", "-1000", "2024/1/1" },
                    { "95", "2024/1/1", "=bndyield(B1,0.05,\"2024-03-01\",\"2029-01-15\",0,2,0)", "", "300", "2025/1/1" },
                    { "0.05", "0.08", "=bndprice(0.06,0.05,B2,\"2029-01-15\",0,2,0)", "", "400", "2026/1/1" },
                    { "0.5", "", "=pvvar(E1:E5,B3,F1:F5)", "", "500", "2027/1/1" }, { "0.2", "", "", "", "600", "2028/1/1" } };
                object[,] values = (object[,])sheet.Range["C1", "C4"].Value2;
                Assert.Equal(9.8727424, (double)values[1, 1], 6);
                Assert.Equal(0.06, (double)values[2, 1], 6);
                Assert.Equal(95.70443008, (double)values[3, 1], 6);
                Assert.Equal(458.647338, (double)values[4, 1], 5); // -1000 + 300/1.08 + 400/1.08^2 + 500/1.08^3 + 600/1.08^4
            }
            finally
            {
                session.Window.Close();
            }
        }

        /// <summary>
        /// 债券价格's result 1 is the accrued interest (2.5 x 36/182 for the 1997 bond), and an annual coupon (period 1) is
        /// discounted at the same half-yearly yield as period 2: the 5% bond of 2029-01-15 at 6% prices below par, and
        /// bndyield of that price with period 1 gives the 6% back.
        /// </summary>
        [Fact]
        public void Job2_BondPriceGivesAccruedInterestAndAnnualCouponPrices()
        {
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry><Functions type=\"IxtaLio.JalraDex\" assembly=\"IxtaLio\" /></Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            try
            {
                session.Start(null, new List<string>());
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                Range cells = sheet.Range["A1", "A3"];
                cells.Formula = new object[,] { { "=bndprice(0.04,0.05,\"1997-01-20\",\"2002-06-15\",1,2,0)" },
                    { "=bndprice(0.06,0.05,\"2024-03-01\",\"2029-01-15\",0,1,0)" }, { "=bndyield(95.50294488,0.05,\"2024-03-01\",\"2029-01-15\",0,1,0)" } };
                object[,] values = (object[,])cells.Value2;
                Assert.Equal(0.4945, (double)values[1, 1], 4);
                Assert.Equal(95.5029, (double)values[2, 1], 4);
                Assert.Equal(0.06, (double)values[3, 1], 6);
            }
            finally
            {
                session.Window.Close();
            }
        }

        /// <summary>
        /// ylddisc computes with the basis it is given: 100 par bought at 98 from 2024-01-01 to 2024-07-01 (182 days) yields
        /// 2/98 x 360/182 at basis 2 (actual/360), against 2/98 x 366/182 at the default basis 0 (actual/actual).
        /// </summary>
        [Fact]
        public void Job2_YlddiscUsesTheGivenBasis()
        {
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry><Functions type=\"IxtaLio.JalraDex\" assembly=\"IxtaLio\" /></Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            try
            {
                session.Start(null, new List<string>());
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                Range cells = sheet.Range["A1", "A2"];
                cells.Formula = new object[,] { { "=ylddisc(\"2024-01-01\",\"2024-07-01\",100,98,2)" }, { "=ylddisc(\"2024-01-01\",\"2024-07-01\",100,98,0)" } };
                object[,] values = (object[,])cells.Value2;
                Assert.Equal(2.0 / 98 * 360 / 182, (double)values[1, 1], 9);
                Assert.Equal(2.0 / 98 * 366 / 182, (double)values[2, 1], 9);
            }
            finally
            {
                session.Window.Close();
            }
        }

        /// <summary>
        /// An omitted optional argument takes its default, as writing it in does: bndprice without period and basis
        /// (2, 0), prdisc and yldmat without basis (0), regCL without result (0: alpha), regHM and regTM without result and
        /// risk_free (0); a date range whose last cell is empty reads as the dates it has (pvvar of the five flows with six
        /// date cells).
        /// </summary>
        [Fact]
        public void Job2_OmittedArgumentsAndEmptyDateCellsTakeTheDefaults()
        {
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry><Functions type=\"IxtaLio.JalraDex\" assembly=\"IxtaLio\" /></Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            try
            {
                session.Start(null, new List<string>());
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.Range["C1", "F6"].Formula = new object[,] {
                    { "0.01", "0.02", "-1000", "2024/1/1" }, { "0.03", "0.01", "300", "2025/1/1" }, { "-0.02", "-0.01", "400", "2026/1/1" },
                    { "0.04", "0.03", "500", "2027/1/1" }, { "0.02", "0.015", "600", "2028/1/1" }, { "", "", "", "" } };
                Range cells = sheet.Range["A1", "B7"];
                cells.Formula = new object[,] {
                    { "=bndprice(0.04,0.05,\"1997-01-20\",\"2002-06-15\",0)", "=bndprice(0.04,0.05,\"1997-01-20\",\"2002-06-15\",0,2,0)" },
                    { "=prdisc(\"2024-01-01\",\"2024-07-01\",100,0.05)", "=prdisc(\"2024-01-01\",\"2024-07-01\",100,0.05,0)" },
                    { "=yldmat(\"2024-03-01\",\"2029-01-15\",\"2024-01-15\",98,100,0.05)", "=yldmat(\"2024-03-01\",\"2029-01-15\",\"2024-01-15\",98,100,0.05,0)" },
                    { "=regCL(C1:C5,D1:D5)", "=regCL(C1:C5,D1:D5,0)" },
                    { "=regHM(C1:C5,D1:D5)", "=regHM(C1:C5,D1:D5,0,0)" }, { "=regTM(C1:C5,D1:D5)", "=regTM(C1:C5,D1:D5,0,0)" },
                    { "=pvvar(E1:E5,0.08,F1:F6)", "=pvvar(E1:E5,0.08,F1:F5)" } };
                object[,] values = (object[,])cells.Value2;
                Assert.Equal(104.8106, (double)values[1, 1], 3);
                Assert.Equal(97.513661, (double)values[2, 1], 6); // 100 - 5 x 182/366 (basis 0: actual/actual)
                Assert.Equal(458.647338, (double)values[7, 1], 5);
                for (int row = 1; row <= 7; row++)
                {
                    Assert.IsType<double>(values[row, 1]);
                    Assert.Equal((double)values[row, 2], (double)values[row, 1], 9);
                }
            }
            finally
            {
                session.Window.Close();
            }
        }
    }
}
