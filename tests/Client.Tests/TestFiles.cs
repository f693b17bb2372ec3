using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Window tests drawing text at once on several threads crash mono's graphics library: run tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Client.Tests
{
    internal static class TestHost
    {
        /// <summary>
        /// Mono's thread pool starts with one worker per core and adds more slowly; on a 2-core machine the program's
        /// blocking pool work (data waits, refresh loops) left loopback HTTP replies unhandled until their 100-s timeout.
        /// Mono's file dialogs open in the folder that <c>~/.mono/mwf_config</c> remembers (FileDialog/LastFolder, written at
        /// the exit of every program on the machine that showed one, this test host too); a remembered folder that is gone
        /// sends them to the desktop folder (<c>XDG_DESKTOP_DIR</c>, else <c>~/Desktop</c>), and where that is missing too
        /// the dialog refuses any name, a full path too, with a message box that no test answers. The run and the programs
        /// it starts have a desktop folder of their own, so a dialog opens in a folder that exists whatever the home folder
        /// holds or an earlier test of the run left remembered.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            System.Threading.ThreadPool.SetMinThreads(64, 64);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", TestFiles.NewDir());
        }
    }

    /// <summary>Temp folders and program runs shared by the tests.</summary>
    public static class TestFiles
    {
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "clienttests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string BinPath(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        /// <summary>
        /// Runs a .NET exe under the current runtime (mono here) on an X server of its own (the updater shows its window and
        /// kills itself; AutoLoad starts any program) and returns all it printed.
        /// </summary>
        public static string RunExe(string exe, string args, string workDir = null)
        {
            bool mono = Type.GetType("Mono.Runtime") != null;
            var psi = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = workDir ?? Path.GetDirectoryName(exe),
            };
            using (new OwnDisplay(psi))
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit(60000);
                return output;
            }
        }
    }

    /// <summary>
    /// An X server (Xvfb) of a program's own, for a test that starts a program that may open windows: DISPLAY in its start
    /// info (the programs it starts inherit it); Dispose ends the server and with it every window still on it. Mono's pointer
    /// query (Control.MousePosition, Form.CenterToScreen) grabs the display and walks down the windows under the pointer
    /// ignoring each step's failure: a window of another program that is gone meanwhile (that program killed or ending)
    /// makes it loop for good with the display grabbed. On the test host's display only its own windows are then walked.
    /// </summary>
    public sealed class OwnDisplay : IDisposable
    {
        private readonly Process server;

        public OwnDisplay(ProcessStartInfo program)
        {
            server = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -screen 0 1280x1024x24")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            server.ErrorDataReceived += delegate { };
            server.BeginErrorReadLine();
            // the display number it chose among the free ones, once it accepts clients
            program.EnvironmentVariables["DISPLAY"] = ":" + server.StandardOutput.ReadLine();
        }

        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern int kill(int pid, int signal);

        /// <summary>Ends the server by SIGTERM (Process.Kill's SIGKILL would leave its lock file and socket in /tmp).</summary>
        public void Dispose()
        {
            if (!server.HasExited)
            {
                kill(server.Id, 15);
            }
            server.WaitForExit();
            server.Dispose();
        }
    }
}
