using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LanraVel;
using Xunit;

namespace Client.Tests.LanraVel
{
    public class EntityTests
    {
        [Fact]
        public void UserDataSurvivesTheBinaryCache()
        {
            UserInfoEntity user = new UserInfoEntity
            {
                BondUserInfo = new BondUserInfo { UserID = "u1", ExpirationDate = new DateTime(2030, 1, 1) },
                AnalysisModuleUserInfo = new AnalysisModuleUserInfo { PublishName = "我的模块", LayoutXml = "<x/>" },
            };

            MemoryStream ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, user);
            ms.Position = 0;
            UserInfoEntity u = (UserInfoEntity)new BinaryFormatter().Deserialize(ms);

            Assert.Equal("u1", u.BondUserInfo.UserID);
            Assert.Equal("我的模块", u.AnalysisModuleUserInfo.PublishName);
        }
    }
}
