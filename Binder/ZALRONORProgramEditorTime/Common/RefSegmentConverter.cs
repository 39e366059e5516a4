using System;
using System.ComponentModel;
using System.Globalization;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class RefSegmentConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                return Int32.Parse(((string)value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            if (value is IConvertible)
            {
                return Convert.ToInt32(value);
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
    }
}
