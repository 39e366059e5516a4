/*
 * Event data carrying a count alongside a collection-change notification.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class BCollectionChangedEventArgs : EventArgs
    {
        public int Count { get; set; }
    }
}
