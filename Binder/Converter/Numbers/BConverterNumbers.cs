/*
 * Converts an int to a ushort, returning 0 for zero or negative input and the default when the
 * value exceeds 65535.
 */
using System;

namespace Binder.Converter.Numbers
{
    public static class BConverterNumbers
    {
        public static ushort ConvertInt32ToUInt16(int i32Value, ushort ui16Default)
        {
            if (!(i32Value > 0))
                return 0;

            try
            {
                return Convert.ToUInt16(i32Value);
            }
            catch
            {
                return ui16Default;
            }
        }
    }
}
