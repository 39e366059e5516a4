using System;
using System.ComponentModel;
using System.Globalization;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class IntSegmentModeConverter : TypeConverter
    {
        // the DropDownMenuOption texts of BinderRow.Mode in their order: "Step" = 0, "Ramp" = 1
        static readonly string[] modeTexts = new string[] { "Step", "Ramp" };

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                int mode = Convert.ToInt32(value);
                return (mode >= 0 && mode < modeTexts.Length) ? modeTexts[mode] : mode.ToString(CultureInfo.InvariantCulture);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                int mode = Array.FindIndex(modeTexts, text => String.Equals(text, ((string)value).Trim(), StringComparison.OrdinalIgnoreCase));
                return mode >= 0 ? mode : Int32.Parse((string)value, CultureInfo.InvariantCulture);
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
