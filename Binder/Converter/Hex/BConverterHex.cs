using System;
using System.Text;
using System.Threading;
using Binder.Converter.Binary;
using Binder.Exceptions;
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
                        return 0;                    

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
                            return (uint)1;
                        }
                        else if (strValue == "false")
                        {
                            return (uint)0;
                        }
                    }

                    try
                    {
                        uint ui2 = UInt32.Parse(strValue, System.Globalization.NumberStyles.HexNumber);
                        return ui2;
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
                        int i32ret = Int32.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                        return i32ret;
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
                        UInt32 ret = UInt32.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                        return ret;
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
                        Int64 ret = Int64.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                        return ret;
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
                        UInt64 ret = UInt64.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                        return ret;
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
                        UInt16 ret = UInt16.Parse(strHexValue, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture);
                        return ret;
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
                        float f = BitConverter.ToSingle(btemp, 0);
                        return f;
                    }
                    catch
                    {
                    }
                    return float.NaN;
                }//public static float   ConvertHexString2Float (string strHexValue)


                #endregion

            }

        }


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
                UInt32 u32 = BitConverter.ToUInt32(arr1, 0);
                return u32;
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
                float flValue2Add = (float)Math.Pow(10, (Double)((iDigit_Minus1IfNotUsed + 1) * -1));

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


namespace Binder.ThreadTimer
{
    /// <summary>
    /// Class Binder.ThreadTimer for Thread safe timer expired events.
    ///  that no timer event overtakes with the remaining ones, but will be processed as sequence. 
    /// A prolongue of the default lifetime of the threads i do not believe as sensible measure.
    /// 
    /// i0=  TimerCallback;             handle the timer to work.
    /// i2=thimerexpired event;         Event for running function.
    /// i3=timer;                       Timer that runns
    /// </summary>    
    public class BThreadTimer
    {

        ///i0=Method TimerDelegate handled the timer activity and fire the timer event.
        ///   Eventhandler of the timer expired event. Hangs on the timer every time.
        public delegate void TimerExpiredEventDelegate();

        ///   Eventhandler of the timer expiered event.
        public event TimerExpiredEventDelegate EventTimerExpired;


        /// i3=Timer that runns
        private System.Threading.Timer tTimer;
        /// i0=Method TimerDelegate handled the timer activity and fire the timer event.
        private TimerCallback timerDelegate;

        /// i0=Warteobjekt für Timerablauf in ith. ist nur belegt wenn Timer benutzt wird.
        private System.Threading.AutoResetEvent autoEvent;

        /// i1=Periode des Eventtimer von "SetPeriode"
        private long lPeriod = 1000;

        private bool blDispose = false;
        private bool blRunning = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public BThreadTimer()
        {
        }//public BThreadTimer()


        /// <summary>
        /// Destructor
        /// </summary>
        ~BThreadTimer()
        {
            ExitAndDispose();
        }

        /// <summary>
        /// lPeriode= Periode of timer in milliseconds.
        /// </summary>
        public long SetPeriode
        {
            set
            {
                lPeriod = value;
            }
        }//public long SetPeriode


        public long GetPeriode
        {
            get
            {
                return lPeriod;
            }
        }//public long GetPeriode


        /// <summary>
        /// Get if Timer is running.
        /// </summary> 
        public bool GetRunning
        {
            get
            {
                return blRunning;
            }
        }//public bool GetRunning


        /// <summary>
        /// Timerthread; runs separately of main thread in fixed time periods.
        /// timerDelegate();
        /// </summary> 
        private void TimerEvent(Object stateInfo)
        {
            if (autoEvent == null)
                return;

            autoEvent.Set();
            SetTimerEvent(new EventArgs());
        }//private void TimerEvent(Object stateInfo)


        /// <summary>
        ///  Eventhandler that will be fired by the timer expired.
        /// Eventhandler of the timer expired event. Hangs on the timer every time.
        /// </summary> 
        private void SetTimerEvent(EventArgs e)
        {
            if (!blDispose)
            {
                if (EventTimerExpired != null)
                    EventTimerExpired();
            }
            else
            {
                if (tTimer != null)
                    tTimer.Dispose();
            }
        }//private void SetTimerEvent(EventArgs e)


        /// <summary>
        /// Stop the timer.
        /// </summary>   
        public void Stop()
        {
            blRunning = false;
            if (!blDispose && tTimer != null)
                tTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }//public void Stop()


        /// <summary>
        /// Exit timer thread.
        /// </summary> 
        public void ExitAndDispose()
        {
            blRunning = false;
            if (!blDispose)
            {
                blDispose = true;
                try
                {
                    if (tTimer != null)
                        tTimer.Change(10, System.Threading.Timeout.Infinite);
                }
                catch
                { }
            }
        }//public void ExitAndDispose()


        /// <summary>
        ///For the first time, create timer and start him with "timerDelegate()" in period of "Periode".
        /// </summary>   
        public void Start()
        {
            if (!blDispose)
            {
                if (tTimer != null)
                    tTimer.Change(lPeriod, lPeriod);
                else
                {
                    autoEvent = new AutoResetEvent(false);
                    timerDelegate = new TimerCallback(this.TimerEvent);
                    tTimer = new System.Threading.Timer(timerDelegate, autoEvent, 0, lPeriod);
                    blRunning = true;
                }

                blRunning = true;
            }
        }//public void Start()



    }//class Binder.ThreadTimer
}//namespace Binder.ThreadTimer
