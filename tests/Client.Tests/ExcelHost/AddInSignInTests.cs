using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CyriTo;
using DraviNix;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Manager;
using LanraVel;
using User32StandIn;
using Xunit;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Client.Tests.ExcelHost
{
    /// <summary>
    /// The add-in's sign-in (ribbon 登录 -> UserManager.LoginOn) through EmStart started with "-h <Excel window>": the add-in's
    /// message windows and EmStart's host window talk by window title (the user32 stand-in under mono). The add-in's
    /// state (Office mode, message windows, login state) is per process, so the body runs in a new process (mono's C#
    /// evaluator), as the shell's start tests do.
    /// </summary>
    public class AddInSignInTests
    {
        private static string Bin
        {
            get { return Path.GetDirectoryName(new Uri(typeof(AddInSignInTests).Assembly.CodeBase).LocalPath); }
        }

        [Fact]
        public void Job2_AddInSignsInThroughEmStartRefusingAWrongPassword()
        {
            ProcessStartInfo start = new ProcessStartInfo("csharp", "-r:Client.Tests.dll -e \"Client.Tests.ExcelHost.AddInSignInTests.SignIn()\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Bin,
            };
            start.EnvironmentVariables["MONO_PATH"] = Bin;
            start.EnvironmentVariables["EM_STUB_DATA"] = Path.Combine(Bin, "stubdata");
            // An X server of its own for it and the EmStart it starts (inheriting DISPLAY; they talk by loopback, the user32
            // stand-in): their windows, gone when they end, are never on the test host's display. Ending the server also ends
            // an EmStart left by a killed body (it holds the output open).
            Task<string> output;
            using (new OwnDisplay(start))
            using (Process process = Process.Start(start))
            {
                output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(180000))
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
            Assert.True(output.Result.Trim().EndsWith("true"), output.Result);
        }

        /// <summary>Pumps this (Excel's) thread's messages until the condition holds or the time is up.</summary>
        private static bool Pump(Func<bool> condition, int milliseconds)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        private static string SignInAsHost(string user, string password)
        {
            Task<string> reply = Task.Run(() => ClientCallBack.GetInstance().LoginService.Login(user, password));
            Pump(() => reply.IsCompleted, 20000);
            return reply.Result;
        }

        public static bool SignIn()
        {
            // EmStart as installed beside the add-in (<root>\bin\): its exe and config (its libraries come through MONO_PATH).
            string bin = TestFiles.NewDir();
            File.Copy(Path.Combine(Bin, "EmStart.exe"), Path.Combine(bin, "EmStart.exe"));
            foreach (string file in Directory.GetFiles(Path.Combine(Bin, "config"), "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(bin, "config", file.Substring(Path.Combine(Bin, "config").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            ServiceHelper.Register<IPathHelper>(new PathHelper { AppDir = Bin + Path.DirectorySeparatorChar, BinDir = bin });
            ExcelGlobal.Init(new ApplicationClass { Hwnd = 4711 });
            bool loggedIn = false;
            UserManager.UserLoggedIn += delegate { loggedIn = true; };
            ClientCallBack.GetInstance().LoginService.Timeout = 3000;

            // LoginOn starts <BinDir>/EmStart.exe "-h 4711"; where another EmStart runs on this machine it only waits for the
            // sign-in (its branch for a running EmStart), so the test starts EmStart as the add-in would.
            bool shared = Process.GetProcesses().Any(p => WindowMessages.ProcessName(p) == "EmStart");
            if (shared)
            {
                Process.Start(Path.Combine(bin, "EmStart.exe"), "-h 4711");
            }
            bool loggedOff = false;
            UserManager.UserLoggedOff += delegate { loggedOff = true; };
            UserManager.LoginOn();
            Assert.Equal(LoginStatues.Logining, UserManager.UserState);
            Assert.True(Pump(() => WindowMessages.FindWindow(null, AppHost.OfficeTargetClient) != 0, 60000));
            try
            {
                // The sign-in EmStart's login dialog sends: a wrong password is refused and the add-in keeps waiting.
                Assert.NotEqual("100", SignInAsHost("demo", "wrong").Split('|')[2]);
                Assert.False(Pump(() => loggedIn, 2000));
                Assert.Equal(LoginStatues.Logining, UserManager.UserState);

                Assert.Equal("100", SignInAsHost("demo", "demo123").Split('|')[2]);
                Assert.True(Pump(() => loggedIn, 30000));
                Assert.True(UserManager.IsLogined);
                Assert.False(loggedOff);
            }
            finally
            {
                foreach (Process emStart in Process.GetProcesses().Where(p => WindowMessages.ProcessName(p) == "EmStart"))
                {
                    try
                    {
                        if (File.ReadAllText("/proc/" + emStart.Id + "/cmdline").Contains(bin))
                        {
                            emStart.Kill();
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
            // The add-in logs off once the EmStart it started exits (the watcher sees no EmStart on this machine).
            Assert.True(shared || Pump(() => loggedOff && !UserManager.IsLogined, 30000));
            return true;
        }
    }
}
