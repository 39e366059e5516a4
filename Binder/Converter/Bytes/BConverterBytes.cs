using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Binder.LogFile;

namespace Binder.Converter.Bytes
{
    public static class BConverterBytes
    {
        
        /// <summary>
        /// Converts a byte array to a string
        /// </summary>
        /// <param name="bt">ByteArray</param>
        /// <returns>A string if conversion was done without error<br/>else null</returns>
        public static string ConvertBytes2String(byte[] bt)
        {
            return ConvertBytes2String(bt, enEncode.DEFAULT);
        }
        /// <summary>
        /// Converts a byte array to a string
        /// </summary>
        /// <param name="bt">ByteArray</param>
        /// <returns>A string if conversion was done without error<br/>else default value defined by <b>strDefaultValue</b></returns>
        public static string ConvertBytes2String(byte[] bt, string strDefaultValue)
        {
            string strResult = ConvertBytes2String(bt, enEncode.DEFAULT);
            if (strResult == null)
                return strDefaultValue;

            return strResult;
        }
        ///<summary >Converts a string to a byte array</summary>
        /// <param name="str">string</param>
        /// <returns>Byte Array</returns>
        public static byte[] ConvertString2Bytes(string str)
        {
            return ConvertString2Bytes(str,enEncode.DEFAULT);
        }
        ///<summary >Converts a string to a byte array</summary>
        /// <param name="str">string</param>
        /// <param name="enEnCode">Encoding</param>
        /// <returns>Byte Array</returns>
        public static byte[] ConvertString2Bytes(string str, Enum enEnCode)
        {
            if (str == null)
                return null;
            try
            {
                switch (Convert.ToInt32(enEnCode))
                {
                    //No Unicode-format
                    case (int)enEncode.DEFAULT: 
                        return Encoding.Default.GetBytes(str);

                    //Unicode-format
                    case (int)enEncode.UTF7:
                        return Encoding.UTF7.GetBytes(str);

                    case (int)enEncode.UTF8:
                        return Encoding.UTF8.GetBytes(str);

                    case (int)enEncode.UTF32:
                        return Encoding.UTF32.GetBytes(str);

                    case (int)enEncode.ASCII:
                        return Encoding.ASCII.GetBytes(str);

                    case (int)enEncode.BIGENDIANUNICODE:
                        return Encoding.BigEndianUnicode.GetBytes(str);

                    case (int)enEncode.UNICODE:
                        return Encoding.Unicode.GetBytes(str);

                    default:
                        return Encoding.Default.GetBytes(str);
                }
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                return null;
            }
            
        }
        ///<summary >Converts a byte array to a string</summary>
        /// <param name="bt">byte array</param>
        /// <param name="enEnCode">Encoding</param>
        /// <returns>strinh</returns>
        public static string ConvertBytes2String(byte[] bt, Enum enEnCode)
        {
            if (bt == null)
                return null;
            try
            {
                switch (Convert.ToInt32(enEnCode))
                {
                    //No Unicode-format
                    case (int)enEncode.DEFAULT:
                        return Encoding.Default.GetString(bt);

                    //Unicode-format
                    case (int)enEncode.UTF7:
                        return Encoding.UTF7.GetString(bt);

                    case (int)enEncode.UTF8:
                        return Encoding.UTF8.GetString(bt);

                    case (int)enEncode.UTF32:
                        return Encoding.UTF32.GetString(bt);

                    case (int)enEncode.ASCII:
                        return Encoding.ASCII.GetString(bt);

                    case (int)enEncode.BIGENDIANUNICODE:
                        return Encoding.BigEndianUnicode.GetString(bt);

                    case (int)enEncode.UNICODE:
                        return Encoding.Unicode.GetString(bt);

                    default:
                        return Encoding.Default.GetString(bt);
                }
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                return null;
            }

        }
        /// <summary>
        /// Converts a hex string to a byte array
        /// Adds a zero in front uneven count of characters AddZeroInFrontIfCountIsUneven = true + reversed byte order
        /// </summary>
        /// <param name="str">string</param>
        /// <param name="blStringIsInHighToLowByteOrder"></param>
        /// <returns>Byte array</returns>
        public static byte[] ConvertHexString2Bytes(string strHexValue, bool blStringIsInHighToLowByteOrder)
        {
            return ConvertHexString2Bytes(strHexValue, blStringIsInHighToLowByteOrder, true);
        }
        /// <summary>
        /// Converts a hex string to a byte array
        /// </summary>
        /// <param name="strHexValue">hex</param>
        /// <param name="blStringIsInHighToLowByteOrder">will reverse byte order --> lowest byte first</param>
        /// <param name="AddZeroInFrontIfCountIsUneven">If true then 0 will be added to reach even length</param>
        /// <returns></returns>
        public static byte[] ConvertHexString2Bytes(string strHexValue, bool blStringIsInHighToLowByteOrder, bool AddZeroInFrontIfCountIsUneven)
        {
            if (string.IsNullOrEmpty(strHexValue))
                return null;
            strHexValue = strHexValue.Trim();
            if (strHexValue.Contains(" "))
                strHexValue = strHexValue.Replace(" ", string.Empty);
            //Entfernen der Bindestriche
            if (strHexValue.Contains("-"))
                strHexValue = strHexValue.Replace("-", string.Empty);
            if (string.IsNullOrEmpty(strHexValue))
                return null;

            /**
             * Wenn einzellnes Zeichen dann 0 voranstellen
             */
            int iReminder = 0;
            Math.DivRem(strHexValue.Length, 2, out iReminder);
            if (iReminder > 0)
            {
                if (AddZeroInFrontIfCountIsUneven)
                    strHexValue = "0" + strHexValue;//Nullen voranstellen
                else
                    strHexValue += "0";//Nullen hintenanstellen
            }

            byte[] bt = null;
            try
            {
                int i32ReservingSpace = strHexValue.Length / 2;
                bt = new byte[i32ReservingSpace];
                int i32Startindex = 0;
                for (int i = 0; i < bt.Length; i++)
                {
                    bt[i] = byte.Parse(strHexValue.Substring(i32Startindex, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
                    i32Startindex += 2;
                }
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                return null;
            }
            if (blStringIsInHighToLowByteOrder)
                Array.Reverse(bt);
            return bt;
        }
        /// <summary>
        /// converts a byte array to hex string
        /// </summary>
        /// <param name="bt">byte array</param>
        /// <param name="blStringInHighToLowByteOrder">will revert byte order</param>
        /// <returns>hex string</returns>
        public static string ConvertBytes2HexString(byte[] bt,bool blStringInHighToLowByteOrder)
        {
           
            if (blStringInHighToLowByteOrder)
                bt = Enumerable.Reverse(bt).ToArray();
            return BitConverter.ToString(bt, 0, bt.Length).Replace("-", string.Empty);
            
        }
        public enum enEncode
        {
            //http://de.wikipedia.org/wiki/ASCII
            ASCII = 0,
            //http://de.wikipedia.org/wiki/UTF-8
            UTF8,
            //http://de.wikipedia.org/wiki/UTF-7
            UTF7,
            //http://de.wikipedia.org/wiki/UTF-32
            UTF32,
            //http://de.wikipedia.org/wiki/UTF-16
            //Kleinste Einheit eines Zeichens ist 2 Byte groß, große Zeichen (o840.000-Zeichen-Attribute) werden durch zwei Blocks zu 2 Byte kodiert
            //Byte-Anordnung (Endianness) ist nicht definiert; Ist im Gegensatz zum UTF-32-Big-Endian und UTF-32-Little-Endian nicht explizit festgelegt.
            UNICODE,
            BIGENDIANUNICODE,
            //NOUNICODE
            DEFAULT
        }
    }
}
