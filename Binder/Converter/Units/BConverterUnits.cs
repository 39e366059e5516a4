/*
 * Converts measured values held as strings between the controller's internal unit and the unit
 * shown to the user, choosing the conversion by a numeric unit identifier. Only the Temperature
 * identifier is converted, Kelvin internally and Celsius for the user. The percent, delta,
 * fixed-Celsius, relative-humidity and None identifiers pass through unchanged, and any other
 * identifier is logged and reported as a failure. Both public methods return false on success and
 * true on failure, and they rewrite the string in place through its ref parameter.
 */
using System;
using Binder.LogFile;

namespace Binder.Converter.Units
{
    public static class BConverterUnits
    {
        /// <summary>
        /// Numbering starts at 0 for None, so Temperature is 1, VolumePercent 9 and UKN 14. The
        /// converters below compare by these numbers, so reordering members changes which values
        /// they act on.
        /// </summary>
        public enum enUnitCANID : int
        {
            None = 0
            , Temperature
            , Percent
            , TimeRelative
            , Pressure
            , Light
            , Voltage
            , Current
            , Power
            , VolumePercent
            , TemperatureDelta
            , ProzentDelta
            , TemperatureCelsuisFix
            , HumidityRelative
            , UKN                       // unknown unit name
        };
        #region Temperature
        public enum enTemperature : int
        {
            Kelvin = 0
            , Celsius
            , Fahrenheit
        };

        /// <summary>
        /// Added to Celsius to get Kelvin and subtracted on the way back: 25 °C becomes 298.15 K.
        /// </summary>
        static readonly decimal KelvinOffset = 273.15M;

        /// <summary>
        /// Any enum type is accepted because the switch compares only its numeric value against
        /// enUnitCANID, so an enum of another type whose number is 1 is treated as Temperature.
        /// TimeRelative, Pressure, Light, Voltage, Current, Power and UKN fall to the default
        /// branch.
        /// </summary>
        public static bool UnitCheckAndChangeInternal2UserView(ref string strValue, Enum enUnit, int i32FloatPrecision)
        {
            switch (Convert.ToInt32(enUnit))
            {
                #region Temperatur
                case (int)BConverterUnits.enUnitCANID.Temperature:
                    {
                        decimal dcVal = Temperature(
                                    BConverterUnits.enTemperature.Kelvin
                                    ,BConverterUnits.enTemperature.Celsius
                                    ,BConverter.ConvertString<decimal>(strValue, decimal.MinValue));
                        // decimal.MinValue is the sentinel that Temperature and its helpers return
                        // for an unhandled unit pair, so only a real result is formatted back into
                        // strValue. For example, "300" Kelvin becomes 26.85 Celsius, rendered at
                        // i32FloatPrecision.
                        if (dcVal > decimal.MinValue)
                            strValue = BConverter.Convert2String(dcVal, strValue, i32FloatPrecision);
                        break;
                    }
                #endregion Temperatur

                #region Percent
                case (int)BConverterUnits.enUnitCANID.Percent:
                #region VolumenProzent
                case (int)BConverterUnits.enUnitCANID.VolumePercent:
                    break;
                #endregion VolumenProzent
                #endregion Percent

                #region Standard
                case (int)BConverterUnits.enUnitCANID.None:
                case (int)BConverterUnits.enUnitCANID.TemperatureDelta:
                case (int)BConverterUnits.enUnitCANID.ProzentDelta:
                case (int)BConverterUnits.enUnitCANID.TemperatureCelsuisFix:
                case (int)BConverterUnits.enUnitCANID.HumidityRelative:
                    break;
                #endregion Standard
                default:
                    // Logs the gap and returns true, so the caller knows the value was not
                    // handled.
                    new BLogFile().LogEvents("Missing Unit Calculator in UnitCheckAndChange2UserView(...)");
                    return true;
            }

            return false;
        }

        public static bool UnitCheckAndChangeUser2Internal(ref string strValue, Enum enUnit, int i32FloatPrecision)
        {
            switch (Convert.ToInt32(enUnit))
            {
                #region Temperatur
                case (int)BConverterUnits.enUnitCANID.Temperature:
                    {
                        // Reverse of the view direction: "25" Celsius becomes 298.15 Kelvin before
                        // it is stored.
                        decimal dcVal = Temperature(
                                    BConverterUnits.enTemperature.Celsius
                                    , BConverterUnits.enTemperature.Kelvin
                                    , BConverter.ConvertString<decimal>(strValue, decimal.MinValue));
                        if (dcVal > decimal.MinValue)
                            strValue = BConverter.Convert2String(dcVal, strValue, i32FloatPrecision);
                        break;
                    }
                #endregion Temperatur

                #region Percent
                case (int)BConverterUnits.enUnitCANID.Percent:
                #region VolumenProzent
                case (int)BConverterUnits.enUnitCANID.VolumePercent:
                    break;
                #endregion VolumenProzent
                #endregion Percent

                #region Standard
                case (int)BConverterUnits.enUnitCANID.None:
                case (int)BConverterUnits.enUnitCANID.TemperatureDelta:
                case (int)BConverterUnits.enUnitCANID.ProzentDelta:
                case (int)BConverterUnits.enUnitCANID.TemperatureCelsuisFix:
                case (int)BConverterUnits.enUnitCANID.HumidityRelative:
                    break;
                #endregion Standard
                default:
                    new BLogFile().LogEvents("Missing Unit Calculator in UnitCheckAndChangeUser2Internal(...)");
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Dispatches on the target unit, and each helper then dispatches on the source unit. Equal
        /// units return the input unchanged, and a pair no helper handles yields decimal.MinValue.
        /// </summary>
        private static decimal Temperature(BConverterUnits.enTemperature enUnitSource, BConverterUnits.enTemperature enUnitTarget, decimal dcValue)
        {
            if (Equals(enUnitSource, enUnitTarget))
                return dcValue;

            switch (Convert.ToInt32(enUnitTarget))
            {
                case (int)BConverterUnits.enTemperature.Kelvin:
                    return Convert2Kelvin(enUnitSource, dcValue);
                case (int)BConverterUnits.enTemperature.Celsius:
                    return Convert2Celsius(enUnitSource, dcValue);
                case (int)BConverterUnits.enTemperature.Fahrenheit:
                    return Convert2Fahrenheit(enUnitSource, dcValue);
            }

            return decimal.MinValue;
        }

        private static decimal Convert2Kelvin(BConverterUnits.enTemperature enUnitSource, decimal dcValue)
        {
            switch (Convert.ToInt32(enUnitSource))
            {
                case (int)BConverterUnits.enTemperature.Celsius:
                    return dcValue + KelvinOffset;
                case (int)BConverterUnits.enTemperature.Fahrenheit:
                    // Adds 459.67 and then scales by 5/9, so 32 °F gives 491.67 × 5/9 = 273.15 K.
                    // 5M / 9 is a rounded decimal, so the last digits of the result can carry
                    // rounding.
                    return (dcValue + 459.67M) * (5M / 9);
            }

            return decimal.MinValue;
        }
        private static decimal Convert2Celsius(BConverterUnits.enTemperature enUnitSource, decimal dcValue)
        {
            switch (Convert.ToInt32(enUnitSource))
            {
                case (int)BConverterUnits.enTemperature.Kelvin:
                    return dcValue - KelvinOffset;
                case (int)BConverterUnits.enTemperature.Fahrenheit:
                    // 212 °F gives (212 − 32) × 5/9 = 100 °C.
                    return (dcValue - 32) * (5M / 9);
            }

            return decimal.MinValue;
        }
        private static decimal Convert2Fahrenheit(BConverterUnits.enTemperature enUnitSource, decimal dcValue)
        {
            switch (Convert.ToInt32(enUnitSource))
            {
                case (int)BConverterUnits.enTemperature.Kelvin:
                    // Inverse of the Fahrenheit-to-Kelvin step: 273.15 K × 1.8 = 491.67, and minus
                    // 459.67 gives 32 °F.
                    return dcValue * 1.8M - 459.67M;
                case (int)BConverterUnits.enTemperature.Celsius:
                    return dcValue * 1.8M + 32;
            }

            return decimal.MinValue;
        }
        #endregion Temperature
    }
}
