/*
 * Converts between text and typed values: it splits delimited text into a jagged array of rows and
 * columns, reduces text to ASCII, parses a string into the type of a supplied default, and formats
 * a value back to text. ConvertString chooses its target from the runtime type of the default
 * value. Before parsing, it turns hex, binary, true and false text into numbers, and it hands
 * booleans to ConvertString2Bool. Parse failures never throw and give back the default. The public
 * Convert2String overloads all reach one private worker, which formats floating values with a
 * fixed number of decimals.
 */
using System;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Binder.Converter.Strings
{
   public static class BConverterStrings
    {
       /// <summary>
       /// Separators go to Regex.Split, so they are regular-expression patterns and characters such
       /// as '|' or '.' need escaping. Rows are trimmed, and blank rows are dropped with later rows
       /// moved up. For example, "a,b;;c" with ";" and "," splits into "a,b", "" and "c"; the blank
       /// row raises the count to 1, "c" lands at index 1, and the array is shrunk to 2 rows.
       /// Column cells are not trimmed. Null or empty text or separators return null.
       /// </summary>
       public static string[][] ConvertStringTo2DStringArray(string str, string strSepRow, string strSepColumn)
       {
           if (String.IsNullOrEmpty(str) || String.IsNullOrEmpty(strSepRow) || String.IsNullOrEmpty(strSepColumn)) return null;
           string[] arrRows = Regex.Split(str, strSepRow);
           if (arrRows == null) return null;
           if (arrRows.Length <= 0) return null;
           int i32RemoveCount = 0;
           string[][] str2DArray = new string[arrRows.Length][];
           for (int i = 0; i < arrRows.Length; i++)
           {
               if (arrRows[i] == null) continue;
               string strRow = arrRows[i].Trim();
               if (String.IsNullOrEmpty(strRow))
               {
                   i32RemoveCount++;
                   continue;
               }
               string[] arrColumns = Regex.Split(strRow, strSepColumn);
               if (arrColumns == null)
               {
                   i32RemoveCount++;
                   continue;
               }
               if (arrColumns.Length <= 0)
               {
                   i32RemoveCount++;
                   continue;
               }
               // Index i minus the rows skipped so far keeps the kept rows together at the front
               // of the array.
               str2DArray[i - i32RemoveCount] = new string[arrColumns.Length];
               Array.Copy(arrColumns, str2DArray[i - i32RemoveCount], arrColumns.Length); 
           }

           //remove rows: when empty rows found
           if(i32RemoveCount>0)
           Array.Resize<string[]>(ref str2DArray, str2DArray.Length - i32RemoveCount);

           // Holds one entry per non-blank row, in input order, after the resize has cut off the
           // trailing slots left by skipped rows.
           return str2DArray;
       }

       /// <summary>
       /// ASCIIEncoding replaces each character outside 0-127 with '?', so the trip through bytes
       /// gives back the text with such characters substituted, e.g. "café" becomes "caf?". A null
       /// argument makes GetBytes throw.
       /// </summary>
       public static string UTF8_2_ANSCII(string str)
       {
           ASCIIEncoding asciiEncoding = new ASCIIEncoding();
           Byte[] encodedBytes = asciiEncoding.GetBytes(str);
           string strAnscii = asciiEncoding.GetString(encodedBytes);
           return strAnscii;
       }

        /// <summary>
        /// Returns DefaultValue for null or empty text, for text that fails to parse or overflows
        /// the target, and for types not listed below, which are also logged. The target is taken
        /// from DefaultValue's runtime type, not TValue, so a null default matches no branch.
        /// </summary>
        public static TValue ConvertString<TValue>(string strValue, TValue DefaultValue)
        {
            //string
            if (string.IsNullOrEmpty(strValue)) return DefaultValue;
            // Strings are returned as given, without the lowercasing and prefix handling applied
            // to other types.
            if (typeof(TValue) == typeof(string))
            {
                if (strValue == null) return DefaultValue;
                else return (TValue)(object)strValue;
            }
            //everything else ... then string null
            
            //hex, bin oder dez
            strValue=strValue.ToLower();
            // Text starting with 0x, 0b or id0x is checked after lowercasing, so 0X matches too.
            // It is replaced by the decimal text of the number ConvertStringHexOrBinOrCANID2UInt32
            // returns, so the parsers below see plain decimal digits.
            if (strValue.StartsWith("0x") || strValue.StartsWith("0b") || strValue.StartsWith("id0x")) 
                strValue = Converter.BConverter.ConvertStringHexOrBinOrCANID2UInt32(strValue).ToString();

            //Boolean converter hack ... true and false are this converion, but we need them .... 
            if (strValue == "true"
             && typeof(TValue) != typeof(bool)) strValue = "1";
            // Mapping true and false to 1 and 0 lets numeric targets accept them, e.g. "TRUE" read
            // as Int32 gives 1; bool targets keep the words for ConvertString2Bool.
            if (strValue == "false"
                && typeof(TValue) != typeof(bool)) strValue = "0";
            //Default converter
            try
            {
                //Floating numbers
                if (DefaultValue is Single)
                    return (TValue)(object)(Convert.ToSingle(strValue.Replace(",", "."), CultureInfo.InvariantCulture.NumberFormat));
                // Floating targets replace every comma with a dot and parse with the invariant
                // culture, so "1,5" becomes 1.5 on any machine. Text that also carries group
                // separators, such as "1.000,5", turns into "1.000.5" and gives back the default.
                if (DefaultValue is Double)
                    return (TValue)(object)(Convert.ToDouble(strValue.Replace(",", "."), CultureInfo.InvariantCulture.NumberFormat));
                if (DefaultValue is Decimal)
                    return (TValue)(object)(Convert.ToDecimal(strValue.Replace(",", "."), CultureInfo.InvariantCulture.NumberFormat));

                //Integer valus:
                if (DefaultValue is SByte)
                    return (TValue)(object)(Convert.ToSByte(strValue));
                // Integer targets parse with the current culture. Fractions or out-of-range
                // values, e.g. "300" for a Byte default, throw, and the catch returns the default.
                if (DefaultValue is Int16)
                    return (TValue)(object)(Convert.ToInt16(strValue));
                if (DefaultValue is Int32)
                    return (TValue)(object)(Convert.ToInt32(strValue));
                if (DefaultValue is Int64)
                    return (TValue)(object)(Convert.ToInt64(strValue));
                if (DefaultValue is Byte)
                    return (TValue)(object)(Convert.ToByte(strValue));
                if (DefaultValue is UInt16)
                    return (TValue)(object)(Convert.ToUInt16(strValue));
                if (DefaultValue is UInt32)
                    return (TValue)(object)(Convert.ToUInt32(strValue));
                if (DefaultValue is UInt64)
                    return (TValue)(object)(Convert.ToUInt64(strValue));

                //Date
                if (DefaultValue is DateTime)
                    return (TValue)(object)(Convert.ToDateTime(strValue, CultureInfo.InvariantCulture.NumberFormat));

                //Boolean
                if (DefaultValue is Boolean)
                    return (TValue)(object)(ConvertString2Bool(strValue));
            }
            catch
            {
                // Every exception from the parsers ends here, with no log entry.
                return DefaultValue;
            }
            // Reached only when DefaultValue's type matches none of the branches above.
            new LogFile.BLogFile().LogEvents("VarType not defined in BConverter().Convert<TValue> : " + typeof(TValue).ToString());
            return DefaultValue;
        }
        /// <summary>
        /// Sends the text through ConvertStringHexOrBinOrCANID2UInt32 first and reads a non-zero
        /// number as true. If that text fails to parse as UInt32, Convert.ToBoolean is tried, then
        /// a literal true or false comparison. Anything left is logged and read as false.
        /// </summary>
        private static bool ConvertString2Bool(string strValue)
        {
            //Hex oder dez?
            if (String.IsNullOrEmpty(strValue) || String.IsNullOrEmpty(strValue)) return false;
            strValue = Converter.BConverter.ConvertStringHexOrBinOrCANID2UInt32(strValue).ToString();
            if (String.IsNullOrEmpty(strValue) || String.IsNullOrEmpty(strValue)) return false;

            //LowLevel convert types            
            try
            {
                uint ui32TestValue = Convert.ToUInt32(strValue); ;
                return (ui32TestValue != 0);
            }
            catch
            {
                //nothing to do
            }
            try
            {
                return Convert.ToBoolean(strValue);
            }
            catch
            {
                //nothing to do
            }
            strValue = strValue.ToLower();
            if (strValue == "false") return false;
            if (strValue == "true") return true;

            //found nothing i give up ...
            new LogFile.BLogFile().LogEvents("Convert to Boolean not possible for string: " + strValue);
            return false;
        }

        /// <summary>
        /// Takes the current culture's NumberDecimalDigits as the decimal count, although the text
        /// itself is formatted with the invariant culture.
        /// </summary>
        public static string Convert2String<TValue>(TValue Value, string strDefault)
        {
            return Convert2String<TValue>(Value, strDefault, NumberFormatInfo.CurrentInfo.NumberDecimalDigits);
        }
        public static string Convert2String<TValue>(TValue Value, string strDefault, int i32NumberDecimalDigitsFloatingPoint)
        {
            return Convert2String<TValue>(Value, strDefault, i32NumberDecimalDigitsFloatingPoint, false);
        }
        private static string Convert2String<TValue>(TValue Value, string strDefault, int i32NumberDecimalDigitsFloatingPoint, bool blRemove1000MarkingKomma)
        {
            /*
                Comma Decimal Point1.000,12345 -> 1.000,12
                Dot   Decimal Point1,000.12345 -> 1,000.12
            */
            try
            {
                if (Value is float)
                {
                    // NaN cannot become a decimal, so it is answered with the default before
                    // reaching the formatter.
                    if (float.IsNaN((float)(object)Value)) return strDefault;
                }
                if (Value is double)
                {
                    if (double.IsNaN((double)(object)Value)) return strDefault;
                }
                //floating: cut to number of
                if (Value is float || Value is double || Value is decimal)
                {
                    // Float and double pass through decimal, so infinities and values beyond
                    // decimal's range throw OverflowException and end in the catch with
                    // strDefault.
                    decimal dec = Convert.ToDecimal(Value);
                    // An empty culture name gives the invariant culture, so output uses ',' for
                    // groups and '.' for decimals on any machine; e.g. 1234.5678 with 2 digits
                    // becomes "1,234.57".
                    NumberFormatInfo numberFormat = new CultureInfo("", false).NumberFormat;
                    numberFormat.NumberDecimalDigits = i32NumberDecimalDigitsFloatingPoint;
                    string str = dec.ToString("N", numberFormat);
                    if (String.IsNullOrEmpty(str)) return strDefault;
                    return str;
                }
                // Non-floating values use their own ToString; a null reference throws here and the
                // catch returns strDefault.
                object objValue = Value;
                return objValue.ToString();

            }
            catch (Exception ex)
            {
                // Unlike ConvertString, failures here are logged before the default is returned.
                new LogFile.BLogFile().LogEvents(ex);
                return strDefault;
            }

        }
    }
}
