/*
 * Static string helpers that turn null into the text "null" for display, trim chosen ends, and
 * remove NUL characters; the trimming and NUL helpers return a null or empty input as it is.
 */
using System;

namespace Binder.StringFunctions
{
    public static class BStringFunctions
    {
        //----------------------
        public static string StringNullOrEmpty2Text(string str)
        {
            if (str == null)
                return "null";
            else if (str == String.Empty)
                return String.Empty;

            return str;
        }

        //-----------------------------------------------
        public static string TrimString(string str, bool blStart, bool blEnd)
        {
            if (String.IsNullOrEmpty(str) == true)
                return str;

            if (blStart == true)
                str = str.TrimStart();

            if (blEnd == true)
                str = str.TrimEnd();

            return str;
        }
        //-------------------------------------------------------
        public static string TrimStartAndEnd(string str)
        {
            if (String.IsNullOrEmpty(str) == true)
                return str;

            return str.Trim();
        }
        public static string ZeroClear(string str)
        {
            if (String.IsNullOrEmpty(str) == true)
                return str;

            try
            {
                return str.Replace("\0", "");
            }
            catch
            {
                return str;
            }
        }
        /// <summary>
        /// Removes NUL characters through the reference and returns true only when at least one was
        /// removed; a null or empty string returns false and is left alone.
        /// </summary>
        public static bool ZeroClearDone(ref string str)
        {
            if (String.IsNullOrEmpty(str) == true)
                return false;

            string strOld = str;
            try
            {
                str = str.Replace("\0", "");
                if (str.Length < strOld.Length)
                    return true;
            }
            catch
            {
                return false;
            }
            return false;
        }
    }    
}
