using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CyriTo;
using LanraVel;

namespace Client.Tests.ZentaTix
{
    /// <summary>A program folder with the index tree, an IApp, and the stand-in's daily closes.</summary>
    static class ZentaTixApp
    {
        /// <summary>A program folder with the part's data (data/mdata) and the global data's NecessaryData (the index tree), registered as the program's paths.</summary>
        public static string Use()
        {
            string root = TestFiles.NewDir() + Path.DirectorySeparatorChar;
            Copy(TestFiles.BinPath("data"), Path.Combine(root, "data"));
            Copy(TestFiles.BinPath(Path.Combine("stubdata", "globaldata", "NecessaryData")), Path.Combine(root, "data", "sdata", "NecessaryData"));
            ServiceHelper.Register<IPathHelper>(new PathHelper { AppDir = root });
            if (ServiceHelper.GetService<IApp>() == null) AppHost.InitializeForOffice();
            return root;
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        /// <summary>Period closes (last close of each week, Monday first) of code up to end, from stubdata/tables/INDEX_BARS.csv.</summary>
        public static List<KeyValuePair<DateTime, double>> WeeklyCloses(string code, DateTime end)
        {
            return File.ReadAllLines(TestFiles.BinPath(Path.Combine("stubdata", "tables", "INDEX_BARS.csv"))).Skip(1)
                .Select(l => l.Split(','))
                .Where(f => f[0] == code && DateTime.Parse(f[1], CultureInfo.InvariantCulture) <= end)
                .Select(f => new KeyValuePair<DateTime, double>(DateTime.Parse(f[1], CultureInfo.InvariantCulture), double.Parse(f[2], CultureInfo.InvariantCulture)))
                .GroupBy(p => p.Key.AddDays(-(((int)p.Key.DayOfWeek + 6) % 7)))
                .Select(g => g.Last()).ToList();
        }

        /// <summary>Mean weekly return (percent) of every week up to end: the data holds fewer weeks than the default sample of 52.</summary>
        public static double MeanWeeklyReturn(string code, DateTime end)
        {
            var closes = WeeklyCloses(code, end).Select(p => p.Value).ToList();
            return Enumerable.Range(1, closes.Count - 1).Average(i => closes[i] / closes[i - 1] - 1) * 100;
        }
    }
}
