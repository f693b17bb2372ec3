using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using AlnoRa;
using CyriTo;
using LanraVel;
using LorreNor;
using Xunit;

namespace Client.Tests.AlnoRa
{
    /// <summary>Choosing a security in the security assistant: the quote module opens the page the choice names.</summary>
    [Collection("WinForms")]
    public class SecurityManagerTests
    {
        /// <summary>An IApp that records the pages it is asked to open (other members answer null).</summary>
        private class OpenPageRecorder : RealProxy
        {
            public readonly List<object[]> Opened = new List<object[]>();

            public OpenPageRecorder() : base(typeof(IApp)) { }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                if (call.MethodName == "OpenPage")
                    Opened.Add(call.Args);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AStockOpensItsTrend_AFunctionItsUrl_AndFunction08Nothing()
        {
            IApp before = ServiceHelper.GetService<IApp>();
            OpenPageRecorder app = new OpenPageRecorder();
            ServiceHelper.Register<IApp>((IApp)app.GetTransparentProxy());
            try
            {
                SecurityManager.ProcessSecurityChanged(new Security { Type = "A股", EmCode = "600977.SH", UserDefine = "977", StrTypeCode = "1", Chinese = "示例选股" });
                Assert.Equal(new object[] { "示例选股", "EM://quoteloader?view=quotestockview&type=trend&code=977", false }, app.Opened[0]);
                // The code is known to the quote core before its page opens.
                Assert.Equal("600977.SH", DllImportHelper.GetFieldDataString(977, FieldIndex.Code));

                SecurityManager.ProcessSecurityChanged(new Security { Type = "功能", EmCode = "06", Chinese = "自选股", Url = "EM://quoteloader?view=quotemainview&container=qm_custholdstock" });
                Assert.Equal("EM://quoteloader?view=quotemainview&container=qm_custholdstock", app.Opened[1][1]);

                SecurityManager.ProcessSecurityChanged(new Security { Type = "功能", EmCode = "08", Chinese = "F8", Url = "EM://quoteloader?x" });
                Assert.Equal(2, app.Opened.Count);
            }
            finally
            {
                ServiceHelper.Register<IApp>(before);
            }
        }
    }
}
