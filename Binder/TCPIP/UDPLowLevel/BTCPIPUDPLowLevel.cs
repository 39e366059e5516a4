using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Binder.TCPIP.UDPLowLevel
{
    /// <summary>
    /// UDP broadcast to 255.255.255.255 and collection of the answers.
    /// Each answer: "[sender IP, zero-padded octets]\t[answer as hex string]".
    /// </summary>
    public class BTCPIPUDPLowLevel
    {
        private readonly List<string> lstReceived = new List<string>();
        private readonly List<UdpClient> lstListener = new List<UdpClient>();
        private string strErrorGlobal = null;

        public string GetErrorString
        {
            get { return (strErrorGlobal); }
        }

        public string[] GetReceiveStrings
        {
            get
            {
                lock (lstReceived)
                    return (lstReceived.Count > 0 ? lstReceived.ToArray() : null);
            }
        }

        public Thread[] UDPSendBroadcastAndReceiveAnswer(int i32Port, string strSend)
        {
            return (SendAndListen(i32Port, Encoding.ASCII.GetBytes(strSend)));
        }

        public Thread[] UDPSendBroadcastAndReceiveAnswer(int i32Port, byte[] btSend)
        {
            return (SendAndListen(i32Port, btSend));
        }

        /// <summary>
        /// Stops the listener thread with the index i32Index
        /// </summary>
        public void SetStopListener(int i32Index)
        {
            lock (lstListener)
                if (i32Index >= 0 && i32Index < lstListener.Count)
                    lstListener[i32Index].Close();
        }

        private Thread[] SendAndListen(int i32Port, byte[] btSend)
        {
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
            lock (lstListener)
                lstListener.Add(udp);
            Thread thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint ipeSender = new IPEndPoint(IPAddress.Any, 0);
                        byte[] btAnswer = udp.Receive(ref ipeSender);
                        string strAnswer = BitConverter.ToString(btAnswer).Replace("-", "");
                        lock (lstReceived)
                            lstReceived.Add(String.Join(".", Array.ConvertAll(ipeSender.Address.GetAddressBytes(), bt => bt.ToString("D3"))) + "\t" + strAnswer);
                    }
                }
                catch (ObjectDisposedException) { }
                catch (SocketException) { }
            });
            thread.IsBackground = true;
            try
            {
                udp.EnableBroadcast = true;
                thread.Start();
                udp.Send(btSend, btSend.Length, new IPEndPoint(IPAddress.Broadcast, i32Port));
            }
            catch (Exception ex)
            {
                strErrorGlobal = ex.Message;
            }
            return (new Thread[] { thread });
        }
    }
}
