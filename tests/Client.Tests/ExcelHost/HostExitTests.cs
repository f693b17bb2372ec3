using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Extensibility;
using Xunit;

namespace Client.Tests.ExcelHost
{
    /// <summary>
    /// Closing ExcelHost ends its process, as Excel's exit does, whatever threads an add-in left: EM.RTQ's polling thread is a
    /// foreground one that never ends, and mono waits for such threads after Main. ExcelHost.exe runs as a child, in a folder
    /// of its own whose ComRegistry.xml names only <see cref="LingeringAddIn"/>.
    /// </summary>
    public class HostExitTests
    {
        [Fact]
        public void ClosingTheWindowEndsTheProcessWhateverThreadsAnAddInLeft()
        {
            string bin = Path.GetDirectoryName(new Uri(typeof(HostExitTests).Assembly.CodeBase).LocalPath);
            string dir = TestFiles.NewDir();
            foreach (string file in new[] { "ExcelHost.exe", "ExcelHost.exe.config" })
            {
                File.Copy(Path.Combine(bin, file), Path.Combine(dir, file));
            }
            File.WriteAllText(Path.Combine(dir, "ComRegistry.xml"), "<Registry><AddIn progId=\"" + typeof(LingeringAddIn).FullName
                + "\" /><Class progId=\"" + typeof(LingeringAddIn).FullName + "\" assembly=\"Client.Tests\" /></Registry>");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "ExcelHost.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = dir,
            };
            start.EnvironmentVariables["MONO_PATH"] = bin;
            using (new OwnDisplay(start))
            using (Process process = Process.Start(start))
            {
                try
                {
                    // the add-in closes the window once loaded and is told of it (its disconnection); the process then ends at once
                    Task<string> said = Task.Run(() => process.StandardOutput.ReadLine());
                    Assert.True(said.Wait(120000));
                    Assert.Equal("disconnected", said.Result);
                    Assert.True(process.WaitForExit(5000), "ExcelHost still runs 5 s after its window closed");
                    Assert.Equal(0, process.ExitCode);
                }
                finally
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                        process.WaitForExit();
                    }
                }
            }
        }

        /// <summary>A COM add-in that starts a foreground thread that never ends (as EM.RTQ's polling) and closes Excel's window once loaded.</summary>
        public class LingeringAddIn : IDTExtensibility2
        {
            public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
            {
                new Thread(() => { while (true) Thread.Sleep(100); }).Start();
            }

            public void OnStartupComplete(ref Array custom)
            {
                Form window = System.Windows.Forms.Application.OpenForms[0];
                window.BeginInvoke((MethodInvoker)window.Close);
            }

            public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
            {
                Console.WriteLine("disconnected");
            }

            public void OnAddInsUpdate(ref Array custom)
            {
            }

            public void OnBeginShutdown(ref Array custom)
            {
            }
        }
    }
}
