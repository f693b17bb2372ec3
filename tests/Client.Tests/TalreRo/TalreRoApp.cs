using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using Client.Tests.CyriTo;

namespace Client.Tests.TalreRo
{
    /// <summary>
    /// The program as the shell runs the special-topic module: the main window over a fresh install folder with the
    /// module's pictures, and the shell's module-table row EM://SpecialLayout -> TalreRo.SpecialManager.
    /// </summary>
    public static class TalreRoApp
    {
        public static ControlBaseForm Start(out string root)
        {
            ControlBaseForm main = CyriToApp.Start(out root);
            string images = TestFiles.BinPath(Path.Combine("data", "mdata"));
            foreach (string file in Directory.GetFiles(images, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(root, "data", "mdata", file.Substring(images.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"),
                "<Modules><Module key=\"SpecialLayout\" type=\"TalreRo.SpecialManager, TalreRo\" /></Modules>");
            return main;
        }

        /// <summary>
        /// Opens the bond topics from the menu entry (the data server's date is 2024-06-28) and waits for the
        /// topic tree.
        /// </summary>
        public static global::TalreRo.SpecialManager Open(ControlBaseForm shell)
        {
            new global::DorsaTec.DataQuery();
            global::DorsaTec.DataQuery.ServerSysTime = new DateTime(2024, 6, 28, 10, 0, 0);
            shell.OpenPage("债券专题报表", "EM://SpecialLayout?modType=109006", true);
            var page = (global::TalreRo.SpecialManager)shell.SelectedModule;
            PumpUntil(() => Client.Tests.CyriTo.CyriToApp.Field<global::TalreRo.Utrol.SpecialTreeList>(page, "specialTreeList1").EmListDataSource != null);
            return page;
        }

        /// <summary>The first grid of the page's current layout that satisfies ready (waits for it).</summary>
        public static global::TalreRo.Controls.IGridControl Grid(global::TalreRo.SpecialManager page, Func<global::TalreRo.Controls.IGridControl, bool> ready)
        {
            global::TalreRo.Controls.IGridControl grid = null;
            PumpUntil(() =>
            {
                var layout = Client.Tests.CyriTo.CyriToApp.Field<global::TalreRo.SpecialLayoutDetails>(page, "_specialLayoutDetails");
                grid = layout == null ? null : layout._listControls.OfType<global::TalreRo.Controls.IGridControl>().FirstOrDefault(ready);
                return grid != null;
            });
            return grid;
        }

        /// <summary>Pumps the message loop until done() holds (or 60 s pass).</summary>
        public static bool PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
