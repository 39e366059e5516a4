using System;

namespace Binder.Exceptions
{
    /// <summary>
    /// Exception to one text line (log file and message windows)
    /// </summary>
    public static class BExceptions
    {
        public static string Exeption2StringLine(Exception e)
        {
            return (Exeption2StringLine(null, e));
        }

        public static string Exeption2StringLine(string strText, Exception e)
        {
            string strLine = String.IsNullOrEmpty(strText) ? "" : strText + ": ";
            for (Exception ex = e; ex != null; ex = ex.InnerException)
                strLine = strLine + ex.GetType().Name + ": " + ex.Message + " ";

            return (strLine.Replace("\r", " ").Replace("\n", " ").Trim());
        }
    }
}
