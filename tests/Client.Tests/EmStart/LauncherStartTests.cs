using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Client.Tests.EmStart
{
    public class LauncherStartTests
    {
        /// <summary>Ids of the running programs whose command line names the exe (mono runs it as "mono-sgen exe").</summary>
        private static int[] Running(string exe)
        {
            return Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(n => n.All(char.IsDigit))
                .Where(n => { try { return File.ReadAllText("/proc/" + n + "/cmdline").Contains(exe); } catch (IOException) { return false; } })
                .Select(int.Parse).ToArray();
        }

        [Fact]
        public void LauncherStartsEmStartFromTheShippedConfig()
        {
            string exe = TestFiles.BinPath("EmStart.exe");
            int[] before = Running(exe);

            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + TestFiles.BinPath("AutoLoad.exe") + "\"") { UseShellExecute = false };
            bool alive;
            // The launcher and the EmStart it starts (inheriting DISPLAY) on an X server of their own: the login dialog, gone
            // when the test ends EmStart, is never on the test host's display.
            using (new OwnDisplay(start))
            {
                using (Process launcher = Process.Start(start))
                {
                    if (!launcher.WaitForExit(30000))
                    {
                        launcher.Kill();
                    }
                }
                int[] started = new int[0];
                for (int i = 0; i < 300 && started.Length == 0; i++)
                {
                    Thread.Sleep(200);
                    started = Running(exe).Except(before).ToArray();
                }
                // EmStart waits at its login dialog; the test ends it.
                Thread.Sleep(3000);
                alive = started.Length == 1 && Directory.Exists("/proc/" + started[0]);
                foreach (int id in started.Where(id => Directory.Exists("/proc/" + id)))
                {
                    Process.GetProcessById(id).Kill();
                }
            }

            Assert.True(alive);
        }
    }
}
