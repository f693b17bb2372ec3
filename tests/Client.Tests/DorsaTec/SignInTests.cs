using System.Xml;
using DorsaTec;
using LanraVel;
using Xunit;

namespace Client.Tests.DorsaTec
{
    /// <summary>Sign-in as DraviNix's login service asks it: QueryUserAuth with the users of stubs/data/users.csv.</summary>
    public class SignInTests
    {
        private static string Auth(string user, string password, string type = "AuthenticationAndUserModuleV2")
        {
            return new DataQuery().QueryUserAuth(new AuthEntity(user, password, "YOUR_PRODUCT_ID", type)).ToString();
        }

        [Fact]
        public void ListedUserGetsIdRightsAndTheMenuOfItsRights()
        {
            XmlDocument demo = new XmlDocument();
            demo.LoadXml(Auth("demo", "demo123"));
            XmlDocument analyst = new XmlDocument();
            analyst.LoadXml(Auth("analyst", "analyst123"));

            Assert.Equal("10001", demo.SelectSingleNode("/UserModule/UNIQUEID").InnerText);
            Assert.DoesNotContain("DebtMember", demo.SelectSingleNode("/UserModule/RIGHTS").InnerText);
            Assert.Equal("EM://quoteloader?view=quotemainview&container=qm_defaultview",
                demo.SelectSingleNode("/UserModule/Menu/Item[@title='行情']/Item/@url").Value);
            Assert.Null(demo.SelectSingleNode("//Item[@title='债券']"));
            Assert.NotNull(analyst.SelectSingleNode("/UserModule/Menu/Item[@title='债券']/Item[@url='EM://CashBond']"));
            Assert.Equal("10002", Auth("analyst", "analyst123", "Authentication"));
            Assert.Contains("<UNIQUEID>10001</UNIQUEID>", Auth("10001", "demo123", "GetUserModule"));
        }

        [Fact]
        public void WrongPasswordUnknownUserAndExpiredAccountGetTheirResultCodes()
        {
            Assert.Equal("40", Auth("demo", "wrong"));
            Assert.Equal("0", Auth("nobody", "demo123"));
            Assert.Equal("30", Auth("expired", "expired123"));
        }
    }
}
