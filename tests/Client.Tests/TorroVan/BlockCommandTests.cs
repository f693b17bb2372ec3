using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyriTo;
using LanraVel;
using TorroVan.Comm;
using TorroVan.Service;
using Xunit;

namespace Client.Tests.TorroVan
{
    /// <summary>The index service's block commands (answered by the data stand-in) and the block text formats.</summary>
    public class BlockCommandTests
    {
        /// <summary>Runs body against a private copy of the stand-in's data, signed in as a user of its own.</summary>
        private static void WithServerData(Action body)
        {
            string data = TestFiles.NewDir();
            foreach (string file in Directory.GetFiles(TestFiles.BinPath("stubdata"), "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(data, file.Substring(TestFiles.BinPath("stubdata").Length).TrimStart(Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string user = Authentication.UserID;
            Environment.SetEnvironmentVariable("EM_STUB_DATA", data);
            Authentication.UserID = "20001";
            try
            {
                body();
            }
            finally
            {
                Authentication.UserID = user;
                Environment.SetEnvironmentVariable("EM_STUB_DATA", null);
            }
        }

        [Fact]
        public void ServerKeepsTheMembersOfAUsersBlock()
        {
            WithServerData(() =>
            {
                Assert.True(ServiceQueryHelper.UpdBlockElements("A1.U", "600901.SH$示例银行}600902.SH$样本钢铁}"));
                string cds = ServiceQueryHelper.GetBlocksElementCds("A1.U,B2.U");
                Assert.Equal("A1.U}600901.SH$示例银行}600902.SH$样本钢铁}~", cds);

                List<BlockElementInfo> members = new List<BlockElementInfo>();
                int count = 0;
                Utility.SplitBlockElement(cds, members, 10, ref count);
                Assert.Equal(new[] { "A1.U|600901.SH|示例银行", "A1.U|600902.SH|样本钢铁" }, members.Select(m => m.BlockCode + "|" + m.SecurityCode + "|" + m.SecurityChineseName));

                Assert.True(ServiceQueryHelper.DelBlockElements("A1.U"));
                Assert.Equal("", ServiceQueryHelper.GetBlocksElementCds("A1.U"));
                // 已删除的板块再删：服务答false
                Assert.False(ServiceQueryHelper.DelBlockElements("A1.U"));
            });
        }

        [Fact]
        public void BlockTreeTextKeepsWholeRecordsAndCountsPastTheLimit()
        {
            List<BlockTreeInfo> infos = new List<BlockTreeInfo>();
            int count = 0;
            // 第三条记录不完整：丢弃
            Utility.SplitBlockTree("001$沪深市场$-100$1$$$0$1}001001$上证A股$001$1$$AStock$2$1}001002$深证A股", infos, 1, ref count);
            Assert.Equal(2, count);
            Assert.Single(infos);
            Assert.Equal("001|沪深市场|-100|1", infos[0].PublishCode + "|" + infos[0].PublishName + "|" + infos[0].ParentCode + "|" + infos[0].Type);

            // 树节点：有下级的是分类(Category "1")，行情模板换成代码
            List<BindingType> nodes = BlockService.ToBindingTypes("001$沪深市场$-100$$$$0$1}001001$上证A股$001$1$$AStock$2$1}", false);
            Assert.Equal(new[] { "001|1|", "001001|0|11" }, nodes.Select(n => n.ID + "|" + n.Category + "|" + n.QuotoTemplateType));
        }

        [Fact]
        public void ImportFileEncodingIsDetectedFromItsBytes()
        {
            string dir = TestFiles.NewDir();
            string utf8 = Path.Combine(dir, "utf8.txt");
            File.WriteAllText(utf8, "600901 示例银行", new System.Text.UTF8Encoding(false));
            Assert.Equal(System.Text.Encoding.UTF8, Utility.GetFileEncodeType(utf8));

            string unicode = Path.Combine(dir, "unicode.txt");
            File.WriteAllText(unicode, "A600901", System.Text.Encoding.Unicode);
            Assert.Equal(System.Text.Encoding.Unicode, Utility.GetFileEncodeType(unicode));
        }
    }
}
