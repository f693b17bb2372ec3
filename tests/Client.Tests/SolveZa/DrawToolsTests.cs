using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using LorreNor;
using SolveZa.KLineDrawTools;
using Xunit;

namespace Client.Tests.SolveZa
{
    /// <summary>K-line drawing tools: the drawn objects of a code and cycle are kept in the user's Kline/DrawToolCfg.xml.</summary>
    public class DrawToolsTests
    {
        static DrawToolsTests()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
        }

        [Fact]
        public void DrawnTrendLineIsSavedToDrawToolCfgAndReadBackPerCodeAndCycle()
        {
            const int code = 990419;
            LineShape line = new LineShape(ToolType.TrendLine, Color.Red, DashStyle.Dash, 2);
            line.Pointers = new List<PointerParameter> { new PointerParameter(20240102, 0, 5.12f), new PointerParameter(20240110, 0, 5.33f) };
            DrawToolCfg.SetLineShapes(code, KLineCycle.CycleDay, new List<LineShape> { line });

            // the file of the user the drawings were first loaded for (DrawToolCfg keeps its path from then on)
            string file = (string)typeof(DrawToolCfg).GetField("FilePath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.Contains("990419", File.ReadAllText(file));
            List<LineShape> shapes;
            Assert.True(DrawToolCfg.TryGetLineShapes(code, KLineCycle.CycleDay, out shapes));
            LineShape read = Assert.Single(shapes);
            Assert.Equal(ToolType.TrendLine, read.LineShapeType);
            Assert.Equal(DashStyle.Dash, read.DashStyle);
            Assert.Equal(5.33f, read.Pointers[1].Price);
            // Another cycle of the same code has no drawings.
            Assert.False(DrawToolCfg.TryGetLineShapes(code, KLineCycle.CycleWeek, out shapes));
        }

        [Fact]
        public void AFileThatCannotBeReadIsKeptOnDisk_AndAnUnknownCycleNameIsSkipped()
        {
            const int code = 990420;
            LineShape line = new LineShape(ToolType.TrendLine, Color.Red, DashStyle.Solid, 1);
            line.Pointers = new List<PointerParameter> { new PointerParameter(20240102, 0, 5.12f), new PointerParameter(20240110, 0, 5.33f) };
            DrawToolCfg.SetLineShapes(code, KLineCycle.CycleDay, new List<LineShape> { line });
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            string file = (string)typeof(DrawToolCfg).GetField("FilePath", flags).GetValue(null);
            System.Reflection.MethodInfo load = typeof(DrawToolCfg).GetMethod("LoadConfig", flags);
            string saved = File.ReadAllText(file);
            List<LineShape> shapes;
            try
            {
                // A cycle name this version does not know (written by another version) is skipped; the rest loads.
                File.WriteAllText(file, saved.Replace("</Codes>", "<Code Id=\"990421\"><Cycle Id=\"CycleFortnight\" /></Code></Codes>"));
                load.Invoke(null, null);
                Assert.True(DrawToolCfg.TryGetLineShapes(code, KLineCycle.CycleDay, out shapes));

                // A file cut short (a crash while saving) is left as it is, and the drawings already loaded stay.
                string cut = saved.Substring(0, saved.Length / 2);
                File.WriteAllText(file, cut);
                load.Invoke(null, null);
                Assert.Equal(cut, File.ReadAllText(file));
                Assert.True(DrawToolCfg.TryGetLineShapes(code, KLineCycle.CycleDay, out shapes));
            }
            finally
            {
                File.WriteAllText(file, saved);
                load.Invoke(null, null);
            }
        }
    }
}
