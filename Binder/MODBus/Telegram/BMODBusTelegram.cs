/*
 * Builds MODBus frames in the serial layout (slave address, function code, data, CRC-16) for
 * reading registers or coils and for writing one or several words, then sends them over a serial
 * port or a TCP connection chosen by the prefix of the port string. Read and Write share one flow.
 * A builder fills a BMODBus.stMODBus record with the request bytes, the frame size and the
 * expected reply length, and CRC16Get fills the last two bytes. The transport returns the raw
 * reply, which is checked for its CRC and for a MODBus exception before Read decodes the payload
 * into a hex string. Failures detected here are reported through strErrorMessage on the returned
 * record.
 */
using System;
using System.Text;
using BConvertBytes = Binder.Converter.Bytes;

namespace Binder.MODBus.Telegram
{
    public class BMODBusTelegram
    {
        //EVENT Message-------------------------------------------------------
        public delegate void MessageEventDelegate(string strMessage);
        /// <summary>
        /// Static, so one subscription receives messages from every instance; ThrowEventMessage
        /// raises it only when at least one handler is attached, otherwise the message is dropped.
        /// </summary>
        public static event MessageEventDelegate EventMessage;
        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        //--------------------------------------------------------------------        
        /// <summary>
        /// Reads a value over MOD Bus via COM port or TCP/IP.
        /// </summary>
        /// <param name="strCOMPortName">
        /// Comport: COM1, IP: IP:203.0.113.36:12652
        /// </param>
        public BMODBus.stMODBus Read(string strCOMPortName, Enum enTypeTelegram, Enum enTypeValue, byte btSlaveAddress, ushort usModBusAddress, ushort usCount)
        {
            // For an unknown telegram type the builder leaves btSend null and sets
            // strErrorMessage, so this error check must come before CRC16Get, which indexes into
            // the array.
            BMODBus.stMODBus si = ReadTelegramBuild(enTypeTelegram, enTypeValue, btSlaveAddress,usModBusAddress, usCount);            

            if (si.strErrorMessage != null)
                return si;

            // btSend was allocated with two trailing zero bytes; CRC16Get overwrites them with the
            // checksum of everything before them.
            CRC16Get(ref si.btSend);

            // Only names starting with "COM" (serial) or "IP:" (TCP) are accepted; StartsWith here
            // is case-sensitive, so "com1" is rejected.
            if (strCOMPortName.StartsWith(strCOM[(Int32)enCOM.COMPort]) == false
                && strCOMPortName.StartsWith(strCOM[(Int32)enCOM.IP]) == false)
            {
                si.strErrorMessage = "Unkown communication interface";
                    return si;
            }


            //------------------------------
            //COM Class instance-------
            //------------------------------
            if (strCOMPortName.StartsWith(strCOM[(Int32)enCOM.COMPort]) == true)
            {
                COMPort.LowLevel.BCOMPortLowLevel cls = new Binder.COMPort.LowLevel.BCOMPortLowLevel();
                // BTCPIPTCPLowLevel.MODBusSendReceive returns true on failure, and the serial call
                // is tested the same way: a true result ends Read with the record as it stands,
                // carrying the transport's error text.
                if (cls.SendReceive(
                                        strCOMPortName,
                                        si.btSend,                                        
			                            out si.strSendTelegramHex, 
                                        (short)si.iEstimatedBytes2Read,
			                            out si.btReceive,
                                        out si.strReceiveTelegramHex,
                                        out si.strErrorMessage
                                       ) == true)
                    return si;                
            }
            if (strCOMPortName.StartsWith(strCOM[(Int32)enCOM.IP]) == true)
            {
                // The "IP:" string is turned into an IPEndPoint; the estimated reply length lets
                // the TCP reader stop as soon as the whole answer has arrived.
                Binder.TCPIP.TCPLowLevel.BTCPIPTCPLowLevel cls = new Binder.TCPIP.TCPLowLevel.BTCPIPTCPLowLevel();

                if (cls.MODBusSendReceive(
                                            Converter.BConverter.ConvertTCPCOMPortInfo2IPEndpoint(strCOMPortName),
                                            si.btSend,                                                                   
                                            out si.strSendTelegramHex,
			                                si.iEstimatedBytes2Read,
                                            out si.btReceive,
                                            out si.strReceiveTelegramHex,
                                            out si.strErrorMessage
                                         ) == true)
                    return si;
            }

            //CRC Check is part of class//
            if (CRC16CheckOK(si.btReceive) == false)
            {
                // Reached only after a successful exchange; CRC16CheckOK recomputes the checksum
                // over all but the last two received bytes and compares both bytes.
                si.strErrorMessage = "MOD Bus Read: CRC check failed.";
                return si;
            }

            //MOD Bus Error Telegramm
            if (CheckMODBusErrorCodes(si.btReceive, ref si.strErrorMessage) == true)
                return si;

            // CheckMODBusErrorCodes has already ended the call for an exception reply.
            // ReadValue2String returns true on failure with strErrorMessage set, but both outcomes
            // return the same record, so callers must inspect strErrorMessage and strValueHex.
            if (ReadValue2String(ref si) == true)
                return si;

            return si;
        }
        /// <summary>
        /// Extracts the payload of a read reply and renders it as upper-case hex in si.strValueHex,
        /// in a byte order chosen by the value type; returns true on failure with
        /// si.strErrorMessage set, false on success.
        /// </summary>
        private bool ReadValue2String(ref BMODBus.stMODBus si)
        {
            // Payload length is the reply length minus the frame bytes, which are 5 for every
            // read: slave address, function, byte count and two CRC bytes. Example: reading 2
            // words with function 3 gives a 9-byte reply and a 4-byte payload.
            byte[] data_bytesValue = new byte[si.btReceive.Length - si.btTelegramReadFrameBytes];

            switch (Convert.ToInt32(si.enTelegramType))
            {
                case (Int32)BMODBusTelegram.enTelegramType.ReadNBits:
                case (Int32)BMODBusTelegram.enTelegramType.ReadNWords03:
                case (Int32)BMODBusTelegram.enTelegramType.ReadNWords04:
                    // Copying from offset 3 for the payload length stops just before the two CRC
                    // bytes.
                    Array.Copy(si.btReceive, 3, data_bytesValue, 0, data_bytesValue.Length); //skip Slave Add, Func, Number of bytes
                    break;
                default:
                    si.strErrorMessage = "Value convert to string failed: Unkown Telegram Type";
                    return true;
            }

            switch (Convert.ToInt32(si.enValueTyp))
            {
                // Every payload byte is emitted in received order, two hex digits each; trailing
                // zero bytes are kept.
                case (Int32)Value.enValueTyp.ASCIZ:
                {
                    StringBuilder sb = new StringBuilder();
                    for (Int32 x = 0; x < data_bytesValue.Length; x++)
                        sb = sb.Append(data_bytesValue[x].ToString("X2"));

                    si.strValueHex = sb.ToString();
                };break;
                case (Int32)Value.enValueTyp.CHAR:
                    case (Int32)Value.enValueTyp.SEQBYTE:
                {
                    // Only the second payload byte is used, the low byte of the first big-endian
                    // register; for example payload 00 41 yields "41".
                    if (data_bytesValue.Length < 2)                    
                        goto ValueByteNumberFailed;                    
                        si.strValueHex = data_bytesValue[1].ToString("X2");
            
                    };break;
                case (Int32)Value.enValueTyp.SEQWORD:
                    case (Int32)Value.enValueTyp.INT16:
                    case (Int32)Value.enValueTyp.DATEYEARMONTHSEC:
                    case (Int32)Value.enValueTyp.WEEKDAYDATETYP:
                    case (Int32)Value.enValueTyp.TIMEDATETYP:
                    {
                        // The first register is emitted as received, high byte first: payload 12
                        // 34 yields "1234"; any bytes after the first two are ignored.
                        if (data_bytesValue.Length < 2)
                            goto ValueByteNumberFailed;
                        si.strValueHex = data_bytesValue[0].ToString("X2") + data_bytesValue[1].ToString("X2");
                    };break;
                case (Int32)Value.enValueTyp.INT32IEEE:
                    case (Int32)Value.enValueTyp.INT32:
                    case (Int32)Value.enValueTyp.INT32TACHO:
                    case (Int32)Value.enValueTyp.TIME:
                { 
                    // The first two registers are emitted in received order: 12 34 56 78 yields
                    // "12345678".
                    if (data_bytesValue.Length < 4)                    
                        goto ValueByteNumberFailed;                    
                    si.strValueHex = 
                        data_bytesValue[0].ToString("X2") + 
                        data_bytesValue[1].ToString("X2") + 
                        data_bytesValue[2].ToString("X2") + 
                        data_bytesValue[3].ToString("X2");    
                };break;
	            case (Int32)Value.enValueTyp.INT:
                    {
                        // Unlike the types above, the bytes inside each register are swapped: 12
                        // 34 56 78 yields "34127856", so the text reads low byte first within each
                        // word.
                        if (data_bytesValue.Length < 4)
                            goto ValueByteNumberFailed;
                        si.strValueHex =
                              data_bytesValue[1].ToString("X2") + data_bytesValue[0].ToString("X2")
                            + data_bytesValue[3].ToString("X2") + data_bytesValue[2].ToString("X2");
                    }; break;
                default:
                    si.strErrorMessage = "Value convert to string failed: MOD Bus Error: Unkown Value Type";
                    return true;
            }                
                
            data_bytesValue = null;
            return false;

            // Shared exit for every value type whose payload is shorter than the bytes it needs.
            ValueByteNumberFailed:
            si.strErrorMessage = "Value convert to string failed: Incorrect Byte Numbers received";
            return true;            
        }
        /// <summary>
        /// Fills a fresh record with the value and telegram types and an 8-byte request: slave
        /// address, function code, start address and count (each high byte first), and two zero
        /// bytes left for the CRC. iEstimatedBytes2Read is the full reply size the transport waits
        /// for. An unsupported telegram type leaves btSend null and sets strErrorMessage.
        /// </summary>
        private BMODBus.stMODBus ReadTelegramBuild(Enum enTypeTelegram, Enum enTypeValue, byte btSlaveAddress, ushort usModBusAddress, ushort usCount)
        {
            BMODBus.stMODBus si = new BMODBus.stMODBus();                     

            si.enValueTyp = enTypeValue;
            si.enTelegramType = enTypeTelegram;            

            switch (Convert.ToInt32(enTypeTelegram))
            {              
                case (Int32)BMODBusTelegram.enTelegramType.ReadNWords03:
                    si.btTelegramReadFrameBytes = 5;
                    // Each register brings two data bytes: reading 10 words expects 5 + 20 = 25
                    // bytes.
                    si.iEstimatedBytes2Read = si.btTelegramReadFrameBytes + 2 * usCount;

                    byte[] btSend03 = new byte[8];
                    btSend03[0] = btSlaveAddress;
                    btSend03[1] = 3; //read
                    // On a little-endian host BitConverter.GetBytes puts the low byte at index 0,
                    // so taking index 1 first sends the address high byte first, the order MODBus
                    // expects.
                    btSend03[2] = BitConverter.GetBytes(usModBusAddress)[1];
                    btSend03[3] = BitConverter.GetBytes(usModBusAddress)[0];
                    btSend03[4] = BitConverter.GetBytes(usCount)[1];
                    btSend03[5] = BitConverter.GetBytes(usCount)[0];

                    si.btSend = btSend03;
                    break;
                case (Int32)BMODBusTelegram.enTelegramType.ReadNWords04:
                    si.btTelegramReadFrameBytes = 5;
                    si.iEstimatedBytes2Read = si.btTelegramReadFrameBytes + 2 * usCount;

                    byte[] btSend04 = new byte[8];
                    btSend04[0] = btSlaveAddress;
                    btSend04[1] = 4; //read
                    btSend04[2] = BitConverter.GetBytes(usModBusAddress)[1];
                    btSend04[3] = BitConverter.GetBytes(usModBusAddress)[0];
                    btSend04[4] = BitConverter.GetBytes(usCount)[1];
                    btSend04[5] = BitConverter.GetBytes(usCount)[0];

                    si.btSend = btSend04;

                break;
                case (Int32)BMODBusTelegram.enTelegramType.ReadNBits:
                    si.btTelegramReadFrameBytes = 5;
                    // Coils are packed eight per byte and rounded up: 10 bits need 2 data bytes,
                    // giving 7 expected bytes.
                    si.iEstimatedBytes2Read = si.btTelegramReadFrameBytes + (Int32)Math.Ceiling(usCount / 8f);

                    byte[] btSend01 = new byte[8];
                    btSend01[0] = btSlaveAddress;
                    btSend01[1] = 1; //read
                    btSend01[2] = BitConverter.GetBytes(usModBusAddress)[1];
                    btSend01[3] = BitConverter.GetBytes(usModBusAddress)[0];
                    btSend01[4] = BitConverter.GetBytes(usCount)[1];
                    btSend01[5] = BitConverter.GetBytes(usCount)[0];

                    si.btSend = btSend01;
                 break;
                default:
                    si.strErrorMessage = "Unkown MODBus telegram type";
                 break;
            }
            return si;
        }
        /// <summary>
        /// Uses the same send path as Read, with WriteTelegramBuild, but returns after the CRC and
        /// exception checks without decoding anything. Success is therefore a null strErrorMessage,
        /// and strValueHex holds the hex of the value bytes that were sent.
        /// </summary>
        public BMODBus.stMODBus Write(string strCOMPortName, Enum enTypeTelegram, Enum enTypeValue, byte btSlaveAddress, ushort usModBusAddress, byte[] btValue)
        {
            BMODBus.stMODBus si = WriteTelegramBuild(enTypeTelegram, enTypeValue, btSlaveAddress, usModBusAddress, btValue);

            if (si.strErrorMessage != null)
                return si;

            CRC16Get(ref si.btSend);

            if (strCOMPortName.StartsWith(strCOM[(Int32)enCOM.COMPort]) == false
                && strCOMPortName.StartsWith(strCOM[(Int32)enCOM.IP]) == false)
            {
                si.strErrorMessage = "Unkown communication interface";
                return si;
            }


            //------------------------------
            //COM Class instance-------
            //------------------------------

            if (strCOMPortName.StartsWith(strCOM[(Int32)enCOM.COMPort]) == true)
            {
                COMPort.LowLevel.BCOMPortLowLevel cls = new Binder.COMPort.LowLevel.BCOMPortLowLevel();
                if (cls.SendReceive(
                                        strCOMPortName,
                                        si.btSend,
                                        out si.strSendTelegramHex,
                                        (short)si.iEstimatedBytes2Read,
                                        out si.btReceive,
                                        out si.strReceiveTelegramHex,
                                        out si.strErrorMessage
                                       ) == true)
                    return si;
            }
            if (strCOMPortName.StartsWith(strCOM[(Int32)enCOM.IP]) == true)
            {
                Binder.TCPIP.TCPLowLevel.BTCPIPTCPLowLevel cls = new Binder.TCPIP.TCPLowLevel.BTCPIPTCPLowLevel();

                if (cls.MODBusSendReceive(
                                            Converter.BConverter.ConvertTCPCOMPortInfo2IPEndpoint(strCOMPortName),
                                            si.btSend,
                                            out si.strSendTelegramHex,
                                            si.iEstimatedBytes2Read,
                                            out si.btReceive,
                                            out si.strReceiveTelegramHex,
                                            out si.strErrorMessage
                                         ) == true)
                    return si;
            }

            //CRC Check is part of class//
            if (CRC16CheckOK(si.btReceive) == false)
            {
                si.strErrorMessage = "MOD Bus Write: CRC check failed.";
                return si;
            }
            //MOD Bus Error Telegramm
            if (CheckMODBusErrorCodes(si.btReceive, ref si.strErrorMessage) == true)
                return si;

            return si;
        }

        /// <summary>
        /// Validates the value bytes and builds a write request with room for the CRC; only
        /// WriteNWords and WriteOneWord are built, other types set strErrorMessage. The 254-byte
        /// limit keeps the byte count in byte 6 within one byte after padding to whole words.
        /// </summary>
        private BMODBus.stMODBus WriteTelegramBuild(Enum enTypeTelegram, Enum enTypeValue, byte btSlaveAddress, ushort usModBusAddress, byte[] btValue)
        {
            BMODBus.stMODBus si = new BMODBus.stMODBus();

            si.enTelegramType = enTypeTelegram;
            si.enValueTyp = enTypeValue;

            if (btValue == null)
            {
                si.strErrorMessage = "MOD Bus Write Value: Value is Null";
                return si;
            }
            if (btValue.Length == 0)
            {
                si.strErrorMessage = "MOD Bus Write Value: Value is Empty";
                return si;
            }
            if (btValue.Length > 254)                                           // the byte count of the words must fit into one byte
            {
                si.strErrorMessage = "Strings with more than 254 characters can not be written over MOD Bus";
                return si;
            }

            // Starts empty so the builders can append the hex of each value byte.
            si.strValueHex = "";

            switch (Convert.ToInt16(enTypeTelegram))
            {
                case (int)enTelegramType.WriteNWords:

                    // Nine frame bytes: slave, function, address (2), register count (2), byte
                    // count and CRC (2). The reply to this function is 8 bytes, echoing address
                    // and count followed by the CRC.
                    si.btTelegramReadFrameBytes = 9;
                    si.iEstimatedBytes2Read = 8;

                    // An odd byte count is padded with a zero byte to fill the last register. For
                    // example, 3 bytes give 2 registers, the array is resized to 4, byte 6 becomes
                    // 4 and the telegram has 9 + 4 = 13 bytes. The pad byte also appears in
                    // strValueHex.
                    ushort usElements = (ushort)Math.Ceiling(btValue.Length / 2f);
                    if ((byte)(btValue.Length) < (usElements * 2))
                        Array.Resize(ref btValue, usElements * 2); 


                    si.btSend = new byte[si.btTelegramReadFrameBytes + btValue.Length];
                    si.btSend[0] = btSlaveAddress;
                    si.btSend[1] = Convert.ToByte(enTelegramType.WriteNWords);
                    si.btSend[2] = BitConverter.GetBytes(usModBusAddress)[1];
                    si.btSend[3] = BitConverter.GetBytes(usModBusAddress)[0];
                    si.btSend[4] = BitConverter.GetBytes(usElements)[1];
                    si.btSend[5] = BitConverter.GetBytes(usElements)[0];
                    si.btSend[6] = Convert.ToByte(usElements * 2);
                    for (Int32 x = 0; x < btValue.Length; x++)
                    {
                        // Value bytes are copied unchanged from offset 7; no byte-order conversion
                        // is applied.
                        si.btSend[x + 7] = btValue[x];
                        si.strValueHex = si.strValueHex + btValue[x].ToString("X2");
                    }

                    break;
                case (int)enTelegramType.WriteOneWord:
                    // Six frame bytes: slave, function, address (2) and CRC (2), with the value
                    // bytes filling the rest. A 2-byte value gives the usual 8-byte telegram with
                    // data at offsets 4 and 5, and an 8-byte echo reply is expected.
                    si.btTelegramReadFrameBytes = 6;
                    si.iEstimatedBytes2Read = 8;

                    si.btSend = new byte[si.btTelegramReadFrameBytes + btValue.Length];
                    si.btSend[0] = btSlaveAddress;
                    si.btSend[1] = Convert.ToByte(enTelegramType.WriteOneWord);
                    si.btSend[2] = BitConverter.GetBytes(usModBusAddress)[1];
                    si.btSend[3] = BitConverter.GetBytes(usModBusAddress)[0];
                    for (Int32 x = 0; x < btValue.Length; x++)
                    {
                        si.btSend[x + 4] = btValue[x];
                        si.strValueHex = si.strValueHex + btValue[x].ToString("X2");
                    }

                    break;
                default:
                    si.strErrorMessage = "Unkown MODBus Write Telegram Type";
                    return si;
            }
            return si;
        }        

        /// <summary>
        /// Returns true and fills strErrorMessage only for an exception reply, where bit 0x80 of
        /// the function code is set and byte 2 holds the exception code; for example 01 83 02 gives
        /// "MOD Bus Error Code: 2 Invalid Parameter Address". A normal reply leaves strErrorMessage
        /// untouched.
        /// </summary>
        private bool CheckMODBusErrorCodes(byte[] btReceive, ref string strErrorMessage)
        {
            if ((btReceive[1] & 0x80) == 0)
                return false;

            strErrorMessage = "MOD Bus Error Code: " + btReceive[2].ToString("D1") + " ";

            switch (btReceive[2])
            {
                case (int)enMODBusErrors.InvalidFunction:
                    strErrorMessage = strErrorMessage + "Invalid Function";
                    break;
                case (int)enMODBusErrors.InvalidParameterAddress:
                    strErrorMessage = strErrorMessage + "Invalid Parameter Address";
                    break;
                case (int)enMODBusErrors.SlaveNotReady:
                    strErrorMessage = strErrorMessage + "Slave Not Ready";
                    break;
                case (int)enMODBusErrors.ParameterValueOutsideRangeOfValues:
                    strErrorMessage = strErrorMessage + "Parameter Value Outside Range Of Values";
                    break;
                case (int)enMODBusErrors.WriteAccessToParameterDenied:
                    strErrorMessage = strErrorMessage + "Write Access To Parameter Denied";
                    break;
                default:
                    strErrorMessage = strErrorMessage + "Unkown Error Code";
                    break;
            }

            return true;
        }        
        
        /// <summary>
        /// Computes the MODBus CRC-16 (start value 0xFFFF, reflected polynomial 0xA001) over every
        /// byte except the last two. It writes the result into those two bytes, low byte first on a
        /// little-endian host, as MODBus transmits it. The array must hold at least two bytes, and
        /// the bytes before the final pair are not changed.
        /// </summary>
        public void CRC16Get(ref byte[] btTelegrammInclCRCBytes)
        {
            UInt16 u16CRC16 = 0xFFFF;//0xFFFF

            for (Int32 i = 0; i < (btTelegrammInclCRCBytes.Length - 2); i++)
            {
                u16CRC16 ^= btTelegrammInclCRCBytes[i];
                for (Int32 j = 0; j < 8; j++)
                {
                    bool blShift = Convert.ToBoolean(u16CRC16 & 1);
                    u16CRC16 >>= 1;
                    if (blShift == true) u16CRC16 ^= 0xA001;
                }
            }
            //CRC = [BYTE 1][BYTE 2]
            btTelegrammInclCRCBytes[btTelegrammInclCRCBytes.Length - 2] = BitConverter.GetBytes(u16CRC16)[0];
            btTelegrammInclCRCBytes[btTelegrammInclCRCBytes.Length - 1] = BitConverter.GetBytes(u16CRC16)[1];
        }
        /// <summary>
        /// Copies all but the final two bytes into a scratch array of the same length and lets
        /// CRC16Get fill its last two bytes. Returns true only when both of them match the received
        /// CRC; the input array is not modified.
        /// </summary>
        public bool CRC16CheckOK(byte[] btTelegramm)
        {
            bool blReturn = false;

            byte[] btTelegrammInclCRCBytes = new byte[btTelegramm.Length];

            Array.Copy(btTelegramm, btTelegrammInclCRCBytes, btTelegramm.Length - 2);            
            
            CRC16Get(ref btTelegrammInclCRCBytes); //pass by reference

            if (btTelegrammInclCRCBytes[btTelegramm.Length - 2] == btTelegramm[btTelegramm.Length - 2]
                && btTelegrammInclCRCBytes[btTelegramm.Length - 1] == btTelegramm[btTelegramm.Length - 1])                
                blReturn = true;

            btTelegrammInclCRCBytes = null;
            return blReturn;
        }
        /// <summary>
        /// Indexed by enCOM, so the order of these prefixes must match the order of the enum
        /// members.
        /// </summary>
        private readonly string[] strCOM = new string[] { "COM", "IP:" };
        private enum enCOM
        {
            COMPort,
            IP
        }
        /// <summary>
        /// Values are the MODBus exception codes read from byte 2 of an exception reply.
        /// </summary>
        private enum enMODBusErrors
        {
            InvalidFunction = 0x01,
            InvalidParameterAddress = 0x02,
            ParameterValueOutsideRangeOfValues = 0x03,
            SlaveNotReady = 0x04,
            WriteAccessToParameterDenied = 0x08
        }

        /// <summary>
        /// Values equal the MODBus function codes, so WriteTelegramBuild writes them straight into
        /// the function byte.
        /// </summary>
        public enum enTelegramType:byte
        {
            ReadNBits = 0x01,
            ReadNWords03 = 0x03,
            ReadNWords04 = 0x04,
            WriteOneBit = 0x05,
            WriteOneWord = 0x06,
            WriteNBits = 0x0f,
            WriteNWords = 0x10
        }
    }
}
