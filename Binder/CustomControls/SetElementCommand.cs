/*
 * Writes one cell of a row list by reflection as an undoable command. The constructor resolves the
 * property named by the column on the row at the segment, records the old value, and converts the
 * incoming value to the cell's type before passing it through CheckMB2Limits. Do then stores the
 * value, either as the dictionary entry keyed by the table name or directly on the property, and
 * Undo writes the old value back the same way.
 */
namespace Binder.CustomControls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using Binder.ZALRONORProgramEditorTime.Common;
    using Binder.DORRIRIO.Time.CheckMB2Limits;

    public class SetElementCommand : UndoableCommand
    {
        private IList _database;
        private bool _isDictionary;
        private PropertyInfo _property;
        private TypeConverter _typeConverter;
        /// <summary>
        /// Captured in the constructor, so Do and Undo write into this same dictionary object. The
        /// plain-property path instead looks up the row at Segment again on each call.
        /// </summary>
        private IDictionary _valueDictionary;
        private IValueConverter _valueConverter;

        private object oldValue;

        public int Segment { get; private set; }
        public string ColumnName { get; private set; }
        public string TableName { get; private set; }
        public object Value { get; private set; }

		public SetElementCommand(IList database, int segment, string tableName, string columnName, object value, IValueConverter valueConverter)
        {
            _database = database;
            Segment = segment;
            ColumnName = columnName;
            Value = value;
            TableName = tableName;
            _valueConverter = valueConverter;

			_property = _database[Segment].GetType().GetProperty(this.ColumnName);
			_isDictionary = typeof(IDictionary).IsAssignableFrom(_property.GetValue(_database[Segment], null).GetType());

            if (_isDictionary)
            {
                _valueDictionary = (IDictionary)_property.GetValue(_database[Segment], null);
                oldValue = _valueDictionary[TableName];
            }
            else
            {
                oldValue = _property.GetValue(_database[Segment], null);
            }

            foreach (var attr in _property.GetCustomAttributes(true))
            {
                var typeConverterAttribute = attr as TypeConverterAttribute;
                if (typeConverterAttribute != null)
                {
                    _typeConverter = Activator.CreateInstance(Type.GetType(typeConverterAttribute.ConverterTypeName)) as TypeConverter;
                }
            }

            if (_isDictionary)
            {
                if (_typeConverter != null)
                {
                    this.Value = _typeConverter.ConvertFrom(Value);
                }
                else
                {
                    // Converts to the runtime type of the existing entry, so the string "12"
                    // becomes the int 12 when the entry holds an int. A null entry makes GetType
                    // throw.
                    this.Value = Convert.ChangeType(Value, _valueDictionary[TableName].GetType());
                }
            }
            else
            {
                if (_typeConverter != null)
                {
                    this.Value = _typeConverter.ConvertFrom(Value);
                }
                else
                {
                    var type = _database[Segment].GetType().GetProperty(ColumnName).PropertyType;
                    this.Value = Convert.ChangeType(Value, type);
                }
            }

			// Runs last, so it sees the already converted value. Its result, chosen by the column
			// name, replaces Value.
			Value = new BMB2TimeCheckMB2Limits().CheckMB2Limits(columnName, Value);
        }

        public override void Do()
        {
            var value = Value;

            // The value converter applies only to properties with the Value attribute. Here it
            // converts back with ConvertFrom on every Do, and the stored Value is left unchanged.
            if (Attribute.IsDefined(_property, typeof(Value)) && _valueConverter != null)
            {
                value = _valueConverter.ConvertFrom(value);
            }

            if (_isDictionary)
            {
                _valueDictionary[TableName] = value;
            }
            else
            {
                _property.SetValue(_database[Segment], value, null);
            }
        }

        public override void Undo()
        {
            if (_isDictionary)
            {
                _valueDictionary[TableName] = oldValue;
            }
            else
            {
                _property.SetValue(_database[Segment], oldValue, null);
            }
        }
	}
}
