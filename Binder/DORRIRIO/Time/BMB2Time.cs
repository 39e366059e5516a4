using System;

namespace Binder.DORRIRIO.Time
{
    public class BMB2Time
    {
        #region Parse/Convert methods

        /// <summary>
        /// Konvertiert den MAC Teil des COM-Ports ... (CAN[:Port:MAC:mac])
        /// Im Fehlerfall wird der Eingabestring wieder zurück gegeben!
        /// </summary>
        /// <param name="strCOMPort">der komplette Port-Name
        /// mit dem MAC ziel/Adresse nach MAC:</param>
        /// <returns>String des MAC-Ziels/Adresse</returns>
        public string ConvertCOMPort2MAC(string strCOMPort)
        {
            // Null or empty input comes back unchanged, which keeps the summary's rule of
            // returning the input on error.
            if (string.IsNullOrEmpty(strCOMPort))
                return strCOMPort;

            int iMACStart = strCOMPort.IndexOf("MAC:", 0);

            if (iMACStart < 0)
                return strCOMPort;

            iMACStart += "MAC:".Length;

            // Everything after the first "MAC:" is returned untrimmed, so "CAN:Port:3 MAC:ab"
            // yields "ab".
            string strMAC = strCOMPort.Substring(iMACStart, strCOMPort.Length - iMACStart);

            return strMAC;
        }

        /// <summary>
        /// Konvertiert den Port Teil des COM-Ports ... (CAN[:Port:MAC:mac])
        /// Im Fehlerfall wird der Eingabestring wieder zurück gegeben!
        /// </summary>
        /// <param name="strCOMPort">der komplette Port-Name
        /// mit dem Port zwischen Port: und MAC:</param>
        /// <returns>String des Ports</returns>
        public string ConvertCOMPort2Port(string strCOMPort)
        {
            if (string.IsNullOrEmpty(strCOMPort))
                return strCOMPort;

            int iPortStart = strCOMPort.IndexOf("Port:", 0);
            if (iPortStart < 0)
                return strCOMPort;

            iPortStart += "Port:".Length;

            string strPort = strCOMPort.Substring(iPortStart, strCOMPort.Length - iPortStart);

            int iPortMACEnd = strPort.IndexOf("MAC:", 0);

            // Without a "MAC:" after "Port:" the whole input is returned, not just the port part.
            if (iPortMACEnd < 0)
                return strCOMPort;

            strPort = strPort.Substring(0, iPortMACEnd);

            // Trimming removes the space before "MAC:", so "CAN:Port:3 MAC:ab" yields "3".
            strPort = strPort.Trim();

            return strPort;
        }

        #endregion
    }
}
