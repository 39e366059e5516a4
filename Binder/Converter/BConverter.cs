using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Binder.Converter
{
    public static class BConverter
    {
        ///// <summary>
        ///// The ch zero
        ///// </summary>
        private static char chZero = Convert.ToChar(0);
        /// <summary>
        /// The STR CRLF
        /// </summary>
        private const string strCRLF = "\r\n";
        /// <summary>
        /// The chatb
        /// </summary>
        private const char chTab = '\t';
        ///// <summary>
        ///// Converts the string.
        ///// </summary>
        ///// <typeparam name="TValue">The type of the t value.</typeparam>
        ///// <param name="strValue">The STR value.</param>
        ///// <returns>TValue.</returns>
        public static TValue ConvertString<TValue>(string strValue)
        {
            return Strings.BConverterStrings.ConvertString<TValue>(strValue, default(TValue));
        }
        ///// <summary>
        ///// Converts the string.
        ///// </summary>
        ///// <typeparam name="TValue">The type of the t value.</typeparam>
        ///// <param name="strValue">The STR value.</param>
        ///// <param name="DefaultValue">The default value.</param>
        ///// <returns>TValue.</returns>
        public static TValue ConvertString<TValue>(string strValue, TValue DefaultValue)
        {
            return Strings.BConverterStrings.ConvertString<TValue>(strValue, DefaultValue);
        }

        ///// <summary>
        ///// Converts the2 string.
        ///// </summary>
        ///// <typeparam name="TValue">The type of the t value.</typeparam>
        ///// <param name="Value">The value.</param>
        ///// <returns>System.String.</returns>
        public static string Convert2String<TValue>(TValue Value)
        {
            return Strings.BConverterStrings.Convert2String<TValue>(Value, null);
        }

        /// <summary>
        /// Converts the2 string.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="Value">The value.</param>
        /// <param name="strDefault">The STR default.</param>
        /// <returns>System.String.</returns>
        public static string Convert2String<TValue>(TValue Value, string strDefault)
        {
            return Strings.BConverterStrings.Convert2String<TValue>(Value, strDefault);
        }


        ///// <summary>
        ///// Converts the2 string.
        ///// </summary>
        ///// <typeparam name="TValue">The type of the t value.</typeparam>
        ///// <param name="Value">The value.</param>
        ///// <param name="strDefault">The STR default.</param>
        ///// <param name="blRemove1000KommaMark">if set to <c>true</c> [bl remove1000 komma mark].</param>
        ///// <returns>System.String.</returns>
        public static string Convert2String<TValue>(TValue Value, string strDefault, bool blRemove1000KommaMark)
        {
            string strRet = Strings.BConverterStrings.Convert2String<TValue>(Value, strDefault);
            if (string.IsNullOrEmpty(strRet))
                return (strDefault);

            if (blRemove1000KommaMark && strRet.Contains(",") && strRet.Contains("."))
                strRet = strRet.Replace(",", string.Empty);
            return strRet;
        }


        /////// <summary>
        /////// Converts the2 string.
        /////// </summary>
        /////// <typeparam name="TValue">The type of the t value.</typeparam>
        /////// <param name="Value">The value.</param>
        /////// <param name="strDefault">The STR default.</param>
        /////// <param name="i32CurrencyDecimalDigits">The i32 currency decimal digits.</param>
        /////// <returns>System.String.</returns>
        public static string Convert2String<TValue>(TValue Value, string strDefault, int i32CurrencyDecimalDigits)
        {
            return Strings.BConverterStrings.Convert2String<TValue>(Value, strDefault, i32CurrencyDecimalDigits);
        }
        /////// <summary>
        /////// Uts the f8_2_ ANSCII.
        /////// </summary>
        /////// <param name="str">The STR.</param>
        /////// <returns>System.String.</returns>
        public static string UTF8_2_ANSCII(string str)
        {
            return Strings.BConverterStrings.UTF8_2_ANSCII(str);
        }


        /////// <summary>
        /////// Convert String 2 Int32.
        /////// </summary>
        /////// <param name="strValue">the string</param>
        /////// <param name="iDefault">the default value</param>
        /////// <returns>int value parsed form the string</returns>
        public static Int32 ConvertString2Int32(string strValue, Int32 iDefault)
        {
            if (string.IsNullOrEmpty(strValue))
                return (iDefault);

            try { return (Convert.ToInt32(strValue)); }
            catch { return (iDefault); }
        }
        /////// <summary>
        /////// Converts the string2 int16.
        /////// </summary>
        /////// <param name="strValue">The STR value.</param>
        /////// <param name="i16Default">The default.</param>
        /////// <returns>System.Int16.</returns>
        public static Int16 ConvertString2Int16(string strValue, Int16 i16Default)
        {
            if (string.IsNullOrEmpty(strValue))
                return (i16Default);

            try { return (Convert.ToInt16(strValue)); }
            catch { return (i16Default); }
        }
        /////// <summary>
        /////// Convert String 2 U Int16.
        /////// </summary>
        /////// <param name="strValue">The string value.</param>
        /////// <param name="ui16Default">The default value.</param>
        /////// <returns>The ui16 value or default value</returns>
        public static UInt16 ConvertString2UInt16(string strValue, UInt16 ui16Default)
        {
            if (string.IsNullOrEmpty(strValue))
                return (ui16Default);

            try { return (Convert.ToUInt16(strValue)); }
            catch { return (ui16Default); }
        }
        ///// <summary>
        ///// Converts the string2 uint32.
        ///// </summary>
        ///// <param name="strValue">The STR value.</param>
        ///// <param name="ui32Default">The ui32 default.</param>
        ///// <returns>System.UInt32.</returns>
        public static UInt32 ConvertString2UInt32(string strValue, UInt32 ui32Default)
        {
            if (string.IsNullOrEmpty(strValue))
                return (ui32Default);

            try { return (Convert.ToUInt32(strValue)); }
            catch { return (ui32Default); }
        }

        /////// <summary>
        /////// Converts the C r L f string2 string array.
        /////// </summary>
        /////// <param name="str">The STR.</param>
        /////// <returns>System.String[].</returns>
        public static string[] ConvertCRLFString2StringArray(string str)
        {
            if (string.IsNullOrEmpty(str))
                return (null);

            string[] straRetValue = str.Replace(strCRLF, Convert.ToString(chZero)).Split(chZero);
            if (null == straRetValue)
                return (null);

            return (straRetValue);
        }
        ///// <summary>
        ///// Converts the TAB string2 string array.
        ///// </summary>
        ///// <param name="strTAB">The STR tab.</param>
        ///// <returns>System.String[].</returns>
        public static string[] ConvertTABString2StringArray(string strTAB)
        {
            if (string.IsNullOrEmpty(strTAB))
                return (null);

            string[] straRetValue = strTAB.Split(chTab);
            if (null == straRetValue)
                return (null);

            return (straRetValue);
        }

        /////// <summary>
        /////// Converts the decimal2byte.
        /////// </summary>
        /////// <param name="dz">The dz.</param>
        /////// <param name="btDefault">The bt default.</param>
        /////// <returns>System.Byte.</returns>
        public static byte ConvertDecimal2byte(decimal dz, byte btDefault)
        {
            try { return (decimal.ToByte(dz)); }
            catch { return (btDefault); }
        }



        /////// <summary>
        /////// Converts the version string2 uint.
        /////// </summary>
        /////// <param name="strVersionNo">The STR version no.</param>
        /////// <returns>System.UInt32.</returns>
        public static UInt32 ConvertVersionString2Uint(string strVersionNo)
        {
            if (string.IsNullOrEmpty(strVersionNo))
                return 0;

            string[] straSplit = strVersionNo.Split('.');
            if (null == straSplit)
                return 0;

            UInt32 ui32RetValue = 0;
            Array.Reverse(straSplit);
            for (int x = 0; x < straSplit.Length; x++)
            {
                UInt32 ui32Exp = (UInt32)(Math.Pow(10, x * 3));
                try
                {
                    ui32RetValue += (Convert.ToUInt32(straSplit[x]) * ui32Exp);
                }
                catch
                {
                    switch (x)
                    {
                        case 1: ui32RetValue += 1 * ui32Exp;
                            break;
                        case 2: ui32RetValue += 3 * ui32Exp;
                            break;
                    }
                }
            }
            return ui32RetValue;
        }

        #region FLOAT2BINARY,   BYTES,      FLOAT2STRING,  DECIMAL2FLOAT,      BYTES2STRING,  BYTES2FLOAT
        /////// <summary>
        /////// Converts the IEEE float to the binary representation as UInt32 value.
        /////// Mainly used for PLC Communication to store a float into 2 x 16Bit ModBus Registers
        /////// </summary>
        /////// <param name="flValue">The fl value.</param>
        /////// <returns>System.UInt32.</returns>
        public static UInt32 Float2UIn32IEEEReprensentation(float flValue)
        {
            return FloatingPoint.BConverterFloatingPoint.Float2UIn32IEEEReprensentation(flValue);
        }

        /////// <summary>
        /////// Converts the float2 string.
        /////// </summary>
        /////// <param name="flValue">The fl value.</param>
        /////// <param name="strFormat_NullIfMaxPrecision">The STR format_ null if maximum precision.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertFloat2String(float flValue, string strFormat_NullIfMaxPrecision)
        {
            return FloatingPoint.BConverterFloatingPoint.ConvertFloat2String(flValue, strFormat_NullIfMaxPrecision);
        }

        /////// <summary>
        /////// Converts the float2 string and round using System.Convert.ToSingle
        /////// </summary>
        /////// <param name="flValue">The float value.</param>
        /////// <param name="iDigit_Minus1IfNotUsed">The number of digits after round, if minus 1 .ToString() is used</param>
        /////// <returns>float value parsed form the string</returns>
        public static string ConvertFloat2StringAndRound(float flValue, int iDigit_Minus1IfNotUsed)
        {
            return FloatingPoint.BConverterFloatingPoint.ConvertFloat2StringAndRound(flValue, iDigit_Minus1IfNotUsed);
        }

        /////// <summary>
        /////// Float2s the decimal2 float.
        /////// </summary>
        /////// <param name="dc">The dc.</param>
        /////// <param name="flDefault">The fl default.</param>
        /////// <returns>System.Single.</returns>
        public static float ConvertDecimal2Float(decimal dc, float flDefault)
        {
            return FloatingPoint.BConverterFloatingPoint.ConvertDecimal2Float(dc, flDefault);
        }

        /////// <summary>
        /////// Converts a Byte Array to a float (IEEE Re-presentation)
        /////// </summary>
        /////// <param name="bt">The bt buffer (byte 0 ..3)</param>
        /////// <param name="flDefault">The float default.</param>
        /////// <returns>System.Single (float).</returns>
        public static float ConvertBytes2Float(byte[] bt, float flDefault)
        {
            return FloatingPoint.BConverterFloatingPoint.ConvertBytes2Float(bt, flDefault);
        }
        #endregion

        #region QUEUE2ARRAY
        #region Queue2Array

        /////// <summary>
        /////// Converts a queue to an array.
        /////// </summary>
        /////// <param name="qu">The qu queue to convert.</param>
        /////// <returns>System.String[] The array.</returns>
        public static string[] Queue2Array(Queue<string> qu)
        {
            if (null == qu)
                return (null);

            if (qu.Count < 1)
                return (null);

            string[] straRetValue = new string[qu.Count];
            for (int x = 0; x < straRetValue.Length; x++)
                straRetValue[x] = qu.Dequeue();
            return (straRetValue);
        }

        /////// <summary>
        /////// Converts a queue to an array.
        /////// </summary>
        /////// <param name="qu">The queue to convert.</param>
        /////// <returns>System.UInt32[] as array.</returns>
        public static UInt32[] Queue2Array(Queue<UInt32> qu)
        {
            if (null == qu)
                return (null);

            if (qu.Count < 1)
                return (null);

            UInt32[] ui32aRetValue = new UInt32[qu.Count];
            for (int x = 0; x < ui32aRetValue.Length; x++)
                ui32aRetValue[x] = qu.Dequeue();
            return (ui32aRetValue);
        }
        #endregion
        #endregion

        /////// <summary>
        /////// Converts the int32 to u int16.
        /////// </summary>
        /////// <param name="i32Value">The i32 value.</param>
        /////// <param name="ui16Default">The ui16 default.</param>
        /////// <returns>System.UInt16.</returns>
        public static UInt16 ConvertInt32ToUInt16(Int32 i32Value, UInt16 ui16Default)
        {
            return (Binder.Converter.Numbers.BConverterNumbers.ConvertInt32ToUInt16(i32Value, ui16Default));
        }


        /////// <summary>
        /////// Converts the date time ticks2 sec.
        /////// </summary>
        /////// <param name="i64Ticks">The i64 ticks.</param>
        /////// <returns>System.Single.</returns>
        public static float ConvertDateTimeTicks2Sec(long i64Ticks)
        {
            return (Binder.Converter.TimeAndDate.BConverterTimeAndDate.ConvertDateTimeTicks2Sec(i64Ticks));
        }

        /////// <summary>
        /////// Converts the date time ticks2 ms sec.
        /////// </summary>
        /////// <param name="i64Ticks">The i64 ticks.</param>
        /////// <returns>System.Int64.</returns>
        public static Int64 ConvertDateTimeTicks2MSec(long i64Ticks)
        {
            return (Binder.Converter.TimeAndDate.BConverterTimeAndDate.ConvertDateTimeTicks2MSec(i64Ticks));
        }

        /////// <summary>
        /////// Converts the date time2 time stamp.
        /////// </summary>
        /////// <param name="dt">The dt.</param>
        /////// <param name="blIncludeMilliseconds">if set to <c>true</c> [bl include milliseconds].</param>
        /////// <returns>System.String.</returns>
        public static string ConvertDateTime2TimeStamp(DateTime dt, bool blIncludeMilliseconds)
        {
            return (Binder.Converter.TimeAndDate.BConverterTimeAndDate.ConvertDateTime2TimeStamp(dt, blIncludeMilliseconds));
        }

        /////// <summary>
        /////// Converts the date time to milliseconds.
        /////// </summary>
        /////// <param name="dt">The dt.</param>
        /////// <param name="blIncludeDate">if set to <c>true</c> [bl include date].</param>
        /////// <returns>System.UInt64.</returns>
        public static UInt64 ConvertDateTime2MSec(DateTime dt, bool blIncludeDate)
        {
            return (Binder.Converter.TimeAndDate.BConverterTimeAndDate.ConvertDateTime2MSec(dt, blIncludeDate));
        }

        #region ConvertString2CSharpTyp
        /////// <summary>
        /////// Converts the string2 type.
        /////// BOOL
        /////// UINT8
        /////// INT8
        /////// ENUM
        /////// UINT16
        /////// INT16
        /////// UINT32
        /////// INT32
        /////// FLOAT
        /////// STRING
        /////// </summary>
        /////// <param name="strTyp">The STR typ.</param>
        /////// <returns>System.Type.</returns>
        public static Type ConvertString2CSharpTyp(string strTyp)
        {
            if (string.IsNullOrEmpty(strTyp))
                return (null);

            strTyp = strTyp.ToLower().Trim();
            switch (strTyp)
            {
                case "bool": return (typeof(bool));
                case "uint8": return (typeof(byte));
                case "int8": return (typeof(sbyte));
                case "enum": return (typeof(Enum));
                case "uint16": return (typeof(UInt16));
                case "int16": return (typeof(Int16));
                case "uint32": return (typeof(UInt32));
                case "int32": return (typeof(Int32));
                case "float": return (typeof(float));
                case "string": return (typeof(string));
            }
            new Binder.LogFile.BLogFile().LogEvents("Not C# Vriable Type fount or defind for:" + strTyp);
            return (null);
        }
        #endregion


        /////// <summary>
        /////// Converts the string hex or bin or can identifier to UIn 32.
        /////// </summary>
        /////// <param name="strHexValue">The STR hex value.</param>
        /////// <returns>System.UInt32.</returns>
        public static UInt32 ConvertStringHexOrBinOrCANID2UInt32(string strHexValue)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertStringHexOrBinOrCANID2UInt32(strHexValue));
        }

        /////// <summary>
        /////// Converts the string hex or bin or can identifier to UIn 32.
        /////// </summary>
        /////// <param name="strHexValue">The STR hex value.</param>
        /////// <param name="uiDefaultValue">The UI default value.</param>
        /////// <returns>System.UInt32.</returns>
        public static UInt32 ConvertStringHexOrBinOrCANID2UInt32(string strHexValue, UInt32 uiDefaultValue)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertStringHexOrBinOrCANID2UInt32(strHexValue, uiDefaultValue));
        }

        ///// <summary>
        ///// Converts the string hex or bin or can identifier to UIn 32.
        ///// </summary>
        ///// <param name="strValue">The STR value.</param>
        ///// <param name="ConvertError">if set to <c>true</c> [convert error].</param>
        ///// <returns>System.UInt32.</returns>
        public static UInt32 ConvertStringHexOrBinOrCANID2UInt32(string strValue, out bool ConvertError)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertStringHexOrBinOrCANID2UInt32(strValue, out ConvertError));
        }

        /////// <summary>
        /////// Converts the UINT32 to hex string.
        /////// </summary>
        /////// <param name="uiValue">The ui value.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertUInt32ToHexString(UInt32 uiValue)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertUInt32ToHexString(uiValue));
        }

        /////// <summary>
        /////// Converts the int32 to hex string16 bit.
        /////// </summary>
        /////// <param name="i32Value">The i32 value.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertInt32ToHexString16Bit(Int32 i32Value)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertInt32ToHexString16Bit(i32Value));
        }

        /////// <summary>
        /////// Convert Hex String 2 Int32.
        /////// </summary>
        /////// <param name="strHexValue">the string</param>
        /////// <param name="iDefault">The default value</param>
        /////// <returns>System.Int32.</returns>

        public static Int32 ConvertHexString2Int32(string strHexValue, Int32 iDefault)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertHexString2Int32(strHexValue, iDefault));
        }

        /////// <summary>
        /////// Converts the hexadecimal string2 uint32.
        /////// </summary>
        /////// <param name="strHexValue">The STR hexadecimal value.</param>
        /////// <param name="ui32Default">The ui32 default.</param>
        /////// <returns>System.UInt32.</returns>
        public static UInt32 ConvertHexString2UInt32(string strHexValue, UInt32 ui32Default)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertHexString2UInt32(strHexValue, ui32Default));
        }

        /////// <summary>
        /////// Converts the hexadecimal string2 int64.
        /////// </summary>
        /////// <param name="strHexValue">The STR hexadecimal value.</param>
        /////// <param name="i64Default">The i64 default.</param>
        /////// <returns>System.Int64.</returns>
        public static Int64 ConvertHexString2Int64(string strHexValue, Int64 i64Default)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertHexString2Int64(strHexValue, i64Default));
        }

        /////// <summary>
        /////// Converts the hexadecimal string2 ui int64.
        /////// </summary>
        /////// <param name="strHexValue">The STR hexadecimal value.</param>
        /////// <param name="ui64Default">The ui64 default.</param>
        /////// <returns>System.UInt64.</returns>
        public static UInt64 ConvertHexString2UInt64(string strHexValue, UInt64 ui64Default)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertHexString2UInt64(strHexValue, ui64Default));
        }

        /////// <summary>
        /////// Converts the hexadecimal string2 UINT16.
        /////// </summary>
        /////// <param name="strHexValue">The STR hexadecimal value.</param>
        /////// <param name="ui16Default">The ui16 default.</param>
        /////// <returns>System.UInt16.</returns>
        public static UInt16 ConvertHexString2UInt16(string strHexValue, UInt16 ui16Default)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertHexString2UInt16(strHexValue, ui16Default));
        }

        /////// <summary>
        /////// Converts the hexadecimal string2 float.
        /////// </summary>
        /////// <param name="strHexValue">The STR hexadecimal value.</param>
        /////// <returns>System.Single.</returns>
        public static float ConvertHexString2Float(string strHexValue)
        {
            return (Binder.Converter.Hex.BConverterHex.ConvertHexString2Float(strHexValue));
        }

        #region Convert UINT16
        /////// <summary>
        /////// ConvertUInt16: MSB - LSB
        /////// </summary>
        /////// <param name="ui16Value">The ui16 value.</param>
        /////// <returns>System.Boolean[].</returns>
        public static bool[] ConvertUInt16ToBoolArray(UInt16 ui16Value)
        {
            return (Binder.Converter.Binary.BConverterBinary.ConvertUInt16ToBoolArray(ui16Value));
        }


        /////// <summary>
        /////// ConvertFromBinString2Uint16: MSB - LSB
        /////// </summary>
        /////// <param name="strBinValue">The STR bin value.</param>
        /////// <param name="ui16Value">The ui16 value.</param>
        /////// <returns>System.Boolean.</returns>
        public static bool Convert16BitBinString2Uint16(string strBinValue, out UInt16 ui16Value)
        {
            return (Binder.Converter.Binary.BConverterBinary.Convert16BitBinString2Uint(strBinValue, out ui16Value));
        }


        /////// <summary>
        /////// Converts the bool array to u in16.
        /////// </summary>
        /////// <param name="blArray">The bl array.</param>
        /////// <returns>System.UInt16.</returns>
        public static UInt16 ConvertBoolArrayToUInt16(bool[] blArray)
        {
            return (Binder.Converter.Binary.BConverterBinary.ConvertBoolArrayToUInt16(blArray));
        }


        /////// <summary>
        /////// Converts the u int16 to binary string.
        /////// </summary>
        /////// <param name="ui16Value">The ui16 value.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertUInt16ToBinaryString(UInt16 ui16Value)
        {
            return (Binder.Converter.Binary.BConverterBinary.ConvertUInt16ToBinaryString(ui16Value));
        }


        /////// <summary>
        /////// Converts the bool array to16 bit binary string.
        /////// </summary>
        /////// <param name="blArray">The bl array.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertBoolArrayTo16BitBinaryString(bool[] blArray)
        {
            UInt16 ui16Value = ConvertBoolArrayToUInt16(blArray);
            return (ConvertUInt16ToBinaryString(ui16Value));
        }


        /////// <summary>
        /////// Converts the16 bit binary string to bool array.
        /////// </summary>
        /////// <param name="strValue">The STR value.</param>
        /////// <returns>System.Boolean[].</returns>
        public static bool[] Convert16BitBinaryStringToBoolArray(string strValue)
        {
            UInt16 ui16Value = 0;
            Convert16BitBinString2Uint16(strValue, out ui16Value);
            return (ConvertUInt16ToBoolArray(ui16Value));
        }
        #endregion

        #region Convert UINT32

        /////// <summary>
        /////// Converts the u int32 to bool array.
        /////// </summary>
        /////// <param name="ui32Value">The ui32 value.</param>
        /////// <returns>System.Boolean[].</returns>
        public static bool[] ConvertUInt32ToBoolArray(UInt32 ui32Value)
        {
            return (Binder.Converter.Binary.BConverterBinary.ConvertUInt32ToBoolArray(ui32Value));
        }


        /////// <summary>
        /////// Converts the32 bit bin string2 UINT32.
        /////// </summary>
        /////// <param name="strBinValue">The STR bin value.</param>
        /////// <param name="ui32Value">The ui32 value.</param>
        /////// <returns>System.Boolean.</returns>
        public static bool Convert32BitBinString2UInt32(string strBinValue, out UInt32 ui32Value)
        {
            return (Binder.Converter.Binary.BConverterBinary.Convert32BitBinString2Uint(strBinValue, out ui32Value));
        }

        /////// <summary>
        /////// Converts the bool array to u int32.
        /////// </summary>
        /////// <param name="blArray">The bl array.</param>
        /////// <returns>System.UInt32.</returns>
        public static UInt32 ConvertBoolArrayToUInt32(bool[] blArray)
        {
            return (Binder.Converter.Binary.BConverterBinary.ConvertBoolArrayToUInt32(blArray));
        }
        /////// <summary>
        /////// Converts the u int32 to binary string.
        /////// </summary>
        /////// <param name="ui32Value">The ui32 value.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertUInt32ToBinaryString(UInt32 ui32Value)
        {
            return (Binder.Converter.Binary.BConverterBinary.ConvertUInt32ToBinaryString(ui32Value));
        }
        /////// <summary>
        /////// Converts the bool array to32 bit binary string.
        /////// </summary>
        /////// <param name="blArray">The bl array.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertBoolArrayTo32BitBinaryString(bool[] blArray)
        {
            UInt32 ui32Value = ConvertBoolArrayToUInt32(blArray);
            return (ConvertUInt32ToBinaryString(ui32Value));
        }
        /////// <summary>
        /////// Converts the32 bit binary string to bool array.
        /////// </summary>
        /////// <param name="strValue">The STR value.</param>
        /////// <returns>System.Boolean[].</returns>
        public static bool[] Convert32BitBinaryStringToBoolArray(string strValue)
        {
            UInt32 ui32Value = 0;
            Convert32BitBinString2UInt32(strValue, out ui32Value);
            return (ConvertUInt32ToBoolArray(ui32Value));
        }
        #endregion


        /////// <summary>
        /////// Converts the hexadecimal string2 string.
        /////// </summary>
        /////// <param name="strHexString">The STR hexadecimal string.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertHexString2String(string strHexString)
        {
            return (ConvertBytes2String(ConvertHexString2Bytes(strHexString, false)));
        }

        /////// <summary>
        /////// Converts the string2 hexadecimal string.
        /////// </summary>
        /////// <param name="strValue">The STR value.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertString2HexString(string strValue)
        {
            if (null == strValue)
                return (null);

            StringBuilder sb = new StringBuilder();
            byte[] bt = ConvertString2Bytes(strValue);      // the encoding ConvertHexString2String reads back
            for (int x = 0; x < bt.Length; x++)
                sb = sb.Append(bt[x].ToString("X2"));
            return (sb.ToString());
        }

        /////// <summary>
        /////// Converts the exeption2 error string.
        /////// </summary>
        /////// <param name="ex">The ex.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertExeption2ErrorString(Exception ex)
        {
            return (ex.Message + strCRLF + ex.Source + strCRLF + ex.StackTrace + strCRLF + ex.Data.ToString());
        }


        /////// <summary>
        /////// Lists the names and values of an Enum
        /////// </summary>
        /////// <param name="tpEnum">Enum Type</param>
        /////// <param name="i32Values">(RET) List Values</param>
        /////// <param name="str">(RET) List Strings</param>
        /////// <param name="strErrorMessage">(RET) Error Message is an error occurred</param>
        /////// <returns>true if an error is occurred</returns>
        public static bool ConvertEnum2Int32ValueAndStringArray(Type tpEnum, out Int32[] i32Values, out string[] str, out string strErrorMessage)
        {
            i32Values = null;
            str = null;
            strErrorMessage = null;

            try
            {
                str = Enum.GetNames(tpEnum);
                i32Values = (Int32[])Enum.GetValues(tpEnum);
            }
            catch (Exception e)
            {
                strErrorMessage = e.Message + strCRLF + e.Source + strCRLF + e.StackTrace + strCRLF;
                return (true);
            }

            return (false);
        }

        /////// <summary>
        /////// Gets a List of T which is named by the parameter T
        /////// List names.Clear();
        /////// List names.Add("Default");
        /////// List names.AddRange(GenericEnumHelper.ConvertEnumToList<Test>())
        /////// </summary>
        /////// <typeparam name="T">T is the type of the list to return and generated</typeparam>
        /////// <returns>The list of enum values</returns>
        public static List<T> ConvertEnumToList<T>()
        {
            Type tpEnum = typeof(T);

            if (tpEnum.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");
            return new List<T>(Enum.GetValues(tpEnum) as IEnumerable<T>);
        }

        /////// <summary>
        /////// Removes the zerros before and behind of the IP
        /////// 
        /////// 000.001.002.003 ----> 0.1.2.3
        /////// 0.1.2.3 ----------->  0.1.2.3
        /////// 
        /////// </summary>
        /////// <param name="strIPSting">The STR ip sting.</param>
        /////// <returns>System.String.</returns>
        public static string IPStringRemoveZerros(string strIPSting)
        {
            string[] straIP = strIPSting.Split('.');
            if (null == straIP)
                return (null);

            if (straIP.Length != 4)
                return (null);

            string strRetValue = string.Empty;

            for (int x = 0; x < straIP.Length; x++)
            {
                try
                {
                    strRetValue += (Convert.ToByte(straIP[x]) + ".");
                }
                catch (Exception ex)
                {
                    new Binder.LogFile.BLogFile().LogEvents(ex);
                    return (null);
                }
            }

            strRetValue = strRetValue.Substring(0, strRetValue.Length - 1);

            return (strRetValue);
        }


        /////// <summary>
        /////// Converts a special formatted string to an IP endpoint
        /////// 
        /////// Parameter example
        /////// IP:169.254.084.002 Port:27765 MAC:00-80-A3-00-00-01
        /////// ---------print:--------
        /////// 
        /////** PARSED 169.254.84.2 port: 27765 **
        /////// </summary>
        /////// <param name="strIPCOMPort">The STR ip COM port.</param>
        /////// <returns>System.Net.IPEndPoint.</returns>
        public static System.Net.IPEndPoint ConvertTCPCOMPortInfo2IPEndpoint(string strIPCOMPort)
        {
            string[] straRetValue = strIPCOMPort.Split(' ');
            if (null == straRetValue)
                return (null);

            if (straRetValue.Length < 3)
                return (null);


            int iFoundAt = straRetValue[0].IndexOf(":");
            if (iFoundAt < 0)
                return (null);


            string strHostIp = straRetValue[0].Substring(iFoundAt + 1, straRetValue[0].Length - iFoundAt - 1);
            if (string.IsNullOrEmpty(strHostIp))
                return (null);

            strHostIp = ("." + strHostIp).Replace(".000", ".x");
            strHostIp = strHostIp.Replace(".00", ".");
            strHostIp = strHostIp.Replace(".0", ".");
            strHostIp = strHostIp.Replace(".x", ".0").Substring(1);


            iFoundAt = straRetValue[1].IndexOf(":");
            if (iFoundAt < 0)
                return (null);


            string strHostPort = straRetValue[1].Substring(iFoundAt + 1, straRetValue[1].Length - iFoundAt - 1);
            if (string.IsNullOrEmpty(strHostPort))
                return (null);

            try
            {
                return (new System.Net.IPEndPoint(ConvertStringIP2IPAddress(strHostIp), Convert.ToInt32(strHostPort)));
            }
            catch (Exception e)
            {
                new Binder.LogFile.BLogFile().LogEvents(e);
                return (null);
            }
        }

        /////// <summary>
        /////// Converts the string ip2 ip address.
        /////// </summary>
        /////// <param name="strIP">The STR ip.</param>
        /////// <returns>System.Net.IPAddress.</returns>
        public static System.Net.IPAddress ConvertStringIP2IPAddress(string strIP)
        {
            return (System.Net.IPAddress.Parse(strIP));
        }


        /////// <summary>
        /////// Converts the bytes2 string.
        /////// </summary>
        /////// <param name="bt">The bt.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertBytes2String(byte[] bt)
        {
            return (Binder.Converter.Bytes.BConverterBytes.ConvertBytes2String(bt));
        }

        /////// <summary>
        /////// Converts the bytes2 string.
        /////// </summary>
        /////// <param name="bt">The b TBL rx.</param>
        /////// <param name="strDefaultValue">The STR default value.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertBytes2String(byte[] bt, string strDefaultValue)
        {
            return (Binder.Converter.Bytes.BConverterBytes.ConvertBytes2String(bt, strDefaultValue));
        }

        /////// <summary>
        /////// Converts the string2 bytes.
        /////// </summary>
        /////// <param name="str">The str.</param>
        /////// <returns>System.Byte[].</returns>
        public static byte[] ConvertString2Bytes(string str)
        {
            return (Binder.Converter.Bytes.BConverterBytes.ConvertString2Bytes(str));
        }
        /////// <summary>
        /////// Converts to bytes.
        /////// </summary>
        /////// <param name="str">The str.</param>
        /////// <param name="enEnCode">The en en code.</param>
        /////// <returns>System.Byte[].</returns>
        public static byte[] ConvertString2Bytes(string str, Enum enEnCode)
        {
            return (Binder.Converter.Bytes.BConverterBytes.ConvertString2Bytes(str, enEnCode));
        }



        /////// <summary>
        /////// Converts the bytes2 string.
        /////// </summary>
        /////// <param name="bt">The bt.</param>
        /////// <param name="enEnCode">The en en code.</param>
        /////// <returns>System.String.</returns>
        public static string ConvertBytes2String(byte[] bt, Enum enEnCode)
        {
            return (Binder.Converter.Bytes.BConverterBytes.ConvertBytes2String(bt, enEnCode));
        }


        /////// <summary>
        /////// Converts a string to byte array
        /////// 
        /////// DCBA Means
        /////// AB are bytes 0 and 1 of Data[2]
        /////// CD are bytes 2 and 3 of Data[3]
        /////// </summary>
        /////// <param name="strHexValue">The STR hexadecimal value.</param>
        /////// <param name="blStringIsInHighToLowByteOrder">the string is not in natural byte order. Ascii byte order</param>
        /////// <returns>System.Byte[].</returns>

        public static byte[] ConvertHexString2Bytes(string strHexValue, bool blStringIsInHighToLowByteOrder)
        {
            return ConvertHexString2Bytes(strHexValue, blStringIsInHighToLowByteOrder, true);
        }

        /////// <summary>
        /////// Converts a string to byte array
        /////// 
        /////// DCBA Means
        /////// AB are bytes 0 and 1 of Data[2]
        /////// CD are bytes 2 and 3 of Data[3]
        /////// </summary>
        /////// <param name="strHexValue">The STR hexadecimal value.</param>
        /////// <param name="blStringIsInHighToLowByteOrder">if set to <c>true</c> [bl string is in high to low byte order].</param>
        /////// <param name="AddZeroInFrontIfCountIsUneven">if set to <c>true</c> [add zero in front if count is uneven].</param>
        /////// <returns>System.Byte[].</returns>
        public static byte[] ConvertHexString2Bytes(string strHexValue, bool blStringIsInHighToLowByteOrder, bool AddZeroInFrontIfCountIsUneven)
        {
            return (Binder.Converter.Bytes.BConverterBytes.ConvertHexString2Bytes(strHexValue, blStringIsInHighToLowByteOrder, AddZeroInFrontIfCountIsUneven));

        }


        /////// <summary>
        /////// Converts a byte array to a hex string.
        /////// </summary>
        /////// <param name="bt">The bt array.</param>
        /////// <param name="blStringInHighToLowByteOrder">if set to <c>true</c> [bl string in high to low byte order].</param>
        /////// <returns>System.String.</returns>
        public static string ConvertBytes2HexString(byte[] bt, bool blStringInHighToLowByteOrder)
        {
            return (Binder.Converter.Bytes.BConverterBytes.ConvertBytes2HexString(bt, blStringInHighToLowByteOrder));
        }

        /////// <summary>
        /////// Convert String to Float
        /////// </summary>
        /////// <param name="strFloatValue">String Value e.g. 1.234</param>
        /////// <returns>float value parsed form the string</returns>
        public static float ConvertFloatString2Single(string strFloatValue)
        {
            return (ConvertFloatString2Single(strFloatValue, float.NaN));
        }

        /////// <summary>
        /////// Convert String to Float
        /////// </summary>
        /////// <param name="strFloatValue">String Value e.g. 1.234</param>
        /////// <param name="flDefault">(default is Single.NaN)</param>
        /////// <returns>float value parsed form the string</returns>
        public static float ConvertFloatString2Single(string strFloatValue, float flDefault)
        {
            try
            {
                string strTemp = strFloatValue.Replace(",", ".");
                if (strTemp.Contains(".") == false)
                    strTemp = strTemp + ".0";
                return (Convert.ToSingle(strTemp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
            }
            catch (Exception e)
            {
                new Binder.LogFile.BLogFile().LogEvents(e);
                return (flDefault);
            }
        }

        /////// <summary>
        /////// Convert String to Double
        /////// </summary>
        /////// <param name="strFloatValue">float value in the format 2.488</param>
        /////// <returns>Double value parsed form the string</returns>
        public static double ConvertFloatString2Double(string strFloatValue)
        {
            return (ConvertFloatString2Double(strFloatValue, double.NaN));
        }

        /////// <summary>
        /////// Convert String to Double
        /////// </summary>
        /////// <param name="strFloatValue">float value in the format 2.488</param>
        /////// <param name="dbDefault">the default (double.NaN)</param>
        /////// <returns>Double value parsed form the string</returns>
        public static double ConvertFloatString2Double(string strFloatValue, double dbDefault)
        {
            try
            {
                string strTemp = strFloatValue.Replace(",", ".");
                return (Convert.ToDouble(strTemp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
            }
            catch (Exception e)
            {
                new Binder.LogFile.BLogFile().LogEvents(e);
                return (dbDefault);
            }
        }

        /////// <summary>
        /////// Convert String to Decimal
        /////// </summary>
        /////// <param name="strFloatValue"></param>
        /////// <returns></returns>
        public static decimal ConvertFloatString2Decimal(string strFloatValue)
        {
            try
            {
                string strTemp = strFloatValue.Replace(",", ".");
                return (Convert.ToDecimal(strTemp, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
            }
            catch (Exception e)
            {
                new Binder.LogFile.BLogFile().LogEvents(e);
                return (new decimal(0));
            }
        }

        /////// <summary>
        /////// Convert Float to String using the Invariant format ( 1.0 Point instead of 1,0 Komma 
        /////// </summary>
        /////// <param name="flValue">float value</param>
        /////// <returns>string representation of a float value or a NULL if an error occurred</returns>

        public static string ConvertFloat2DecimalPointString(float flValue)
        {
            try
            {
                return (Convert.ToString(flValue, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
            }
            catch (Exception e)
            {
                new Binder.LogFile.BLogFile().LogEvents(e);
                return (null);
            }
        }

        /////// <summary>
        /////// Converts the float2 int32.
        /////// </summary>
        /////// <param name="flValue">The fl value.</param>
        /////// <param name="i32Default">The i32 default.</param>
        /////// <returns>System.Int32.</returns>

        public static int ConvertFloat2Int32(float flValue, int i32Default)
        {
            return (Binder.Converter.FloatingPoint.BConverterFloatingPoint.ConvertFloat2Int32(flValue, i32Default));
        }

        /////// <summary>
        /////// Convert Double to String using the Invariant format ( 1.0 Point instead of 1,0 Komma 
        /////// </summary>
        /////// <param name="dbValue">the double value</param>
        /////// <returns>string representation of a double value or a NULL if an error occurred</returns>
        public static string ConvertFloat2DecimalPointString(double dbValue)
        {
            try
            {
                return (Convert.ToString(dbValue, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
            }
            catch (Exception e)
            {
                new Binder.LogFile.BLogFile().LogEvents(e);
                return (null);
            }
        }

        /////// <summary>
        /////// Convert Decimal to String using the Invariant format ( 1.0 Point instead of 1,0 Komma 
        /////// </summary>
        /////// <param name="dcValue">the decimal value</param>
        /////// <returns>string representation of a decimal value or a NULL if an error occurred</returns>
        public static string ConvertFloat2DecimalPointString(decimal dcValue)
        {
            try
            {
                return (Convert.ToString(dcValue, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
            }
            catch (Exception e)
            {
                new Binder.LogFile.BLogFile().LogEvents(e);
                return (null);
            }
        }
    }
}
