using System;

namespace Binder.Enums
{
    /// <summary>
    /// Enum lookups by name, value and index.
    /// Functions with a bool return give true on error.
    /// </summary>
    public static class BEnums
    {
        /// <summary>
        /// Enum of the enum type by its name; the default when the name is unknown
        /// </summary>
        public static Enum GetEnumOfEnums(Type typeEnum, string strName, Enum enDefault, bool blIgnoreCase)
        {
            if (String.IsNullOrEmpty(strName) == true)
                return (enDefault);

            foreach (string strEnumName in Enum.GetNames(typeEnum))
                if (String.Compare(strEnumName, strName.Trim(), blIgnoreCase) == 0)
                    return ((Enum)Enum.Parse(typeEnum, strEnumName));

            return (enDefault);
        }

        /// <summary>
        /// Enum at the position i32Index of the enum type; the default when out of range
        /// </summary>
        public static Enum Index2Enum(Type typeEnum, int i32Index, Enum enDefault)
        {
            Array arrValues = Enum.GetValues(typeEnum);
            if (i32Index < 0 || i32Index >= arrValues.Length)
                return (enDefault);

            return ((Enum)arrValues.GetValue(i32Index));
        }

        /// <summary>
        /// Name of the enum value; true on error
        /// </summary>
        public static bool NameByValue(Type typeEnum, int i32Value, out string strName)
        {
            strName = Enum.GetName(typeEnum, i32Value);
            return (strName == null);
        }

        /// <summary>
        /// Value of the enum name (case sensitive); true on error
        /// </summary>
        public static bool ValueByName(Type typeEnum, string strName, out int i32Value)
        {
            return (ValueByName(typeEnum, strName, out i32Value, -1, false));
        }

        /// <summary>
        /// Value of the enum name, i32Default on error; true on error
        /// </summary>
        public static bool ValueByName(Type typeEnum, string strName, out int i32Value, int i32Default, bool blIgnoreCase)
        {
            i32Value = i32Default;
            if (String.IsNullOrEmpty(strName) == true)
                return (true);

            foreach (string strEnumName in Enum.GetNames(typeEnum))
                if (String.Compare(strEnumName, strName.Trim(), blIgnoreCase) == 0)
                {
                    i32Value = Convert.ToInt32(Enum.Parse(typeEnum, strEnumName));
                    return (false);
                }

            return (true);
        }
    }
}
