using System.Collections.Generic;
using System.IO;
using Client.Tests.GalraNix;
using FtpServer;
using GaldaLix.OfficeTemplate;
using GalraNix.Const;
using GalraNix.XmlConfigData;
using Xunit;

namespace Client.Tests.GaldaLix
{
    /// <summary>Template files on the template server (the FTP stand-in on this machine).</summary>
    public class TemplateFtpTests
    {
        public TemplateFtpTests()
        {
            OfficeAddinApp.Use();
        }

        [Fact]
        public void TemplatesDownloadAndUploadWithTheSetAccountOnly()
        {
            string server = TestFiles.NewDir(), local = TestFiles.NewDir();
            Directory.CreateDirectory(Path.Combine(server, "OfficeTemplate"));
            File.WriteAllText(Path.Combine(server, "OfficeTemplate", "quote.xls"), "template v1");
            using (var ftp = new FtpStandIn(server, 0, "tpl", "pw"))
            {
                JobConst.FTPAddress = "ftp://127.0.0.1:" + ftp.Port + "/OfficeTemplate/";
                JobConst.ftpUserID = "tpl";
                JobConst.ftpPassword = "pw";

                Assert.True(OfficeTemplateBLL.DownloadFile(JobConst.FTPAddress + "quote.xls", local, "quote.xls"));
                Assert.Equal("template v1", File.ReadAllText(Path.Combine(local, "quote.xls")));

                File.WriteAllText(Path.Combine(local, "mine.xls"), "my template");
                Assert.True(OfficeTemplateBLL.UploadFile(new FileInfo(Path.Combine(local, "mine.xls"))));
                Assert.Equal("my template", File.ReadAllText(Path.Combine(server, "OfficeTemplate", "mine.xls")));

                JobConst.ftpPassword = "wrong";
                Assert.False(OfficeTemplateBLL.DownloadFile(JobConst.FTPAddress + "quote.xls", local, "again.xls"));
            }
        }

        /// <summary>A template id saved again for the same file replaces the first one, and the lookup by file name finds it.</summary>
        [Fact]
        public void TemplateIdSavedAgainForAFileReplacesTheFirst()
        {
            try
            {
                OfficeTemplateBLL.UpdateLocalTemplateId("quote.xls", "T1");
                OfficeTemplateBLL.UpdateLocalTemplateId("quote.xls", "T2");

                Assert.True(OfficeTemplateBLL.CompareLocalTemplateId("quote.xls", "T2"));
                Assert.False(OfficeTemplateBLL.CompareLocalTemplateId("quote.xls", "T1"));
                Assert.Equal("T2", OfficeTemplateBLL.GetTemplateIdFromFileNames(new List<string> { "quote.xls" })["quote.xls"]);
            }
            finally
            {
                OfficeSettingsOperator.DefaultInstance.Remove(new List<string> { ConstOfficeSettings.TemplateId });
            }
        }
    }
}
