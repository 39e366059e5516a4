/*
 * Holds a key and a value and raises PropertyChanged when either is set to a different value. The
 * property name comes from the reflected name of the setter that is running. A dictionary
 * subscribes to each pair, so a changed value reaches it through this event.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class BObservableKeyValuePair<TKey, TVal> : INotifyPropertyChanged
    {
        #region EVENTS
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region EventInvoker
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Setter methods are named "set_Key" and "set_Value", so dropping the first four
        /// characters yields "Key" or "Value"; this works only for names with a four-character
        /// prefix.
        /// </summary>
        protected void OnPropertyChanged(MethodBase methodBase)
        {
            OnPropertyChanged(methodBase.Name.Substring(4));
        }
        #endregion

        #region Properties

        public TKey Key
        {
            get { return _key; }
            set
            {
                // Calling Equals on the incoming value throws for a null reference key, so keys
                // must be non-null; the Value setter uses static Equals, which accepts nulls.
                if (!value.Equals(_key))
                {
                    _key = value;
                    OnPropertyChanged(MethodBase.GetCurrentMethod());
                }
            }
        }

        public TVal Value
        {
            get { return _value; }
            set
            {
                if (!Equals(value, _value))
                {
                    _value = value;
                    OnPropertyChanged(MethodBase.GetCurrentMethod());
                }
            }
        }
        #endregion

        #region Fields
        TKey _key;
        TVal _value;
        #endregion


        #region Constructor
        /// <summary>
        /// Goes through the setters, but no handler can be attached yet, so construction raises
        /// nothing; a default key or value skips its assignment yet leaves the field already equal
        /// to it.
        /// </summary>
        public BObservableKeyValuePair(TKey key, TVal value)
        {
            Key = key;
            Value = value;
        }
        #endregion
    }
}
