/*
 * Marker attribute with no members, meaningful only through its presence.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class Time : Attribute
    {
    }
}
