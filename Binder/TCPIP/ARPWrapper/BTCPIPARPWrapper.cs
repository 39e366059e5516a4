/*
 * Looks up the MAC address for an IPv4 address with the Windows SendARP call from iphlpapi.dll. It
 * returns the address as hyphen-separated hex such as "00-1A-2B-3C-4D-5E", or null on any failure.
 */
using System;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Net;

namespace Binder.TCPIP.ARPWrapper
{
    public class BTCPIPARPWrapper
    {
        //http://msdn.microsoft.com/en-us/library/aa366358%28v=VS.85%29.aspx
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref UInt32 PhyAddrLen);

        public string GetMACAddresse(string strIPAddresse)
        {
            if (strIPAddresse == null) return null;

            try
            {
                string[] strIPOctets = strIPAddresse.Split('.');

                if (strIPOctets.Length != 4) return null;

                StringBuilder str = new StringBuilder();

                // Each octet goes through Convert.ToByte, so text outside 0–255 or text that is
                // not numeric throws and ends in null. The rebuild also turns "010" into "10"
                // before IPAddress.Parse sees it.
                for (int i = 0; i < strIPOctets.Length; i++)
                {
                    str = str.Append(Convert.ToByte(strIPOctets[i]).ToString());

                    if (i < strIPOctets.Length - 1)
                        str = str.Append(".");
                }

                IPAddress ipIPAddress = IPAddress.Parse(str.ToString());

                byte[] btMACAddress = new byte[6];
                uint ui32MACAddressLength = (uint)btMACAddress.Length;

                byte[] arrayIpAddressInBytesInNetworkOrder = ipIPAddress.GetAddressBytes();

                if (arrayIpAddressInBytesInNetworkOrder == null) return null;
                if (arrayIpAddressInBytesInNetworkOrder.Length != 4) return null;
                Array.Reverse(arrayIpAddressInBytesInNetworkOrder);

                Int32 ipIPAddressInBytes = 0;
                for (int i = 0; i < arrayIpAddressInBytesInNetworkOrder.Length; i++)
                {
                    ipIPAddressInBytes |= arrayIpAddressInBytesInNetworkOrder[i];

                    if (i < arrayIpAddressInBytesInNetworkOrder.Length - 1)
                        ipIPAddressInBytes <<= 8;
                }

                // No source address is given (0). Any nonzero return is an error code and gives
                // null.
                if (SendARP(ipIPAddressInBytes, 0, btMACAddress, ref ui32MACAddressLength) != 0)
                    return null;

                if (btMACAddress == null) return null;
                if (ui32MACAddressLength == 0) return null;

                // Formats all six buffer bytes, not only the length SendARP returned.
                return BitConverter.ToString(btMACAddress, 0, btMACAddress.Length);
            }
            catch
            {
                return null;
            }
        }
   }
}
