using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Binder.fDORRIRIO.DeviceSelect
{
    /// <summary>
    /// Device dialog: IP, port and MAC of the MB2 controller and its MODBus slave address.
    /// Searches no network: the user enters the device.
    /// </summary>
    public partial class BfMB2DeviceSelect : Form
    {
        private bool blOK = false;

        public BfMB2DeviceSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// IP selected before (prefills the IP field)
        /// </summary>
        public string SetIPBevor
        {
            set
            {
                byte[] btIP = ParseIP(value);
                if (btIP != null && (btIP[0] | btIP[1] | btIP[2] | btIP[3]) != 0)
                    tbIP.Text = String.Join(".", Array.ConvertAll(btIP, bt => bt.ToString()));
            }
        }

        public bool GetOK { get { return (blOK); } }

        /// <summary>
        /// IP with zero-padded octets, e.g. 127.000.000.001
        /// </summary>
        public string GetIPOnly { get; private set; }

        /// <summary>
        /// Device string "IP:[ip] Port:[port] MAC:[mac]"
        /// </summary>
        public string GetSelectedDevice { get; private set; }

        public byte GetMODBusSlaveAddress { get { return ((byte)nudSlaveAddress.Value); } }

        private void btOK_Click(object sender, EventArgs e)
        {
            byte[] btIP = ParseIP(tbIP.Text);
            ushort usPort;
            string strMAC = tbMAC.Text.Trim();
            if (btIP == null)
                lbError.Text = "Please enter an IP address (e.g. 127.0.0.1).";
            else if (UInt16.TryParse(tbPort.Text.Trim(), out usPort) == false || usPort == 0)
                lbError.Text = "Please enter a port (1 ... 65535).";
            else if (Regex.IsMatch(strMAC, "^([0-9A-Fa-f]{2}-){5}[0-9A-Fa-f]{2}$") == false)
                lbError.Text = "Please enter the MAC address (e.g. 00-80-A3-00-00-01).";
            else
            {
                GetIPOnly = String.Format("{0:D3}.{1:D3}.{2:D3}.{3:D3}", btIP[0], btIP[1], btIP[2], btIP[3]);
                GetSelectedDevice = "IP:" + GetIPOnly + " Port:" + usPort.ToString() + " MAC:" + strMAC;
                blOK = true;
                Close();
            }
        }

        /// <summary>
        /// Four octets of a dotted IP (padded or not); null when malformed
        /// </summary>
        private static byte[] ParseIP(string strIP)
        {
            string[] strOctets = (strIP ?? "").Trim().Split('.');
            byte[] btIP = new byte[4];
            if (strOctets.Length != 4)
                return (null);
            for (int i = 0; i < 4; i++)
                if (Byte.TryParse(strOctets[i], out btIP[i]) == false)
                    return (null);
            return (btIP);
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            blOK = false;
            Close();
        }
    }
}
