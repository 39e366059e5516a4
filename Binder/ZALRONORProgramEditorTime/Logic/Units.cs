/*
 * A static registry that exposes each unit singleton as a public static property and resolves a
 * unit from its numeric identifier by reflecting over those properties. GetUnitByIdentifier walks
 * the properties declared on Units, reads each value and returns the first one whose Identifier
 * matches, or null if none does. A unit therefore becomes findable by identifier only once it has
 * a property here.
 */
using System.Reflection;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public static class Units
    {
        public static None None { get { return Binder.ZALRONORProgramEditorTime.Logic.None.Instance; } }

        public static Temperature Temperature { get { return Binder.ZALRONORProgramEditorTime.Logic.Temperature.Instance; } }

        public static Percent Percent { get { return Binder.ZALRONORProgramEditorTime.Logic.Percent.Instance; } }

        public static Pressure Pressure { get { return Binder.ZALRONORProgramEditorTime.Logic.Pressure.Instance; } }

        public static Light Light { get { return Binder.ZALRONORProgramEditorTime.Logic.Light.Instance; } }

        public static Voltage Voltage { get { return Binder.ZALRONORProgramEditorTime.Logic.Voltage.Instance; } }

        public static Current Current { get { return Binder.ZALRONORProgramEditorTime.Logic.Current.Instance; } }

        public static Power Power { get { return Binder.ZALRONORProgramEditorTime.Logic.Power.Instance; } }

        public static VolumePercent VolumePercent { get { return Binder.ZALRONORProgramEditorTime.Logic.VolumePercent.Instance; } }

        public static TemperetureDelta TemperetureDelta { get { return Binder.ZALRONORProgramEditorTime.Logic.TemperetureDelta.Instance; } }

        public static PercentageDelta PercentageDelta { get { return Binder.ZALRONORProgramEditorTime.Logic.PercentageDelta.Instance; } }

        public static HumidityRelative HumidityRelative { get { return Binder.ZALRONORProgramEditorTime.Logic.HumidityRelative.Instance; } }

        /// <summary>
        /// Returns the appropriate Unit
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns>UnitDescription</returns>
        public static iUnit GetUnitByIdentifier(int identifier)
        {
            // Static, Public and DeclaredOnly limit the scan to the properties above. Reflection
            // does not promise an order, so if two units ever share an identifier, which one is
            // returned is not fixed.
            foreach (PropertyInfo property in typeof(Units).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // For a static property, GetValue ignores its target argument, so passing
                // typeof(Units) simply reads the singleton.
                if (typeof(iUnit).IsAssignableFrom(property.GetValue(typeof(Units), null).GetType()))
                {
                    iUnit description = property.GetValue(typeof(Units), null) as iUnit;

                    // For example, identifier 13 stops the loop at HumidityRelative.Instance.
                    if (description.Identifier == identifier)
                    {
                        return description;
                    }
                }
            }

            // When no property matches the identifier, the result is null, so callers have to
            // handle a missing unit.
            return null;
        }
    }
}
