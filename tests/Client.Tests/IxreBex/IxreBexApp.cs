using System;
using System.IO;
using CyriTo;
using DraviNix;
using TorroVan.Service;
using Client.Tests.DraviNix;

namespace Client.Tests.IxreBex
{
    /// <summary>
    /// The desktop program after sign-in: the data host in the process (signed in, global data downloaded, blocks
    /// loaded), the main window as IApp, the indicator catalogue and LordeRex's parameter types in data/.
    /// </summary>
    static class IxreBexApp
    {
        static HostFixture host;

        public static ControlBaseForm Start()
        {
            if (host == null)
            {
                host = new HostFixture();
                host.Request("SETPROXY", ",,NoSetProxy,,0,,电信");
                host.Request("LOGIN", "demo,demo123");
                host.Send("LOGINED", "");
                HostFixture.WaitUntil(() => File.Exists(host.Sdata("NecessaryData", "BLK_BLOCKTREE")));
                host.Send("RELOADKEYSPIRITANDBLOCK", "");
                host.WaitPushed("RELOADBLOCKSUCCESS");
                host.Request("LOADBLOCKDATA", "");
            }
            ControlBaseForm main = Client.Tests.QuateMex.QuateMexApp.Start();
            ServiceHelper.Register<IBlockService>(new BlockService());
            File.WriteAllText(Path.Combine(main.ConfigDir, "ModuleTable.xml"),
                "<Modules><Module key=\"SckStockFilterManager\" type=\"IxreBex.Form.SckStockFilter, IxreBex\" /></Modules>");
            return main;
        }
    }
}
