using System;
using Binder.Converter.Binary;
using Binder.LogFile;

               
        namespace Binder.Converter.Hex
        {      


            /// <summary>
            /// Convert some values in hexadecimal representation
            /// </summary>
            public static class BConverterHex
            {

                #region Preludes


                /// <summary>
                /// Hexadezimal-Kennung
                /// </summary>
                private const string strHexMarker = "0x";
                /// <summary>
                ///  Binär-Kennung
                /// </summary>
                private const string strBinMarker = "0b";
                /// <summary>
                /// prelude C_Terminal CAN-ID
                ///  "ID0x"
                /// </summary>
                private const string strCANIDPrelude = "ID0x";

                #endregion

                #region NumericValues2Uint32

                /// <summary>
                /// convert a hexadecimal presentation of a number to a uint, prelude 0x is accepted 
                /// If an error occours 0 is return
                /// </summary>
                /// <param name="strHexValue">value in hexadecimal presentation</param>
                /// <returns>uint</returns>
                public static uint ConvertStringHexOrBinOrCANID2UInt32(string strHexValue)
                {
                    return ConvertStringHexOrBinOrCANID2UInt32(strHexValue, 0);
                }//public static uint ConvertStringHexOrBinOrCANID2UInt32(string strHexValue)

                /// <summary>
                /// convert a hexadecimal presentation of a number to a uint, prelude 0x is accepted 
                /// If an error occours 0 is return
                /// </summary>
                /// <param name="strHexValue">value in hexadecimal presentation</param>
                /// <param name="uiDefaultValue ">if convert errror occours return this value</param>
                /// <returns>uint</returns>
                public static uint ConvertStringHexOrBinOrCANID2UInt32(string strHexValue, uint uiDefaultValue)
                {
                    if (string.IsNullOrEmpty(strHexValue))
                        return uiDefaultValue;

                    bool blError = false;
                    uint uiret = ConvertStringHexOrBinOrCANID2UInt32(strHexValue, out blError);
                    if (blError)
                        return uiDefaultValue;
                    else
                        return uiret;
                }//public static uint ConvertStringHexOrBinOrCANID2UInt32(string strHexValue,uint uiDefaultValue)

                /// <summary>
                /// convert a hexadecimal or binary presentation of a number to a uint, prelude "0X" is accepted 
                /// if text starts with CAN, spaces and prelude "ID0X" will be removed.
                /// returned value: 0=if an error occours or the value ist really 0.
                /// "ConvertError" will tell you when an error occours.
                /// </summary>
                /// <param name="strHexValue">value in hexadecimal presentation</param>
                /// <param name="ConvertError"> returns if an convert error occours. </param>
                /// <returns>uint</returns>
                public static uint ConvertStringHexOrBinOrCANID2UInt32(string strValue, out bool ConvertError)
                {                    
                    ConvertError = false;
                    if (string.IsNullOrEmpty(strValue))
                    {
                        ConvertError = true;                       
                        return 0;
                    }

                    if (strValue.Contains(":"))
                    {
                        ConvertError = true;
                        return 0;
                    }

                    strValue = strValue.ToLower();
                    if (strValue.StartsWith(BConverterHex.strCANIDPrelude.ToLower()))
                    {
                        //ID0x in Stringwert C-Terminal
                        strValue = strValue.Replace(BConverterHex.strCANIDPrelude.ToLower(), "");
                    }
                    else if (strValue.StartsWith(strHexMarker))
                    {
                        strValue = strValue.Replace(strHexMarker, "");
                    }
                    else
                    {
                        //Anderweitige Kennungen
                        if (strValue.StartsWith(strBinMarker) && strValue.Length >= 10)
                        {
                            uint uiret1 = 0;
                            if (!BConverterBinary.Convert32BitBinString2Uint(strValue, out uiret1))
                            {
                                return uiret1;
                            }
                        }

                        if (strValue == "true")
                        {
                            return 1;
                        }
                        else if (strValue == "false")
                        {
                            return 0;
                        }
                    }

                    try
                    {
                        return UInt32.Parse(strValue, System.Globalization.NumberStyles.HexNumber);
                    }
                    catch (Exception e)
                    {
                        string strMessage = string.Empty;
                        if (string.IsNullOrEmpty(strValue))
                            strMessage = "strValue == Null or Empty";
                        else
                            strMessage = "strValue == " + strValue;

                        new BLogFile().LogEvents(strMessage, e);
                        ConvertError = true;
                    }
                    return 0;
                }//public static uint ConvertStringHexOrBinOrCANID2UInt32(string strValue, out bool ConvertError)

                #endregion

                #region ConvertNumericValues2Hex


                /// <summary>
                /// Konvertiert einen Int32 in in eine Dezimaldarstellung wie:    "0xFF17"
                /// Nur die unteren 16 Bit von (i32Value) werden als Hexadezimalerstellung interpretiert. Fehler werden ignoriert.
                /// </summary>
                /// <param name="i32Value">Zu konvertiernder Int32 Wert</param>
                /// <returns>erzeugter Text</returns>
                public static string ConvertInt32ToHexString16Bit(Int32 i32Value)
                {
                    try
                    {
                       UInt16 ui2 = unchecked((UInt16)i32Value);
                       return BConverterHex.strHexMarker + ui2.ToString("X4");
                    }
                    catch
                    {
                    }
                    return "0x0000";
                }

                /// <summary>
                /// Konvertiert einen UInt32 in  eine Hexadezimaldarstellung wie:    "0x00FFFFFF"
                ///  (uiValue) wird als Hexadezimalerstellung interpretiert Fehler werden ignoriert.
                /// </summary>
                /// <param name="uiValue">Zu konvertiernder Int32 Wert</param>
                /// <returns></returns>
                public static string ConvertUInt32ToHexString(uint uiValue)
                {
                    return BConverterHex.strHexMarker + uiValue.ToString("X8");
                }

                #endregion


                #region ConvertHexStringToNumericValues

                /// <summary>
                /// Konvertiert eine Hexadezimaldarstellung in  wie: ID0x??18A240F9:x   ; ID0x:U ; 0x79DA930A:U in einen entsprechenden Int32
                /// </summary>
                /// <param name="strHexValue">Zu konvertierende Hexadezimaldarstellung</param>
                /// <returns></returns>
                public static int ConvertHexString2Int32(string strHexValue, int iDefault)
                {
                    if (string.IsNullOrEmpty(strHexValue))
                        return iDefault;

                    strHexValue = strHexValue.Replace(BConverterHex.strHexMarker, string.Empty);
                    strHexValue = strHexValue.Replace("0X", string.Empty);

                    try
                    {
                        return Int32.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                    return iDefault;
                }//public static int ConvertHexString2Int32(string strHexValue)

                /// <summary>
                /// Konvertiert eine Hexadezimaldarstellung in  wie: "ID0x??18A240F9:x"  bzw. "ID0x:U" bzw. "0x79DA930A:U" in einen entsprechenden uint32
                /// </summary>
                /// <param name="strHexValue">Zu konvertierende Hexadezimaldarstellung</param>
                /// <returns>0 bei Fehler</returns>
                public static uint ConvertHexString2UInt32(string strHexValue, uint ui32Default)
                {

                    if (string.IsNullOrEmpty(strHexValue))
                        return ui32Default;

                    strHexValue = strHexValue.Replace(BConverterHex.strHexMarker, string.Empty);
                    strHexValue = strHexValue.Replace("0X", string.Empty);
                    if (strHexValue.Length > 8)
                        strHexValue = strHexValue.Substring(strHexValue.Length - 8, 8);

                    try
                    {
                        return UInt32.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                    return ui32Default;
                }//public static uint ConvertHexString2UInt32(string strHexValue)

                /// <summary>
                /// Konvertiert eine Hexadezimaldarstellung in  wie: "ID0x??18A240F9:x"  bzw. "ID0x:U" bzw. "0x79DA930A:U" in einen entsprechenden Int64
                /// </summary>
                /// <param name="strHexValue">Zu konvertierende Hexadezimaldarstellung</param>
                /// <returns>0 bei Fehler</returns>
                public static Int64 ConvertHexString2Int64(string strHexValue, Int64 i64Default)
                {
                    if (string.IsNullOrEmpty(strHexValue))
                        return i64Default;

                    strHexValue = strHexValue.Replace(BConverterHex.strHexMarker, string.Empty);
                    strHexValue = strHexValue.Replace("0X", string.Empty);

                    try
                    {
                        return Int64.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                    return i64Default;
                }//public static Int64  ConvertHexString2Int64 (string strHexValue)

                /// <summary>
                /// Konvertiert eine Hexadezimaldarstellung in  wie: "ID0x??18A240F9:x"  bzw. "ID0x:U" bzw. "0x79DA930A:U" in einen entsprechenden UInt64
                /// </summary>
                /// <param name="strHexValue">Zu konvertierende Hexadezimaldarstellung</param>
                /// <returns>0 bei Fehler</returns>
                public static UInt64 ConvertHexString2UInt64(string strHexValue, UInt64 ui64Default)
                {
                    if (string.IsNullOrEmpty(strHexValue))
                        return ui64Default;

                    strHexValue = strHexValue.Replace(BConverterHex.strHexMarker, string.Empty);
                    strHexValue = strHexValue.Replace("0X", string.Empty);

                    try
                    {
                        return UInt64.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                    return ui64Default;
                }//public static UInt64  ConvertHexString2UInt64 (string strHexValue)


                /// <summary>
                /// Konvertiert eine Hexadezimaldarstellung in  wie: "ID0x??18A240F9:x"  bzw. "ID0x:U" bzw. "0x79DA930A:U" in einen entsprechenden UInt16
                /// </summary>
                /// <param name="strHexValue">Zu konvertierende Hexadezimaldarstellung</param>
                /// <returns>0 bei Fehler</returns>
                public static UInt16 ConvertHexString2UInt16(string strHexValue, UInt16 ui16Default)
                {
                    if (string.IsNullOrEmpty(strHexValue))
                        return ui16Default;

                    try
                    {
                        return UInt16.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                    return ui16Default;
                }//public static UInt16   ConvertHexString2UInt16 (string strHexValue)

                /// <summary>
                /// Konvertiert eine Hexadezimaldarstellung in ein Float wie: "0x410FE666:f"  in einen entsprechenden Short
                /// WICHTIG: Alle Bytes müssen in der Eingabe enthalten sein :   1.Also  "0x41a3:f" wird nicht akzeptiert es muss "0x31CB41a3:f" sein.
                ///                                                              2.Also  "41 CB:B" wird nicht akzeptiert es muss "0x31CB" und "0x:B" sein.
                /// x=Solange gelesen werden bis Ende da ist
                /// f=Eine FloatingPointvariable wird erwartet
                /// </summary>
                /// <param name="strHexValue">Zu konvertierende Hexadezimaldarstellung</param>
                /// <returns></returns>
                public static float ConvertHexString2Float(string strHexValue)
                {
                    try
                    {
                        UInt32 lhex = UInt32.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                        byte[] btemp = BitConverter.GetBytes(lhex);
                        Array.Reverse(btemp);
                        return BitConverter.ToSingle(btemp, 0);
                    }
                    catch
                    {
                    }
                    return float.NaN;
                }//public static float   ConvertHexString2Float (string strHexValue)


                #endregion

            }

        }
