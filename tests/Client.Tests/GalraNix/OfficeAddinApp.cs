using CyriTo;
using GalraNix.Globals;
using LanraVel;

namespace Client.Tests.GalraNix
{
    /// <summary>
    /// The add-in's app context over the test output (config/Log) and an IApp (the main window). The add-in switches its
    /// process to Office mode when it first takes its app context (AppGlobal.App -> AppHost.InitializeForOffice); the test
    /// process is shared, so the message-window names, the mode and the path helper are put back afterwards.
    /// </summary>
    static class OfficeAddinApp
    {
        public static void Use()
        {
            bool office = AppHost.IsOffice;
            string host = AppHost.HostName, client = AppHost.ClientName, sync = AppHost.ClientSyncName;
            IPathHelper paths = ServiceHelper._pathHelper;
            if (ServiceHelper.GetService<IApp>() == null) new ControlBaseForm();
            ServiceHelper._pathHelper = new PathHelper { AppDir = TestFiles.BinPath("") };
            IApp app = AppGlobal.App;
            // the add-in's root is fixed at its first use: the test output with the shipped files (ParameterAliasDisplay.xml is read once), not a test's temp folder
            string root = global::GalraNix.Helper.PathHelper.Instance.RootPath;
            AppHost.IsOffice = office;
            AppHost.HostName = host;
            AppHost.ClientName = client;
            AppHost.ClientSyncName = sync;
            ServiceHelper._pathHelper = paths;
        }
    }
}
