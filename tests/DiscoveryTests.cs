using System.Collections.Concurrent;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using Binder.TCPIP.DORRIRIO;
using Binder.TCPIP.XPort;
using Binder.ZALRONORDirect.TCPIP;
using Binder.ZALRONORProgramEditorTime.Logic;
using Xunit;

namespace MB2ProgramEditorTime.Tests
{
    /// <summary>Broadcasts: run only inside the network namespace of tests/run, answered by the stand-in</summary>
    public class DiscoveryTests : IClassFixture<ControllerStub>
    {
        readonly ControllerStub stub;
        public DiscoveryTests(ControllerStub stub)
        {
            this.stub = stub;
            Assert.True(NetworkInterface.GetAllNetworkInterfaces().All(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback), "broadcasts only inside the namespace of tests/run");
        }

        [Fact]
        public void ChamberDetectionParsesTheStandInAnswer()
        {
            ConcurrentQueue<ChamberData> found = new ConcurrentQueue<ChamberData>();
            ChamberDataManager chambers = new ChamberDataManager();
            chambers.InformationReceived += (s, e) => found.Enqueue(e.ChamberData);
            chambers.StartChamberDetection();
            for (int i = 0; i < 100 && found.IsEmpty; i++) Thread.Sleep(20);
            chambers.RefreshChamberDetection();
            Thread.Sleep(300);
            chambers.EndChamberDetection();

            Assert.Equal(2, found.Count);
            Assert.All(found, c => Assert.Equal(new[] { "127.000.000.001", stub.Port.ToString(), ControllerStub.MAC, "KMF", "DORRIRIO", "DORRIRIO TCP/IP", "1" },
                new[] { c.IP, c.Port, c.MACAddress, c.Chambertype, c.Controllertype, c.Comtype, c.ProgramController }));

            Assert.Equal(stub.Device + " Chambertype:KMF Controllertype:DORRIRIO COMType:DORRIRIO TCP/IP ProgramController:1",
                new BBCWDirectTCPIP().GetZALRONORDirectDevices().Single());
        }

        [Fact]
        public void DeviceSearchesGiveTheStandInDeviceString()
        {
            // the XPort search answers with the standard port 10001; the MAC would come from Windows' ARP table
            Assert.Equal(new[] { "IP:127.000.000.001 Port:10001 MAC:" }, new BTCPIPMB2().GetMB2Devices());
            Assert.Equal(new[] { "IP:127.000.000.001 Port:10001 MAC:" }, new BTCPIPXPort().GetXPorts());
        }
    }
}
