/*
 * Reads and writes ZALRONORDirect values identified by a CAN ID and reads a device configuration
 * file, handing the network work to TCPIP.BBCWDirectTCPIP. Results travel in stCANIDInfo records,
 * which stCANIDInfoNew creates with i32CANID set to iNoCANID (-1) so an unset ID can be
 * recognised. ValueReceive and ValueSend validate the CAN ID text and the port before any
 * connection is made. GetAPTCOM3CfgFileInfos parses the file's name=value lines and fetches raw
 * details for each value starting with "ID0x".
 */
using System;
using System.Collections.Generic;

namespace Binder.ZALRONORDirect
{
    public class BBCWDirect
    {
        public enum enAccess
        {
            ro,
            wo,
            rw
        }
        public enum enTime
        {
            h24,
            AMPM
        }
        public enum enDate
        {
            DDMMYYYY,
            MMDDYYYY
        }
        /// <summary>
        /// Same shape as stCANIDInfo but with Int32 codes where stCANIDInfo uses Enum fields, and
        /// without the node type, value name, access level and text fields.
        /// </summary>
        public struct stCANIDInfoInt32
        {
            public Int32 i32CANID;
            public Int32 i32ValueTyp;
            public string strConstValue;
            public string strLimitHigh;
            public string strLimitLow;
            public Int32 i32AccessRW;
            public string strDoku;
            public Int32 i32Unit;
            public string strErrorMessage;
            public string strValue;            
        }
        public struct stCANIDInfo
        {
            public Int32 i32CANID;
            public string strNodeTyp;
            public string strValueName;
            public Enum enValueTyp;
            public string strConstValue;
            public string strLimitHigh;
            public string strLimitLow;
            public Enum enAccessRW;
            public Int32 i32AccessLevel;
            public string strDoku;
            public Enum enUnit;
            public string strErrorMessage;
            public string strValue;
            public string strTextEN;
            public string strTextDE;
            public string strTextFR;
        }

        public const string strCRLF = "\r\n";
        public const string strPreludeCANID = "ID0x";
        public const Int32 iNoCANID = -1;

        public static stCANIDInfo stCANIDInfoNew()
        {
            return new BBCWDirect.stCANIDInfo() { i32CANID = iNoCANID };
        }
        /// <summary>
        /// Returns null rather than an empty array for a count of zero or less; otherwise each
        /// element carries iNoCANID.
        /// </summary>
        public static stCANIDInfo[] stCANIDInfoNew(Int32 iCount)
        {
            if (iCount <= 0)
                return null;

            BBCWDirect.stCANIDInfo[] st = new BBCWDirect.stCANIDInfo[iCount];

            for (Int32 x = 0; x < st.Length; x++)
            {
                st[x] = BBCWDirect.stCANIDInfoNew();
            }
            return st;
        }
        public bool CheckZALRONORDirect(string strCOMPort)
        {
            TCPIP.BBCWDirectTCPIP cls = new TCPIP.BBCWDirectTCPIP();
            return cls.CheckZALRONORDirect(strCOMPort);

        }
        /// <summary>
        /// The CAN ID is parsed only to validate it: iNoCANID means it could not be parsed. A null
        /// or empty port is also rejected. The record returned by ZALRONORDirectSendReceiveValue
        /// replaces the local one completely, and the null write value marks this call as a read,
        /// while ValueSend refuses null.
        /// </summary>
        public stCANIDInfo ValueReceive(string strIPPortMACString, string strCANIDHex)
        {
            stCANIDInfo stci = BBCWDirect.stCANIDInfoNew();
            stci.i32CANID = ZALRONORDirect.Converter.BBCWDirectConverter.CANIDString2Int32Value(strCANIDHex);         

            if (stci.i32CANID == iNoCANID)
            {
                stci.strErrorMessage = "CANID is Null, Empty or invalied";
                return stci;
            }
            else if (String.IsNullOrEmpty(strIPPortMACString) == true)
            {
                stci.strErrorMessage = "COM Port is null or empty";
                return stci;
            }
            TCPIP.BBCWDirectTCPIP cls = new TCPIP.BBCWDirectTCPIP();

            stci = cls.ZALRONORDirectSendReceiveValue(strIPPortMACString, strCANIDHex, null);

            return stci;
        }
        /// <summary>
        /// Same checks as ValueReceive plus a non-null write value; an empty string passes.
        /// </summary>
        public stCANIDInfo ValueSend(string strIPPortMACString, string strCANIDHex, string strWriteValue)
        {
            stCANIDInfo stci = stCANIDInfoNew();
            stci.i32CANID =  ZALRONORDirect.Converter.BBCWDirectConverter.CANIDString2Int32Value(strCANIDHex);

            if (stci.i32CANID == iNoCANID)
            {
                stci.strErrorMessage = "CANID is Null, Empty or invalied";
                return stci;
            }
            else if (String.IsNullOrEmpty(strIPPortMACString) == true)
            {
                stci.strErrorMessage = "COM Port is null or empty";
                return stci;
            }
            else if (strWriteValue == null)
            {
                stci.strErrorMessage = "Write value is null";
                return stci;
            }
            TCPIP.BBCWDirectTCPIP cls = new TCPIP.BBCWDirectTCPIP();

            stci = cls.ZALRONORDirectSendReceiveValue(strIPPortMACString, strCANIDHex, strWriteValue);

            return stci;
        }
        /// <summary>
        /// Returns the error text of the last BBCWDirectTCPIP call, or a fixed message when no file
        /// lines arrive. The out arrays give the file lines, each line's trimmed name and value,
        /// and raw detail text for each value starting with "ID0x".
        /// </summary>
        public string GetAPTCOM3CfgFileInfos(string strCOMPort, out string[] strFile2StringArray, out string[] strNameOrValue, out string[] strValue, out string[] strCANIDInfo)
        {
            strFile2StringArray = null;
            strNameOrValue = null;
            strValue = null;
            strCANIDInfo = null;

            TCPIP.BBCWDirectTCPIP cls = new TCPIP.BBCWDirectTCPIP();
            string strError = cls.ZALRONORDirectGetAPTCOM3ConfigFile(strCOMPort, out strFile2StringArray);

            if(strFile2StringArray == null)
                return "Empty or incorrect ChamberZALRONORDirect.cfg File";

            strNameOrValue = new string[strFile2StringArray.Length];
            strValue = new string[strFile2StringArray.Length];
            Int32 iCANIDCounter = 0;

            for (Int32 x = 0; x < strFile2StringArray.Length; x++)
            {
                // Only the first two parts are used: "A = B = C" gives name "A" and value "B".
                string[] strSplit = strFile2StringArray[x].Split('=');
                
                if(strSplit == null)
                {
                    strNameOrValue[x] = String.Empty;
                    strValue[x] = String.Empty;                    
                }
                else
                {
                    switch (strSplit.Length)
                    {
                        case 0:
                            strNameOrValue[x] = String.Empty;
                            strValue[x] = String.Empty;
                            break;
                        case 1:
                            strNameOrValue[x] = strSplit[0].Trim();
                            strValue[x] = String.Empty;
                            break;
                        default:
                            strNameOrValue[x] = strSplit[0].Trim();
                            strValue[x] = strSplit[1].Trim();

                            // This first pass only counts CAN ID values so strCANIDInfo can be
                            // sized exactly; the value is trimmed first, matching the trimmed
                            // strValue tested in the second pass.
                            if (strSplit[1].TrimStart().StartsWith(BBCWDirect.strPreludeCANID) == true)
                                iCANIDCounter += 1;

                            break;
                    }
                }
              
            }
            strCANIDInfo = new string[iCANIDCounter];
            iCANIDCounter = 0;

            for (Int32 x = 0; x < strFile2StringArray.Length; x++)
            {
                if (strValue[x].StartsWith(BBCWDirect.strPreludeCANID) == true)
                {
                    string strCANIDInfoRAW = null;

                    // A true result ends the loop, leaving the remaining entries null and
                    // returning that call's error text.
                    if (cls.GetCANIDConfigStringRAW(strCOMPort, strValue[x], out strCANIDInfoRAW, out strError) == true)
                        break;
                    
                    Int32 iStartInfo = strCANIDInfoRAW.IndexOf(":Befehl");

                    // When ":Befehl" appears after the start, everything up to and including its
                    // colon is dropped: "x:Befehl=..." becomes "Befehl=...".
                    if (iStartInfo > 0)
                        strCANIDInfoRAW = strCANIDInfoRAW.Remove(0, iStartInfo + 1);

                    // Each entry ends with CRLF.
                    strCANIDInfo[iCANIDCounter] = strCANIDInfoRAW + strCRLF;

                    iCANIDCounter += 1;                    
                }
            }
            
            return strError;
        }        
    }
}
