using System.Collections;
using System.Linq;
using System.Windows.Forms;
using GaldaLix.ComponentUI.UserControls;
using LanraVel;
using Xunit;

namespace Client.Tests.GaldaLix
{
    /// <summary>
    /// The security pool (SecuritiesPool, the picker of the add-in's panes): a security the assistant picks
    /// (ISecurityCallBack.SecurityCallBack) joins the list with its market code and type; picking it again adds nothing.
    /// </summary>
    [Collection("WinForms")]
    public class SecuritiesPoolTests
    {
        [Fact]
        public void Picked_security_joins_the_pool_once_with_its_market_code_and_type()
        {
            using var form = new Form();
            var pool = new SecuritiesPool();
            form.Controls.Add(pool);
            form.Show();
            int changes = 0;
            pool.ListBoxItemChangedHandler += delegate { changes++; };
            var bank = new Security { EmCode = "600901.SH", SecurityCode = "600901", Chinese = "示例银行", StrTypeCode = "1" };

            pool.SecurityCallBack(bank);
            pool.SecurityCallBack(bank);

            Assert.Equal(new[] { "600901" }, pool.SecuCodeCollection);
            Assert.Equal(new[] { "600901.SH" }, pool.SecuCodeContainMarketCollection);
            Assert.Equal("Stock", pool.SecuInfoContainMarketAndSecuType["600901.SH"]);
            Assert.Equal(1, changes);
            ListBox list = (ListBox)typeof(SecuritiesPool).GetField("lbcSecuPool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(pool);
            Assert.Equal("600901.SH[示例银行]", list.Items.Cast<object>().Single().ToString());
        }

        [Fact]
        public void Security_refused_at_the_pool_limit_stays_out_of_the_market_codes_and_fund_list()
        {
            using var form = new Form();
            var pool = new SecuritiesPool { IsMaxNumber = true, MaxNumber = 1 };
            form.Controls.Add(pool);
            form.Show();
            pool.SecurityCallBack(new Security { EmCode = "600901.SH", SecurityCode = "600901", Chinese = "示例银行", StrTypeCode = "1" });
            var fund = new Security { EmCode = "510901.SH", SecurityCode = "510901", Chinese = "示例红利ETF", Type = "基金" };

            Assert.Equal(new[] { "最多添加[1]只证券" }, Client.Tests.TorroVan.Dialogs.Answer(() => pool.SecurityCallBack(fund)));

            Assert.Equal(new[] { "600901.SH" }, pool.SecuCodeContainMarketCollection);
            Assert.Empty(pool.FundCodeList);
        }
    }
}
