/*
 * Contract for a collection exposing collection-change and property-change events, a RaiseEvents
 * flag and a ResetBindings operation.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public interface IBObservableCollection
    {
        event EventHandler<BCollectionChangedEventArgs> BCollectionChanged;
        event EventHandler<BPropertyChangedEventArgs> BPropertyChanged;

        bool RaiseEvents { get; set; }
        void ResetBindings();
    }    
}
