// Stand-in for Excel the program: `ExcelHost.exe [workbook file] [--addin ProgId] [--click controlId]...`. Starts the
// in-memory Excel with a new (or the given) workbook, loads the COM add-ins of ComRegistry.xml (or the one given) and
// shows the window. --click presses ribbon controls once the add-in is loaded (for scripted runs). Closing the window
// ends the process, as Excel's exit does, whatever threads an add-in left (such as EM.RTQ's polling thread).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ExcelHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            string file = null;
            var addIns = new List<string>();
            var clicks = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--addin" && i + 1 < args.Length) addIns.Add(args[++i]);
                else if (args[i] == "--click" && i + 1 < args.Length) clicks.Add(args[++i]);
                else if (args[i].StartsWith("--")) { Console.Error.WriteLine("usage: ExcelHost.exe [workbook file] [--addin ProgId] [--click controlId]..."); return 2; }
                else file = args[i];
            }
            var session = new HostSession(ComRegistry.Default(), "14.0");
            session.Window.Shown += delegate
            {
                session.Start(file, addIns.Count > 0 ? addIns : null);
                foreach (string id in clicks) session.Click(id);
            };
            Application.Run(session.Window);
            Environment.Exit(0);
            return 0;
        }
    }
}
