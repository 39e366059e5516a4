/*
 * Converts between an integer count of seconds and an "hh:mm:ss" string for property editing.
 * Converting to string formats the seconds, and converting from a string parses up to three fields
 * separated by colons or dots. Other types fall back to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class IntTimeConverter : TypeConverter
    {
        /// <summary>
        /// Matches digits followed by up to two groups of separator plus digits, so "", "5", "1.30"
        /// and "1:2:" all match but "1:2:3:4" does not.
        /// </summary>
        static readonly Regex timeFormat = new Regex(@"^((\d*)(([:.]\d*){0,2}))$");

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return MaskTime(value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                return UnmaskTime(value);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Uses integer division, for example 3725 gives 1 hour, 2 minutes and 5 seconds, so
        /// "01:02:05". The "00" format sets a minimum of two digits, so 100 hours prints as "100".
        /// </summary>
        private string MaskTime(object time)
        {
            int allSeconds = Convert.ToInt32(time);

            int hours = allSeconds / 3600;
            int minutes = (allSeconds - (hours * 3600)) / 60;
            int seconds = allSeconds - (hours * 3600 + minutes * 60);

            return hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        }

        private int UnmaskTime(object timeAsString)
        {
            int allSeconds = 0;
            
            int hours = 0;
            int minutes = 0;
            int seconds = 0;

            string time = timeAsString.ToString();

            if (timeFormat.IsMatch(time))
            {
                // Fields that are missing or empty stay 0, because TryParse writes 0 on failure.
                // Fields are not range-checked: "1.30" gives 5400 and "0:90" also gives 5400.
                string[] timeElements = Regex.Split(time, "[:.]");

                if (timeElements.Length >= 1)
                {
                    Int32.TryParse(timeElements[0], out hours);
                }
                if (timeElements.Length >= 2)
                {
                    Int32.TryParse(timeElements[1], out minutes);
                }
                if (timeElements.Length >= 3)
                {
                    Int32.TryParse(timeElements[2], out seconds);
                }

                allSeconds = hours * 3600 + minutes * 60 + seconds;

                return allSeconds;
            }
            else
            {
                // Non-matching text such as "ab" or "1:2:3:4" is rejected with FormatException.
                throw new FormatException();
            }
        }
    }
}
