using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Binder.TCPIP.ARPWrapper;
using Binder.Converter;
using Binder.TCPIP.UDPLowLevel;
using System.Threading;

namespace Binder.TCPIP.WuT
{
    public class BTCPIPWuT
    {
        public BTCPIPWuT()
        {
        }

        /// <summary>
        /// Get WuT UDP Server for COM3
        /// </summary>
        /// <returns>IP:192.168.1.1 Port:8000 MAC:01:02:03:04:05:06</returns>
        public string[] GetWutCOMServer()
        {
            string[] strUDPRawData = GetUDPData();
            if (strUDPRawData == null) return null;
            return UDPRaw2APTCOM3String(strUDPRawData);
        }

        /// <summary>
        /// Convert raw UDP Data to COM3 UDP Socket Data
        /// </summary>
        /// <param name="strRawData">Raw UDP Data</param>
        /// <returns>IP:192.168.1.1 Port:8000 MAC:01:02:03:04:05:06</returns>
        private string[] UDPRaw2APTCOM3String(string[] strRawData)
        {
            string[] strWutCOM3 = new string[strRawData.Length];

            for (int i32Index = 0; i32Index < strWutCOM3.Length; i32Index++)
            {
                if (strRawData[i32Index] == null) continue;
                if (strRawData[i32Index].IndexOf("\t") < 0) continue;

                string strIP = strRawData[i32Index].Substring(0, strRawData[i32Index].LastIndexOf("\t"));
                strWutCOM3[i32Index] = "IP:" + strIP + " Port:8000 MAC:" + new BTCPIPARPWrapper().GetMACAddresse(strIP);
            }
            return strWutCOM3;
        }


        /// <summary>
        /// Get UDP Port Server Data
        /// </summary>
        /// <returns>Raw UDP Server Data</returns>
        private string[] GetUDPData()
        {
            int[] i32UDPPorts = { 8513, 8513 };
            string[] strSendData = { "56 6572 7369 6f6e 2031 2e30 3300", "56 6572 7369 6f6e 2031 2e30 3100" };
            int[] i32SleepMilliseconds = { 1000, 1000 };

            Queue queueStrings = new Queue();

            try
            {
                for (int i32XAn = 0; i32XAn < i32UDPPorts.Length; i32XAn++)
                {
                    BTCPIPUDPLowLevel btcpipUDPLowLevel = new BTCPIPUDPLowLevel();

                    Thread[] threadsUDP = btcpipUDPLowLevel.UDPSendBroadcastAndReceiveAnswer(i32UDPPorts[i32XAn],
                        BConverter.ConvertHexString2Bytes(strSendData[i32XAn], false));
                    Thread.Sleep(i32SleepMilliseconds[i32XAn]);

                    for (int i32Index = 0; i32Index < threadsUDP.Length; i32Index++)
                    {
                        for (int i32XAnWait = 0; i32XAnWait < 1000; i32XAnWait++)
                        {
                            btcpipUDPLowLevel.SetStopListener(i32Index);
                            if (threadsUDP[i32Index].IsAlive == false)
                            {
                                break;
                            }
                            Thread.Sleep(10);
                        }
                    }
                    if (btcpipUDPLowLevel.GetErrorString == null)
                    {
                        string[] strReceived = btcpipUDPLowLevel.GetReceiveStrings;
                        if(strReceived != null)
                        {
                            for(int i32XRec = 0;i32XRec < strReceived.Length;i32XRec ++)
                            {
                                if(queueStrings.Contains(strReceived[i32XRec]) == false) queueStrings.Enqueue(strReceived[i32XRec]);
                            }
                        }
                    }
                    threadsUDP = null;
                    btcpipUDPLowLevel = null;
                }
            }
            catch { }
            if (queueStrings.Count <= 0) return null;
            string[] strGet = new string[queueStrings.Count];
            for (int i32Index = 0; i32Index < strGet.Length; i32Index++) strGet[i32Index] = queueStrings.Dequeue().ToString();
            Array.Sort(strGet);

            queueStrings = null;
            return strGet;

        }
    }
}
