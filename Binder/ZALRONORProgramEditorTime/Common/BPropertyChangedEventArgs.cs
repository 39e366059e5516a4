/*
 * Event data naming a changed property together with an index position.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class BPropertyChangedEventArgs : EventArgs
    {
        public string PropertyName { get; set; }
        public int Index { get; set; }
    }
}
