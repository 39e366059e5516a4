/*
 * Wraps System.IO.Ports.SerialPort to send byte telegrams and read replies. All port, timeout,
 * end-marker and logging options live in one mutable stCOMPortSettings value, and every operation
 * reads it at call time. There are two modes. Send and SendReceive open a port by name, write,
 * optionally read, and close it again within one call through SendReceiveLowLevel, while the
 * ReceiveOnly members keep one port open between calls and read on demand or from the DataReceived
 * event. Both modes read through ReadBytes, which collects bytes as an uppercase hex string, stops
 * on an estimated byte count, an end marker or a timeout, and rebuilds the byte, hex and text
 * results from that string. Methods report failure by returning true with the reason in an out
 * error message, and can log through BLogFile.
 */
using System.IO.Ports;

// ReSharper disable CheckNamespace
namespace Binder.COMPort.LowLevel
// ReSharper restore CheckNamespace
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Text;
    using System.Threading;

    using Binder.CommonStaticConstant;
    using Binder.Converter;
    using Binder.Enums;
    using Binder.LogFile;

    #endregion

    public class BCOMPortLowLevel
    {
        #region vars and const

        public const string strTimeOut = "Timeout";
        /// <summary>
        /// Equals short.MaxValue. Besides being the default estimate, it sets the size of the
        /// buffer ReadBytes allocates on every read, so the default allocates 32767 bytes per call.
        /// </summary>
        public const short iEstimatedBytesToReadDefaultValueMax = 32767;
        /// <summary>
        /// Used as the default for both the write and the read timeout, so with defaults a read
        /// runs in a single slice of 500 ms (see ReadBytes).
        /// </summary>
        public const int i32ReadTimeOutMilliSecDefaultValue = 500;

        /// <summary>
        /// Value-type settings shared by every operation. Property setters change this field in
        /// place, and each open, write and read picks up the current values when it runs, so
        /// changes apply from the next call on.
        /// </summary>
        private stCOMPortSettings stSetting;
        /// <summary>
        /// The port kept open by the ReceiveOnly members, null when none is open. Send and
        /// SendReceive never use it; they open their own port per call.
        /// </summary>
        private SerialPort spReceiveOnly;
        #endregion //vars and const

        #region events

        public delegate void MessageEventDelegate(string strMessage);

        public event MessageEventDelegate EventMessage;

        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null) EventMessage(strMessage);
        }

        public delegate void MessageEventTimeOutDelegate(object ob, int iTimeOutLeftMs);

        /// <summary>
        /// Raised by ReadBytes before each read slice with the budget left after that slice; the
        /// value can be negative, e.g. -500 for the default 500 ms read timeout.
        /// </summary>
        public event MessageEventTimeOutDelegate EventTimeOutLeftMs;

        private void ThrowEventTimeOutLeftMs(object ob, int iTimeOutLeftMs)
        {
            if (EventTimeOutLeftMs != null) EventTimeOutLeftMs(ob, iTimeOutLeftMs);
        }

        /// <summary>
        /// Receives the raw bytes, their uppercase hex form, the text converted from that hex, and
        /// an error message that is null unless the read reported an error.
        /// </summary>
        public delegate void MessageEventBytesReceivedDelegate(byte[] btReceive
            , string strReceiveTelegramHex, string strReceiveTelegram, string strErrorMessage);

        /// <summary>
        /// Event for reveived Bytes
        /// </summary>
        public event MessageEventBytesReceivedDelegate EventBytesReceived;

        // ReSharper disable UnusedParameter.Local
        private void ThrowEventBytesReceived(byte[] btReceive, string strReceiveTelegramHex, string strReceiveTelegram, string strErrorMessage)
        // ReSharper restore UnusedParameter.Local
        {
            // Raised from spReceiveOnly_DataReceived, so handlers run on the secondary thread
            // SerialPort uses for DataReceived, not on the thread that opened the port.
            if (EventBytesReceived != null) EventBytesReceived(btReceive, strReceiveTelegramHex, strReceiveTelegram, strErrorMessage);
        }

        #endregion //events

        #region constructor

        public BCOMPortLowLevel()
        {
            // Every instance starts from the same defaults: 9600 baud, 8 data bits, parity, stop
            // bits and handshake indexes 0, 1 and 0, no end markers, and logging off.
            stSetting = stCreateDefaultSettings;
        }

        #endregion //constructor

        #region settings

        private stCOMPortSettings stCreateDefaultSettings
        {
            get
            {
                // A new struct is built on each get, so instances never share settings. The COM
                // log folder is a COMLog directory under the executable path from
                // BCommonStaticConstant.
                return new stCOMPortSettings
                {
                    iWriteTimeOutMilliSec = i32ReadTimeOutMilliSecDefaultValue,
                    iReadTimeOutMilliSec = i32ReadTimeOutMilliSecDefaultValue,
                    iReadBetweenByteTimeOutMiliSec = 20,
                    blLogErrors = false,
                    //Written part of written COM settings
                    iBaud = 9600,
                    iDataBits = 8,
                    iSystemIOPortsParity = 0,
                    iSystemIOPortsStopBits = 1,
                    blRTSEnable = false,
                    iSystemIOPortsHandshake = 0,
                    blLogCOM = false,
                    strPathLogCOM = BCommonStaticConstant.GetExePath + Path.DirectorySeparatorChar + @"COMLog",
                    strEndOfTelegramMarkerSend_EmptyOrNullForNotUsed = null,
                    strEndOfTelegramMarkerReceive_EmptyOrNullForNotUsed = null,
                    blEndOfTelegramMarkerRemoveFromReceivedTelegram = false,
                    i16EstimatedBytes2Read = iEstimatedBytesToReadDefaultValueMax
                };
            }
        }

        /// <summary>
        /// Log Count in Logging File Queue
        /// </summary>
        public int i32LogCount
        {
            // Counts entries waiting in BLogFile's write queue, read through a static member, so
            // it reflects the shared queue rather than only this port's entries.
            get { return BLogFile.GetWriteQueueCount; }
        }

        /// <summary>
        /// The getter returns a copy because stCOMPortSettings is a struct, so changing a field on
        /// the returned value does not reach this object; assign the whole struct back through the
        /// setter. The setter bypasses the -1 clamping done by the timeout properties.
        /// </summary>
        public stCOMPortSettings GetSetSettings
        {
            get { return stSetting; }
            set { stSetting = value; }
        }

        /// <summary>
        /// Read size estimate used by ReadBytes. The SendReceive overloads with an estimate and
        /// ReadReceivedBytes overwrite it and leave their value in place, and zero makes
        /// SendReceiveLowLevel skip reading.
        /// </summary>
        public short GetSeti16EstimatedBytes2Read
        {
            get { return stSetting.i16EstimatedBytes2Read; }
            set { stSetting.i16EstimatedBytes2Read = value; }
        }

        /// <summary>
        /// Affects only received telegrams: the marker is cut from the hex result before
        /// conversion, see EndOfTelegramMarkerRemove.
        /// </summary>
        public bool GetSetblEndOfTelegramMarkerRemoveFromReceivedTelegram
        {
            get { return stSetting.blEndOfTelegramMarkerRemoveFromReceivedTelegram; }
            set { stSetting.blEndOfTelegramMarkerRemoveFromReceivedTelegram = value; }
        }
        /// <summary>
        /// Null or empty sends telegrams unchanged. Otherwise its bytes are appended to every
        /// telegram sent through SendReceiveLowLevel, but not to ReceiveOnlySendBytes, which calls
        /// SendBytes directly.
        /// </summary>
        public string GetSetEndOfTelegramMarkerSend
        {
            get { return stSetting.strEndOfTelegramMarkerSend_EmptyOrNullForNotUsed; }
            set { stSetting.strEndOfTelegramMarkerSend_EmptyOrNullForNotUsed = value; }
        }
        /// <summary>
        /// Null or empty disables end-marker detection, so reads stop only on the byte count or a
        /// timeout.
        /// </summary>
        public string GetSetEndOfTelegramMarkerReceive
        {
            get { return stSetting.strEndOfTelegramMarkerReceive_EmptyOrNullForNotUsed; }
            set { stSetting.strEndOfTelegramMarkerReceive_EmptyOrNullForNotUsed = value; }
        }
        public bool GetSetblRTSEnable
        {
            get { return stSetting.blRTSEnable; }
            set { stSetting.blRTSEnable = value; }
        }


        /// <summary>
        /// Applied only when a port is opened, so changing it does not affect an already open
        /// receive-only port; the same holds for data bits, parity, stop bits, handshake and RTS.
        /// </summary>
        public int GetSetiBaud
        {
            get { return stSetting.iBaud; }
            set { stSetting.iBaud = value; }
        }
        public int GetSetiDataBits
        {
            get { return stSetting.iDataBits; }
            set { stSetting.iDataBits = value; }
        }

        /// <summary>
        /// Index handed to BEnums.Index2Enum together with Handshake.None when SerialPortOpen
        /// builds the port.
        /// </summary>
        public int GetSetiSystemIOPortsHandshake
        {
            get { return stSetting.iSystemIOPortsHandshake; }
            set { stSetting.iSystemIOPortsHandshake = value; }
        }

        public int GetSetiSystemIOPortsParity
        {
            get { return stSetting.iSystemIOPortsParity; }
            set { stSetting.iSystemIOPortsParity = value; }
        }
        public int GetSetiSystemIOPortsStopBits
        {
            get { return stSetting.iSystemIOPortsStopBits; }
            set { stSetting.iSystemIOPortsStopBits = value; }
        }

        /// <summary>
        /// Root path that COMLog writes into BLogFile's static root setting before each COM log
        /// line.
        /// </summary>
        public string GetSetstrPathLogCOM
        {
            get { return stSetting.strPathLogCOM; }
            set { stSetting.strPathLogCOM = value; }
        }

        public bool LogErrorsInFile
        {
            get { return stSetting.blLogErrors; }
            set { stSetting.blLogErrors = value; }
        }

        public bool LogCOMInFile
        {
            get { return stSetting.blLogCOM; }
            set { stSetting.blLogCOM = value; }
        }

        /// <summary>
        /// Values below -1 are stored as -1, the SerialPort value for no timeout; 0 and above are
        /// kept, so -5 becomes -1 and 0 stays 0.
        /// </summary>
        public int ReadBetweenByteTimeOutMiliSec
        {
            get { return stSetting.iReadBetweenByteTimeOutMiliSec; }
            set
            {
                if (value < -1)
                    stSetting.iReadBetweenByteTimeOutMiliSec = -1;
                else stSetting.iReadBetweenByteTimeOutMiliSec = value;
            }
        }

        /// <summary>
        /// Applied to SerialPort.WriteTimeout on every SendBytes call, with the same clamping; -1
        /// means the write waits without limit.
        /// </summary>
        public int WriteTimeOutMilliSec
        {
            get { return stSetting.iWriteTimeOutMilliSec; }
            set
            {
                if (value < -1)
                    stSetting.iWriteTimeOutMilliSec = -1;
                else stSetting.iWriteTimeOutMilliSec = value;
            }
        }

        /// <summary>
        /// Total read budget that ReadBytes splits into slices of at most 1000 ms; -1 gives one
        /// read without a time limit.
        /// </summary>
        public int ReadTimeOutMilliSec
        {
            get { return stSetting.iReadTimeOutMilliSec; }
            set
            {
                if (value < -1)
                    stSetting.iReadTimeOutMilliSec = -1;
                else stSetting.iReadTimeOutMilliSec = value;
            }
        }

        /// <summary>
        /// Holds every option as plain public fields, so a copy can be edited freely and assigned
        /// back through GetSetSettings; the timeout clamping exists only in the wrapper properties.
        /// </summary>
        public struct stCOMPortSettings
        {
            #region public var

            public int iWriteTimeOutMilliSec;
            public int iReadTimeOutMilliSec;
            /// <summary>
            /// Timeout for each single byte after the first block read, used while waiting for the
            /// rest of a short telegram.
            /// </summary>
            public int iReadBetweenByteTimeOutMiliSec;
            public bool blLogErrors;
            public int iBaud;
            public int iDataBits;
            /// <summary>
            /// Stored as integer indexes rather than enum values; SerialPortOpen converts these
            /// three with BEnums.Index2Enum.
            /// </summary>
            public int iSystemIOPortsParity;
            public int iSystemIOPortsStopBits;
            public bool blRTSEnable;
            public int iSystemIOPortsHandshake;
            public string strEndOfTelegramMarkerSend_EmptyOrNullForNotUsed;
            public string strEndOfTelegramMarkerReceive_EmptyOrNullForNotUsed;
            public bool blEndOfTelegramMarkerRemoveFromReceivedTelegram;
            public bool blLogCOM;
            public string strPathLogCOM;
            /// <summary>
            /// Both the read buffer size and the count at which ReadBytes stops reading; zero makes
            /// SendReceiveLowLevel send without reading.
            /// </summary>
            public short i16EstimatedBytes2Read;

            #endregion //public var
        }

        /// <summary>
        /// SerialPort.GetPortNames 
        /// </summary>
        public static string[] GetCOMPortNames
        {
            get
            {
                string[] straCOMPortNames;
                try
                {
                    // Sorted with the default string comparer, so COM10 comes before COM2. Any
                    // exception or a null result gives the single entry None instead of an empty
                    // array.
                    straCOMPortNames = SerialPort.GetPortNames();
                    if (straCOMPortNames != null)
                    {
                        Array.Sort(straCOMPortNames);
                        return straCOMPortNames;
                    }
                }
                //if no COM-Ports are connected (for example a Laptop) an error is raised
                catch
                {
                }
                return new[] { "None" };
            }
        }
        #endregion //settings

        #region Receive Only Device Port V. 3.0


        /// <summary>
        /// Runs for each DataReceived notification on the receive-only port. It reads with timeout
        /// messages disabled, so a timeout alone produces no error text, and it forwards whatever
        /// was collected, possibly null bytes, to EventBytesReceived; the ReadBytes error flag is
        /// not forwarded.
        /// </summary>
        private void spReceiveOnly_DataReceived(object ob, SerialDataReceivedEventArgs sea)
        {
            bool blError = false;
            string strErrorMessage = null;
            string strTelegramHex = null;
            string strTelegram = null;
            byte[] btTelegram = null;
            blError = ReadBytes(ref spReceiveOnly
                , out btTelegram, out strTelegramHex, out strTelegram, out strErrorMessage, false);

            ThrowEventBytesReceived(btTelegram, strTelegramHex, strTelegram, strErrorMessage);
        }

        /// <summary>
        /// check if Com-Port is open
        /// </summary>
        public bool ReceiveOnlyComPortIsOpen
        {
            // Any exception while checking is reported as closed.
            get
            {
                try
                {
                    if (spReceiveOnly == null) return false;
                    return spReceiveOnly.IsOpen;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Writes on the kept-open port without adding the send end marker. Returns true on
        /// failure, including when no port is open, since the resulting exception is caught inside
        /// SendBytes.
        /// </summary>
        public bool ReceiveOnlySendBytes(byte[] btSend, out string strErrorMessage)
        {
            return SendBytes(ref spReceiveOnly, btSend, out strErrorMessage);
        }

        /// <summary>
        /// Blocks in ReadBytes for up to the read timeout using the currently stored estimate.
        /// Returns the collected bytes, or null when none arrived, no port is open or an exception
        /// escaped.
        /// </summary>
        public byte[] ReceiveOnlyGetBytes
        {
            get
            {
                try
                {
                    if (spReceiveOnly == null) return null;
                    bool blError;
                    string strErrorMessage;
                    string strTelegramHex;
                    string strTelegram;
                    byte[] btTelegram;
                    blError = ReadBytes(ref spReceiveOnly
                        , out btTelegram, out strTelegramHex, out strTelegram, out strErrorMessage, false);
                    return btTelegram;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// return unread Bytes count (Cache + Device
        /// </summary>
        public int ReceiveOnlyGetBytesCount
        {
            // Returns -1 rather than 0 when no port is open or the query fails, so callers can
            // tell a missing port from no data.
            get
            {
                try
                {
                    if (spReceiveOnly == null) return -1;
                    return spReceiveOnly.BytesToRead;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Closes any previous receive-only port first, so only one is held at a time. Returns true
        /// when opening failed, matching the class rule that true means error. The handler is
        /// attached only if the port opened and event-driven reading was requested; otherwise data
        /// is fetched through ReceiveOnlyGetBytes.
        /// </summary>
        public bool ReceiveOnlyCOMPortInit(string strCOMPortName, out string strErrorMessage,
            bool blEventTriggeredReceive)
        {
            strErrorMessage = null;
            if (spReceiveOnly != null) ReceiveOnlyCOMPortClose();

            spReceiveOnly = SerialPortOpen(stSetting, strCOMPortName, out strErrorMessage);

            if (blEventTriggeredReceive && spReceiveOnly != null)
                spReceiveOnly.DataReceived += spReceiveOnly_DataReceived;

            return !String.IsNullOrEmpty(strErrorMessage);
        }

        public void ReceiveOnlyCOMPortClose()
        {
            if (spReceiveOnly == null)
            {
                return;
            }

            // The handler is detached before Close so no further DataReceived call reaches it. If
            // Close or Dispose throws, the exception is swallowed and the field keeps the old
            // port.
            try
            {
                //Set DataReceived Event = NULL
                spReceiveOnly.DataReceived -= spReceiveOnly_DataReceived;
                //close COm-Port
                spReceiveOnly.Close();
                spReceiveOnly.Dispose();
                spReceiveOnly = null;
            }
            catch
            {
            }



        }
        #endregion //Receive Only Device Port V. 3.0

        #region low level methods

        /// <summary>
        /// Send-only. The estimate is set to zero for the call so SendReceiveLowLevel skips the
        /// read entirely, then the configured value is put back. Returns true on error.
        /// </summary>
        public bool Send(string strCOMPortName, byte[] btSend, out string strErrorMessage)
        {
            string strSendTelegram;
            string strSendTelegramHex;
            string strReceiveTelegramHex;
            string strReceiveTelegram;
            byte[] btReceive;
            int i32btReceiveCount;
            short i16EstimatedBytes2Read = stSetting.i16EstimatedBytes2Read;

            stSetting.i16EstimatedBytes2Read = 0;//Set to zero to prevent delay
            bool blErrorRelevant = SendReceiveLowLevel(strCOMPortName, ref btSend, out strSendTelegramHex
                , out strSendTelegram, out btReceive, out i32btReceiveCount, out strReceiveTelegramHex
                , out strReceiveTelegram, out strErrorMessage);
            stSetting.i16EstimatedBytes2Read = i16EstimatedBytes2Read;//restore for later reads
            return blErrorRelevant;
        }

        /// <summary>
        /// Stores the given estimate in the settings before the exchange and does not restore it,
        /// so later calls that rely on the stored value, including receive-only reads, use this
        /// count.
        /// </summary>
        public bool SendReceive(string strCOMPortName, byte[] btSend, short i16EstimatedBytes2Read
            , out byte[] btReceive, out string strErrorMessage)
        {
            string strSendTelegram;
            string strSendTelegramHex;
            string strReceiveTelegramHex;
            string strReceiveTelegram;
            stSetting.i16EstimatedBytes2Read = i16EstimatedBytes2Read;
            int i32btReceiveCount; 
            return SendReceiveLowLevel(strCOMPortName, ref btSend, out strSendTelegramHex
                , out strSendTelegram, out btReceive, out i32btReceiveCount, out strReceiveTelegramHex
                , out strReceiveTelegram, out strErrorMessage);
        }

        /// <summary>
        /// Same exchange as the previous overload, also returning the sent and received hex
        /// strings; the estimate is stored permanently here as well.
        /// </summary>
        public bool SendReceive(string strCOMPortName, byte[] btSend, out string strSendTelegramHex
            , short i16EstimatedBytes2Read, out byte[] btReceive, out string strReceiveTelegramHex
            , out string strErrorMessage)
        {
            string strSendTelegram;
            string strReceiveTelegram;
            stSetting.i16EstimatedBytes2Read = i16EstimatedBytes2Read;
            int i32btReceiveCount; 

            return SendReceiveLowLevel(strCOMPortName, ref btSend, out strSendTelegramHex
                , out strSendTelegram, out btReceive, out i32btReceiveCount, out strReceiveTelegramHex
                , out strReceiveTelegram, out strErrorMessage);
        }
        /// <summary>
        /// Send and optinal receve (only if #stSetting# has been set)
        /// </summary>
        /// <param name="strCOMPortName"></param>
        /// <param name="btSend"></param>
        /// <param name="strSendTelegramHex"></param>
        /// <param name="strSendTelegram"></param>
        /// <param name="btReceive"></param>
        /// <param name="i32btReceiveCount"></param>
        /// <param name="strReceiveTelegramHex"></param>
        /// <param name="strReceiveTelegram"></param>
        /// <param name="strErrorMessage"></param>
        /// <returns></returns>
        public bool SendReceive(string strCOMPortName, ref byte[] btSend, out string strSendTelegramHex
            , out string strSendTelegram, out byte[] btReceive, out int i32btReceiveCount
            , out string strReceiveTelegramHex, out string strReceiveTelegram, 
            out string strErrorMessage)
        {
            // Uses whatever estimate is stored in the settings, which may be the value left by an
            // earlier SendReceive or ReadReceivedBytes call.
            strReceiveTelegram = null;
            bool blErrorRelevant 
                = SendReceiveLowLevel(strCOMPortName, ref btSend, out strSendTelegramHex
                , out strSendTelegram, out btReceive, out i32btReceiveCount, out strReceiveTelegramHex
                , out strReceiveTelegram, out strErrorMessage);
            return blErrorRelevant;
        }
        /// <summary>
        /// Send and optinal receve (only if #stSetting# has been set)
        /// </summary>
        /// <param name="strCOMPortName"></param>
        /// <param name="btSend"></param>
        /// <param name="strSendTelegramHex"></param>
        /// <param name="strSendTelegram"></param>
        /// <param name="i16EstimatedBytes2Read"></param>
        /// <param name="btReceive"></param>
        /// <param name="i32btReceiveCount"></param>
        /// <param name="strReceiveTelegramHex"></param>
        /// <param name="strReceiveTelegram"></param>
        /// <param name="strErrorMessage"></param>
        /// <returns></returns>
        public bool SendReceive(string strCOMPortName, ref byte[] btSend, out string strSendTelegramHex
            , out string strSendTelegram, short i16EstimatedBytes2Read, out byte[] btReceive
            , out int i32btReceiveCount, out string strReceiveTelegramHex, out string strReceiveTelegram, 
            out string strErrorMessage)
        {
            // Stores the caller's estimate permanently, then runs the full exchange returning
            // every form of the sent and received data.
            stSetting.i16EstimatedBytes2Read = i16EstimatedBytes2Read;
            strReceiveTelegram = null;


            bool blErrorRelevant 
                = SendReceiveLowLevel(strCOMPortName, ref btSend, out strSendTelegramHex
                , out strSendTelegram, out btReceive, out i32btReceiveCount, out strReceiveTelegramHex
                , out strReceiveTelegram, out strErrorMessage);
            return blErrorRelevant;
        }

        #endregion //low level methods

        #region low level private method

        /// <summary>
        /// Performs one complete exchange on a freshly opened port: append the send end marker,
        /// open, write, read if the estimate is above zero, then close and dispose. On return the
        /// caller's btSend holds the telegram actually sent, marker included, or null when it was
        /// empty or the write failed. Returns true when the open, write, read or close failed, or
        /// when the read stopped on a timeout.
        /// </summary>
        private bool SendReceiveLowLevel(string strCOMPortName, ref byte[] btSend, out string strSendTelegramHex
            , out string strSendTelegram, out byte[] btReceive, out int i32btReceiveCount
            , out string strReceiveTelegramHex, out string strReceiveTelegram
            , out string strErrorMessage)
        {
            bool blErrorRelevant = false;
            strErrorMessage = null;
            strReceiveTelegramHex = null;
            strReceiveTelegram = null;
            btReceive = null;
            strSendTelegram = String.Empty;
            strSendTelegramHex = String.Empty;
            i32btReceiveCount = 0;
            if (btSend != null)
            {
                btSend = TelegramSendAddEndMarker(btSend
                    , stSetting.strEndOfTelegramMarkerSend_EmptyOrNullForNotUsed
                    , out strErrorMessage);
                // An empty array after appending is treated like no telegram, so only the read
                // part runs.
                if (btSend.Length <= 0)
                    btSend = null;
            }
            SerialPort sp = null;
            try
            {
                // Opening can fail, for instance for an unknown or busy port; the reason is left
                // in strErrorMessage by SerialPortOpen.
                sp = SerialPortOpen(stSetting, strCOMPortName, out strErrorMessage);
                if (sp == null) return true;//actual don´t know but prevents faults
                //Send if send!=null
                if (btSend != null)
                {
                    bool blSendErrorRelevant = SendBytes(ref sp, btSend, out strErrorMessage);
                    if (blSendErrorRelevant)
                    {
                        // On a failed write the read is skipped and the port disposed directly,
                        // and btSend is nulled so the caller sees that nothing was sent.
                        btSend = null;
                        //no read because only Send
                        sp.Dispose();
                        return true;
                    }
                    // The text and hex forms are produced only after a successful write, so they
                    // stay empty strings when nothing was sent.
                    strSendTelegram = BConverter.ConvertBytes2String(btSend);
                    strSendTelegramHex = BConverter.ConvertBytes2HexString(btSend, false);
                }

                //only Send not receive if count ==0
                if (stSetting.i16EstimatedBytes2Read > 0)
                    blErrorRelevant = ReadBytes(ref sp
                        , out btReceive, out strReceiveTelegramHex, out strReceiveTelegram, out strErrorMessage, true);

                // Reading is done with timeout messages enabled, so a reply that ends on a timeout
                // sets the error flag even when bytes came back. The count stays 0 when nothing
                // was read.
                if (btReceive != null) i32btReceiveCount = btReceive.Length;
            }

            catch (Exception ex)
            {
                // An unexpected exception clears the received data but leaves the port to the
                // close block below.
                strErrorMessage = BConverter.ConvertExeption2ErrorString(ex);
                if (stSetting.blLogErrors)
                    new BLogFile().LogEvents(strErrorMessage, ex);
                btReceive = null;
                strReceiveTelegramHex = null;
                blErrorRelevant = true;
            }
            try
            {
                // Runs on both the normal and the exception path, so the port opened here is
                // closed and disposed before returning, except on the failed-write path, which
                // disposed it earlier.
                if (sp != null)
                {
                    //close only if open
                    if (sp.IsOpen) sp.Close();
                    sp.Dispose();
                }
            }
            catch (Exception ex)
            {
                //keep a previous error message
                if (strErrorMessage == null)
                    strErrorMessage = BConverter.ConvertExeption2ErrorString(ex);
                if (stSetting.blLogErrors)
                    new BLogFile().LogEvents(strErrorMessage, ex);

                // A failure while closing also marks the whole call as failed.
                blErrorRelevant = true;
            }
            return blErrorRelevant;
        }

        /// <summary>
        /// Initialize Standard Conditions of Serial port
        /// </summary>
        /// <param name="st"></param>
        /// <param name="strCOMPort"></param>
        /// <param name="strErrorMessage"></param>
        /// <returns></returns>
        private SerialPort SerialPortOpen(stCOMPortSettings st, string strCOMPort,
            out string strErrorMessage)
        {
            #region reset variables

            // Builds and opens a SerialPort from the given settings. Returns null with a formatted
            // error message, logged if error logging is on, on any failure, including a null port
            // name, whose ToUpper call throws inside the try.
            strErrorMessage = null;

            #endregion //reset variables

            #region sp_Create_Init
            try
            {
                #region parity
                // The three indexes are passed to BEnums.Index2Enum with None, One and None as the
                // third argument, then cast to the SerialPort enum types.
                Enum enuParity
                    = BEnums.Index2Enum(typeof(Parity), st.iSystemIOPortsParity, Parity.None);
                Enum enuStopbits
                    = BEnums.Index2Enum(typeof(StopBits), st.iSystemIOPortsStopBits, StopBits.One);
                Enum enuHandshake
                    = BEnums.Index2Enum(typeof(Handshake), st.iSystemIOPortsHandshake, Handshake.None);
                #endregion

                #region Verify User input
                //normalize the port name to COMx
                strCOMPort = strCOMPort.ToUpper().Replace("COM", string.Empty).Trim();
                // Example: " com3 " becomes " COM3 ", then " 3 ", then "3", and finally "COM3"; a
                // plain "3" gives the same result.
                strCOMPort = "COM" + strCOMPort;
                #endregion

                // Baud rate and data bits are passed as stored. Out-of-range values make the
                // constructor or Open throw, which the catch turns into a null result.
                SerialPort sp = new SerialPort(strCOMPort, st.iBaud,
                                               (Parity)(enuParity), st.iDataBits, (StopBits)(enuStopbits));
                #region written part
                sp.RtsEnable = st.blRTSEnable;
                sp.Handshake = (Handshake)(enuHandshake);
                // Handshake and RTS are set before Open. Timeouts are set later by SendBytes and
                // ReadBytes on each call.
                sp.Open();
                #endregion

                return sp;
            }
            catch (Exception ex)
            {
                strErrorMessage = BConverter.ConvertExeption2ErrorString(ex);
                if (stSetting.blLogErrors)
                    new BLogFile().LogEvents(strErrorMessage, ex);
                return null;
            }
            #endregion //sp_Create_Init
        }

        /// <summary>
        /// Add EndMarker when neccssary Checks for Values
        /// </summary>
        /// <param name="btSendOrg"></param>
        /// <param name="strErrorMessage"></param>
        /// <param name="strEndOfTelegramMarker_EmptyOrNullForNotUsed"></param>
        /// <returns>Byte[] with Send telegram + Send end marker</returns>
        private byte[] TelegramSendAddEndMarker(byte[] btSendOrg,
                                                string strEndOfTelegramMarker_EmptyOrNullForNotUsed,
                                                out string strErrorMessage)
        {
            // Returns the same array when no marker is configured. Otherwise it builds a new array
            // with the marker bytes after the telegram, e.g. 3 telegram bytes and a 2-byte marker
            // give 5 bytes. Returns null with an error message if conversion or copying throws.
            strErrorMessage = null;
            if (string.IsNullOrEmpty(strEndOfTelegramMarker_EmptyOrNullForNotUsed))
                return btSendOrg;
            try
            {
                byte[] btEndMarker = BConverter.ConvertString2Bytes(strEndOfTelegramMarker_EmptyOrNullForNotUsed);
                byte[] btReturn = new byte[btSendOrg.Length + btEndMarker.Length];
                Array.Copy(btSendOrg, btReturn, btSendOrg.Length);
                Array.Copy(btEndMarker, 0, btReturn, btSendOrg.Length, btEndMarker.Length);

                return btReturn;
            }
            catch (Exception ex)
            {
                strErrorMessage = BConverter.ConvertExeption2ErrorString(ex);
                if (stSetting.blLogErrors)
                    new BLogFile().LogEvents(BConverter.ConvertExeption2ErrorString(ex), ex);

                return null;
            }

        }

        #region contains Log Routines
        /// <summary>
        /// Log Data to File
        /// </summary>
        /// <param name="strCOMPort">COm-Port Info string</param>
        /// <param name="blSend">true if sending otherwise receive</param>
        /// <param name="strSendReceiveHexString">Hex string to send</param>
        /// <param name="strError">could be null or empty</param>
        private void COMLog(string strCOMPort, bool blSend, string strSendReceiveHexString, string strError)
        {
            // Builds one tab-separated line: this object's ToString(), then Send: or Receive:, the
            // hex data or a fixed note for null, and an optional error.
            StringBuilder sbLine = new StringBuilder();
            sbLine = sbLine.Append(ToString() + "\t");
            if (blSend)
                sbLine = sbLine.Append("Send:");
            else sbLine = sbLine.Append("Receive:");
            if (strSendReceiveHexString == null)
                sbLine = sbLine.Append("Null Pointer String = No Data");
            else sbLine = sbLine.Append(strSendReceiveHexString);

            if (strError != null) sbLine = sbLine.Append("\tError=" + strError);
            BLogFile blCOMLog = new BLogFile();
            // The root path is a static BLogFile setting, so it is set before each line and
            // affects every BLogFile user in the process.
            BLogFile.SetPathRootLogFileFullNullUsesDefault = stSetting.strPathLogCOM;
            blCOMLog.LogEvents(sbLine.ToString());
        }
        #endregion //contains Log Routines

        /// <summary>
        /// Send Bytes
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="btSend"></param>
        /// <param name="strErrorMessage"></param>
        /// <returns></returns>
        public bool SendBytes(ref SerialPort sp, byte[] btSend, out string strErrorMessage)
        {
            #region check input
            // Returns true, meaning error, for null or empty data without writing anything and
            // without an error message.
            strErrorMessage = null;
            if (btSend == null) return true;//was intended
            if (btSend.Length <= 0) return true;//was also intended
            #endregion //check input

            #region write send
            try
            {
                #region 0 log data

                // The logged hex is two uppercase digits per byte with no separator, e.g. bytes
                // 0x01 and 0xAB give 01AB.
                if (stSetting.blLogCOM)
                {
                    StringBuilder sbHelper = new StringBuilder();
                    for (int i = 0; i < btSend.Length; i++)
                        sbHelper = sbHelper.Append(btSend[i].ToString("X2"));
                    string strSend = sbHelper.ToString();
                    COMLog(sp.PortName, true, strSend, null);
                }

                #endregion //0 log data

                #region 1 Write

                #region 1.0 use write time out
                // Set on every call, so a changed WriteTimeOutMilliSec applies even to the
                // kept-open receive-only port.
                sp.WriteTimeout = stSetting.iWriteTimeOutMilliSec;
                #endregion //1.0 use write time out

                #region 1.1 write Bytes

                sp.Write(btSend, 0, btSend.Length);
                #endregion //1.1 write Bytes

                #endregion //1 Write
            }

            catch (Exception ex)
            {
                strErrorMessage = BConverter.ConvertExeption2ErrorString(ex);
                if (stSetting.blLogErrors)
                    new BLogFile().LogEvents(strErrorMessage, ex);

                // Write failures, including a write timeout, return true with the formatted
                // exception text.
                return true;
            }
            return false;
            #endregion //write send
        }

        /// <summary>
        /// RUne in process thread ==> ready for output 
        /// Only intended as helper ==> please use other methods first
        /// reads 1000 Bytes maximum
        /// See ReadReceivedBytes with estimated bytes
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="btReceive"></param>
        /// <param name="strErrorMessage"></param>
        /// <param name="blEnableTimeOutErrorMessage"> false only use timeout of eevery single wait per byte </param>
        /// <returns>true if ERROR RELEVANT if only nothing is available not error</returns>
        public bool ReadReceivedBytes(ref SerialPort sp, out byte[] btReceive, out string strErrorMessage,
                                      bool blEnableTimeOutErrorMessage)
        {
            // Fixes the estimate at 1000 bytes. The private overload stores this value in the
            // settings, so later reads that use the stored estimate also stop at 1000 bytes.
            return ReadReceivedBytes(ref sp, 1000, out btReceive, out strErrorMessage, blEnableTimeOutErrorMessage);
        }

        /// <summary>
        /// Rune in process thread ==> ready for output 
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="i16EstimatedBytes2Read">estimated bytes to read</param>
        /// <param name="btReceive">can be null if no data is available of timeout</param>
        /// <param name="strErrorMessage"></param>
        /// <param name="blEnableTimeOutErrorMessage"></param>
        /// <returns>true if Error release and therefore btTeceive and strErrorMessage relevant</returns>
        private bool ReadReceivedBytes(ref SerialPort sp, short i16EstimatedBytes2Read,
                                       out byte[] btReceive, out string strErrorMessage,
                                       bool blEnableTimeOutErrorMessage)
        {
            #region     DECLARE var

            // Reads once through ReadBytes with timeout messages off and judges the outcome only
            // by whether bytes came back: a null result means error, and the return value of
            // ReadBytes is not used. The timeout message is added only when
            // blEnableTimeOutErrorMessage is true.
            bool blErrorRelevant = false;
            btReceive = null;
            strErrorMessage = null;
            string strReceiveTelegramHex;
            string strReceiveTelegram;
            //Restore the estimated bytes value, it may have been set to 0 before
            stSetting.i16EstimatedBytes2Read = i16EstimatedBytes2Read;

            #endregion  // DECLARE var

            #region     recive bytes

            try
            {
                ReadBytes(ref sp, out btReceive
                    , out strReceiveTelegramHex, out strReceiveTelegram, out strErrorMessage, false);
            }
            catch (Exception ex)
            {
                strErrorMessage = BConverter.ConvertExeption2ErrorString(ex);
                if (stSetting.blLogErrors)
                    new BLogFile().LogEvents(strErrorMessage, ex);
                btReceive = null;
                blErrorRelevant = true;
            }

            #endregion    //Receive bytes

            #region     in case of Timeout Error ERROR Relevant

            // btReceive is null only when nothing at all was collected, since ReadBytes rebuilds
            // it from every byte read, even after an exception.
            if (btReceive == null)
            {
                blErrorRelevant = true;
                if (blEnableTimeOutErrorMessage)
                {
                    strErrorMessage = "Timeout " + sp.PortName;
                    if (stSetting.blLogErrors)
                        new BLogFile().LogEvents("BCOMPortLowLevel().CheckCOMAndReadAvailibleBytes: "
                                             + strErrorMessage);
                }
            }

            #endregion //in case of Timeout Error ERROR Relevant

            return blErrorRelevant;//false if received telegram returned

        }


        /// <summary>
        /// Returns EndMarker in Hex
        /// </summary>
        private string GetEndMarkerStringInHex
        {
            get
            {
                // Null or empty passes through unchanged so callers can test it as "no marker".
                // Otherwise the marker text is converted to hex so it can be compared with the hex
                // of the received bytes.
                if (string.IsNullOrEmpty(stSetting.strEndOfTelegramMarkerReceive_EmptyOrNullForNotUsed))
                    return stSetting.strEndOfTelegramMarkerReceive_EmptyOrNullForNotUsed;
                return BConverter.ConvertString2HexString(stSetting.strEndOfTelegramMarkerReceive_EmptyOrNullForNotUsed);
            }
        }
        /// <summary>
        /// As help for read telgram -->check if EndMarker is detected
        /// </summary>
        /// <param name="sbReadHexString">received HexString</param>
        /// <returns></returns>
        private bool CheckIfEndMarkerDetected(StringBuilder sbReadHexString)
        {
            // Checks whether the received hex ends with the marker's hex. This matches only if
            // BConverter.ConvertString2HexString writes the same two uppercase digits per byte
            // that ReadBytes appends. It is called after every byte in the between-byte loop, and
            // each call copies the whole builder to a string.
            string strEND = GetEndMarkerStringInHex;
            if (string.IsNullOrEmpty(strEND))// IsEmptyOrNULL =no EndMarker in use
                return false;
            if (sbReadHexString == null) return false;
            if (sbReadHexString.Length <= 0) return false;
            if (sbReadHexString.Length < strEND.Length) return false;
            if (sbReadHexString.ToString().EndsWith(strEND))
                return true;
            return false;
        }

        /// <summary>
        /// Cut End Marker if set 
        /// (else)= do not change and return unchanged
        /// </summary>
        /// <param name="strReceiveTelegramHex"></param>
        /// <returns></returns>
        private string EndOfTelegramMarkerRemove(string strReceiveTelegramHex)
        {
            // Works on the hex string and cuts at the last occurrence of the marker, dropping the
            // marker and anything after it; e.g. 41420D0A with marker hex 0D0A gives 4142. A
            // marker found at index 0, or not found, leaves the string unchanged, so a telegram
            // made only of the marker is kept.
            if (!stSetting.blEndOfTelegramMarkerRemoveFromReceivedTelegram)
                return strReceiveTelegramHex;
            string strHexEndOfMarker = GetEndMarkerStringInHex;
            if (string.IsNullOrEmpty(strReceiveTelegramHex)
                || string.IsNullOrEmpty(strHexEndOfMarker))
                return strReceiveTelegramHex;
            if (string.IsNullOrEmpty(strHexEndOfMarker)) return strReceiveTelegramHex;

            int iFind = strReceiveTelegramHex.LastIndexOf(strHexEndOfMarker);
            if (iFind <= 0) return strReceiveTelegramHex;
            return strReceiveTelegramHex.Substring(0, iFind);
        }
        /// <summary>
        /// Read all received Bytes (whitout time out 
        /// There are 3 timeout blocks:
        /// if no timeout with too less byts received : specific BetweenByte TimeOut
        /// if no bytes received in first cycle: read-time out =Max Time out
        /// if no byts recevied in all cycles: return with eements which are part of it
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="btReceive">NULL if nothing was read (blEnableTimeOutErrorMessage==true)</param>
        /// <param name="strReceiveTelegramHex">NULL if nothing was read (blEnableTimeOutErrorMessage==true)</param>
        /// <param name="strReceiveTelegram">NULL if nothing was read (blEnableTimeOutErrorMessage==true)</param>
        /// <param name="strErrorMessage">NULL if no error message is available</param>
        /// <param name="blEnableTimeOutErrorMessage"></param>
        /// <returns></returns>
        private bool ReadBytes(ref SerialPort sp, out byte[] btReceive,
            out string strReceiveTelegramHex, out string strReceiveTelegram, out string strErrorMessage,
            bool blEnableTimeOutErrorMessage)
        {
            #region Initjalize vars

            // Accumulates every byte read as uppercase hex in sbReadHelp. The read budget is spent
            // in slices of at most 1000 ms, and a slice repeats only when a TimeoutException
            // occurs while budget is left. After the loop the hex is trimmed of the end marker if
            // requested, and the text and byte results are rebuilt from it, so bytes collected
            // before a timeout or exception are still returned. Returns true after an unexpected
            // exception, or when blEnableTimeOutErrorMessage is set and the last slice timed out.
            bool blErrorRelevant = false;
            strErrorMessage = null;
            strReceiveTelegram = null;
            strReceiveTelegramHex = null;
            short i16EstimatedBytes2Read_Help //Maximium runs
                = stSetting.i16EstimatedBytes2Read;
            // Allocated on every call in the estimated size, which is also the most one block read
            // can return.
            byte[] btReceiveHelper = new byte[i16EstimatedBytes2Read_Help];
            StringBuilder sbReadHelp = new StringBuilder();
            btReceive = null;
            //first read with default read time out
            int iReadTimeOutHelper = stSetting.iReadTimeOutMilliSec;
            #endregion

            #region Read Loop
            #region Read Loop Block
            do
            {
                // Budget trace with a 2500 ms read timeout: the slices are 1000, 1000 and 500 ms,
                // leaving 1500, 500 and -500. A timeout in either of the first two slices loops
                // again; one in the last ends the read. With the default 500 ms there is a single
                // slice.
                try
                {
                    #region 1 Check Read Time Out (always query before reading)

                    //1.1 query remaining time
                    if (iReadTimeOutHelper < 1000)
                        sp.ReadTimeout = iReadTimeOutHelper;
                    else
                        sp.ReadTimeout = 1000;
                    //1.2 decrease left time
                    iReadTimeOutHelper -= 1000;
                    //throw left Time out of the Port
                    ThrowEventTimeOutLeftMs(this, iReadTimeOutHelper);
                    #endregion// 1 Check Read Time Out (always query before reading)

                    #region 2 read raw data by array

                    // Read returns as soon as at least one byte is available, so it may return far
                    // fewer bytes than the estimate; it throws TimeoutException only if nothing
                    // arrives within this slice.
                    int i32GetReceiveBytesArray = sp.Read(btReceiveHelper, 0, btReceiveHelper.Length);
                    for (int i = 0; i < i32GetReceiveBytesArray; i++)
                        sbReadHelp = sbReadHelp.Append(btReceiveHelper[i].ToString("X2"));

                    #endregion //2 read raw data by array

                    #region 3 read remaining data with Byte Timeout

                    //check if data is received until timeout
                    //if yes everthing is fine else wait second round for remaining bytes
                    if (i32GetReceiveBytesArray < i16EstimatedBytes2Read_Help && //not all bytes red
                        !CheckIfEndMarkerDetected(sbReadHelp))//no end marker detected
                    {
                        //set BetweenBye Timeout
                        sp.ReadTimeout = stSetting.iReadBetweenByteTimeOutMiliSec;

                        // Each ReadByte waits at most the between-byte timeout. The loop ends on
                        // the estimated count or the end marker, so a telegram shorter than the
                        // estimate with no marker ends through a TimeoutException into the handler
                        // below, or blocks indefinitely when that timeout is -1. Example: an
                        // estimate of 10 and a first block of 4 bytes leaves up to 6 single-byte
                        // reads.
                        do
                        {
                            sbReadHelp = sbReadHelp.Append(((byte)sp.ReadByte()).ToString("X2"));

                            i32GetReceiveBytesArray++;
                        } while (i32GetReceiveBytesArray < i16EstimatedBytes2Read_Help && //not all bytes red
                                 !CheckIfEndMarkerDetected(sbReadHelp));//End Marker detected (if in use)
                    }

                    #endregion//3 read remaining data with Byte Timeout
                }

                #region 4 catch Exceptions

                catch (TimeoutException ex)//catch time out
                {
                    #region 4.0 Read Timout
                    //valid values may be available although the read timed out,
                    //the timeout error is raised by the caller, not here
                    #region 4.0.1 Read loop
                    if (iReadTimeOutHelper > 0)//still time out budget left?
                        continue; //Read again
                    #endregion //4.0.1 Read loop

                    #region 4.0.2 Error if enabled
                    // With the budget gone, the timeout becomes an error only if the caller asked
                    // for it. The outputs nulled here are rebuilt from sbReadHelp after the loop,
                    // so collected bytes still reach the caller together with the error flag.
                    if (blEnableTimeOutErrorMessage)
                    {
                        strErrorMessage = BConverter.ConvertExeption2ErrorString(ex);
                        if (stSetting.blLogErrors)
                            new BLogFile().LogEvents(strErrorMessage, ex);
                        strReceiveTelegramHex = null;
                        btReceive = null;
                        blErrorRelevant = true;
                    }
                    #endregion //4.0.2 Error if enabled
                    #endregion 4.0 Read Timout
                }
                    
                catch (Exception ex)
                {
                    // As with timeouts, these cleared outputs are recomputed after the loop from
                    // whatever was read before the exception.
                    strReceiveTelegramHex = null;
                    strReceiveTelegram = null;
                    btReceive = null;
                    #region 4.2 Default Error Event
                    strErrorMessage = BConverter.ConvertExeption2ErrorString(ex);
                    if (stSetting.blLogErrors)
                        new BLogFile().LogEvents(strErrorMessage, ex);
                    blErrorRelevant = true;
                    #endregion //4.2 Default Error Event
                }

                #endregion //4 catch Exceptions

                // Reached only when no TimeoutException with budget left occurred, since continue
                // jumps straight to the loop condition. This ends the loop after a completed read
                // or after any other exception.
                iReadTimeOutHelper = 0;//Trigger early Abort after loop
            } while (iReadTimeOutHelper > 0);
            #endregion //Read Loop Block
            #endregion

            #region Returns

            // Empty when nothing was read, which leaves btReceive null below.
            strReceiveTelegramHex = sbReadHelp.ToString();

            strReceiveTelegramHex = //return with all read elements (even after read-time-out
                EndOfTelegramMarkerRemove(strReceiveTelegramHex);//special Feature --> clean with Remove End Marker if set

            // Called even for an empty hex string; only the byte conversion is guarded against
            // empty input.
            strReceiveTelegram = BConverter.ConvertHexString2String(strReceiveTelegramHex);
            if (!string.IsNullOrEmpty(strReceiveTelegramHex))
                btReceive = BConverter.ConvertHexString2Bytes(strReceiveTelegramHex, false);
            // Logged after marker removal, so when removal is on the COM log shows the telegram
            // without its end marker.
            if (stSetting.blLogCOM) COMLog(sp.PortName, false, strReceiveTelegramHex, strErrorMessage);

            //no read error (receive byts only in the case)
            if (!blErrorRelevant) strErrorMessage = null;
            #endregion //Returns

            // True means an error worth reporting. A timeout with messages disabled returns false
            // even when nothing was read.
            return blErrorRelevant;
        }
        #endregion //low level private method
    }
}
// ReSharper restore CheckNamespace
