using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using CyriTo;
using LorreNor;
using Xunit;

namespace Client.Tests.LorreNor
{
    /// <summary>The formula library is one per process: the K-line's 改参数 changes it from the WinForms tests.</summary>
    [Collection("WinForms")]
    public class FormulaTests
    {
        private const int Code = 700090;

        static FormulaTests()
        {
            OneKLineDataRec[] bars = Enumerable.Range(0, 30).Select(i => new OneKLineDataRec
            {
                Year = 2024, Month = 1, Day = (byte)(i + 1), Hour = 15,
                Close = 10f + i * 0.1f, Open = 10f + i * 0.1f, High = 10.5f + i * 0.1f, Low = 9.5f + i * 0.1f,
                Volume = 1000 + i * 10, Amount = 10000,
            }).ToArray();
            DllImportHelper.SetOneKLineData(Code, KLineCycle.CycleDay, IsDivideRightType.Non, ref bars);
        }

        private static double[][] Run(string name, out string[] names, out FORMULA_LINETYPE[] types)
        {
            FmFormulaOutput output = new FmFormulaOutput();
            DllImportHelper.ExecuteFormula(DllImportHelper.FormulaTypeTechnique, name, Code, KLineCycle.CycleDay, IsDivideRightType.Forward, ref output);
            FM_FORMULA_OUTPUT[] lines = DllImportHelper.ConvertToArray<FM_FORMULA_OUTPUT>(output.fmOutput, output.nOutputCount);
            names = lines.Select(l => DllImportHelper.ConvertToString(l.name)).ToArray();
            types = lines.Select(l => l.dec.linetype).ToArray();
            double[][] values = lines.Select(l => Enumerable.Range(0, output.nLen)
                .Select(i => DllImportHelper.ConvertToStruct<double>(new IntPtr(l.normaloutput.ToInt64() + 8 * i))).ToArray()).ToArray();
            DllImportHelper.FreeFormulaOutput(ref output);
            Assert.Equal(IntPtr.Zero, output.fmOutput);
            return values;
        }

        [Fact]
        public void MaAndVolComputeFromTheStoredBars()
        {
            string[] names;
            FORMULA_LINETYPE[] types;
            double[][] ma = Run("MA", out names, out types);
            Assert.Equal(new[] { "MA1", "MA2", "MA3", "MA4" }, names);
            Assert.Equal(30, ma[0].Length);
            Assert.True(double.IsNaN(ma[0][3]));
            Assert.Equal(12.7, ma[0][29], 4);      // mean of closes 12.5..12.9
            Assert.True(ma[3].All(double.IsNaN)); // 60 days from 30 bars

            double[][] vol = Run("VOL", out names, out types);
            Assert.Equal(FORMULA_LINETYPE.LINETYPE_STICK, types[0]);
            Assert.Equal(1290, vol[0][29]);
            Assert.Equal(1270, vol[1][29], 4);
        }

        [Fact]
        public void MacdAndKdjFollowTheirDefinitions()
        {
            string[] names;
            FORMULA_LINETYPE[] types;
            double[][] macd = Run("MACD", out names, out types);
            Assert.Equal(new[] { "DIF", "DEA", "MACD" }, names);
            Assert.Equal(FORMULA_LINETYPE.LINETYPE_MACD, types[2]);
            Assert.Equal(0, macd[0][0], 6);
            Assert.True(macd[0][29] > macd[1][29] && macd[1][29] > 0);   // rising closes
            Assert.Equal(2 * (macd[0][29] - macd[1][29]), macd[2][29], 6);

            double[][] kdj = Run("KDJ", out names, out types);
            Assert.Equal(new[] { "K", "D", "J" }, names);
            double rsv = 1.3 / 1.8 * 100;                                 // close sits 1.3 above the 9-day low of a 1.8 range
            Assert.Equal(rsv, kdj[0][8], 4);
            Assert.Equal((2 * kdj[0][28] + rsv) / 3, kdj[0][29], 4);
            Assert.Equal(3 * kdj[0][29] - 2 * kdj[1][29], kdj[2][29], 4);
        }

        [Fact]
        public void UserFormulasAreCheckedSavedAndDeleted()
        {
            TestFormulaResult test = new TestFormulaResult();
            DllImportHelper.TestFormula(1, "X:FOO(CLOSE,3);", 15, new string[0], 0, ref test);
            Assert.False(test.result);
            Assert.Contains("FOO", test.message);

            Formula f = new Formula { fid = -1, name = "T3", des = "三日均", type = 1, src = Marshal.StringToHGlobalAnsi("X:MA(CLOSE,N"), flag = Marshal.StringToHGlobalAnsi("[U]") };
            Assert.False(DllImportHelper.SaveFormulaToDB(ref f));
            f.src = Marshal.StringToHGlobalAnsi("X:MA(CLOSE,N);");
            FormulaPara n = new FormulaPara { name = "N", minvalue = 1, maxvalue = 10, defvalue = 3, uservalue = Enumerable.Repeat(3.0, 16).ToArray() };
            f.para = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FormulaPara)));
            Marshal.StructureToPtr(n, f.para, false);
            f.paracount = 1;
            Assert.True(DllImportHelper.SaveFormulaToDB(ref f));
            Assert.True(File.Exists(DllImportHelper.UserFormulaFile));

            string[] names;
            FORMULA_LINETYPE[] types;
            Assert.Equal(12.8, Run("T3", out names, out types)[0][29], 4);
            Formula system = new Formula();
            Assert.True(DllImportHelper.GetDbFormulaByName(1, "MACD", ref system));
            Assert.False(DllImportHelper.DeleteFormulaFromDB(system.fid));
            Assert.True(DllImportHelper.DeleteFormulaFromDB(f.fid));
            Assert.False(DllImportHelper.GetDbFormulaByName(1, "T3", ref system));
        }

        [Fact]
        public void ChangedParametersPerCycleComeBackAtTheNextStart_AndSoDoTheDefaults()
        {
            const int day = (int)KLINEPERIOD.PERIOD_DAY, min5 = (int)KLINEPERIOD.PERIOD_5MIN;
            System.Reflection.FieldInfo formulas = typeof(DllImportHelper).GetField("_formulas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            string user = Authentication.UserID;
            Authentication.UserID = "formula" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string dir = Authentication.UserInfoDir;
            // 改参数 then 确认 hands the formula with its new per-cycle user values to SaveFormulaToDB
            Action<string, int, double> save = (name, cycle, value) =>
            {
                Formula f = new Formula();
                Assert.True(DllImportHelper.GetDbFormulaByName(1, name, ref f));
                FormulaPara[] paras = DllImportHelper.ConvertToArray<FormulaPara>(f.para, f.paracount);
                paras[0].uservalue[cycle] = value;
                int size = Marshal.SizeOf(typeof(FormulaPara));
                f.para = Marshal.AllocHGlobal(size * paras.Length);
                for (int i = 0; i < paras.Length; i++)
                    Marshal.StructureToPtr(paras[i], new IntPtr(f.para.ToInt64() + i * size), false);
                Assert.True(DllImportHelper.SaveFormulaToDB(ref f));
                Marshal.FreeHGlobal(f.para);
            };
            Func<string, double[]> first = name =>
            {
                Formula f = new Formula();
                Assert.True(DllImportHelper.GetDbFormulaByName(1, name, ref f));
                return DllImportHelper.ConvertToArray<FormulaPara>(f.para, f.paracount)[0].uservalue;
            };
            try
            {
                formulas.SetValue(null, null);   // a new user: the built-in formulas only
                Formula t = new Formula { fid = -1, name = "T4", type = 1, src = Marshal.StringToHGlobalAnsi("X:MA(CLOSE,N);"), flag = Marshal.StringToHGlobalAnsi("[U]") };
                FormulaPara n = new FormulaPara { name = "N", minvalue = 1, maxvalue = 10, defvalue = 3, uservalue = Enumerable.Repeat(3.0, 16).ToArray() };
                t.para = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FormulaPara)));
                Marshal.StructureToPtr(n, t.para, false);
                t.paracount = 1;
                Assert.True(DllImportHelper.SaveFormulaToDB(ref t));
                save("VOL", day, 20);
                save("MACD", min5, 6);
                save("T4", day, 4);

                formulas.SetValue(null, null);   // the next start reads the library from the file
                Assert.Equal(5, DllImportHelper.GetDbFormulaCount());   // VOL and MACD stay the built-in ones, not added again
                Formula back = new Formula();
                Assert.True(DllImportHelper.GetDbFormulaByName(1, "VOL", ref back));
                Assert.Equal("[S]", Marshal.PtrToStringAnsi(back.flag));
                Assert.Equal(20, first("VOL")[day]);
                Assert.Equal(5, first("VOL")[min5]);
                Assert.Equal(6, first("MACD")[min5]);
                Assert.Equal(12, first("MACD")[day]);
                Assert.Equal(4, first("T4")[day]);
                Assert.Equal(3, first("T4")[min5]);
                string[] names;
                FORMULA_LINETYPE[] types;
                Assert.Equal(1195, Run("VOL", out names, out types)[1][29], 4);   // mean of the volumes 1100..1290
                Assert.Equal(12.75, Run("T4", out names, out types)[0][29], 4);   // mean of the closes 12.6..12.9

                // 恢复默认 saves the defaults, which come back too
                save("VOL", day, 5);
                save("MACD", min5, 12);
                save("T4", day, 3);
                formulas.SetValue(null, null);
                Assert.Equal(5, first("VOL")[day]);
                Assert.Equal(12, first("MACD")[min5]);
                Assert.Equal(3, first("T4")[day]);
            }
            finally
            {
                Authentication.UserID = user;
                formulas.SetValue(null, null);
                Directory.Delete(dir, true);
            }
        }
    }
}
