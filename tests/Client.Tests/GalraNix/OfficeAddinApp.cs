using CyriTo;
using LanraVel;

namespace Client.Tests.GalraNix
{
    /// <summary>The add-in's process as Excel would hold it: the program folder (the test output, with config/Log) and the Office-mode IApp.</summary>
    static class OfficeAddinApp
    {
        public static void Use()
        {
            ServiceHelper.Register<IPathHelper>(new PathHelper { AppDir = TestFiles.BinPath("") });
            AppHost.InitializeForOffice();
        }
    }
}
