/*
 * Maps value-type names to the enValueType enumeration and to a parallel table of display names.
 * The table strValueTypeCANIDH is shifted by one against the enum: entry 0 belongs to TypeUnkown
 * (-1), and entry n+1 belongs to enum value n, which GetCANIDValueTypeString accounts for.
 * GetValueTypeIntegerByName accepts names with or without the "Type" prefix, resolves them through
 * BEnums, and reports failure as true. Its two one-argument overloads wrap it and each return only
 * one of its results.
 */
using System;
using Binder.Enums;

namespace Binder.ValueTypes
{
    public static class BValueTypes
    {
        #region private definitions
        /// <summary>
        /// Prefix added to bare names before lookup, so "Float32" and "TypeFloat32" resolve to the
        /// same member.
        /// </summary>
        private const string strType = "Type";          // Part of text to remove and compare with enaum

        /// <summary>
        /// Index i holds the name for enum value i - 1; inserting or reordering entries shifts
        /// every mapping after that point.
        /// </summary>
        private static string[] strValueTypeCANIDH = new string[]              // Do not change order or zero value!
		        {
                    "Unkown",               // 0
                    "unsignedbyte",         // 1  
                    "signedbyte",           // 2  
                    "float",                // 3    
                    "floatLowHigh",         // 4    
                    "longsignedint",        // 5  
                    "longunsignedint",      // 6
                    "longunsignedintLowHigh", // 7
                    "binary",               // 8
                    "binary16",             // 9
                    "hex",                  // 10
                    "hex16",                // 11
                    "boolean",              // 12
                    "enum",                 // 13
                    "string",               // 14
                    "date",                 // 15
                    "timeabs",              // 16
                    "timeabsLowHigh",       // 17
                    "version",              // 18
                     "seconds",             // 19
                    "secondsLowHigh",       // 20
                    "signedint",            // 21
                    "unsignedint",          // 22
                    "partno",               // 23
                    "passwordUser",         // 24
                    "passwordService",      // 25
                    "CANID",                // 26
                    "NodeID",               // 27
                    "Int16Div10",           // 28
                    "UTF8",                 // 29
                    "WordUInt16",           // 30
                    "WordInt16",            // 31
                };
        #endregion

        #region public definitions
        #region enums

        #region DORRIRIO modbus type enum
        /// <summary>
        /// Member values, plus one, serve as table positions in GetCANIDValueTypeString, so
        /// changing a value changes which name it gets.
        /// </summary>
        public enum enValueType : int
        {
            TypeUnkown = -1,            // unkownvalue
            TypeUInt8 = 0,
            TypeInt8 = 1,
            TypeFloat32 = 2,
            TypeFloat32LowHigh = 3,
            TypeInt32 = 4,
            TypeUInt32 = 5,
            TypeUInt32LowHigh = 6,
            TypeBinaryUInt32 = 7,
            TypeBinaryUInt16 = 8,
            TypeHexUInt32 = 9,
            TypeHexUInt16 = 10,
            TypeBoolean1 = 11,
            TypeEnumUInt16 = 12,
            TypeString = 13,
            TypeDateInt32 = 14,
            TypeTimeAbsUInt32 = 15,
            TypeTimeAbsUInt32LowHigh = 16,
            TypeVersionUInt32 = 17,
            TypeSecondsUInt32 = 18,         // HHHH Minutes SS
            TypeSecondsUInt32LowHigh = 19,
            TypeInt16 = 20,
            TypeUInt16 = 21,
            TypePartNoUInt32 = 22,
            TypePUserString = 23,
            TypePServieUInt32 = 24,         // service password uint32
            TypeCANIDUInt29 = 25,
            TypeNodeIDUInt32 = 26,              // Serial modbus devic enumber
            TypeInt16Div10 = 27,
            TypeUTF8 = 28,                  // UTF encoded
            TypeWordUInt16 = 29,
            TypeWordInt16 = 30,
            TypeWordUInt32 = 31,
         }


        #endregion

        #endregion

        #region CANID valuetype string
        public static string GetCANIDValueTypeString(int iNo)
        {
            // Shifts the enum value onto the table position: TypeUnkown (-1) reads entry 0, and
            // TypeFloat32 (2) reads entry 3, "float".
            iNo++;      // +1!!!

            // Any position at or beyond the table length falls back to entry 0.
            if (iNo >= strValueTypeCANIDH.Length)
                return (strValueTypeCANIDH[0]);
            else
                return (strValueTypeCANIDH[iNo]);
        }

        /// <summary>
        /// Number of table entries, including the entry for TypeUnkown at position 0.
        /// </summary>
        public static int GetValueTypeCANIDLength
        {
            get
            {
                return (strValueTypeCANIDH.Length);
            }
        }



        #endregion

        #region get and set parameter
        /// <summary>
        /// Looks up an enValueType member by name and returns false on success, true on failure.
        /// Both out values start as TypeUnkown and -1, and they stay that way for null, empty or
        /// blank names.
        /// </summary>
        public static Boolean GetValueTypeIntegerByName(string strValueTypeName, out Enum enValue, out int i32Value)
        {
            enValue = enValueType.TypeUnkown;
            int i32Default=Convert.ToInt32(enValue);
            i32Value = i32Default;

            // check
            if (String.IsNullOrEmpty(strValueTypeName) == true)
                return (true);

            // Surrounding white space is removed before the prefix check and the lookup, so "
            // Int16 " becomes "TypeInt16"; a name that already starts with "type" in any letter
            // case gets no second prefix.
            strValueTypeName = strValueTypeName.Trim();
            if (String.IsNullOrEmpty(strValueTypeName) == true)
                return (true);


            // If name without prefix then add it
            if (strValueTypeName.ToLower ().StartsWith (strType.ToLower ())==false)
                strValueTypeName = strType + strValueTypeName;



            // Get integer
            if (BEnums.ValueByName(typeof(enValueType), strValueTypeName, out i32Value, i32Default, true) == true)
                return (true);

            // GetEnum
            enValue = BEnums.GetEnumOfEnums(typeof(enValueType), strValueTypeName, enValue, true);

            // Reached only when BEnums.ValueByName did not report failure; enValue has then been
            // resolved with BEnums.GetEnumOfEnums, and i32Value holds what ValueByName produced.
            return (false);
        }



        /// <summary>
        /// Returns only the integer and discards the success flag, so a blank name gives -1, the
        /// value of TypeUnkown.
        /// </summary>
        public static int GetValueTypeIntegerByName(string strValueTypeName)
        {
            Enum eEnum=enValueType.TypeUnkown;
            int i32Int = -1;
            BValueTypes.GetValueTypeIntegerByName(strValueTypeName, out eEnum, out i32Int);
            return (i32Int);
        }
        /// <summary>
        /// Returns only the enum member and discards the success flag, so a blank name gives
        /// TypeUnkown.
        /// </summary>
        public static Enum GetValueTypeEnumByName(string strValueTypeName)
        {
            Enum eEnum = enValueType.TypeUnkown;
            int i32Int = -1;
            BValueTypes.GetValueTypeIntegerByName(strValueTypeName, out eEnum, out i32Int);
            return (eEnum);
        }
        #endregion

        #endregion
    }
}
