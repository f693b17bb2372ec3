using System.IO;
using System.Text;
using JsonAPI;
using Xunit;

namespace Client.Tests.JsonAPI
{
    public class AnalyzeJsonTests
    {
        [Fact]
        public void GbkArrayFileParsesIntoElementsAndSavesBack()
        {
            string dir = TestFiles.NewDir(), input = Path.Combine(dir, "板块.json");
            File.WriteAllText(input, "[{\"名称\":\"银行\",\"代码\":600000,\"成分\":[\"工商\",{\"a\":\"b\"},[1,2]],\"子\":{\"x\":\"y\"}}]", Encoding.GetEncoding("gbk"));

            var json = new AnalyzeJson(input);
            json.ConvertToObject(true);
            var list = json.RootElement[0].ChildElements[2];
            Assert.Equal("ARRAY", list.NodeType);
            Assert.Equal("工商", list.ChildElements[0].Value);
            Assert.Equal("ArrayObject", list.ChildElements[1].Key);
            Assert.Equal("b", list.ChildElements[1].ChildElements[0].Value);
            Assert.Equal("OBJ", json.RootElement[0].ChildElements[3].NodeType);

            string saved = json.Save(input, false, true);

            Assert.Equal(Path.Combine(dir, "板块(1).json"), saved);
            Assert.Equal("[{\"名称\":\"银行\",\"代码\":\"600000\",\"成分\":[\"工商\",{\"a\":\"b\"},[\"1\",\"2\"]],\"子\":{\"x\":\"y\"}}]",
                File.ReadAllText(saved, Encoding.GetEncoding("gbk")));
            var again = new AnalyzeJson(saved);
            again.ConvertToObject(true);
            Assert.Equal("y", again.RootElement[0].ChildElements[3].ChildElements[0].Value);
        }
    }
}
