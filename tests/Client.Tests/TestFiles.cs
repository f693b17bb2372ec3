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

        /// <summary>Runs a .NET exe under the current runtime (mono here) and returns all it printed.</summary>
        public static string RunExe(string exe, string args, string workDir = null)
        {
            bool mono = Type.GetType("Mono.Runtime") != null;
            var psi = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = workDir ?? Path.GetDirectoryName(exe),
            };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit(60000);
                return output;
            }
        }
    }
}
