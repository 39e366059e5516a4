/*
 * Two-way value conversion contract paired with a settable unit name.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public interface IValueConverter
    {
        string UsedUnit { get; set; }
        Object ConvertTo(object convertAbleValue);
        Object ConvertFrom(object convertAbleValue);
    }
}
