/*
 * Empty marker attribute whose presence alone carries meaning.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class Value : Attribute
    {
    }
}
