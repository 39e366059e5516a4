using System;

namespace Binder.Converter.TimeAndDate
{
    public static class BConverterTimeAndDate
    {
        /// <summary>
        /// Trennzeichen zwischen Stunde, Minute und Sekunde in der 24 Stundendarstellung von Zeit
        /// </summary>
        private const char chTimeSeperator = ':';

        /// <summary>
        /// Trennzeichen zwischen Sekunde und Millisekunde in der 24 Stundendarstellung von Zeit
        /// </summary>
        private const char chMSecSeperator = ',';

        /// <summary>
        /// Wert der Eigenschaft chTimeSeperator
        /// </summary>
        public static char GetTimeSeperator
        {
            get
            {
                return chTimeSeperator;
            }
        }

        #region Konvertierung mit Hilfe von DateTime

        #region DateTimeTicks -> float Sekunden (beinhaltet auch alle Millisekunden)

        /// <summary>
        /// Konvertiert DateTimeTicks in Werte vom Typ float in Sekunden!
        /// </summary>
        /// <param name="i64Ticks">Wert in DateTimeTicks!</param>
        /// <returns>Wert in float-Sekunden</returns>
        public static float ConvertDateTimeTicks2Sec(long i64Ticks)
        {
            return (float)(ConvertDateTimeTicks2MSec(i64Ticks) / 1000d);
        }

        #endregion  

        #region DateTimeTicks -> long-Millisekunden

        /// <summary>
        /// Konvertiert DateTimeTicks in Werte vom Typ long in Millisekunden
        /// </summary>
        /// <param name="i64Ticks">Wert in DateTimeTicks</param>
        /// <returns>Wert in long-Millisekunden</returns>
        public static long ConvertDateTimeTicks2MSec(long i64Ticks)
        {
            return i64Ticks / 10000;
        }

        #endregion            

        #region DateTime -> string Timestamp

        /// <summary>
        /// Konvertiert einen "DateTime"-Wert in einen Wert vom Typ string im Zeitstempel-Format (mit/ohne Millisekunden).
        /// 
        /// Format: 'YYYYMMDDhhmmss'
        /// </summary>
        /// <param name="dt">Wert der konvertiert werden soll.</param>
        /// <param name="blIncludeMilliseconds">Millisekunden am Ende des Zeitstempels ausgeben? (true == Ja)</param>
        /// <returns>konvertierter Wert vom Typ string im Zeitstempel-Format (mit/ohne Millisekunden).</returns>
        public static string ConvertDateTime2TimeStamp(DateTime dt, bool blIncludeMilliseconds)
        {
            string strRet = dt.Year.ToString("D4") + dt.Month.ToString("D2") + dt.Day.ToString("D2") + dt.Hour.ToString("D2")
                            + dt.Minute.ToString("D2") + dt.Second.ToString("D2");
            if (blIncludeMilliseconds)
                strRet += dt.Millisecond.ToString("D3");

            return strRet;
        }

        #endregion
        #region DateTime -> string Zeit 24h ohne Zehtelangabe

        /// <summary>
        /// Konvertiert einen Wert vom Typ "DateTime" in einen Wert vom Typ string in Zeitangabe (Zeitraum 0:00-23:59)
        /// 
        /// Format: hh:mm:ss
        /// </summary>
        /// <param name="dt">Wert der Konvertiert werden soll</param>
        /// <returns>string mit Zeitangabe</returns>
        public static string ConvertDateTime2TimeString24h(DateTime dt)
        {
            return ConvertDateTime2TimeString24h(dt, false);
        }

        #endregion   
        #region DateTime -> string Zeit 24h mit/ohne Millisekunden

        /// <summary>
        /// Konvertiert den "DateTime"-Wert ausschließlich für Zeitangaben (Zeitraum 0:00-23:59) 
        /// in einen Wert vom Typ string (mit/ohne Zehtelangabe)
        /// 
        /// Format: hh:mm:ss,sss
        /// </summary>
        /// <param name="dt">Wert des Datentyps "DateTime" der Konvertiert werden soll!</param>
        /// <param name="blIncludeMillisecond">Millisekunden berücksichtigen?</param>
        /// <returns>Wert nach der Konvertierung in den Datentyp string</returns>
        public static string ConvertDateTime2TimeString24h(DateTime dt, bool blIncludeMillisecond)
        {
            string strRet = dt.Hour.ToString("D2") + BConverterTimeAndDate.chTimeSeperator + dt.Minute.ToString("D2") + BConverterTimeAndDate.chTimeSeperator +
                                dt.Second.ToString("D2");
            if (blIncludeMillisecond)
                strRet += BConverterTimeAndDate.chMSecSeperator + dt.Millisecond.ToString("D3");

            return strRet;
        }

        #endregion
        #region string in 24h-Darstellung -> Datum und Zeit 

        /// <summary>
        /// Konvertiert einen Wert vom Type string, der eine Uhrzeit im 24-Stundenformat
        /// darstellen soll, in den Datentyp "DateTime" (nur 24-Stunden-Darstellung)
        /// </summary>
        /// <param name="strTime">Wert vom Datentyp string im Format 'hh:mm:ss(,sss)' auf 24 Stunden basierend</param>
        /// <param name="dtDefault">Default Wert zurück geben, falls der Parameter nicht korrekt ist!</param>
        /// <returns>Wert vom Datentyp "DateTime"</returns>
        public static DateTime ConvertTimeString24h2DateTime(string strTime, DateTime dtDefault)
        {
            if (string.IsNullOrEmpty(strTime))
                return dtDefault;

            string strMSec = null;

            #region Millisekundenanteil abtrennen/abspalten (und danach aus der Urzeit entfernen!)

            if (strTime.Contains(chMSecSeperator.ToString()))
            {
                int iMSecStartIndex = strTime.IndexOf(chMSecSeperator);
                strMSec = strTime.Substring(iMSecStartIndex + 1, strTime.Length - (iMSecStartIndex + 1));
                strTime = strTime.Replace(chMSecSeperator.ToString() + strMSec, string.Empty);
            }

            #endregion

            string[] strAr = strTime.Split(GetTimeSeperator);

            if (null == strAr)
                return dtDefault;
            if (strAr.Length < 3)
                return dtDefault;

            DateTime dtOut = new DateTime();

            #region Datum in den rückgegebenen Datums-Wert integrieren

            dtOut = dtOut.AddHours(BConverter.ConvertString(strAr[0], 0));
            dtOut = dtOut.AddMinutes(BConverter.ConvertString(strAr[1], 0));
            dtOut = dtOut.AddSeconds(BConverter.ConvertString(strAr[2], 0));

            if (!string.IsNullOrEmpty(strMSec))
                dtOut = dtOut.AddMilliseconds(BConverter.ConvertString(strMSec, 0));

            #endregion

            return dtOut;
        }
        #endregion
        #region   Zeit-Konvertierung von "Files" auf 24h-String-Darstellung (Format allgemein: hhmmsszz(z) b.z.w. hhmmss)

        /// <summary>
        /// Konvertiert einen Wert vom Typ string mit Zeitangabe in den String-Wert für die 24 Stunden Zeitdarstellung (incl./excl. Zehntelsekunden)
        /// </summary>
        /// <param name="strTime">Quelle in Form hhmmss(zz(z))</param>
        /// <param name="blIncludeZehtel">Zehntelsekunden enthalten?</param>
        /// <returns>Wert nach der Konvertierung im Format 'hh:mm:ss(,sss)' auf 24 Stunden basierend</returns>
        public static string ConvertTimeStringForFiles2String24h(string strTime, bool blIncludeZehtel)
        {
            if (string.IsNullOrEmpty(strTime))
                return "00:00:00";

            string strOut = string.Empty;

            #region Sind keine Minuten und Sekunden angehangen -> auf main transfomieren und return();

            if (strTime.Length == 2)
                return strTime.Substring(0, 2) + BConverterTimeAndDate.chTimeSeperator + "00" + BConverterTimeAndDate.chTimeSeperator + "00";

            #endregion

            #region Sind keine Sekunden angehangen -> auf main transfomieren und return();

            if (strTime.Length == 4)
                return strTime.Substring(0, 2) + BConverterTimeAndDate.chTimeSeperator + strTime.Substring(2, 2) + BConverterTimeAndDate.chTimeSeperator + "00";

            #endregion
            #region Keine Zehntel enthalten

            if (strTime.Length >= 6)
            {
                if (!blIncludeZehtel || (strTime.Length != 8 && strTime.Length != 9))
                    return strTime.Substring(0, 2) + BConverterTimeAndDate.chTimeSeperator + strTime.Substring(2, 2) + BConverterTimeAndDate.chTimeSeperator + strTime.Substring(4, 2);
            }
            #endregion
            #region Zehntel enthalten

            if (strTime.Length == 8)
                return strTime.Substring(0, 2) + BConverterTimeAndDate.chTimeSeperator + strTime.Substring(2, 2) + BConverterTimeAndDate.chTimeSeperator + strTime.Substring(4, 2) + BConverterTimeAndDate.chMSecSeperator + strTime.Substring(6, 2) + "0";

            #endregion
            #region Zehntel enthalten - MSec

            if (strTime.Length == 9)
                return strTime.Substring(0, 2) + BConverterTimeAndDate.chTimeSeperator + strTime.Substring(2, 2) + BConverterTimeAndDate.chTimeSeperator + strTime.Substring(4, 2) + BConverterTimeAndDate.chMSecSeperator + strTime.Substring(6, 3);

            #endregion

            return "00:00:00";
        }

        #endregion

        #region Date/Time String für Files

        #region Datum im Format 'YYYYMMDD' ausgeben

        /// <summary>
        /// Datum konvertieren ins Format 'YYYYMMDD'
        /// </summary>
        /// <param name="dt">Datum/Zeit</param>
        /// <returns>Datum im Formt 'YYYYMMDD'</returns>
        public static string ConvertDateTime2DateStringForFiles(DateTime dt)
        {
            return dt.Year.ToString("D4") + dt.Month.ToString("D2") + dt.Day.ToString("D2");
        }

        #endregion

        #region Zeit konvertieren ins Format 'hhmmsszz' (Hundertstelsekunden, zz, optional)

        /// <summary>
        /// Konvertiert die Zeit ins Format 'hhmmsszz' (Hundertstelsekunden, zz, optional)
        /// </summary>
        /// <param name="dt">Datum/Zeit</param>
        /// <param name="blIncludeZehntelSekunden">Sollen auch Zehntelsekunden mit exportiert werden? (true == Ja)</param>
        /// <returns>Zeit im Format 'hhmmsszz' (Hundertstelsekunden, zz, optional)</returns>
        public static string ConvertDateTime2TimeStringForFiles(DateTime dt, bool blIncludeZehntelSekunden)
        {
            string strRet = dt.Hour.ToString("D2") + dt.Minute.ToString("D2") + dt.Second.ToString("D2");

            if (blIncludeZehntelSekunden)
                strRet += (dt.Millisecond / 10).ToString("D2");

            return strRet;
        }

        #endregion   

        #endregion     
        #region DateTime -> Sekunden (ulong)

        /// <summary>
        /// Konvertiert einen Wert aus dem Datentyp "DateTime" in einen Wert des Datentyps "ulong" in Sekunden!
        /// </summary>
        /// <param name="dt">Wert im DateTime-Format, der in Sekunden umgewandelt werden soll</param>
        /// <param name="blIncludeDate">Soll das Datum berücksichtigt werden</param>
        /// <returns>Sekundenwert aus einem DateTime-Wert ermittelt</returns>
        public static ulong ConvertDateTime2Sec(DateTime dt, bool blIncludeDate)
        {
            return ConvertDateTime2MSec(dt, blIncludeDate) / 1000;
        }

        #endregion
        #region DateTime -> MSec (ulong)

        /// <summary>
        /// Konvertiert den Wert vom/des Datenyps "DateTime" in einen Wert des Datentyps "ulong" in Millisekunden!
        /// </summary>
        /// <param name="dt">Wert im DateTime-Format, der in Millisekunden umgewandelt werden soll</param>
        /// <param name="blIncludeDate">Soll das Datum berücksichtigt werden</param>
        /// <returns>MS-Wert aus einem DateTime-Wert ermittelt</returns>
        public static ulong ConvertDateTime2MSec(DateTime dt, bool blIncludeDate)
        {
            if (blIncludeDate)
                return (ulong)(dt.Ticks / 10000);

            return (uint)((dt.Hour * 3600 + dt.Minute * 60 + dt.Second) * 1000 + (dt.Millisecond));
        }

        #endregion

        #endregion
    }
}
