/*
 * Holds items that report their own property changes and turns two kinds of activity into events:
 * membership changes, which carry the new count, and item property changes, which carry the
 * property name and the item's index. The Collection<T> overrides keep subscription in step with
 * membership. Inserting an item subscribes to it, removing or clearing unsubscribes, and replacing
 * swaps the subscription from the old item to the new one. RaiseEvents is the one shared switch
 * that silences both events at once.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class BObservableCollection<T> : Collection<T>, IBObservableCollection where T : INotifyPropertyChanged
    {
        /// <summary>
        /// When false, both On methods drop their events, but items stay subscribed, so their
        /// changes are still handled and simply not forwarded.
        /// </summary>
        private bool _raiseEvents = true;

        public event EventHandler<BCollectionChangedEventArgs> BCollectionChanged;
        public event EventHandler<BPropertyChangedEventArgs> BPropertyChanged;

        protected virtual void OnBCollectionChanged(BCollectionChangedEventArgs e)
        {
            if (BCollectionChanged != null && RaiseEvents)
            {
                BCollectionChanged(this, e);
            }
        }

        protected virtual void OnBPropertyChanged(BPropertyChangedEventArgs e)
        {
            if (BPropertyChanged != null && RaiseEvents)
            {
                BPropertyChanged(this, e);
            }
        }

        public bool RaiseEvents
        {
            get { return _raiseEvents; }
            set { _raiseEvents = value; }
        }

        /// <summary>
        /// Raises a collection event with the current count without changing the contents, for
        /// example to resync listeners after RaiseEvents is turned back on.
        /// </summary>
        public void ResetBindings()
        {
            this.OnBCollectionChanged(new BCollectionChangedEventArgs() { Count = this.Count });
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.PropertyChanged -= new PropertyChangedEventHandler(HandlePropertyChanged);
            }
            base.ClearItems();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);

            // After the base insert, this[index] is the new item, so the handler attaches to the
            // item that was just added.
            this[index].PropertyChanged += new PropertyChangedEventHandler(HandlePropertyChanged);
            this.OnBCollectionChanged(new BCollectionChangedEventArgs() { Count = this.Count });
        }

        protected override void RemoveItem(int index)
        {
            // Unsubscribes before the base removal, because afterwards the same index refers to
            // the next item; removal matches because a delegate made from the same method and
            // target compares equal.
            this[index].PropertyChanged -= new PropertyChangedEventHandler(HandlePropertyChanged);
            base.RemoveItem(index);
            this.OnBCollectionChanged(new BCollectionChangedEventArgs() { Count = this.Count });
        }

        protected override void SetItem(int index, T item)
        {
            // The old item at this index is detached first, so only the replacement keeps
            // forwarding changes.
            this[index].PropertyChanged -= new PropertyChangedEventHandler(HandlePropertyChanged);
            base.SetItem(index, item);
            this[index].PropertyChanged += new PropertyChangedEventHandler(HandlePropertyChanged);
            this.OnBCollectionChanged(new BCollectionChangedEventArgs() { Count = this.Count });
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IndexOf is a linear search that returns the first position equal to the sender, so
            // an item present twice reports its first index and fires once per subscription.
            this.OnBPropertyChanged(new BPropertyChangedEventArgs() { PropertyName = e.PropertyName, Index = this.IndexOf((T)sender) });
        }
    }
}
