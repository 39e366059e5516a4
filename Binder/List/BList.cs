/*
 * Copies a List<int> into a new int array, returning null for a null or empty list. If copying
 * throws, the exception is written to the log through BLogFile, and null is returned.
 */
using System;
using System.Collections.Generic;
using Binder.LogFile;

namespace Binder.List
{
    public static class BList
    {
        #region Event
        public delegate void MessageEventDelegate(string strMessage);
        public static event MessageEventDelegate EventMessage;
        private static void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        #endregion Event

        public static int[] ConvertListInt32ToInt32Array(List<int> li32List)
        {
            if (li32List == null)
                return null;

            // An empty list yields null rather than an empty array, so callers must treat null as
            // "no values".
            if (!(li32List.Count > 0))
                return null;

            int[] ai32Array = new int[li32List.Count];
            for(int i = 0; i < ai32Array.Length; i++)
            {
                try
                {
                    ai32Array[i] = li32List[i];
                }
                catch(Exception x)
                {
                    // Returning null here discards any elements already copied.
                    new BLogFile().LogEventsDirect2File(x);
                    return null;
                }
            }

            return ai32Array;
        }
    }
}
