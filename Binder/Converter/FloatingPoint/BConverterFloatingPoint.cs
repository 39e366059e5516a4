using System;
using Binder.LogFile;

namespace Binder.Converter.FloatingPoint
{
    /// <summary>
    /// convert floating point values to represantzation
    /// </summary>
    public static class BConverterFloatingPoint
    {


        #region FloatingpointValues

        /// <summary>
        /// Konvertiert den Float-Wert  in die  in dee im Float enthaltene UInt32-Darstellung
        /// </summary>
        /// <param name="uiValue">Eingabe Float-Wert</param>
        /// <returns>binäre Darstellung der Eingabe</returns>
        public static uint Float2UIn32IEEEReprensentation(float flValue)
        {
            try
            {
                byte[] arr1 = BitConverter.GetBytes(flValue);
                return BitConverter.ToUInt32(arr1, 0);
            }
            catch ( Exception e)
            {
                (new BLogFile()).LogEvents(e);               
                return 0;
            }
        }

        /// <summary>
        /// Konvertiert fl-Float-Wert wird als PV interpretiert
        /// </summary>
        /// <param name="flValue">Eingabe Float-Wert wird als PV interpretiert</param>
        /// <param name="strFormat_NullIfMaxPrecision">"Null" ist die maximale Genauigkeit"   gibt nur auf jeden Fall die Exponenten-Notation raus ".E+5"</param>
        /// <returns></returns>
        public static string ConvertFloat2String(float flValue, string strFormat_NullIfMaxPrecision)
        {
            if (float.IsNaN(flValue))
                return string.Empty;

            if (strFormat_NullIfMaxPrecision == null)
                return flValue.ToString("R");
            else
                return flValue.ToString(strFormat_NullIfMaxPrecision);
        }
        /// <summary>
        /// Konvertiert fl-Float-Wert wird als PV interpretiert
        /// </summary>
        /// <param name="flValue">Eingabe Float-Wert wird als PV interpretiert</param>
        /// <param name="iDigit_Minus1IfNotUsed">Konvertier-Genauigkeit / -1 = NICHT benutzen, maximale Gauigkeit. Beachte bei 0 ist "Math.Round()"  "Norwegische Rundung" die Exponentendarstellung muss evtl. noch manipuliert werden ?!</param>
        /// <returns></returns>
        public static string ConvertFloat2StringAndRound(float flValue, int iDigit_Minus1IfNotUsed)
        {
            if (float.IsNaN(flValue))
                return string.Empty;

            if (iDigit_Minus1IfNotUsed >= 0)
            {
                float flValue2Add = (float)Math.Pow(10, (iDigit_Minus1IfNotUsed + 1) * -1);

                if (float.IsNaN(flValue2Add))
                    return string.Empty;
                
                if (flValue >= 0)
                    flValue += flValue2Add;
                else
                    flValue -= flValue2Add;

                try
                {
                    flValue = (float)Math.Round(flValue, iDigit_Minus1IfNotUsed);
                }
                catch(Exception e)
                {
                    (new BLogFile()).LogEvents(e); 
                    return string.Empty;
                }
            }

            return BConverter.Convert2String(flValue);
        }
        /// <summary>
        /// Konvertiert flValue-Wert wird als PV interpretiert
        /// </summary>
        /// <param name="flValue">Eingabe Float-Wert wird als PV interpretiert</param>
        /// <returns>Bei Konvertierfehler wird 0 zurückgegeben</returns>
        public static Int32 ConvertFloat2Int32(float flValue, int i32Default)
        {
            if (flValue == float.NaN)
                return 0;

            try
            {
                return Convert.ToInt32(flValue);
            }
            catch
            {
            }
            return i32Default;
        }


        #endregion

        #region ConvertNonFloatingpointValues2Float

        /// <summary>
        /// Dezimalen Float-Wert wird als Hexdezimal Float-Wert interpretiert
        /// </summary>
        /// <param name="dc">Eingabe Dezimal-Wert wird als Float-Wert interpretiert</param>
        /// <returns>Bei Konvertierfehler wird 0 zurückgegeben</returns>
        public static float ConvertDecimal2Float(decimal dc, float flDefault)
        {
            try
            {
                return Convert.ToSingle(dc);
            }
            catch
            {
            }
            return flDefault;
        }//public static float ConvertDecimal2Float(decimal dc)

        /// <summary>
        /// Konvertiert ein Byte-Array in den Float-Wert, Byte-Array wird als Float interpretiert.
        /// 0=LSB;1;2;3=MSB
        /// </summary>
        /// <param name="bt">Eingabe Dezimal-Wert wird als Byte-Array interpretiert.</param>
        /// <returns>Ausgabe Dezimal-Wert float.NaN bei Fehler.</returns>

        public static float ConvertBytes2Float(byte[] bt, float flDefault)
        {
            if (bt == null)
                return flDefault;
            if (bt.Length != 4)
                return flDefault;

            try
            {
                return BitConverter.ToSingle(bt, 0);
            }
            catch
            {
            }
            return flDefault;
        }
       
        #endregion

    }
}
