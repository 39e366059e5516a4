/*
 * Static helpers for string arrays, jagged arrays and short arrays. They do prefix and substring
 * searches, exact lookups, value removal, joining, sorting, and conversion between arrays and tab-
 * or separator-joined lines. Searches return a zero-based index or the sentinel iNotFound (-1),
 * while the bool helpers return true for a problem and false for success. Several methods clone
 * their input before trimming or lowering case so the caller's array stays as it was. The
 * StringRemove... and StringPartFind... overloads all funnel into one private or full overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace Binder.Arrays
{
    public static class BArrays
    {
        public const string strCRLF = "\r\n";
        public const char chLF = '\n';
        public const char chTAB = '\t';
        public static readonly string strLF = chLF.ToString();
        public static readonly string strTAB = chTAB.ToString();
        /// <summary>
        /// Sentinel returned by the searches when nothing matches; GetCountStartsWith also starts
        /// its counter at this value.
        /// </summary>
        public const int iNotFound = -1;

        /// <summary>
        /// Returns the index of the first element that begins with FindString, or iNotFound for a
        /// null array or no match.
        /// </summary>
        public static int FindStringInStringArrayStartsWith(string[] strArray, string FindString)
        {
            if (strArray == null)
                return iNotFound;
            for (int iCnt = 0; iCnt < strArray.Length; iCnt++)
            {
                if (strArray[iCnt].StartsWith(FindString))
                    return iCnt;
            }
            return iNotFound;
        }

        /// <summary>
        /// Sorts the rows of a jagged array in place by the value each row holds at index col,
        /// using T's default comparer; every row needs at least col + 1 elements, and rows with
        /// equal keys may change relative order.
        /// </summary>
        public static void Sort2D_byColumn<T>(T[][] data, int col)
        {
            Comparer<T> comparer = Comparer<T>.Default;
            System.Array.Sort<T[]>(data, (x, y) => comparer.Compare(x[col], y[col]));
        }

        /// <summary>
        /// Reverse test of FindStringInStringArrayStartsWith: finds the first element that is a
        /// prefix of strString, e.g. {"ab", "x"} with "abc" gives 0.
        /// </summary>
        public static int FindMatchingStringArrayValueStringStartsWith(string[] strArray, string strString, bool blAddEquals)
        {
            if (strArray == null)
                return iNotFound;

            for (int iCnt = 0; iCnt < strArray.Length; iCnt++)
            {
                if (strString.StartsWith(strArray[iCnt]))
                    return iCnt;
                else if (object.Equals(strString, strArray) && blAddEquals)
                    return iCnt;
            }

            return iNotFound;
        }

        /// <summary>Converst String Array to a String where separate values are separated by tabs!</summary>
        public static string StringArray2TabLine(string[] strArray, bool blEndWithCRLF)
        {
            StringBuilder StrBld = new StringBuilder();
            int iCnt = 0;
            // All elements but the last get a trailing tab; after the loop iCnt points at the last
            // one, added without a tab, so {"a", "b"} gives "a\tb" and an empty array gives "" (or
            // just CRLF).
            for (; iCnt < strArray.Length - 1; iCnt++)
                StrBld.Append(strArray[iCnt] + chTAB);
            if (strArray.Length > 0)
                StrBld.Append(strArray[iCnt]);
            if (blEndWithCRLF)
                StrBld.Append(strCRLF);
            return StrBld.ToString();
        }

        public static string[] StringTabLine2Array(string strLineWithTabsToSeperate)
        {
            // Fields are trimmed and empty ones dropped, so "a\t \tb" yields {"a", "b"};
            // space-only fields vanish too.
            string[] Strings = strLineWithTabsToSeperate.Split(chTAB);
            if (Strings == null)
                return null;
            for (int iCnt = 0; iCnt < Strings.Length; iCnt++)
                Strings[iCnt] = Strings[iCnt].Trim();
            // Each removal call drops only the first empty string, so the loop repeats until none
            // is left.
            while (System.Array.IndexOf(Strings, "") >= 0)
                Strings = FindExactStringInStringArrayAndRemove(Strings, "");
            return Strings;
        }

        /// <summary>
        /// Returns a new array without the first element equal to strFindString; later duplicates
        /// stay, and on no match the same instance comes back.
        /// </summary>
        public static string[] FindExactStringInStringArrayAndRemove(string[] strArray, string strFindString)
        {
            if (strArray == null)
                return null;
            int ind = System.Array.IndexOf(strArray, strFindString);
            if (ind < 0)
                return strArray;

            int iCntCopyOffset = 0;
            string[] strNewArray = new string[strArray.Length - 1];
            for (int iCnt = 0; iCnt < strArray.Length; iCnt++)
            {
                if (iCnt == ind)
                {
                    // From the skipped slot on, elements shift down one place: with ind = 1, {"a",
                    // "x", "b"} becomes {"a", "b"}.
                    iCntCopyOffset = 1;
                    continue;
                }
                strNewArray[iCnt - iCntCopyOffset] = strArray[iCnt];
            }
            return strNewArray;
        }

        /// <summary>Adds strArray2Add to strArray. Doesn't do that if strArray2Add is null or Length is 0</summary>
        public static string[] StringArrayAddArray(string[] strArray, string[] strArray2Add)
        {
            // Nothing to append, so the original reference is returned, which may itself be null.
            if (strArray2Add == null)
                return strArray;
            if (strArray2Add.Length <= 0)
                return strArray;
            if (strArray == null)
                strArray = new string[0];
            string[] strOut = new string[strArray.Length + strArray2Add.Length];
            try
            {

                if (strArray.Length > 0)
                    System.Array.Copy(strArray, strOut, strArray.Length);
                // Added elements follow the existing ones: {"a"} plus {"b", "c"} gives {"a", "b",
                // "c"}; a copy failure returns null.
                System.Array.Copy(strArray2Add, 0, strOut, strArray.Length, strArray2Add.Length);
            }
            catch
            {
                return null;
            }
            return strOut;
        }

        /// <summary>
        /// Sorts in place with the default string comparison; returns true for null, empty or a
        /// throwing sort, false after success.
        /// </summary>
        public static bool sortStringArray(ref string[] strArray)
        {
            if (strArray == null)
                return true;
            if (strArray.Length <= 0)
                return true;
            try
            {
                System.Array.Sort(strArray);
            }
            catch
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns IndeofValue of exact string match in string array otherwise iDefault</summary>.
        /// </summary>
        public static int FindExactStringInArray(string str, string[] strArray, int iDefault)
        {
            // Array.IndexOf throws on a null array, and the catch maps that to iDefault too, so
            // the result is a valid index or iDefault.
            int ret = iDefault;
            try
            {
                ret = Array.IndexOf(strArray, str);
                if (ret < 0)
                    return iDefault;
                return ret;
            }
            catch
            {
                return iDefault;
            }
        }

        /// <summary>
        /// Returns IndeofValue of exact string opr -1 (<0) or exception</summary>.
        /// </summary>
        public static int FindExactStringInArray(string str, string[] strArray)
        {
            try
            {
                return Array.IndexOf(strArray, str);
            }
            catch
            {
                return iNotFound;
            }
        }

        /// <summary>Returns index of first string part or iNotFound (-1)</summary>
        public static int FindFirstStringPartinStringArray(string str, string[] strArray)
        {
            // An empty term is contained in every string, so it is rejected first; null elements
            // are skipped.
            if (string.IsNullOrEmpty(str))
                return iNotFound;
            if (strArray == null)
                return iNotFound;
            for (int iCnt = 0; iCnt < strArray.Length; iCnt++)
            {
                if (strArray[iCnt] == null)
                    continue;
                if (strArray[iCnt].Contains(str))
                    return iCnt;
            }
            return iNotFound;
        }

        /// <summary>Counts the number of matches starting with strStarsWith in strArray. returns -1 on anyproblem or no match</summary>
        public static int GetCountStartsWith(string[] strArray, string strStartsWith, bool blTrimArrayValuesBeforeCompare, bool blIgnoreCaseSensitive)
        {
            // Returns how many elements begin with strStartsWith, or iNotFound when input is
            // unusable or nothing matches, so 0 is never returned.
            if (strArray == null || string.IsNullOrEmpty(strStartsWith))
                return iNotFound;
            if (strArray.Length <= 0)
                return iNotFound;
            // The clone keeps the trimming and lowering below from changing the caller's array.
            strArray = (string[])strArray.Clone();
            if (blIgnoreCaseSensitive)
                strStartsWith = strStartsWith.ToLower();
            // The counter starts at -1 and rises per match, so the final +1 yields the count: two
            // matches leave iCnt at 1 and return 2.
            int iCnt = iNotFound;
            for (int iCnt2 = 0; iCnt2 < strArray.Length; iCnt2++)
            {
                if (string.IsNullOrEmpty(strArray[iCnt2]))
                    continue;
                if (blTrimArrayValuesBeforeCompare)
                    strArray[iCnt2] = strArray[iCnt2].Trim();
                if (blIgnoreCaseSensitive)
                    strArray[iCnt2] = strArray[iCnt2].ToLower();
                if (strArray[iCnt2].StartsWith(strStartsWith))
                    iCnt++;
            }
            if (iCnt == iNotFound)
                return iNotFound;
            return iCnt + 1;
        }

        /// <summary>Checks if strValueToTest starts with any of the strings in strArrayPossibilities.</summary>
        public static int StringStartsWith(string strValueToTest, string[] strArrayPossibilities, bool blTrimArrayValuesBeforeCompare, bool blIgnoreCaseSensitive)
        {
            // Returns the index of the first possibility that strValueToTest begins with, applying
            // the same trim and case options to both sides; "Hello" against {"x", "he"} ignoring
            // case gives 1.
            if (string.IsNullOrEmpty(strValueToTest))
                return iNotFound;
            if (strArrayPossibilities == null)
                return iNotFound;
            if (strArrayPossibilities.Length <= 0)
                return iNotFound;
            strArrayPossibilities = (string[])strArrayPossibilities.Clone();
            if (blTrimArrayValuesBeforeCompare)
                strValueToTest = strValueToTest.Trim();
            if (blIgnoreCaseSensitive)
                strValueToTest = strValueToTest.ToLower();
            for (int iCnt = 0; iCnt < strArrayPossibilities.Length; iCnt++)
            {
                // Null or empty possibilities are skipped because an empty prefix would match any
                // value.
                if (string.IsNullOrEmpty(strArrayPossibilities[iCnt]))
                    continue;
                if (blTrimArrayValuesBeforeCompare)
                    strArrayPossibilities[iCnt] = strArrayPossibilities[iCnt].Trim();
                if (blIgnoreCaseSensitive)
                    strArrayPossibilities[iCnt] = strArrayPossibilities[iCnt].ToLower();
                if (strValueToTest.StartsWith(strArrayPossibilities[iCnt]))
                    return iCnt;
            }
            return iNotFound;
        }


        /// <summary>Returns a string containing the complete array seperated by Separation string with EndString appened</summary>
        /// <param name="strArray">The array to convert to a single string</param>
        /// <param name="strSeparation">the string separation as string between the array values</param>
        /// <param name="strEndString">the terminating caracter at the end not to be removed</param>
        /// <param name="blTrimArrayValue">if true trims array values before operation</param>
        public static string ArrayString2StringLine(string[] strArray, string strStartString, string strSeparation, string strEndString, bool blTrimArrayValue)
        {
            // A null or empty array gives null rather than an empty line; null start, end and
            // separator strings count as empty.
            if (strArray == null)
                return null;
            if (strArray.Length <= 0)
                return null;
            if (strStartString == null)
                strStartString = string.Empty;
            if (strEndString == null)
                strEndString = string.Empty;
            if (strSeparation == null)
                strSeparation = string.Empty;
            StringBuilder StrBld = new StringBuilder();
            StrBld = StrBld.Append(strStartString);
            // Cloned so trimming leaves the caller's array alone; null elements are appended as
            // empty text.
            strArray = (string[])strArray.Clone();
            for (int iCnt = 0; iCnt < strArray.Length; iCnt++)
            {
                if (blTrimArrayValue && strArray[iCnt] != null)
                    strArray[iCnt] = strArray[iCnt].Trim();
                StrBld = StrBld.Append(strArray[iCnt] + strSeparation);
            }
            // Each value was followed by the separator, so the last one is cut before the end
            // string: {"a", "b"} with "[", ",", "]" gives "[a,b]".
            StrBld = StrBld.Remove(StrBld.Length - strSeparation.Length, strSeparation.Length);
            StrBld = StrBld.Append(strEndString);
            return StrBld.ToString();
        }

        /// <summary>Removes all occurances of value in Array and returns a resized array.</summary>
        public static short[] Int16RemoveValueInArray(short[] i16Array, int i16RemoveValue)
        {
            // Null is returned for null or empty input and when every element equals
            // i16RemoveValue, never an empty array.
            if (i16Array == null)
                return null;
            else if (i16Array.Length <= 0)
                return null;
            // The non-generic Queue boxes each kept short, and the (short) cast unboxes them in
            // the same order.
            Queue q = new Queue();
            for (int iCnt = 0; iCnt < i16Array.Length; iCnt++)
            {
                if (i16Array[iCnt] == i16RemoveValue)
                    continue;
                q.Enqueue(i16Array[iCnt]);
            }
            if (q.Count <= 0)
                return null;
            short[] i16ArrayRet = new short[q.Count];
            for (int iCnt = 0, iCntMax = q.Count; iCnt < iCntMax; iCnt++)
            {
                i16ArrayRet[iCnt] = (short)q.Dequeue();
                if (q.Count <= 0)
                    break;
            }
            return i16ArrayRet;
        }

        /// <summary>Removes all occurances of string value in Array and returns a resized array.</summary>
        /// <returns>true, if any operational problems, false on no problems</returns>
        static bool StringRemoveValueInArray(ref string[] strArray, string strValue, bool blRemoveEmptyStrings, bool blTrim)
        {
            // On success strArray is replaced by reference with the kept elements and false is
            // returned; true means a null array or nothing left, with the caller's elements
            // possibly already trimmed.
            if (strArray == null)
                return true;
            List<string> l = new List<string>(strArray.Length);
            for (int iCnt = 0; iCnt < strArray.Length; iCnt++)
            {
                // Matching runs before trimming, so an element differing from strValue only by
                // surrounding spaces is kept.
                if (strArray[iCnt] == strValue)
                    continue;
                if (blTrim && !string.IsNullOrEmpty(strArray[iCnt]))
                    strArray[iCnt] = strArray[iCnt].Trim();
                // Emptiness is tested after trimming, so with both options set a whitespace-only
                // element is removed.
                if (strArray[iCnt] == string.Empty && blRemoveEmptyStrings)
                    continue;
                l.Add(strArray[iCnt]);
            }
            if (l.Count <= 0)
                return true;
            strArray = l.ToArray();
            return false;
        }
        /// <summary>
        /// Removes all occurances of string value in Array and returns a resized array.
        /// </summary>
        /// <returns>returns the filtered array or null</returns>
        public static string[] StringRemoveValueInArray(string[] strArray, string strValue, bool blRemoveEmptyStrings, bool blTrim)
        {
            if (strArray == null)
                return null;
            // The private overload trims elements in place, so it gets a copy; null comes back
            // when nothing remains.
            string[] strArray2 = new string[strArray.Length];
            Array.Copy(strArray, strArray2, strArray.Length);
            if (StringRemoveValueInArray(ref strArray2, strValue, blRemoveEmptyStrings, blTrim))
                return null;
            return strArray2;
        }
        /// <summary>Removes all occurances of null in Array and returns a resized array.</summary>
        static bool StringRemoveNullsInArray(ref string[] strArray, bool blRemoveEmptyStrings, bool blTrim)
        {
            // Passing null as the value removes null entries, since == matches only null elements.
            return StringRemoveValueInArray(ref strArray, null, blRemoveEmptyStrings, blTrim);
        }
        /// <summary>Removes all occurances of null in Array and returns a resized filtered array.</summary>
        public static string[] StringRemoveNullsInArray(string[] strArray, bool blRemoveEmptyStrings, bool blTrim)
        {
            return StringRemoveValueInArray(strArray, null, blRemoveEmptyStrings, blTrim);
        }
        /// <summary>Finds string part in Array.</summary>
        public static bool StringPartFindInStringArray(string[] strArray, string strPart)
        {
            int iIndexArray, iIndexString;
            return StringPartFindInStringArray(strArray, strPart, out iIndexArray, out iIndexString);
        }
        /// <summary>Finds string part in Array.</summary>
        public static bool StringPartFindInStringArray(string[] strArray, string strPart, out int iIndexArray)
        {
            int iIndexString;
            return StringPartFindInStringArray(strArray, strPart, out iIndexArray, out iIndexString);
        }
        /// <summary>Finds string part in Array.</summary>
        public static bool StringPartFindInStringArray(string[] strArray, string strPart, out int iIndexArray, out int iIndexString)
        {
            // Finds the first non-null element containing strPart, setting iIndexArray to its
            // position and iIndexString to the offset within it; both stay -1 on no match. An
            // empty strPart matches the first non-null element at offset 0.
            iIndexArray = iNotFound;
            iIndexString = iNotFound;
            bool bRet = false;
            if (strArray == null || strPart == null)
                return false;
            for (int iCnt = 0; iCnt < strArray.Length; iCnt++)
            {
                if (strArray[iCnt] == null)
                    continue;
                bRet = strArray[iCnt].Contains(strPart);
                if (!bRet)
                    continue;
                iIndexArray = iCnt;
                iIndexString = strArray[iCnt].IndexOf(strPart);
                break;
            }
            return bRet;
        }
        /// <summary>Returns null string if not found. Starts with is only resolved!</summary>
        public static string StringFindFirstStartsWith(string[] strArray, bool blIgnoreCapitalLetters, string strStartsWith, bool blRemoveFromStringIfFound)
        {
            // Returns the first element beginning with strStartsWith, optionally case-insensitive
            // by lowering both sides, either whole or with the prefix removed; null on no match.
            if (strArray == null || strStartsWith == null)
                return null;
            int iIndex = iNotFound;
            for (int iCnt = 0; iCnt < strArray.Length; iCnt++)
            {
                if (blIgnoreCapitalLetters)
                {
                    if (strArray[iCnt].ToLower().StartsWith(strStartsWith.ToLower()))
                    {
                        iIndex = iCnt;
                        break;
                    }
                }
                else
                {
                    if (strArray[iCnt].StartsWith(strStartsWith))
                    {
                        iIndex = iCnt;
                        break;
                    }
                }
            }
            if (iIndex < 0)
                return null;
            if (!blRemoveFromStringIfFound)
                return strArray[iIndex];

            // The prefix is located in a lowered copy and that span is cut from the original, so
            // "HelloWorld" with "hello" gives "World"; Remove builds a new string, leaving the
            // array unchanged.
            if (blIgnoreCapitalLetters)
            {
                string strTmp = strArray[iIndex].ToLower();
                int iTmp = strTmp.IndexOf(strStartsWith.ToLower());
                if (iTmp < 0)
                    return strArray[iIndex];
                return strArray[iIndex].Remove(iTmp, strStartsWith.Length);
            }
            else
                return strArray[iIndex].Remove(0, strStartsWith.Length);
        }
    }
}
