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

        /// <summary>Back to the shell's process (the test classes call it when done): the add-in's window names and IApp go.</summary>
        public static void Leave()
        {
            if (!AppHost.IsOffice) return;
            string pid = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
            AppHost.IsOffice = false;
            AppHost.HostName = "EmHost_" + pid;
            AppHost.ClientName = "EmStart_" + pid;
            AppHost.ClientSyncName = "EmStart_Sync_" + pid;
            if (ServiceHelper.GetService<IApp>() is IApp app && app.GetType().DeclaringType == typeof(AppHost)) ServiceHelper.Register<IApp>(null);
        }
    }
}
