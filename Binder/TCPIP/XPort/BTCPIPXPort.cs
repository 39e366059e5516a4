/*
 * Finds devices on the local network by UDP broadcast and describes each as "IP:... Port:10001
 * MAC:...". GetUDPData runs six probe rounds. Each round sends a fixed payload to one port, waits,
 * stops the listener threads and collects distinct answers; the answers are then sorted.
 * UDPRaw2APTCOM3String turns each answer into a descriptor and resolves the MAC through
 * BTCPIPARPWrapper.
 */
using System;
using System.Collections.Generic;
using Binder.Converter;
using Binder.TCPIP.UDPLowLevel;
using Binder.TCPIP.ARPWrapper;
using System.Collections;

namespace Binder.TCPIP.XPort {
	public class BTCPIPXPort {

		public BTCPIPXPort() { }

		public string[] GetXPorts() {
			string[] strRawData = null;
			strRawData = this.GetUDPData();
			// Null means no round produced an answer.
			if(strRawData == null) return null;
			return this.UDPRaw2APTCOM3String(strRawData);
		}

		/// <summary>
		/// Answers without a tab stay null, so the result has the input's length and may hold null
		/// entries.
		/// </summary>
		private string[] UDPRaw2APTCOM3String(string[] strRawData) {
			string[] strRawData2 = new string[strRawData.Length];
			for(int i = 0; i < strRawData2.Length; i++) {
				if(strRawData[i] == null) continue;
				// The text before the last tab is taken as the IP address.
				if(strRawData[i].IndexOf("\t") >= 0) {
					//"0.0.0.0	0001F9311F7D" 
					string strIP = strRawData[i].Substring(0, strRawData[i].LastIndexOf("\t"));
					//10001, ist der Standardport!!!
					strRawData2[i] = "IP:" + strIP + " Port:" + "10001"
						 + " MAC:" + new BTCPIPARPWrapper().GetMACAddresse(strIP);
				}
			}
			return strRawData2;
		}
		private string[] GetUDPData() {


			// Port, payload and wait arrays are read by the same index and bounded by
			// i32Port.Length, so all three must keep the same length.
			int[] i32Port = new int[]{
                 43282,  43282,  30718,  30718,  30718,  30718
            };
			string[] str2Send = new string[]{
                 "0101 0000 00FF 0000", "0101 0000 00FF 0000",
                 "0001 00F6", "0001 00F6", "0001 00F6", "0001 00F6"   
            };
			int[] i32SleepInMilliSec = new int[]{
                  500,  500, 500, 500,1000, 1000   
            };


			Queue queUDPanswers = new Queue();
			// An exception in any round ends all remaining rounds, but answers gathered so far are
			// still returned.
			try {
				for(int i = 0; i < i32Port.Length; i++) {
					BTCPIPUDPLowLevel cUDPLowLevel = new BTCPIPUDPLowLevel();
					System.Threading.Thread[] thrListener = cUDPLowLevel.UDPSendBroadcastAndReceiveAnswer
					(i32Port[i], Converter.BConverter.ConvertHexString2Bytes(str2Send[i], false));
					System.Threading.Thread.Sleep(i32SleepInMilliSec[i]);

					//kill listening threads
					for(int ii = 0; ii < thrListener.Length; ii++) {
						// Each listener gets up to 1000 stop requests 10 ms apart, about 10
						// seconds, before the loop moves on, even if the thread is still alive.
						for(int iii = 0; iii < 1000; iii++) {
							cUDPLowLevel.SetStopListener(ii);
							if(thrListener[ii].IsAlive == false) {
								//everything ok
								break;
							}
							System.Threading.Thread.Sleep(10);
						}
					}

					//Add result to queUDPanswers
					if(cUDPLowLevel.GetErrorString == null) {
						//everything ok, found Ip Address
						string[] strReceiveStrings = cUDPLowLevel.GetReceiveStrings;
						// Answers are kept only from rounds whose GetErrorString is null.
						if(strReceiveStrings != null) {
							for(int iii = 0; iii < strReceiveStrings.Length; iii++) {
								// Contains keeps each distinct answer once across all rounds.
								if(!queUDPanswers.Contains(strReceiveStrings[iii]))
									queUDPanswers.Enqueue(strReceiveStrings[iii]);
							}
						}
					}

					thrListener = null;
					cUDPLowLevel = null;
				}
			}
			catch {
				// nothing found
			}

			//Got answers ... ?
			if (queUDPanswers.Count <= 0) return null;

			//No double entries ...
			string[] str = new string[queUDPanswers.Count];
			for (int i = 0; i < str.Length; i++) str[i] = queUDPanswers.Dequeue().ToString();
			// Sorting makes the order independent of which round or device answered first.
			Array.Sort<string>(str);
			queUDPanswers = null;
			return str;
		}
	}
}
