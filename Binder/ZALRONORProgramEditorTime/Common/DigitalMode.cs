/*
 * Marker attribute with no members; it carries meaning only by being present.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class DigitalMode : Attribute
    {
    }
}
