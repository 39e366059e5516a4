/*
 * Sends a byte request over a fresh TCP connection, waits for the reply by polling the socket, and
 * closes the connection, with two ways to decide when a reply is complete. MODBusSendReceive and
 * ZALRONORDirectSendReceive wrap SendReceiveBytes. That method connects, writes, applies the
 * timeouts held in the instance and hands the stream to SendReceiveBytesMODBus or
 * SendReceiveBytesZALRONORDirect. The public methods and SendReceiveBytes return true on failure
 * and false on success, with the reason in strErrorMessage.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using BCONVERTER = Binder.Converter.BConverter;

namespace Binder.TCPIP.TCPLowLevel
{
    public class BTCPIPTCPLowLevel
    {
        private const string strCRLF = "\r\n";

        //--------------------------------------------------------------------------
        public int GetSetReadTimeOutMS
        {
            get { return iReadTimeout; }
            set { iReadTimeout = value; }
        }
        //--------------------------------------------------------------------------
        public int GetSetWriteTimeOutMS
        {
            get { return iWriteTimeout; }
            set { iWriteTimeout = value; }
        }
        //--------------------------------------------------------------------------
        public bool MODBusSendReceive(IPEndPoint ipe, byte[] btSend, out string strSendTelegramHex, Int32 iEstimatedBytes2Read, out byte[] btReceive, out string strReceiveTelegramHex, out string strErrorMessage)
        {
            bool blError = false;
            strErrorMessage = null;
            strReceiveTelegramHex = null;
            strSendTelegramHex = null;
            btReceive = null;

            if (btSend == null)
                btSend = new byte[0];

            if (btSend.Length == 0)
                strSendTelegramHex = String.Empty;
            else
                strSendTelegramHex = BCONVERTER.ConvertBytes2HexString(btSend, false);

            if (SendReceiveBytes(ipe, btSend, enTCPProtocol.MODBus, iEstimatedBytes2Read, out btReceive, out strErrorMessage) == true)
                return true;

            if (btReceive == null)
                btReceive = new byte[0];

            if (btReceive.Length == 0)
                strReceiveTelegramHex = String.Empty;
            else
                strReceiveTelegramHex = BCONVERTER.ConvertBytes2HexString(btReceive, false);

            return blError;
        }
        //--------------------------------------------------------------------------
        public bool ZALRONORDirectSendReceive(string strCOMPort, string strSendTelegram, out string strReceiveTelegram, out string strErrorMessage)
        {
            byte[] btReceive = null;
            IPEndPoint ipe = BCONVERTER.ConvertTCPCOMPortInfo2IPEndpoint(strCOMPort);
            bool blRet = false;

            strErrorMessage = null;
            strReceiveTelegram = null;
            btReceive = null;

            if (strSendTelegram == null)
                strSendTelegram = String.Empty;

            byte[] btSend = BCONVERTER.ConvertString2Bytes(strSendTelegram);

            if (SendReceiveBytes(ipe, btSend, enTCPProtocol.ZALRONORDirect, -1, out btReceive, out strErrorMessage) == true)
                return true;       
            
            if (btReceive == null)
                btReceive = new byte[0];

            if (btReceive.Length == 0)
                strReceiveTelegram = String.Empty;
            else
                strReceiveTelegram = BCONVERTER.ConvertBytes2String(btReceive, Converter.Bytes.BConverterBytes.enEncode.DEFAULT);

            if (String.IsNullOrEmpty(strReceiveTelegram) == false)
                strReceiveTelegram = strReceiveTelegram.Trim();

            return blRet;  
        }
        //--------------------------------------------------------------------------
        public enum enTCPProtocol
        {
            MODBus,
            ZALRONORDirect
        }
        /// <summary>
        /// Collects reply chunks until at least iEstimatedBytes2Read bytes have arrived or a MODBus
        /// exception reply is recognised, and returns the bytes or null with a timeout message.
        /// Chunks are gathered as hex text and converted back to bytes at the end.
        /// </summary>
        private byte[] SendReceiveBytesMODBus(ref NetworkStream stream, ref TcpClient tcpc, Int32 iEstimatedBytes2Read, out string strError)
        {
            StringBuilder sb = new StringBuilder(tcpc.ReceiveBufferSize);
            Int32 iReceivedBytes = 0;
            strError = null;

            while (true)
            {
                //Wait untill data bytes available or timeout expires
                for (Int32 x = 0; x < (stream.ReadTimeout / 10); x++)
                {
                    if (tcpc.Available > 0)
                        break;
                    
                    System.Threading.Thread.Sleep(10);
                }

                // The wait loop checks every 10 ms, so the default 1000 ms read timeout allows 100
                // checks; a timeout below 10 ms means no waiting at all. A silent wait window
                // fails the whole read, even when earlier chunks arrived.
                if (tcpc.Available <= 0)
                {
                    strError = "TCP/IP MODBus Timeout";                    
                    return null;
                }
                
                //All bytes available     
                Byte[] btReceive = new byte[tcpc.Available];
                // Requests exactly the number of bytes reported available, so a pass does not wait
                // for data that has not arrived.
                stream.Read(btReceive, 0, btReceive.Length);
                iReceivedBytes += btReceive.Length;
                sb.Append(BCONVERTER.ConvertBytes2HexString(btReceive, false));

                // Example: for a 9-byte register reply, chunks of 4 and 5 bytes stop the loop
                // after the second chunk; an exception reply stops it at 5 bytes because byte 1
                // has bit 0x80 set.
                if (iReceivedBytes >= iEstimatedBytes2Read || (iReceivedBytes >= 5 && (BCONVERTER.ConvertHexString2Bytes(sb.ToString(), false)[1] & 0x80) != 0))   //or a MODBus exception reply (5 bytes)
                    break;
            }

            if (sb.Length <= 0)
            {
                strError = "TCP/IP MODBus Timeout";
                return null;
            }

            return BCONVERTER.ConvertHexString2Bytes(sb.ToString(), false);
        }
        /// <summary>
        /// Reads a reply that starts with a length header ending in CRLF, then waits until that
        /// much body has arrived; the header is removed and only the body is returned. Lengths are
        /// counted in hex characters, two per byte, because the buffer holds hex text.
        /// </summary>
        private byte[] SendReceiveBytesZALRONORDirect(ref NetworkStream stream, ref TcpClient tcpc, out string strError)
        {
            StringBuilder sb = new StringBuilder(tcpc.ReceiveBufferSize);
            Int32 iNumberOfExpectedBytes = -1;
            strError = null;
            string strHexCRLF = BCONVERTER.ConvertString2HexString(strCRLF);

            while (true)
            {
                //Wait untill data bytes available or timeout expires
                for (Int32 x = 0; x < (stream.ReadTimeout / 10); x++)
                {
                    if (tcpc.Available > 0)
                        break;

                    System.Threading.Thread.Sleep(10);
                }

                if (tcpc.Available <= 0)
                {
                    strError = "TCP/IP ZALRONORDirect Timeout";
                    return null;
                }

                //All bytes available     
                Byte[] btReceive = new byte[tcpc.Available];
                stream.Read(btReceive, 0, btReceive.Length);

                sb.Append(BCONVERTER.ConvertBytes2HexString(btReceive, false));

                if (iNumberOfExpectedBytes < 0)
                {
                    Int32 iCRLFpos = sb.ToString().IndexOf(strHexCRLF);

                    if (iCRLFpos >= 0)
                    {
                        try
                        {
                            // Example: a header whose text is "12" gives 24 hex characters, that
                            // is 12 body bytes. A header that Convert.ToInt32 cannot parse ends
                            // the read with an error.
                            iNumberOfExpectedBytes = (Convert.ToInt32(
                                BCONVERTER.ConvertHexString2String(sb.ToString().Substring(0, iCRLFpos))) * 2);

                            sb = sb.Remove(0, iCRLFpos + strHexCRLF.Length);
                        }
                        catch
                        {
                            strError = "ZALRONOR Direct: Unkown Message Length";
                            return null;
                        }
                    }
                }

                // The header is searched for only until the length is known; after that each later
                // chunk just extends the body until it is long enough.
                if (iNumberOfExpectedBytes >= 0 && sb.Length >= iNumberOfExpectedBytes)
                    break;
            }

            if (sb.Length <= 0)
                return null;


            return BCONVERTER.ConvertHexString2Bytes(sb.ToString(), false);
        }

        /// <summary>
        /// Defaults of one second each, copied onto every new stream in SendReceiveBytes.
        /// </summary>
        private Int32 iReadTimeout = 1000;
        private Int32 iWriteTimeout = 1000;
        
        /// <summary>
        /// Opens a TcpClient to the endpoint, writes the whole request, then reads the reply with
        /// the reader chosen by enProtocol. Failure is signalled either by a non-null
        /// strErrorMessage from the reader or by an exception, whose message, source and stack
        /// trace are combined into strErrorMessage.
        /// </summary>
        private bool SendReceiveBytes(IPEndPoint ipe, byte[] btSend, Enum enProtocol, Int32 iEstimatedBytes2ReadMODBusOnly, out byte[] btReceive, out string strErrorMessage)
        {
            bool blError = false;
            strErrorMessage = null;
            TcpClient tcpc = null;
            NetworkStream stream = null;
            btReceive = null;            
            try
            {
                tcpc = new TcpClient(ipe.Address.ToString(), ipe.Port);
                stream = tcpc.GetStream();

                stream.WriteTimeout = iWriteTimeout;
                stream.Write(btSend, 0, btSend.Length);
                // Set after the write because it only matters for the reply wait loops, which read
                // stream.ReadTimeout.
                stream.ReadTimeout = iReadTimeout;

                switch (Convert.ToInt32(enProtocol))
                {                    
                    case (Int32)enTCPProtocol.MODBus:
                        btReceive = SendReceiveBytesMODBus(ref stream, ref tcpc, iEstimatedBytes2ReadMODBusOnly, out strErrorMessage);
                        break;
                    case (Int32)enTCPProtocol.ZALRONORDirect:
                        btReceive = SendReceiveBytesZALRONORDirect(ref stream, ref tcpc, out strErrorMessage);
                       break;
                    default:
                        strErrorMessage = "TCP/IP Unkown Protokoll";
                        break;
                }

                blError = (strErrorMessage != null);
            }
            catch (Exception err)
            {
                strErrorMessage = err.Message + "\n\r" + err.Source + "\n\r" + err.StackTrace;
                blError = true;//ERROR   
            }
            
            // The stream and the client are closed on both the success and the failure path;
            // exceptions while closing are ignored so they cannot replace the result.
            try
            {
                if (stream != null)                
                    stream.Close();

                if (tcpc != null)                
                    tcpc.Close();                
            }
            catch { }

            return blError;
        }
    }
}
