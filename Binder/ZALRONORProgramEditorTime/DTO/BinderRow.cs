/*
 * Holds one editable row of a program: an integer time, section, repeat count and mode, plus three
 * observable float dictionaries keyed by string for the value and its lower and upper tolerances.
 * Static defaults and limits are stored through the static setters, and the constructor copies the
 * defaults into each new row, so defaults changed later affect only rows built afterwards. Edits
 * to any of the three dictionaries are routed to HandlePropertyChanged, which clamps their entries
 * and then reports the whole row as changed.
 */
namespace Binder.ZALRONORProgramEditorTime.DTO
{
    using Binder.ZALRONORProgramEditorTime.Common;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;

    public class BinderRow : ObservableObjectBase
    {
        /// <summary>
        /// Shared seed data for every row; the constructor copies these entries, so a row keeps its
        /// own values once built.
        /// </summary>
        private static Dictionary<string, float> _defaultValue = new Dictionary<string, float>();
        private static Dictionary<string, float> _defaultToleranceMin = new Dictionary<string, float>();
        private static Dictionary<string, float> _defaultToleranceMax = new Dictionary<string, float>();
        /// <summary>
        /// Unlike the defaults, the limits are read at clamp time, so new limits apply to existing
        /// rows the next time their Value dictionary changes.
        /// </summary>
        private static Dictionary<string, float> _valueMinLimits = new Dictionary<string, float>();
        private static Dictionary<string, float> _valueMaxLimits = new Dictionary<string, float>();
        /// <summary>
        /// Copied into each new row through the Time setter, so a negative default is ignored there
        /// and the row keeps 0.
        /// </summary>
        private static int _defaultTime = 3600;
        private static int _defaultSection = 0;
        private static int _defaultRepeats = 0;
        private static int _defaultMode = 0;
        private int _time;
        private BObservableDictionary<string, float> _value = new BObservableDictionary<string, float>();
        private BObservableDictionary<string, float> _toleranceMin = new BObservableDictionary<string, float>();
        private BObservableDictionary<string, float> _toleranceMax = new BObservableDictionary<string, float>();
        private int _section;
        private int _repeats;
        private int _rampOrStep;

        [Time]
        [TypeConverter(typeof(IntTimeConverter))]
        public int Time
        {
            get { return this._time; }
            set
            {
                // An equal value is skipped so no redundant notification is raised; a negative
                // value is dropped without any error.
                if (_time == value || value < 0)
                {
                    return;
                }

                _time = value; OnPropertyChanged(MethodBase.GetCurrentMethod());
            }
        }

        [Value]
        [TypeConverter(typeof(FloatToStringWith2DigitsConverter))]
        public BObservableDictionary<string, float> Value
        {
            // There is no setter; callers edit the dictionary's contents, and those edits reach
            // the row through the PropertyChanged subscription in the constructor.
            get
            {
                return _value;
            }
        }

        [TypeConverter(typeof(FloatToStringWith2DigitsConverter))]
        public BObservableDictionary<string, float> ToleranceMin
        {
            get
            {
                return _toleranceMin;
            }
        }

        [TypeConverter(typeof(FloatToStringWith2DigitsConverter))]
        public BObservableDictionary<string, float> ToleranceMax
        {
            get
            {
                return _toleranceMax;
            }
        }


        [TypeConverter(typeof(RefSegmentConverter))]
        public int Section
        {
            get { return _section; }
            set
            {
                if(_section == value || value < 0)
                {
                    return;
                }

                _section = value; OnPropertyChanged(MethodBase.GetCurrentMethod());
            }
        }

        public int Repeats
        {
            get { return this._repeats; }
            set
            {
                // The lowest accepted value is -1; any smaller value is ignored and the previous
                // count stays.
                if(_repeats == value || value < -1)
                {
                    return;
                }

                _repeats = value; OnPropertyChanged(MethodBase.GetCurrentMethod());
            }
        }

        [Mode]
        [DropDownMenuOption(DisplayText = "Step")]
        [DropDownMenuOption(DisplayText = "Ramp")]
        [TypeConverter(typeof(IntSegmentModeConverter))]
        public int Mode
        {
            get { return this._rampOrStep; }
            set
            {
                // Only equality is checked here, so any integer is stored, including values
                // outside the two drop-down options.
                if(_rampOrStep == value)
                {
                    return;
                }

                _rampOrStep = value; OnPropertyChanged(MethodBase.GetCurrentMethod());
            }
        }

        public BinderRow()
        {
            // HandlePropertyChanged tells the three dictionaries apart only by these Name strings,
            // so they must match the strings compared there.
            _value.Name = "Value";
            _toleranceMax.Name = "ToleranceMax";
            _toleranceMin.Name = "ToleranceMin";

            // custom handler for properties that need clamping
            _toleranceMax.PropertyChanged += this.HandlePropertyChanged;
            _toleranceMin.PropertyChanged += this.HandlePropertyChanged;
            _value.PropertyChanged += this.HandlePropertyChanged;

            // Entries are added after the handlers are subscribed, so any change events raised
            // while seeding run through the clamping logic as well.
            foreach (string key in _defaultValue.Keys)
            {
                this.Value.Add(key, _defaultValue[key]);
            }
            foreach (string key in _defaultToleranceMin.Keys)
            {
                this.ToleranceMin.Add(key, _defaultToleranceMin[key]);
            }
            foreach (string key in _defaultToleranceMax.Keys)
            {
                this.ToleranceMax.Add(key, _defaultToleranceMax[key]);
            }
            // Defaults go through the setters, so their guards apply; for example, a default
            // section of -3 leaves _section at 0, and a default of 0 raises no notification
            // because the field already holds 0.
            Time = _defaultTime;
            Section = _defaultSection;
            Repeats = _defaultRepeats;
            Mode = _defaultMode;
        }

        public static void SetDefaultTolerances(string key, float toleranceMin, float toleranceMax)
        {
            // Only the min dictionary is checked because this method is the only writer of both
            // tolerance defaults, which keeps their key sets identical.
            if (_defaultToleranceMin.ContainsKey(key))
            {
                _defaultToleranceMin[key] = toleranceMin;
                _defaultToleranceMax[key] = toleranceMax;
            }
            else
            {
                _defaultToleranceMin.Add(key, toleranceMin);
                _defaultToleranceMax.Add(key, toleranceMax);
            }
        }

        public static void SetDefaultValue(string key, float value)
        {
            if (_defaultValue.ContainsKey(key))
            {
                _defaultValue[key] = value;
            }
            else
            {
                _defaultValue.Add(key, value);
            }
        }
        
        /// <summary>
        /// Minimum and maximum are stored separately, but HandlePropertyChanged only clamps a key
        /// when both are present and the minimum is smaller than the maximum.
        /// </summary>
        public static void SetValueLimits(string key, float minimum, float maximum)
        {
            if(_valueMinLimits.ContainsKey(key))
            {
                _valueMinLimits[key] = minimum;
            }
            else
            {
                _valueMinLimits.Add(key, minimum);
            }

            if (_valueMaxLimits.ContainsKey(key))
            {
                _valueMaxLimits[key] = maximum;
            }
            else
            {
                _valueMaxLimits.Add(key, maximum);
            }
        }

        /// <summary>
        /// Sets the default values for all new Segments. Should only need set once, but can be changed anytime.
        /// </summary>
        /// <param name="time">Default time.</param>
        /// <param name="section">Default reference segment.</param>
        /// <param name="repeats">Default repeat.</param>
        /// <param name="mode">Default mode (ramp/step).</param>
        public static void SetDefaultSharedValues(int time, int section, int repeats, int mode)
        {
            _defaultTime = time;
            _defaultSection = section;
            _defaultRepeats = repeats;
            _defaultMode = mode;
        }

        // Clamp changes to max/min, then notify that the whole row changed
        private void HandlePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The handler is only subscribed to this row's three dictionaries, so the sender's
            // Name selects which dictionary to clamp.
            BObservableDictionary<string, float> owningDictionary = sender as BObservableDictionary<string, float>;

            // Every key is rechecked, not just the edited one, and tolerances are held within
            // -99999 to 99999; for example, -150000 becomes -99999.
            if (owningDictionary.Name == "ToleranceMin")
            {
                foreach(string key in _toleranceMin.Keys)
                {
                    if(_toleranceMin[key] < -99999)
                    {
                        _toleranceMin[key] = -99999;
                    }
                    if (_toleranceMin[key] > 99999)
                    {
                        _toleranceMin[key] = 99999;
                    }
                }
            }
            if (owningDictionary.Name == "ToleranceMax")
            {
                foreach (string key in _toleranceMax.Keys)
                {
                    if (_toleranceMax[key] < -99999)
                    {
                        _toleranceMax[key] = -99999;
                    }
                    if (_toleranceMax[key] > 99999)
                    {
                        _toleranceMax[key] = 99999;
                    }
                }
            }

            // Check the value limits once after the dictionary has been updated
            if (owningDictionary.Name == "Value")
            {
                foreach (string key in _value.Keys)
                {
                    // Clamping needs a stored minimum that is strictly smaller than the maximum.
                    // With limits 0 and 100, a value of 150 becomes 100 and -2 becomes 0. Equal or
                    // inverted limits, such as 5 and 5, turn clamping off for that key. The max
                    // lookup is reached only when the key has a min entry, and SetValueLimits
                    // always writes both.
                    if (_valueMinLimits.ContainsKey(key) && _valueMinLimits[key] < _valueMaxLimits[key])
                    {
                        if (_value[key] < _valueMinLimits[key])
                        {
                            _value[key] = _valueMinLimits[key];
                        }

                        if (_value[key] > _valueMaxLimits[key])
                        {
                            _value[key] = _valueMaxLimits[key];
                        }
                    }
                }
            }

            // An empty property name is the INotifyPropertyChanged convention for "every property
            // changed", so bound views refresh the whole row after any dictionary edit.
            OnPropertyChanged(string.Empty);
        }

    }
}
