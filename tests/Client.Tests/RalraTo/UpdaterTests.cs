using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Microsoft.CSharp;
using RalraTo;
using UpdateServer;
using Xunit;

namespace Client.Tests.RalraTo
{
    /// <summary>
    /// The updater against the update-server stand-in on a free loopback port. Each test makes an install folder
    /// (RalraTo.exe, config\update.xml, AutoLoad.exe as the program to restart) and a server folder in code.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private readonly string install = TestFiles.NewDir();
        private readonly string served = TestFiles.NewDir();
        private readonly Server server;

        public UpdaterTests()
        {
            server = new Server(served);
            foreach (string file in new[] { "RalraTo.exe", "AutoLoad.exe", "System.Resources.Extensions.dll", "System.Memory.dll",
                "System.Buffers.dll", "System.Runtime.CompilerServices.Unsafe.dll", "System.Numerics.Vectors.dll" })
            {
                File.Copy(TestFiles.BinPath(file), Path.Combine(install, file));
            }
            Directory.CreateDirectory(Path.Combine(install, "config"));
            File.WriteAllText(Path.Combine(install, "config", "update.xml"), "<UpdateSettings><Version>1.0.0</Version>"
                + "<StartAppName>rtnoapp</StartAppName><HostName>rtnohost</HostName><StartApp>AutoLoad.exe</StartApp>"
                + "<UpdatePath>" + server.Url + "update/</UpdatePath><RepairPath>" + server.Url + "GloabData/</RepairPath>"
                + "<DownLoadPath>" + server.Url + "reset.html</DownLoadPath></UpdateSettings>");
            // AutoLoad (the restarted program) swaps in rtTarget.exe.copy, a program that prints its usage.
            File.WriteAllText(Path.Combine(install, "config", "appsetting.xml"), "<root><x key=\"AppStartName\" value=\"rtTarget.exe\"/></root>");
            File.Copy(TestFiles.BinPath("filerpl.exe"), Path.Combine(install, "rtTarget.exe.copy"));
            Directory.CreateDirectory(Path.Combine(install, "data", "sdata"));
            File.WriteAllText(Path.Combine(install, "data", "sdata", "packVersion722.txt"), "1");
            Directory.CreateDirectory(Path.Combine(served, "update"));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>Writes a zip into the served folder and returns its MD5.</summary>
        private string ServeZip(string path, params string[] namesAndTexts)
        {
            string file = Path.Combine(served, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
            {
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                {
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(namesAndTexts[i]).Open()))
                    {
                        writer.Write(namesAndTexts[i + 1]);
                    }
                }
            }
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "");
            }
        }

        private void ServePatchList(params string[] patches)
        {
            File.WriteAllText(Path.Combine(served, "update", "patchlist.xml"), "<PATCHS>" + string.Concat(patches) + "</PATCHS>");
        }

        private static string Patch(string from, string to, string file, string md5, string extra = "")
        {
            return "<PATCH><FROM>" + from + "</FROM><TO>" + to + "</TO><NEWFILENAME>" + file + "</NEWFILENAME><MD5>" + md5 + "</MD5>" + extra + "</PATCH>";
        }

        private string InstalledVersion()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(install, "config", "update.xml"));
            return doc.DocumentElement["Version"].InnerText;
        }

        private string Run(string args)
        {
            return TestFiles.RunExe(Path.Combine(install, "RalraTo.exe"), args, install);
        }

        /// <summary>The updater loaded from the install folder, as GalraNix's UserManager loads it.</summary>
        private Assembly LoadUpdater()
        {
            return Assembly.LoadFile(Path.Combine(install, "RalraTo.exe"));
        }

        private static object Call(Assembly updater, string type, string method, params object[] args)
        {
            return updater.GetType(type).GetMethod(method).Invoke(null, args);
        }

        [Fact]
        public void StartUpdateDownloadsAppliesThePatchAndRestartsTheProgram()
        {
            File.WriteAllText(Path.Combine(install, "old.txt"), "old");
            ServePatchList(Patch("1.0.0", "1.0.1", "p101.zip", ServeZip("update/p101.zip", "readme.txt", "1.0.1", "bin/new.dll", "x"), "<DELETEPATHS>old.txt</DELETEPATHS>"));

            string output = Run("-startupdate");

            Assert.Equal("1.0.1", File.ReadAllText(Path.Combine(install, "readme.txt")));
            Assert.True(File.Exists(Path.Combine(install, "bin", "new.dll")));
            Assert.False(File.Exists(Path.Combine(install, "old.txt")));
            Assert.Equal("1.0.1", InstalledVersion());
            Assert.Contains("Replace some words", output);
        }

        [Fact]
        public void NoPatchForTheInstalledVersionExitsWithNothingToDo()
        {
            ServePatchList(Patch("0.9.0", "1.0.0", "p100.zip", ServeZip("update/p100.zip", "readme.txt", "1.0.0")));

            string output = Run("-startupdate");

            Assert.Equal("", output);
            Assert.False(Directory.Exists(Path.Combine(install, "temp", "update")));
            Assert.True(File.Exists(Path.Combine(install, "rtTarget.exe.copy")));
        }

        [Fact]
        public void ExpiredVersionShowsTheResetPageInsteadOfPatching()
        {
            ServePatchList(Patch("1.0.0", "2.0.0", "p200.zip", ServeZip("update/p200.zip", "readme.txt", "2.0.0"), "<EXPIRE>1</EXPIRE>"));
            File.WriteAllText(Path.Combine(served, "reset.html"), "<html>reinstall</html>");

            bool mono = Type.GetType("Mono.Runtime") != null;
            string exe = Path.Combine(install, "RalraTo.exe");
            ProcessStartInfo start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "-startupdate") { UseShellExecute = false };
            bool ended;
            // on an X server of its own: the reset page, gone when the test ends the updater, is never on the test host's display
            using (new OwnDisplay(start))
            using (Process updater = Process.Start(start))
            {
                ended = updater.WaitForExit(6000);
                if (!ended)
                {
                    updater.Kill();
                    updater.WaitForExit();
                }
            }

            Assert.False(ended);
            Assert.False(Directory.Exists(Path.Combine(install, "temp", "update")));
            Assert.Equal("1.0.0", InstalledVersion());
            Assert.False(File.Exists(Path.Combine(install, "log", "RalraTo.log")));
        }

        [Fact]
        public void DataRepairDownloadsAndUnpacksTheNewestFullPackage()
        {
            File.Delete(Path.Combine(install, "data", "sdata", "packVersion722.txt"));
            ServePatchList();
            ServeZip("GloabData/7/full.zip", "packVersion.txt", "7", "NecessaryData/MOD_SS", "data");
            File.WriteAllText(Path.Combine(served, "GloabData", "newest.txt"), "7\r\n");

            string output = Run("-startupdate");

            Assert.Equal("data", File.ReadAllText(Path.Combine(install, "data", "sdata", "NecessaryData", "MOD_SS")));
            Assert.Equal("7", File.ReadAllText(Path.Combine(install, "data", "sdata", "packVersion722.txt")));
            Assert.False(File.Exists(Path.Combine(install, "data", "sdata", "packVersion.txt")));
            Assert.Contains("Replace some words", output);
        }

        [Fact]
        public void CheckUpdate2ByReflectionTellsNonePatchOrReset()
        {
            Assembly updater = LoadUpdater();
            ServePatchList();
            Assert.Equal(0, Call(updater, "RalraTo.Program", "CheckUpdate2"));

            ServePatchList(Patch("1.0.0", "1.0.1", "p101.zip", "00"));
            Assert.Equal(1, Call(updater, "RalraTo.Program", "CheckUpdate2"));

            ServePatchList(Patch("1.0.0", "1.0.1", "p101.zip", "00"), Patch("1.0.1", "2.0.0", "p200.zip", "00", "<EXPIRE>1</EXPIRE>"));
            Assert.Equal(2, Call(updater, "RalraTo.Program", "CheckUpdate2"));
        }

        [Fact]
        public void OfflineUpdateUnpacksTheFullPackageIntoTheGivenFolder()
        {
            string package = Path.Combine(install, "temp", "package", "PelrivexFMPatch_Full.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(package));
            ServeZip("full.zip", "bin/EmStart.exe", "full", "config/ServerList.json", "{}");
            File.Copy(Path.Combine(served, "full.zip"), package);
            // OfflineUpdate ends its process, so it runs in a small caller program, as a host would call it.
            string caller = Path.Combine(install, "OfflineCaller.exe");
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { Path.Combine(install, "RalraTo.exe"), "System.Windows.Forms.dll" }, caller) { GenerateExecutable = true },
                "class C { static void Main(string[] a) { RalraTo.Program.OfflineUpdate(a[0]); } }");
            Assert.False(compiled.Errors.HasErrors);

            string output = TestFiles.RunExe(caller, "\"" + install + "\"", install);

            Assert.Equal("full", File.ReadAllText(Path.Combine(install, "bin", "EmStart.exe")));
            Assert.True(File.Exists(Path.Combine(install, "config", "ServerList.json")));
            Assert.Contains("Replace some words", output);
        }

        [Fact]
        public void RunningProgramIsFoundForTheAlertAndEndedByContinue()
        {
            string name = "rt" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string fake = Path.Combine(install, name);
            File.Copy("/bin/sleep", fake);
            Process.Start("chmod", "+x \"" + fake + "\"").WaitForExit();
            Process running = Process.Start(new ProcessStartInfo(fake, "60") { UseShellExecute = false });
            UpdateHandle.UpdateSettings.StartAppName = name;
            try
            {
                // The new process carries its name only once it has started running the program.
                for (int i = 0; i < 600 && !UpdateHandle.HasKillApp; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(UpdateHandle.HasKillApp);
                using (AlertForm alert = new AlertForm())
                {
                    alert.alert2();
                }

                UpdateHandle.KillApp();

                Assert.True(running.WaitForExit(5000));
                Assert.False(UpdateHandle.HasKillApp);
            }
            finally
            {
                UpdateHandle.UpdateSettings.StartAppName = null;
                if (!running.HasExited)
                {
                    running.Kill();
                }
            }
        }

        [Fact]
        public void PatchListEntryIsReadFromItsTags()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<PATCH><from>1.0</from><TO>1.1</TO><NEWFILENAME>p.zip</NEWFILENAME><MD5>AB</MD5><CREATETIME>2024-03-05</CREATETIME>"
                + "<DESCRIPTION>d</DESCRIPTION><EXPIRE>0</EXPIRE><GETFULLPATCH>1</GETFULLPATCH><DELETEPATHS>a.dll;;bin\\b</DELETEPATHS></PATCH>");
            UpdateInfo info = new UpdateInfo();

            info.ReadXml(doc.DocumentElement);

            Assert.Equal("1.0", info.From);
            Assert.Equal(new DateTime(2024, 3, 5), info.CreateTime);
            Assert.False(info.Expire);
            Assert.True(info.GetFullPatch);
            Assert.Equal(new[] { "a.dll", "bin\\b" }, info.DeletePaths);
        }

        [Fact]
        public void PatchesAreChainedFromTheInstalledVersion()
        {
            ServePatchList(Patch("1.0.1", "1.0.2", "b.zip", "00"), Patch("0.9.0", "1.0.0", "x.zip", "00"), Patch("1.0.0", "1.0.1", "a.zip", "00"));
            Assembly updater = LoadUpdater();

            Call(updater, "RalraTo.UpdateHandle", "Init");

            var chain = (System.Collections.IList)updater.GetType("RalraTo.UpdateHandle").GetField("UpSettings").GetValue(null);
            Assert.Equal(2, chain.Count);
            Assert.Equal("a.zip", ((dynamic)chain[0]).FileName);
            Assert.Equal("b.zip", ((dynamic)chain[1]).FileName);
        }

        [Fact]
        public void PatchWithWrongMD5IsRefusedAndLaterPatchesWait()
        {
            File.WriteAllText(Path.Combine(install, "old.txt"), "old");
            ServePatchList(Patch("1.0.0", "1.0.1", "a.zip", "0123456789ABCDEF0123456789ABCDEF", "<DELETEPATHS>old.txt</DELETEPATHS>"),
                Patch("1.0.1", "1.0.2", "b.zip", ServeZip("update/b.zip", "b.txt", "b")));
            ServeZip("update/a.zip", "a.txt", "a");
            Assembly updater = LoadUpdater();

            Call(updater, "RalraTo.UpdateHandle", "Init");
            Call(updater, "RalraTo.UpdateHandle", "DownLoadPatchs");
            Call(updater, "RalraTo.UpdateHandle", "RunUpdates");

            Assert.False(File.Exists(Path.Combine(install, "temp", "update", "a.zip")));
            Assert.False(File.Exists(Path.Combine(install, "a.txt")));
            Assert.False(File.Exists(Path.Combine(install, "b.txt")));
            Assert.True(File.Exists(Path.Combine(install, "old.txt")));
            Assert.Equal("1.0.0", InstalledVersion());
            Assert.Contains("MD5", File.ReadAllText(Path.Combine(install, "log", "RalraTo.log")));
        }

        [Fact]
        public void FilesInUseAreLeftBesideAsCopyAndTheUpdaterItselfAsUp()
        {
            File.WriteAllText(Path.Combine(install, "EmStart.exe"), "old");
            ServePatchList(Patch("1.0.0", "1.0.1", "a.zip", ServeZip("update/a.zip", "EmStart.exe", "new", "RalraTo.exe", "newer updater")));
            Assembly updater = LoadUpdater();

            using (new FileStream(Path.Combine(install, "EmStart.exe"), FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Call(updater, "RalraTo.UpdateHandle", "Init");
                Call(updater, "RalraTo.UpdateHandle", "DownLoadPatchs");
                Call(updater, "RalraTo.UpdateHandle", "RunUpdates");
            }

            // (mono truncates the locked file before it reports the sharing violation, so its content is not checked)
            Assert.Equal("new", File.ReadAllText(Path.Combine(install, "EmStart.exe.copy")));
            Assert.Equal("newer updater", File.ReadAllText(Path.Combine(install, "RalraTo.exe.up")));
            Assert.Equal("1.0.1", InstalledVersion());
        }

        [Fact]
        public void UnreachableServerMeansNoUpdate()
        {
            server.Dispose();
            Assembly updater = LoadUpdater();

            Assert.Equal(0, Call(updater, "RalraTo.Program", "CheckUpdate2"));
            Assert.Contains("获取补丁列表失败", File.ReadAllText(Path.Combine(install, "log", "RalraTo.log")));
        }
    }
}
