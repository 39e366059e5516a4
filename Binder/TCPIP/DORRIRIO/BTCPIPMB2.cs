/*
 * Finds devices in two ways. CheckIfDORRIRIO reads Modbus address 0 as a UInt32 and tests its
 * leading digits. GetMB2Devices sends a fixed UDP broadcast, collects the distinct answers, sorts
 * them, and turns each one into an "IP: Port: MAC:" string with the MAC taken from ARP. Errors go
 * to the static EventMessage, which all instances share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Binder.CommonStaticConstant;
using Binder.Converter;
using Binder.MODBus;
using Binder.Converter.Bytes;
using Binder.LogFile;
using Binder.ValueTypes;
using Binder.TCPIP.UDPLowLevel;
using Binder.TCPIP.ARPWrapper;

namespace Binder.TCPIP.DORRIRIO
{
    public class BTCPIPMB2
    {
        public delegate void MessageEventDelegate(string strMessage);

        /// <summary>
        /// On Error Show Window with Message
        /// </summary>
        public static event MessageEventDelegate EventMessage;
        /// <summary>
        /// Every found device is reported with this TCP port; the port is not read from the UDP
        /// answer.
        /// </summary>
        const int i32TCPPort = 10001;
        const int i32UDPPort = 30718;
        /// <summary>
        /// Used in milliseconds as the first wait after the broadcast, and also as the iteration
        /// limit of the listener-stop loop.
        /// </summary>
        const int i32UDPTimeOut = 1000;

        /// <summary>
        /// Checks if at the Com port 
        /// </summary>
        /// <param name="strCOMPort"></param>
        /// <param name="btSlaveAddress"></param>
        /// <returns></returns>
        public bool CheckIfDORRIRIO(string strCOMPort, byte btSlaveAddress)
        {
            ushort usMODBusAddress = 0; //SerialNo
            BMODBus bmodbus = new BMODBus();
            BMODBus.stMODBus stmodbus = bmodbus.ReadValue(strCOMPort, btSlaveAddress, usMODBusAddress, ValueTypes.BValueTypes.enValueType.TypeUInt32); //SerialNo
            if (string.IsNullOrEmpty(stmodbus.strValue))
                return false;
            
            // Integer division drops the last four digits: 3371234 / 10000 = 337 gives true, while
            // 3380000 gives false. A parse failure falls back to 0 and gives false.
            return BConverter.ConvertString<UInt32>(stmodbus.strValue, 0) / 10000 == 337;
        }

        /// <summary>
        /// Gets all MB2by using UDP Broadcasts
        /// </summary>
        /// <returns>Returns stirgs for COM</returns>
        public string[] GetMB2Devices()
        {
            string[] Data = GetUDPData(i32UDPPort, i32UDPTimeOut);
            // Null means no answer arrived or an exception was caught.
            if (Data == null)
                return null;

            return UDPRaw2APTCOM3String(Data);
        }

        private string[] UDPRaw2APTCOM3String(string[] strRawData)
        {
            // The result has the same length as the input; null entries and entries without a tab
            // stay null.
            string[] strData = new string[strRawData.Length];
            for(int i32Index = 0;i32Index < strData.Length;i32Index++)
            {
                if (strRawData[i32Index] == null)
                    continue;

                if (strRawData[i32Index].IndexOf("\t") >= 0)
                {
                    string strIP, strPort, strMAC;
                    // The IP is the text before the last tab; for "A\tB\tC" it is "A\tB".
                    strIP = strRawData[i32Index].Substring(0, strRawData[i32Index].LastIndexOf("\t"));
                    strPort = i32TCPPort.ToString();
                    strMAC = new BTCPIPARPWrapper().GetMACAddresse(strIP);
                    strData[i32Index] = "IP:" + strIP + " Port:" + strPort + " MAC:" + strMAC;
                }
            }
            return strData;
        }
        private string[] GetUDPData(int i32UDPPort, int i32UDPTimeOut)
        {
            // Parallel one-element arrays; index i picks the port, payload and timeout that belong
            // together.
            int[] i32Ports = new[] { (i32UDPPort) };
            string[] strData = new string[] { "0001 00F6" };
            int[] i32UDPTimeOuts = new[] { (i32UDPTimeOut) };
            Queue Queue = new Queue();
            try
            {
                for (int i = 0; i < i32Ports.Length; i++)
                {
                    BTCPIPUDPLowLevel bUDP = new BTCPIPUDPLowLevel();
                    System.Threading.Thread[] threads = bUDP.UDPSendBroadcastAndReceiveAnswer(
                        i32Ports[i],
                        BConverter.ConvertHexString2Bytes(strData[i],
                        false));

                    // Waits the full timeout so answers can arrive before the listeners are
                    // stopped.
                    Thread.Sleep(i32UDPTimeOuts[i]);
                    for (int i32Index = 0; i32Index < threads.Length; i32Index++)
                    {
                        int iError;
                        // For each listener thread, requests a stop and polls every 10 ms up to
                        // 1000 times (about 10 s) until the thread ends; the code then moves on
                        // either way.
                        for (iError = 0; iError < BTCPIPMB2.i32UDPTimeOut; iError++)
                        {
                            bUDP.SetStopListener(i32Index);
                            if (threads[i32Index].IsAlive == false)
                            {
                                break;
                            }
                            Thread.Sleep(10);
                        }
                    }
                    // Answers are collected only when the UDP layer reports no error string.
                    if (bUDP.GetErrorString == null)
                    {
                        string[] strResult = bUDP.GetReceiveStrings;
                        if (strResult != null)
                            for (int a = 0; a < strResult.Length; a++)
                                if (Queue.Contains(strResult[a]) == false)
                                    Queue.Enqueue(strResult[a]);
                    }
                    else
                        ThrowEventMessage(bUDP.GetErrorString);
                        
                    threads = null;
                    bUDP = null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported, not rethrown, and whatever answers were queued are
                // still returned.
                ThrowEventMessage(BLogFile.Exeption2StringLine(ex));
            }
            if (Queue.Count <= 0)
                return null;

            string[] strDevices = new string[Queue.Count];
            for (int i = 0; i < strDevices.Length;i++ )
                strDevices[i] = Queue.Dequeue().ToString();

            // Sorting makes the result order independent of arrival order.
            Array.Sort(strDevices);
            Queue = null;
            return strDevices;
        }
        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
    }
}
