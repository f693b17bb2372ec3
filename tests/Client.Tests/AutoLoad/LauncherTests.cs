using System.IO;
using Xunit;

namespace Client.Tests.AutoLoad
{
    public class LauncherTests
    {
        [Fact]
        public void SwapsPendingCopyAndStartsTheConfiguredProgram()
        {
            string dir = TestFiles.NewDir();
            File.Copy(TestFiles.BinPath("AutoLoad.exe"), Path.Combine(dir, "AutoLoad.exe"));
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            File.WriteAllText(Path.Combine(dir, "config", "appsetting.xml"),
                "<root><x key=\"AppStartName\" value=\"Target.exe\"/></root>");
            File.WriteAllText(Path.Combine(dir, "Target.exe"), "old");
            // The pending update is a real program (filerpl), so the start can be seen by what it prints.
            File.Copy(TestFiles.BinPath("filerpl.exe"), Path.Combine(dir, "Target.exe.copy"));

            string output = TestFiles.RunExe(Path.Combine(dir, "AutoLoad.exe"), "-restart", Path.GetTempPath());

            Assert.False(File.Exists(Path.Combine(dir, "Target.exe.copy")));
            Assert.Equal(new FileInfo(TestFiles.BinPath("filerpl.exe")).Length, new FileInfo(Path.Combine(dir, "Target.exe")).Length);
            Assert.Contains("Replace some words", output);
        }

        [Fact]
        public void MissingConfigStartsNothing()
        {
            string dir = TestFiles.NewDir();
            File.Copy(TestFiles.BinPath("AutoLoad.exe"), Path.Combine(dir, "AutoLoad.exe"));
            File.Copy(TestFiles.BinPath("filerpl.exe"), Path.Combine(dir, "EmStart.exe.copy"));

            string output = TestFiles.RunExe(Path.Combine(dir, "AutoLoad.exe"), "", dir);

            Assert.True(File.Exists(Path.Combine(dir, "EmStart.exe.copy")));
            Assert.Equal("", output);
        }
    }
}
