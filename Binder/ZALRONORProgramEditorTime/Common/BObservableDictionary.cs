/*
 * Maps keys to values as a list of observable pair objects plus a parallel key list, exposed
 * through non-generic IDictionary and a typed indexer. Adding an unknown key wraps the value in a
 * pair, subscribes to it and raises CollectionChanged. Setting a known key instead changes that
 * pair's Value, which the pair reports and this dictionary re-raises as PropertyChanged with the
 * same name. Every lookup is a linear scan comparing keys with Equals. Enumeration, Values, CopyTo
 * and the synchronization members throw NotSupportedException, so contents are reachable only
 * through Keys, Count, the indexers and the contains checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class BObservableDictionary<TKey, TVal> : INotifyPropertyChanged, IDictionary
    {
        #region EVENTS
        public event EventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region EventInvoker

        protected virtual void OnCollectionChanged(EventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region EventHandler
        /// <summary>
        /// Forwards only the pair's property name, such as "Value", so listeners learn that some
        /// entry changed but not which key.
        /// </summary>
        void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);            
        }

        #endregion

        #region Indexer
        /// <summary>
        /// The getter returns default(TVal) for a missing key instead of throwing, and the setter
        /// adds or updates.
        /// </summary>
        public TVal this[TKey key]
        {
            get
            {
                return GetValue(key);
            }
            set
            {
                AddValuePair(key, value);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Both lists are emptied together so the key list stays parallel to the pair list.
        /// </summary>
        void ClearEntries()
        {
            _data.Clear();
            _keys.Clear();
        }

        /// <summary>
        /// The loop does not stop at the first match and updates every pair with an equal key. A
        /// new pair is added only when none matched, so each key normally has one pair. For
        /// example, this[3] = a followed by this[3] = b leaves one pair with Value b. The update
        /// raises no CollectionChanged, only the pair's PropertyChanged when the value actually
        /// differs. Keys must be non-null, because Equals is called on them here and in the pair's
        /// Key setter.
        /// </summary>
        void AddValuePair(TKey key, TVal value)
        {
            bool update = false;

            foreach (var val in _data)
            {
                if (val.Key.Equals(key))
                {
                    val.Value = value;
                    update = true;
                }
            }

            if (!update)
            {
                BObservableKeyValuePair<TKey, TVal> keyValuePair = new BObservableKeyValuePair<TKey, TVal>(key, value);
                keyValuePair.PropertyChanged += new PropertyChangedEventHandler(HandlePropertyChanged);
                _data.Add(keyValuePair);
                _keys.Add(key);
                OnCollectionChanged(EventArgs.Empty);                
            }
        }

        /// <summary>
        /// Returns the value of the first pair whose key matches, or default(TVal) when none does,
        /// so a stored default value and a missing key look alike.
        /// </summary>
        TVal GetValue(TKey key)
        {
            foreach (var val in _data)
            {
                if (val.Key.Equals(key))
                {
                    return val.Value;
                }
            }

            return default(TVal);
        }

        /// <summary>
        /// Walks backwards so RemoveAt never shifts a pair that has not been checked yet. Each
        /// removed pair is unsubscribed so it can no longer raise events here. _keys.Remove drops
        /// one occurrence whether or not a pair was found. The event fires only if something was
        /// removed.
        /// </summary>
        void RemoveValue(TKey key)
        {
            bool removed = false;

            for (int i = _data.Count - 1; i >= 0; i--)
            {
                if (_data[i].Key.Equals(key))
                {
                    _data[i].PropertyChanged -= new PropertyChangedEventHandler(HandlePropertyChanged);
                    _data.RemoveAt(i);
                    removed = true;
                }
            }

            _keys.Remove(key);

            if (removed)
            {
                OnCollectionChanged(EventArgs.Empty);
            }
        }

        public bool ContainsKey(TKey key)
        {
            foreach (var val in _data)
            {
                if (val.Key.Equals(key))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The casts throw InvalidCastException when the key or value is not of the dictionary's
        /// types.
        /// </summary>
        public void Add(object key, object value)
        {
            AddValuePair((TKey)key, (TVal)value);            
        }

        public void Clear()
        {
            ClearEntries();
        }

        public bool Contains(object key)
        {
            return ContainsKey((TKey)key);
        }

        public IDictionaryEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the internal key list itself, not a copy, so it reflects later adds and removes
        /// in insertion order.
        /// </summary>
        public ICollection Keys
        {
            get
            {
                return _keys;
            }
        }

        public void Remove(object key)
        {
            RemoveValue((TKey)key);
        }

        public ICollection Values
        {
            get { throw new NotSupportedException(); }
        }

        public object this[object key]
        {
            get
            {
                return GetValue((TKey)key);
            }
            set
            {
                AddValuePair((TKey)key, (TVal)value);
            }
        }

        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public string Name { get; set; }

        public int Count
        {
            get { return _data.Count; }
        }

        public bool IsSynchronized
        {
            get { throw new NotSupportedException(); }
        }

        public object SyncRoot
        {
            get { throw new NotSupportedException(); }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Pairs in insertion order; each one is subscribed to HandlePropertyChanged while it is
        /// stored here.
        /// </summary>
        List<BObservableKeyValuePair<TKey, TVal>> _data = new List<BObservableKeyValuePair<TKey, TVal>>();
        /// <summary>
        /// Holds the same keys in the same order as _data, typed as IList so Keys can hand it out
        /// as an ICollection.
        /// </summary>
        IList _keys = new List<TKey>();
        #endregion
    }
}
