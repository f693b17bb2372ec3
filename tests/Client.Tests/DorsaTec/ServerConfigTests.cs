using System.Net;
using System.Net.Sockets;
using DorsaTec;
using EmSocketClient;
using LanraVel;
using Xunit;

namespace Client.Tests.DorsaTec
{
    /// <summary>Server list (config/ServerList.json), backup ports (config/ServerListPort.xml) and the network check.</summary>
    public class ServerConfigTests
    {
        [Fact]
        public void NetworkCheckFindsTheGatewayOfTheServerList()
        {
            TcpServerEntity webApi = ServiceAddressManager.GetServer(TcpService.WebApi, EmNetType.Telecom);
            TcpListener gateway = new TcpListener(IPAddress.Loopback, webApi.Port);
            gateway.Start();
            try
            {
                Assert.True(DataQuery.InitNetCondition(ServerVistorType.NoSetProxy, "", 0, "", "", ""));
            }
            finally
            {
                gateway.Stop();
            }
            Assert.Equal("127.0.0.1", webApi.Host);
            Assert.Equal(new[] { 18081, 18082 }, ServiceAddressManager.LsBackUpPort);
            Assert.Equal(ServiceAddressManager.LsBackUpPort, ClientConfig.LsPorts);
        }

        [Fact]
        public void ServerIsPickedByLineThenByNetworkDigitThenByType()
        {
            Assert.Equal(18090, ServiceAddressManager.GetServer(TcpService.ChannelDataService, EmNetType.Netcom).Port);
            Assert.Equal(18090, ServiceAddressManager.GetServer(TcpService.ChannelDataService, 25).Port);
            Assert.Equal(EmNetType.Telecom, ServiceAddressManager.GetServer(TcpService.Bond, EmNetType.Netcom).Net);
            Assert.Equal(EmErrorType.TcpRequestIllegal, Assert.Throws<EmQueryException>(() => ServiceAddressManager.GetServer((TcpService)99, 11)).ErrorType);
        }
    }
}
