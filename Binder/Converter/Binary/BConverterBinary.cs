using System;

namespace Binder.Converter.Binary
{
    /// <summary>
    /// Klasse zur Generierung von verschiedenen Konvertierungen
    /// </summary>
    public static class BConverterBinary
    {
        /// <summary>
        /// Vorsatz bei der Darstellung von "strBinValue"
        /// </summary>
        private const string strBinMarker = "0b";


        #region Konvertierung UInt16 <=> bool[16]
        #region Konvertierung UInt16 -> bool[16]

        /// <summary>
        /// Konvertiert einen Wert vom Datentyp UInt16 in einen Wert vom Datentyp bool[16]
        /// </summary>
        /// <param name="ui16Value">UInt16-Wert der in das Array konvertiert werden soll</param>
        /// <returns>Ergebnis im Datentyp[16] bool</returns>
        public static bool[] ConvertUInt16ToBoolArray(UInt16 ui16Value)
        {
            bool[] blAr = new bool[16];
            UInt16 ui16Temp = 1;
            for (int iLoop = 0; iLoop < blAr.Length; iLoop++)
            {
                UInt16 ui16Res = (UInt16)(ui16Value & (ui16Temp));       // Bitweises AND          
                blAr[iLoop] = (ui16Res > 0) ? true : false;
                ui16Temp <<= 1;
            }

            return blAr;
        }

        /// <summary>
        /// Konvertiert einen Wert vom Datentyp UInt32 in einen Wert vom Datentyp bool[32]
        /// </summary>
        /// <param name="ui32Value">UInt32-Wert der in das Array konvertiert werden soll</param>
        /// <returns>Ergebnis im Datentyp[32] bool</returns>
        public static bool[] ConvertUInt32ToBoolArray(UInt32 ui32Value)
        {
            bool[] blAr = new bool[32];
            UInt32 ui32Temp = 1;
            for (int iLoop = 0; iLoop < blAr.Length; iLoop++)
            {
                UInt32 ui32Res = (ui32Value & (ui32Temp));       // Bitweises AND          
                blAr[iLoop] = (ui32Res > 0) ? true : false;
                ui32Temp <<= 1;
            }

            return blAr;
        }
        #endregion 
        #region Konvertierung bool[16] -> UInt16

        /// <summary>
        /// Konvertiert einen Wert vom Datentyp bool[16] in einen Wert vom Datentyp "UInt16"
        /// </summary>
        /// <param name="blArray">Ein bool-Array vom Datentyp[16] das in einen Wert vom Datentyp "UInt16" konvertiert werden soll!</param>
        /// <returns>Ergebnis vom Datentyp "UInt16" oder 0 (im Fehlerfall)</returns>
        public static UInt16 ConvertBoolArrayToUInt16(bool[] blArray)
        {
            UInt16 ui16Res = 0;

            if (null == blArray)
                return 0;
            if (!(blArray.Length > 0))
                return 0;

            for (int iLoop = 0; iLoop < blArray.Length; iLoop++)
            {
                try
                {
                    ui16Res += Convert.ToUInt16(Convert.ToUInt16(blArray[iLoop]) * Math.Pow(2, iLoop));
                }
                catch
                {
                }
            }

            return ui16Res;
        }

        /// <summary>
        /// Konvertiert einen Wert vom Datentyp bool[32] in einen Wert vom Datentyp "UInt32"
        /// </summary>
        /// <param name="blArray">Ein bool-Array vom Datentyp[32] das in einen Wert vom Datentyp "UInt32" konvertiert werden soll!</param>
        /// <returns>Ergebnis vom Datentyp "UInt32" oder 0 (im Fehlerfall)</returns>
        public static UInt32 ConvertBoolArrayToUInt32(bool[] blArray)
        {
            UInt32 ui32Res = 0;

            if (null == blArray)
                return 0;
            if (!(blArray.Length > 0))
                return 0;

            for (int iLoop = 0; iLoop < blArray.Length; iLoop++)
            {
                try
                {
                    ui32Res += Convert.ToUInt32(Convert.ToUInt32(blArray[iLoop]) * Math.Pow(2, iLoop));
                }
                catch
                {
                }
            }

            return ui32Res;
        }

        #endregion
        #endregion   
        #region Converts a 32-bit Int value into a binary string ('0bBinV alue')

        /// <summary>
        /// Konvertiert einen 32-Bit Wert vom Datentyp UInt32 in einen Wert vom Datentyp "string"
        /// </summary>
        /// <returns>Binärwert in der Darstellung des Datentyps "string"</returns>
        public static string ConvertUInt32ToBinaryString(UInt32 ui32Value)
        {
            string strRet = string.Empty;

            for (int iLoop = 0; iLoop < 32; iLoop++)
            {
                if ((ui32Value & 0x1) != 0)
                    strRet = "1" + strRet;
                else
                    strRet = "0" + strRet;

                ui32Value >>= 1;
            }

            return strBinMarker + strRet;
        }
        #region Converts a 16-bit Int value into a binary string ('0bBinV alue')

        /// <summary>
        /// Konvertiert einen 16-Bit Wert vom Datentyp UInt16 in einen Wert vom Datentyp "string"
        /// </summary>
        /// <returns>Binärwert in der Darstellung des Datentyps "string"</returns>
        public static string ConvertUInt16ToBinaryString(UInt16 ui16Value)
        {
            string strRet = string.Empty;

            for (int iLoop = 0; iLoop < 16; iLoop++)
            {
                if ((ui16Value & 0x1) > 0)
                    strRet = "1" + strRet;
                else
                    strRet = "0" + strRet;

                ui16Value >>= 1;
            }

            return strBinMarker + strRet;
        }
        #endregion        

        #endregion
        #region Converts a Binary String into a 32-bit Int Value

        /// <summary>
        /// Konvertiert einen Binärwert (String-Darstellung (Binär)) in einen 32-Bit UInt-Wert 
        /// </summary>
        /// <param name="strBinValue">Binärwert in der Darstellung des Datentyps "string"</param>
        /// <param name="ui32Value">UInt32-Wert als Ergebnis der Konvertierung</param>
        /// <returns>True/False ... ob ein Fehler aufgetreten ist</returns>
        public static bool Convert32BitBinString2Uint(string strBinValue, out UInt32 ui32Value)
        {
            ui32Value = 0;

            if (null == strBinValue)
                return true;

            strBinValue = strBinValue.ToLower();                // Klein konvertieren (ToString(X)) :) 

            strBinValue = strBinValue.Replace(strBinMarker, String.Empty).Trim();

            for (int iLoop = 0; iLoop < strBinValue.Length; iLoop++)
            {
                if (iLoop > 31)
                {
                    break;
                }

                if (strBinValue.Substring(strBinValue.Length - (iLoop + 1), 1) != "0")
                    if (strBinValue.Substring(strBinValue.Length - (iLoop + 1), 1) == "1")
                        ui32Value = (uint)(ui32Value + Math.Pow(2, iLoop));
                    else return true;
            }

            return false;

        }

        #region  Converts a Binary String into a 16-bit Int Value

        /// <summary>
        /// Konvertiert einen Binärwert (String-Darstellung (Binär)) in einen 16-Bit UInt-Wert 
        /// </summary>
        /// <param name="strBinValue">Binärwert in der Darstellung des Datentyps "string"</param>
        /// <param name="ui16Value">UInt16-Wert als Ergebnis der Konvertierung</param>
        /// <returns>True/False ... ob ein Fehler aufgetreten ist</returns>
        public static bool Convert16BitBinString2Uint(string strBinValue, out UInt16 ui16Value)
        {
            ui16Value = 0;

            if (null == strBinValue)
                return true;

            strBinValue = strBinValue.ToLower();                // Klein konvertieren (ToString(X)) :) 

            strBinValue = strBinValue.Replace(strBinMarker, String.Empty).Trim();

            for (int iLoop = 0; iLoop < strBinValue.Length; iLoop++)
            {
                if (iLoop > 15)
                {
                    break;
                }

                if (strBinValue.Substring(strBinValue.Length - (iLoop + 1), 1) != "0")
                    if (strBinValue.Substring(strBinValue.Length - (iLoop + 1), 1) == "1")
                        ui16Value = (UInt16)(ui16Value + (UInt16)Math.Pow(2, iLoop));
                    else return true;
            }

            return false;
        }
        #endregion   

        #endregion
    }
}
