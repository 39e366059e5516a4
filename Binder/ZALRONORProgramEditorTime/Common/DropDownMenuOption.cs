/*
 * Repeatable property attribute whose instances each hold one display text.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DropDownMenuOption : Attribute
    {
        public string DisplayText;
    }
}
