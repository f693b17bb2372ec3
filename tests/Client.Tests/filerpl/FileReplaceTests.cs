using System.IO;
using System.Text;
using Xunit;

namespace Client.Tests.filerpl
{
    public class FileReplaceTests
    {
        static string Run(params string[] args)
        {
            return TestFiles.RunExe(TestFiles.BinPath("filerpl.exe"), string.Join(" ", args));
        }

        [Fact]
        public void ReplacesEveryOccurrenceAndWritesUtf8()
        {
            string dir = TestFiles.NewDir(), input = Path.Combine(dir, "in.dna"), output = Path.Combine(dir, "out.dna");
            File.WriteAllText(input, "<Ref Path=\"{$BIN}\\a.dll\"/><Ref Path=\"{$BIN}\\b.dll\"/>");

            Run(input, "{$BIN}", "/opt/bin", output, "UTF8");

            byte[] bytes = File.ReadAllBytes(output);
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, new[] { bytes[0], bytes[1], bytes[2] });
            Assert.Equal("<Ref Path=\"/opt/bin\\a.dll\"/><Ref Path=\"/opt/bin\\b.dll\"/>\n", File.ReadAllText(output).Replace("\r\n", "\n"));
        }

        [Fact]
        public void FourArgumentsWriteGb2312()
        {
            string dir = TestFiles.NewDir(), input = Path.Combine(dir, "in.txt"), output = Path.Combine(dir, "out.txt");
            File.WriteAllText(input, "行情 X");

            Run(input, "X", "数据", output);

            Assert.Equal("行情 数据", File.ReadAllText(output, Encoding.GetEncoding("GB2312")).TrimEnd());
        }

        [Fact]
        public void WrongArgumentCountPrintsUsageAndWritesNothing()
        {
            string dir = TestFiles.NewDir();
            string printed = Run(Path.Combine(dir, "in.txt"), "a", "b");
            Assert.Contains("four arguments are all required", printed);
            Assert.Empty(Directory.GetFiles(dir));
        }
    }
}
