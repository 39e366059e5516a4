/*
 * Clamps a new value for the Time column of a program table into the allowed time span; values for
 * other columns pass through unchanged.
 */
using System;
using Binder.DORRIRIO.Time.DefaultValues;
using Binder.LogFile;

namespace Binder.DORRIRIO.Time.CheckMB2Limits
{
    public class BMB2TimeCheckMB2Limits
    {
        public object CheckMB2Limits(string strColumnName, object ValueNew)
        {
            if (String.Equals(strColumnName, BMB2TimeDefaultValues.enTableColumnIndex.Time.ToString()))
            {
                int i32Old = 0, i32New = 0;
                try
                {
                    // Text such as "120" converts here, so the result is a boxed Int32 even when
                    // ValueNew was a string. Values that cannot convert are logged and returned
                    // unchanged.
                    i32Old = Convert.ToInt32(ValueNew);
                    i32New = Convert.ToInt32(ValueNew);
                }
                catch (Exception exc)
                {
                    new BLogFile().LogEventsDirect2File(exc);
                    return ValueNew;
                }

                if (i32Old < BMB2TimeDefaultValues.ci32TimeSpanMin) i32New = BMB2TimeDefaultValues.ci32TimeSpanMin;
                // Values below ci32TimeSpanMin become that minimum, and values at or above
                // ci32TimeSpanMax become 359999; values in between are kept.
                if (i32Old >= BMB2TimeDefaultValues.ci32TimeSpanMax) i32New = 359999;

                object objNew = new object();
                try
                {
                    objNew = i32New;
                }
                catch (Exception exc)
                {
                    new BLogFile().LogEventsDirect2File(exc);
                    return ValueNew;
                }
                return objNew;
            }
            else
                return ValueNew;
        }
    }
}
