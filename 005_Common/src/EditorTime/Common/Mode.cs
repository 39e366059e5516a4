using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class Mode : Attribute
    {
    }
}
