using System.IO;
using CyriTo;
using LanraVel;
using DraviNix;
using Client.Tests.DraviNix;
using global::TorroVan.Service;
using Xunit;

namespace Client.Tests.TorroVan
{
    /// <summary>
    /// The program after sign-in as the block screens need it: the data host (HostFixture) signed in as demo, the
    /// global data package in sdata, block and security-assistant data loaded, and the client block service
    /// registered as the shell registers it.
    /// </summary>
    internal static class BlockHost
    {
        private static bool ready;

        public static BlockService Ready(HostFixture host)
        {
            if (!ready)
            {
                host.Request("SETPROXY", ",,NoSetProxy,,0,,电信");
                host.Request("LOGIN", "demo,demo123");
                host.Request("GETMODULES", "demo,demo123");
                host.Send("LOGINCOMPLETED", "");
                Assert.True(HostFixture.WaitUntil(() => SeverCallBack.GetInstance().LoginService.LoginCompleted));
                host.Send("LOGINED", "");
                Assert.True(HostFixture.WaitUntil(() => File.Exists(host.Sdata("packVersion722.txt"))));
                host.ClearPushed();
                host.Send("RELOADKEYSPIRITANDBLOCK", "");
                Assert.NotNull(host.WaitPushed("RELOADBLOCKSUCCESS"));
                host.Send("RELOADKEYSPIRIT", "");
                host.Request("LOADSECUDATA", "");
                ready = true;
            }
            // 程序目录(模块表、bin)是数据进程的目录
            PathHelper paths = new PathHelper();
            paths.AppDir = host.Root + Path.DirectorySeparatorChar;
            ServiceHelper.Register<IPathHelper>(paths);
            BlockService service = ServiceHelper.GetService<IBlockService>() as BlockService;
            if (service == null)
            {
                service = new BlockService();
                ServiceHelper.Register<IBlockService>(service);
            }
            return service;
        }

        /// <summary>
        /// The test thread as the program's window thread: the block service hands its answers back through the
        /// caller's WinForms context (under xunit's own context they would arrive on a pool thread and draw from there).
        /// </summary>
        public static void OnWindowThread()
        {
            if (!(System.Threading.SynchronizationContext.Current is System.Windows.Forms.WindowsFormsSynchronizationContext))
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            }
        }

        /// <summary>The import progress frames, which the program ships in its bin folder (IApp.BinDir).</summary>
        public static void ShipFrames()
        {
            string skin = Path.Combine(ServiceHelper.GetService<IApp>().BinDir.Replace('\\', '/'), "skin", "EMApp", "images");
            string shipped = TestFiles.BinPath(Path.Combine("bin", "skin", "EMApp", "images"));
            if (Path.GetFullPath(skin).TrimEnd('/') == Path.GetFullPath(shipped).TrimEnd('/'))
            {
                return;
            }
            Directory.CreateDirectory(skin);
            foreach (string frame in Directory.GetFiles(shipped))
            {
                File.Copy(frame, Path.Combine(skin, Path.GetFileName(frame)), true);
            }
        }
    }
}
