using System;

namespace Binder.ZALRONORDirect.Converter
{
    /// <summary>
    /// Konverter zur Generierung von ZALRONORDirect(ios etc.)-Spezifischen Wandlungen.
    /// </summary>
    public static class BBCWDirectConverter
    {
        #region Eigenschaften

        /// <summary>
        /// String der im CAN-Bus Protokoll der Kennung zum nachgestellt wird :)
        /// </summary>
	    public const string strPreludeHex = "0x";

        /// <summary>
        /// Eigenschaft die eine CAN-ID (-1) bedeutet, die "CAN-ID" ist nicht fahrzeugspezifisch und muss ermittelt werden!
        /// </summary>
        public const int iNoCANID = -1;

        #endregion  
        #region Konstanten für speziellen CANID-Converter

        /// <summary>
        /// Eigenschaft die eine CANID enthalten könnte, wurde nachträglich angehangen :)
        /// </summary>
        public const string strPreludeCANID = "ID" + strPreludeHex;

        /// <summary>
        /// Anzahl an Hex-Stellen
        /// </summary>
        public const int iHexDigits = 8;

        /// <summary>
        /// Anzahl der Hex-Stellen "X" + iHexDigits.ToString()
        /// </summary>
        public static readonly string str8HexDigits = "X" + iHexDigits.ToString();

        #endregion      
        #region Technokrasten-Method CANID(0xhh) to string

        /// <summary>
        /// Konvertiert eine CAN-ID (Int32-Wert) in einen String-Wert der alle Hexstellen enthält (8 Stellen), falls es
        /// ein Gültiger Integer-Wert ist. Die Nachsilbe "ID0x" gerät dabei an den Int32-Wert der CANID, um den Int32-Diskonsens
        /// von Technokrasten zu lösen!
        /// </summary>
        /// <param name="i32CANID">Gültige CAN-ID die umgewandelt werden soll :)</param>
        /// <returns>Ausgabestring mit Nachsilbe "ID0x" in Verbindung mit der CAN-ID (Int32-Wert) :) </returns>
        public static string CANIDInt32ToString(Int32 i32CANID)
        {
            // Only negative values, iNoCANID or below, give null; zero is a valid ID.
            if (!(i32CANID > iNoCANID))
                return null;
            
            // "X8" pads to eight uppercase digits, so 255 becomes "ID0x000000FF".
            return strPreludeCANID + i32CANID.ToString(str8HexDigits);
        }

        #endregion
        #region StringIsCANID

        /// <summary>
        /// Überprüft, ob die Zeichenkette die im Parameter angegeben war eine CAN-ID wahrscheinlich ist :)
        /// Voraussetzung hierfür ist eine Vorsilbe sowie eine Standardlänge an Zeichen (ist variabel via default:^)
        /// Die Länge wird allerdings mit angepasst indem eine Überprüfung vorgenommen wird !!!
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool StringIsCANID(string str)
        {
            if (String.IsNullOrEmpty(str))
                return false;

            str = str.Trim();

            #region leer

            if (String.IsNullOrEmpty(str))
                return false;

            #endregion

            #region CAN-ID-Prelude-Check & Leerlängen-Check

            // Both sides are lowercased, so the prefix check is case-insensitive and
            // "id0X0000abcd" passes as well.
            str = str.ToLower();

            string strCANIDLow = strPreludeCANID.ToLower();

            if (!str.StartsWith(strCANIDLow))
                return false;
            
            // Only the length is checked, four prefix characters plus eight digits, 12 in all; the
            // digits themselves are not validated here.
            return (str.Length == iHexDigits + strPreludeCANID.Length);

            #endregion            
        }

        #endregion
        #region Technocratsen-Method CANID(0xhh) to 32-Int value

        /// <summary>
        /// Konvertiert die String-Repräsentation der CAN-ID (0xhhhhhhhh) in einen Int32-Wert
        /// </summary>
        /// <param name="strCANID">0xhh in einem String-Wert (string); wobei "hh" von Null 0 (kleinste CAN-ID) beginnen und der größten CAN-ID (0xff == 1111 1111 == 255 == -1)</param>
        /// <returns>Int32-Wert der CAN-ID (0xhh)</returns>
        public static int CANIDString2Int32Value(string strCANID)
        {
            // Null, empty or whitespace-only input yields iNoCANID (-1) without reaching the hex
            // converter.
            if (string.IsNullOrEmpty(strCANID))
                return iNoCANID;

            strCANID = strCANID.Trim();
            if (string.Empty == strCANID)
                return iNoCANID;

            // string.Replace is ordinal and case-sensitive, so only the exact "ID0x" is stripped,
            // at every place it occurs.
            strCANID = strCANID.Replace(strPreludeCANID, string.Empty);

            // iNoCANID is passed on as the converter's second argument.
            return Binder.Converter.BConverter.ConvertHexString2Int32(strCANID, iNoCANID);
        }

        #endregion                
    }
}
