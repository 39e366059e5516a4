/*
 * Converts temperatures between kelvin and the unit chosen in UsedUnit, which defaults to Celsius.
 * The unit strings are compared by value, and any unrecognised unit passes numbers through
 * unchanged as kelvin.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class TemperatureConverter : IValueConverter
    {
        public static readonly string Kelvin = "K";
        public static readonly string Celsius = "°C";
        public static readonly string Fahrenheit = "°F";

        public string UsedUnit { get; set; }

        public TemperatureConverter()
        {
            UsedUnit = Celsius;
        }

        /// <summary>
        /// The input must be a boxed float; a boxed double or int makes the cast throw
        /// InvalidCastException. The result is rounded to two places, for example 300 K in
        /// Fahrenheit is 26.85 * 1.8 + 32 = 80.33.
        /// </summary>
        public object ConvertTo(object kelvin)
        {
            float temperature = 0f;

            if (UsedUnit == Celsius)
            {
                temperature = ConvertKelvinToCelsius((float)kelvin);
            }
            else if (UsedUnit == Fahrenheit)
            {
                temperature = ConvertKelvinToFahrenheit((float)kelvin);
            }
            else
            {
                temperature = (float)kelvin;
            }

            return (float)Math.Round(temperature, 2);
        }

        /// <summary>
        /// The result is not rounded, so 80.33 °F gives (80.33 - 32) * 5/9 + 273.15, about 300 K
        /// within float precision.
        /// </summary>
        public object ConvertFrom(object temperatureWithUsedUnit)
        {
            float temperature = 0f;

            if (UsedUnit == Celsius)
            {
                temperature = ConvertCelsiusToKelvin((float)temperatureWithUsedUnit);
            }
            else if (UsedUnit == Fahrenheit)
            {
                temperature = ConvertFahrenheitToKelvin((float)temperatureWithUsedUnit);
            }
            else
            {
                temperature = (float)temperatureWithUsedUnit;
            }

            return temperature;
        }

        private float ConvertKelvinToFahrenheit(float kelvin)
        {
            return (ConvertKelvinToCelsius(kelvin) * 1.8f + 32);
        }

        private float ConvertFahrenheitToKelvin(float fahrenheit)
        {
            return ConvertCelsiusToKelvin((fahrenheit - 32) * (5.0f / 9.0f));
        }

        private float ConvertCelsiusToKelvin(float celsius)
        {
            return celsius + 273.15f;
        }

        private float ConvertKelvinToCelsius(float kelvin)
        {
            return kelvin - 273.15f;
        }
    }
}
