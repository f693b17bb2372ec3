using System.Collections.Generic;
using System.Linq;
using LanraVel;
using Xunit;

namespace Client.Tests.LanraVel
{
    public class EncryptTests
    {
        [Fact]
        public void AsymmetricPairRoundTrips()
        {
            KeyValuePair<string, string> keys = Encrypt.GeneratePrivateKey().Single();

            string secret = Encrypt.AsymmectricEncrypts("口令123", keys.Key);

            Assert.NotEqual("口令123", secret);
            Assert.Equal("口令123", Encrypt.AsymmectricDecrypts(secret, keys.Value));
        }

        [Fact]
        public void Md5CaseFollowsTheFlag()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Encrypt.MD5Encrypts("abc", false));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Encrypt.MD5Encrypts("abc", true));
        }

        [Fact]
        public void IsNumericTakesTheWholeText()
        {
            Assert.True(StringUtils.IsNumeric("-12.5"));
            Assert.False(StringUtils.IsNumeric("MA1"));
            Assert.False(StringUtils.IsNumeric("1x5"));
        }
    }
}
