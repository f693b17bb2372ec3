using System.IO;
using CyriTo;

namespace Client.Tests.IxreBex
{
    /// <summary>
    /// The main window as IApp over an install folder with the indicator catalogue, and the shell's module table
    /// row of the screening screen.
    /// </summary>
    static class IxreBexApp
    {
        public static ControlBaseForm Start()
        {
            ControlBaseForm main = Client.Tests.QuateMex.QuateMexApp.Start();
            File.WriteAllText(Path.Combine(main.ConfigDir, "ModuleTable.xml"),
                "<Modules><Module key=\"SckStockFilterManager\" type=\"IxreBex.Form.SckStockFilter, IxreBex\" /></Modules>");
            // The relation and unit tables of the condition grid (<ConfigDir>/Analysis), shipped beside the program.
            string analysis = Path.Combine(main.ConfigDir, "Analysis");
            Directory.CreateDirectory(analysis);
            foreach (string f in Directory.GetFiles(TestFiles.BinPath(Path.Combine("config", "Analysis")))) File.Copy(f, Path.Combine(analysis, Path.GetFileName(f)), true);
            return main;
        }
    }
}
