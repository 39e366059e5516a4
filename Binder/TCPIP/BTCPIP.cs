using System.Collections.Generic;
using Binder.TCPIP.XPort;
using Binder.TCPIP.WuT;
using Binder.TCPIP.ARPWrapper;
using Binder.ZALRONORDirect.TCPIP;

namespace Binder.TCPIP
{
    public class BTCPIP
    {
        public BTCPIP()
        {
        }

        /// <summary>
        /// Get XPort Device List
        /// </summary>
        public string[] GetXPorts
        {
            get
            {
                return new BTCPIPXPort().GetXPorts();
            }
        }

        /// <summary>
        /// Get WuT Device List
        /// </summary>
        public string[] GetWutCOMServer
        {
            get
            {
                return new BTCPIPWuT().GetWutCOMServer();
            }
        }


        /// <summary>
        /// Get ZALRONOR Direct Device List
        /// </summary>
        public string[] GetZALRONORDirect
        {
            get
            {
                return new BBCWDirectTCPIP().GetZALRONORDirectDevices();
            }
        }




    }
}
