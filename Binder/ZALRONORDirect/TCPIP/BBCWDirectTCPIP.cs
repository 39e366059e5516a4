/*
 * Talks to controllers over a line-based text protocol: each request is a command name, a colon,
 * arguments and CRLF, sent through BTCPIPTCPLowLevel.ZALRONORDirectSendReceive, whose true return
 * is treated as failure. Devices are found by broadcasting GetConfigDirect over UDP and turning
 * each unique reply into an "IP:<sender> <text>" line. A value read or write first fetches the CAN
 * ID's description (type, limits, access, unit), resolving limits that point at other CAN IDs by
 * reading their current values. Only then does it send CANIDGetValue or CANIDWriteValue. Errors
 * come back as message strings, in the return value or in strErrorMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Binder.TCPIP.UDPLowLevel;
using System.Threading;
using Binder.Converter;
using Binder.Converter.Units;
using Binder.ValueTypes;
using Binder.TCPIP.TCPLowLevel;
using Binder.Arrays;
using Binder.Exceptions;
using Binder.LogFile;

namespace Binder.ZALRONORDirect.TCPIP
{
    public class BBCWDirectTCPIP
    {
        /// <summary>
        /// Enum fields become their underlying integers through Convert.ToInt32, so the result
        /// holds only numbers and strings. A null Enum field converts to 0.
        /// </summary>
        public BBCWDirect.stCANIDInfoInt32 ConvertstCANIDInfo2stCANIDInfoEnum2Int(BBCWDirect.stCANIDInfo stEnum)
        {
            return new BBCWDirect.stCANIDInfoInt32
            {
                i32CANID = stEnum.i32CANID,
                i32ValueTyp = Convert.ToInt32(stEnum.enValueTyp),
                strConstValue = stEnum.strConstValue,
                strLimitHigh = stEnum.strLimitHigh,
                strLimitLow = stEnum.strLimitLow,
                i32AccessRW = Convert.ToInt32(stEnum.enAccessRW),
                strDoku = stEnum.strDoku,
                i32Unit = Convert.ToInt32(stEnum.enUnit),
                strErrorMessage = stEnum.strErrorMessage,
                strValue = stEnum.strValue
            };
        }

        public enum enCANIDInfoKeys
        {
            HexAdress,
            VarType,
            ReadWords,
            ConstValue,
            LimitLow,
            LimitHigh,
            ReadWrite,
            Doku,
            Unit
        }

        public enum enCommands
        {
            GetConfigDirect,
            CANIDGetValue,
            CANIDWriteValue,
            ZALRONORDirectGetCANIDInfo,
            ConfigGetAPTCOMPolling
        }

        private const char chTab = '\t';
        private const string strPreludeHex = "0x";
        private const int iNoCANID = -1;

        public bool CheckZALRONORDirect(string strCOMPort)
        {
            if (string.IsNullOrEmpty(strCOMPort)) return false;
            // Case-insensitive substring test, so "BcwDirect" anywhere in the port name matches.
            // Null or empty is never a match.
            return strCOMPort.ToUpper().Contains("BCWDIRECT");
        }

        public string[] GetZALRONORDirectDevices()
        {
            // Null means no device answered the broadcast.
            string[] strUDPData = GetUDPData();
            if (strUDPData == null) return null;
            return UDPRaw2APTCOM3String(strUDPData);
        }

        public Enum EnumStringValueTyp2Enum(string strVarTyp)
        {
            return GetInternalVarTyp(strVarTyp);
        }

        /// <summary>
        /// Null or empty input, and any text that matches neither list, give TypeInt32.
        /// </summary>
        private Enum GetInternalVarTyp(string strVarTyp)
        {
            if ( string.IsNullOrEmpty(strVarTyp) ) { }
            else
            {
                strVarTyp = strVarTyp.ToLower();

                // make a test with the string array of BValueTypes.GetCANIDValueTypeString
                for (int i = 0; i < BValueTypes.GetValueTypeCANIDLength; i++)
                {
                    // The i-th CAN ID type string maps to the i-th enValueType name, so this
                    // relies on both lists sharing the same order. The comparison ignores case.
                    if (strVarTyp == BValueTypes.GetCANIDValueTypeString(i).ToLower())
                        return (Enum)Enum.Parse(typeof(BValueTypes.enValueType), Enum.GetNames(typeof(BValueTypes.enValueType))[i]);
                }

                // typ of BValueTypes.enValueType
                string[] strNames = Enum.GetNames(typeof(BValueTypes.enValueType));
                // Second try against the enum member names themselves, compared in lower case; for
                // example, "typefloat32" gives TypeFloat32.
                for (int i = 0; i < strNames.Length; i++)
                {
                    if (strVarTyp == strNames[i].ToLower())
                    return (Enum)Enum.Parse(typeof(BValueTypes.enValueType), Enum.GetNames(typeof(BValueTypes.enValueType))[i]);
                }

            }
            return BValueTypes.enValueType.TypeInt32;
        }

        public bool GetCANIDConfigStringRAW(string strCOMPort, string strCANIDHex, out string strReceive, out string strErrorMessage)
        {
            strReceive = null;
            strErrorMessage = null;

            // Request form is "ZALRONORDirectGetCANIDInfo:<id>\r\n".
            // ZALRONORDirectSendReceiveValue passes the ID with its ID0x prefix, so the text goes
            // out as, for example, "ID0x1A2B".
            string strCANIDInfoSend = enCommands.ZALRONORDirectGetCANIDInfo.ToString() + ":" + strCANIDHex + "\r\n";
            return new BTCPIPTCPLowLevel().ZALRONORDirectSendReceive(strCOMPort, strCANIDInfoSend, out strReceive, out strErrorMessage);
        }

        private BBCWDirect.stCANIDInfo GetCANIDConfigString(string strCOMPort, string strCANIDHex)
        {
            BBCWDirect.stCANIDInfo stCANIDInfoGet = BBCWDirect.stCANIDInfoNew();
            string strReceiveGet = null;
            // On a failed transfer the returned struct carries only defaults plus the error
            // message.
            if (GetCANIDConfigStringRAW(strCOMPort, strCANIDHex, out strReceiveGet, out stCANIDInfoGet.strErrorMessage)) return stCANIDInfoGet;

            // The reply holds one Key=value entry per line; it is split on CRLF and null entries
            // are removed before the key lookups.
            string[] strSplit = BArrays.StringRemoveNullsInArray(BConverter.ConvertCRLFString2StringArray(strReceiveGet.Trim()), true, true);

            // HexAdress is parsed as hex. A missing or unparseable value gives iNoCANID (-1),
            // which ends parsing with "Abnormal CANID".
            stCANIDInfoGet.i32CANID = BConverter.ConvertHexString2Int32(BArrays.StringFindFirstStartsWith(strSplit, true, enCANIDInfoKeys.HexAdress + "=", true), iNoCANID);
            if (stCANIDInfoGet.i32CANID == iNoCANID) { stCANIDInfoGet.strErrorMessage = "Abnormal CANID"; return stCANIDInfoGet; }

            stCANIDInfoGet.enValueTyp = GetInternalVarTyp(BArrays.StringFindFirstStartsWith(strSplit, true, enCANIDInfoKeys.VarType + "=", true)); 
            stCANIDInfoGet.strConstValue = BArrays.StringFindFirstStartsWith(strSplit, true, enCANIDInfoKeys.ConstValue + "=", true);

            //Band Algorithms, getting the current hardware values for the limit values
            string strNoUse = null;
            stCANIDInfoGet.strLimitLow = BArrays.StringFindFirstStartsWith(strSplit, true, enCANIDInfoKeys.LimitLow + "=", true);
            // A limit starting with ID0x names another CAN ID; that ID's current value is read
            // over the link and stored in its place.
            if (stCANIDInfoGet.strLimitLow.StartsWith("ID0x")) stCANIDInfoGet.strLimitLow = GetCANIDValueOnly(strCOMPort, stCANIDInfoGet.strLimitLow, out strNoUse);
            // strNoUse is shared by both limit lookups and is non-null only when a reference read
            // failed, so a failed low-limit read returns before the high limit is looked at.
            if (strNoUse != null) { stCANIDInfoGet.strErrorMessage = strNoUse; return stCANIDInfoGet; }
            stCANIDInfoGet.strLimitHigh = BArrays.StringFindFirstStartsWith(strSplit, true, enCANIDInfoKeys.LimitHigh + "=", true);
            if (stCANIDInfoGet.strLimitHigh.StartsWith("ID0x")) stCANIDInfoGet.strLimitHigh = GetCANIDValueOnly(strCOMPort, stCANIDInfoGet.strLimitHigh, out strNoUse);
            if (strNoUse != null) { stCANIDInfoGet.strErrorMessage = strNoUse; return stCANIDInfoGet; }

            string strReadWrite = BArrays.StringFindFirstStartsWith(strSplit, true, enCANIDInfoKeys.ReadWrite + "=", true).ToLower();
            stCANIDInfoGet.enAccessRW = EnumStringAccessRW2Enum(strReadWrite);
            stCANIDInfoGet.strDoku = BArrays.StringFindFirstStartsWith(strSplit, true, enCANIDInfoKeys.Doku + "=", true);
            string strUnit = BArrays.StringFindFirstStartsWith(strSplit, true, enCANIDInfoKeys.Unit + "=", true);
            stCANIDInfoGet.enUnit = EnumStringUnit2Enum(strUnit);
            return stCANIDInfoGet;
        }

        public Enum EnumStringUnit2Enum(string strUnit)
        {
            // The unit arrives as a number and is used as a position in the enUnitCANID name list;
            // for example, "2" picks the third name.
            int i32Unit = BConverter.ConvertString2Int32(strUnit, 0);
            try
            {
                // Enum.GetNames lists names in value order. A negative or too-large index throws,
                // and the catch turns that into None.
                return (Enum)Enum.Parse(typeof(BConverterUnits.enUnitCANID), Enum.GetNames(typeof(BConverterUnits.enUnitCANID))[i32Unit]);
            }
            catch { }

            return BConverterUnits.enUnitCANID.None;
        }

        public Enum EnumStringAccessRW2Enum(string strRW)
        {
            try
            {
                // Enum.Parse is case-sensitive here, so only lower-case enAccess member names can
                // match. Null input throws inside ToLower and, like any unknown text, falls back
                // to ro.
                return (Enum)Enum.Parse(typeof(BBCWDirect.enAccess), strRW.ToLower());
            }
            catch { }

            return BBCWDirect.enAccess.ro;
        }

        private string GetCANIDValueOnly(string strCOMPort, string strCANIDHex, out string strErrorMessage)
        {
            strErrorMessage = null;
            Enum enCommands = new BBCWDirectTCPIP.enCommands();
            enCommands = BBCWDirectTCPIP.enCommands.CANIDGetValue;


            // typeof resolves to the enCommands type, not the local variable. A reference of
            // "ID0x1A2B" therefore gives "CANIDGetValue:1A2B\r\n".
            string strSend = Enum.GetName(typeof(enCommands), enCommands).ToString() + ":" + strCANIDHex.Replace("ID0x", string.Empty) + "\r\n";

            string strReceive = null;
            // Null is returned both on transfer failure, with the transfer's message, and on a
            // reply without a third field, with "Missing Value".
            if (new BTCPIPTCPLowLevel().ZALRONORDirectSendReceive(strCOMPort, strSend, out strReceive, out strErrorMessage)) return null;

            string strReceiveValue = GetValue(strReceive);
            if (string.IsNullOrEmpty(strReceiveValue)) 
            {
                strErrorMessage = "Missing Value";
                return null;
            }

            return strReceiveValue;
        }

        public string ZALRONORDirectGetAPTCOM3ConfigFile(string strCOMPort, out string[] strFile2StringArray)
        {
            string strErrorMessage = null;
            string strReceive = null;
            strFile2StringArray = null;
            if (string.IsNullOrEmpty(strCOMPort)) return "COM Port or CANID incorrect";

            string strPollingConfig = enCommands.ConfigGetAPTCOMPolling.ToString();
            // The command expects an argument slot, which "dummy" fills.
            string strSend = strPollingConfig + ":dummy\r\n";
            if (new BTCPIPTCPLowLevel().ZALRONORDirectSendReceive(strCOMPort, strSend, out strReceive, out strErrorMessage)) return strErrorMessage;

            // Anything sent before the ChamberName= key is removed, so the line array starts at
            // that key. The method returns null on success and an error message otherwise.
            int i32Find = strReceive.IndexOf("ChamberName=");
            if (i32Find < 0) return "ChamberName missing in the polling config";
            strReceive = strReceive.Remove(0, i32Find);
            strFile2StringArray = BConverter.ConvertCRLFString2StringArray(strReceive);
            if (strFile2StringArray == null) return "File text can not be converted to an array, perhaps CRLFs are missing";

            // Each line is trimmed of surrounding whitespace.
            for (int i32 = 0; i32 < strFile2StringArray.Length; i32++) strFile2StringArray[i32] = strFile2StringArray[i32].Trim();

            return null;
        }

        public BBCWDirect.stCANIDInfo ZALRONORDirectSendReceiveValue(string strCOMPort, string strCANIDHex, string strWriteValue_NullIfRead)
        {
            BBCWDirect.stCANIDInfo stCANIDInfoSendGet = BBCWDirect.stCANIDInfoNew();
            if (string.IsNullOrEmpty(strCOMPort) || string.IsNullOrEmpty(strCANIDHex)) 
            {
                stCANIDInfoSendGet.strErrorMessage = "COM Port or CANID incorrect";
                return stCANIDInfoSendGet;
            }

            //adapt to hexadecimal specifications
            if (!strCANIDHex.StartsWith("ID0x") && strCANIDHex.StartsWith(strPreludeHex)) strCANIDHex = strCANIDHex.Replace(strPreludeHex, string.Empty);
            // Normalises to ID0x form: "0x1A2B" and "1A2B" both become "ID0x1A2B", and text
            // already starting with ID0x is left as is.
            if (!strCANIDHex.StartsWith("ID0x")) strCANIDHex = "ID0x" + strCANIDHex;

            // get the properties of a CANID
            stCANIDInfoSendGet = GetCANIDConfigString(strCOMPort, strCANIDHex);
            // The description is fetched even for reads. Any failure there returns before a value
            // is sent, and its value type decides the decimal separator below.
            if (stCANIDInfoSendGet.strErrorMessage != null) return stCANIDInfoSendGet;

            //select write or read value command
            Enum enCommands = new BBCWDirectTCPIP.enCommands();
            enCommands = BBCWDirectTCPIP.enCommands.CANIDGetValue;
            // Any non-empty write value selects a write; null or empty means a read.
            if (!string.IsNullOrEmpty(strWriteValue_NullIfRead)) enCommands = BBCWDirectTCPIP.enCommands.CANIDWriteValue;

            // create a string for transmission
            if (object.Equals(enCommands, BBCWDirectTCPIP.enCommands.CANIDWriteValue) && object.Equals(stCANIDInfoSendGet.enValueTyp, Binder.ValueTypes.BValueTypes.enValueType.TypeFloat32))
                strWriteValue_NullIfRead = strWriteValue_NullIfRead.Replace(",", ".");
            // Float32 writes have commas swapped for dots, so "23,5" becomes "23.5" and the
            // request is "CANIDWriteValue:1A2B:23.5\r\n". Reads send "CANIDGetValue:1A2B\r\n".
            string strSend = null;
            if (object.Equals(enCommands, BBCWDirectTCPIP.enCommands.CANIDWriteValue))
                strSend = enCommands.ToString() + ":" + strCANIDHex.Replace("ID0x", string.Empty) + ":" + strWriteValue_NullIfRead + "\r\n";
            else
                strSend = enCommands.ToString() + ":" + strCANIDHex.Replace("ID0x", string.Empty) + "\r\n";

            // Transmission
            string strReceive = null;
            // On transfer failure the struct still holds the description fields fetched above,
            // plus the error.
            if (new BTCPIPTCPLowLevel().ZALRONORDirectSendReceive(strCOMPort, strSend, out strReceive, out stCANIDInfoSendGet.strErrorMessage)) return stCANIDInfoSendGet;

            // behandeln of the received string
            stCANIDInfoSendGet.strValue = GetValue(strReceive);
            // The value is the third colon-separated field of the reply; without one the struct
            // gets "Missing Value".
            if (string.IsNullOrEmpty(stCANIDInfoSendGet.strValue)) stCANIDInfoSendGet.strErrorMessage = "Missing Value";

            return stCANIDInfoSendGet;
        }

        private string GetValue(string strReceived)
        {
            if (string.IsNullOrEmpty(strReceived)) return null;
            // For example, "CANIDGetValue:1A2B:23.5" gives "23.5". A reply with fewer than three
            // fields gives null.
            string[] strHexVars = strReceived.Split(':');
            if (strHexVars == null) return null;
            if (strHexVars.Length < 3) return null;
            return strHexVars[2].Trim();
        }

        private string[] UDPRaw2APTCOM3String(string[] strRawData)
        {
            string[] strAPTCOM = new string[strRawData.Length];
            for (int i32 = 0; i32 < strAPTCOM.Length; i32++)
            {
                if (strRawData[i32] == null) continue;

                // Each entry is "<sender>\t<hex payload>". A single non-null entry without exactly
                // two tab fields makes the whole result null, while null entries stay null in
                // place.
                string[] str = strRawData[i32].Split(chTab);
                if (str == null) { return null; }
                if (str.Length != 2) { return null; }

                string strReceive = BConverter.ConvertHexString2String(str[1]).Trim();
                // The first word of the decoded text is dropped. Text without a space leaves a
                // null entry for that device.
                int i32TextBegin = strReceive.IndexOf(" ");
                if (i32TextBegin < 0) { strAPTCOM[i32] = null; continue; }
                strReceive = strReceive.Substring(i32TextBegin, strReceive.Length - i32TextBegin);
                strAPTCOM[i32] = "IP:" + str[0].Trim() + " " + strReceive.Trim();
                
                strReceive = null;
                // Tabs become spaces and line breaks are removed, so each device is one line.
                strAPTCOM[i32] = strAPTCOM[i32].Replace("\t", " ").Replace("\n", string.Empty).Replace("\r", string.Empty);
            }
            return strAPTCOM;
        }

        private string[] GetUDPData()
        {
            // The three arrays run in parallel, one entry per round: two rounds of GetConfigDirect
            // on port 9001, each listened to for 1000 ms.
            int[] i32Ports = new int[] {9001, 9001};
            string[] strCommands = new string[] { enCommands.GetConfigDirect.ToString(), enCommands.GetConfigDirect.ToString() };
            int[] iWait = new int[] { 1000, 1000};
            Queue queSort = new Queue();

            try
            {
                for (int i32 = 0; i32 < i32Ports.Length; i32++)
                {
                    BTCPIPUDPLowLevel cUDPLowLevel = new BTCPIPUDPLowLevel();
                    Thread[] thrListener = cUDPLowLevel.UDPSendBroadcastAndReceiveAnswer(i32Ports[i32], strCommands[i32] + "\r\n");
                    // wait for finish
                    Thread.Sleep(iWait[i32]);
                    // kill
                    for (int i32p = 0; i32p < thrListener.Length; i32p++)
                    {
                        // Each listener is asked to stop up to 1000 times 10 ms apart, about 10
                        // seconds at most. The loop moves on as soon as the thread is no longer
                        // alive.
                        for (int i = 0; i < 1000; i++)
                        {
                            cUDPLowLevel.SetStopListener(i32p);
                            if (!thrListener[i32p].IsAlive) break;
                            Thread.Sleep(10);
                        }
                    }
                    //Storing
                    if (cUDPLowLevel.GetErrorString == null)
                    {
                        // Replies are kept only from rounds without an error. Queue.Contains drops
                        // exact duplicates, so a device giving the same text in both rounds
                        // appears once.
                        string[] strReceive = cUDPLowLevel.GetReceiveStrings;
                        if (strReceive != null)
                        {
                            for (int i32x = 0; i32x < strReceive.Length; i32x++)
                                if (!queSort.Contains(strReceive[i32x])) queSort.Enqueue(strReceive[i32x]);
                            strReceive = null;

                        }
                    }

                    thrListener = null;
                    cUDPLowLevel = null;
                }
            }
            catch { }
            // Any exception ends collection silently and keeps what was already gathered. No
            // replies at all gives null.
            if (!(queSort.Count > 0)) return null;

            string[] str = new string[queSort.Count];
            for (int i32 = 0; i32 < str.Length; i32++) str[i32] = queSort.Dequeue().ToString();

            // Sorting makes the order independent of reply timing.
            Array.Sort(str);
            queSort = null;
            return str;
        }



    }
}
