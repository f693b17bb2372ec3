using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CyriTo;
using Client.Tests.CyriTo;

namespace Client.Tests.PriviVio
{
    /// <summary>
    /// The main window with a module table holding the macro forecast, performance evaluation and industry profit
    /// modules (the rows the shell's config/ModuleTable.xml gets) and the program's data folder; opens modules by URL.
    /// </summary>
    public static class ModuleHost
    {
        public static ControlBaseForm Start(out string root)
        {
            ControlBaseForm main = CyriToApp.Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"),
                "<Modules>\n" +
                "  <Module key=\"MacroForecast\" type=\"PriviVio.MacroMainForm, PriviVio\" />\n" +
                "  <Module key=\"PerformanceEvaluation\" type=\"EvvaTra.PerformanceView, EvvaTra\" />\n" +
                "  <Module key=\"IndustryProfitIndex\" type=\"WeldaZa.IndustryProfitIndex, WeldaZa\" />\n" +
                "</Modules>\n");
            Copy(TestFiles.BinPath(Path.Combine("data", "mdata", "EvvaTra")), Path.Combine(root, "data", "mdata", "EvvaTra"));
            return main;
        }

        public static Control Open(ControlBaseForm main, string url)
        {
            main.OpenPage(null, url, true);
            CyriToApp.Pump();
            return main.SelectedModule;
        }

        /// <summary>Pumps the window messages until done() holds (the data arrives on the stand-in's threads).</summary>
        public static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(60)) throw new TimeoutException();
                CyriToApp.Pump(1);
            }
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        }
    }
}
