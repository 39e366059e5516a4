/*
 * Attribute class whose constants number two modes, Step as 0 and Ramp as 1.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class Mode : Attribute
    {
        public const int Step = 0;
        public const int Ramp = 1;
    }
}
