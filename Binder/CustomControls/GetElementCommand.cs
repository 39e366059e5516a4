/*
 * Reads one cell of a row list by reflection. The constructor finds the property named by the
 * column on the row at the segment and snapshots its value, and Do turns that value into
 * ResultValue. A dictionary-valued property yields its entry keyed by the table name. The result
 * then passes through the optional value converter and then through any TypeConverter declared on
 * the property.
 */
namespace Binder.CustomControls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using Binder.ZALRONORProgramEditorTime.Common;

    public class GetElementCommand : Command
    {
        private IList _database;
        private bool _isDictionary;
        private PropertyInfo _propertyOfElement;
        private IValueConverter _valueConverter;
        private object _valueOfElement;
        private TypeConverter _typeConverter;

        public object ResultValue { get; private set; }
        public int Segment { get; private set; }
        public string ColumnName { get; private set; }
        public string TableName { get; private set; }

		public GetElementCommand(IList database, int segment, string tableName, string columnName, IValueConverter valueConverter)
		{
			_database = database;
			Segment = segment;
			ColumnName = columnName;
			TableName = tableName;
			_valueConverter = valueConverter;

			_propertyOfElement = _database[Segment].GetType().GetProperty(this.ColumnName);
			_valueOfElement = _propertyOfElement.GetValue(_database[Segment], null);
			// Whether the value is a dictionary is decided once, here. A null property value makes
			// GetType throw.
			_isDictionary = typeof(IDictionary).IsAssignableFrom(_valueOfElement.GetType());

			foreach (var attr in _propertyOfElement.GetCustomAttributes(true))
			{
				var typeConverterAttribute = attr as TypeConverterAttribute;
                if (typeConverterAttribute != null)
                {
                    // The converter type is resolved from its name with Type.GetType and created
                    // through its parameterless constructor.
                    _typeConverter = Activator.CreateInstance(Type.GetType(typeConverterAttribute.ConverterTypeName)) as TypeConverter;
                }
			}
		}

        public override void Do()
        {
            if (_isDictionary)
            {
                var valueDictionary = _valueOfElement as IDictionary;
                ResultValue = valueDictionary[TableName];
            }
            else
            {
                ResultValue = _valueOfElement;
            }

			// The value converter applies only to properties marked with the Value attribute. The
			// type converter then runs afterwards and turns that result into a string.
			if (Attribute.IsDefined(_propertyOfElement, typeof(Value)) && _valueConverter != null)
			{
				ResultValue = _valueConverter.ConvertTo(ResultValue);
			}

            if (_typeConverter != null)
            {
                ResultValue = _typeConverter.ConvertTo(ResultValue, typeof(string));
            }
        }
    }

}
