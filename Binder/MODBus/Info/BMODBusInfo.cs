/*
 * Defines per-address metadata for MODBus values, along with enums for date format, time format
 * and access mode. The struct holds three register addresses plus naming, typing, limits, defaults
 * and documentation as strings and boxed enums. The factory methods set only
 * i32MODBusAddressReadSP to the sentinel -1, so ReadPV and WriteSP start at the struct default of
 * 0.
 */
using System;
using Binder.Exceptions;
using Binder.FileIO;
using Binder.Converter.Hex;
using Binder.LogFile;
using Binder.FileIO.LowLevel;


namespace Binder.MODBus.Info
{
    public class BMODBusInfo
    {

        #region MessageEvent

        public delegate void MessageEventDelegate(string strMessage);
        /// <summary>
        /// Static, so subscribers are shared by the whole class, while the raising helper below is
        /// an instance method.
        /// </summary>
        public static event MessageEventDelegate EventMessage;


        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }//private void ThrowEventMessage(string strMessage)

        #endregion

        #region Definitions

        public enum enDate
        {
            DDMMYYYY=0,
                MMDDYYYY=1,
        };

        public enum enTime 
        {
            h24,
            AMPM 

        };
    
        /// <summary>
        /// Numeric values 0 to 2 are fixed explicitly.
        /// </summary>
        public enum enAccess
        {
            ro = 0,
            wo = 1,
            rw = 2,
        };

        public const string strCRLF = "\r\n";

        #endregion

        #region struct stMODBusAddressInfo

        public struct stMODBusAddressInfo
        {
            public int i32MODBusAddressReadPV;
            public int i32MODBusAddressReadSP;
            public int i32MODBusAddressWriteSP;

            public string strNodeTyp;
            public string strValueName;
            /// <summary>
            /// Typed as System.Enum, so any boxed enum value fits; the field is null until
            /// assigned.
            /// </summary>
            public System.Enum enValueTyp; //BMODBus_RW.enVarTyp;
            public string strConstValue;
            public string strLimitHigh;
            public string strLimitLow;

            public string strValueDefault;
            public string strValueStep;

            public System.Enum enAccessRW;  //BMain.enReadWrite
            public int i32AccessLevel;    

            public string strDoku;
            public System.Enum enUnit;      //BMODBus_RW.enUnit

            public string strErrorMessage;

            /// <summary>
            /// Null by default; the factories do not allocate it.
            /// </summary>
            public string[] strTextEN; 

        }//struct stMODBusAddressInfo

        public const string strPreludeCANID = "ID0x";

        /// <summary>
        /// Sentinel meaning "no register address".
        /// </summary>
        public const int i32NoMODBusAddress = -1;

        #endregion

        #region New
        public static stMODBusAddressInfo stMODBusAddressInfoNew()
        {
            stMODBusAddressInfo stReturn = new stMODBusAddressInfo();
            // Only this address is set to the sentinel; the other two remain 0.
            stReturn.i32MODBusAddressReadSP = BMODBusInfo.i32NoMODBusAddress;

            return stReturn;
        }//public static stMODBUsAddressinfo stMODBUsAddressinfoNew()

        
        public static stMODBusAddressInfo[] stMODBusAddressInfoNew(int iCount)
        {
            // Zero or a negative count gives null instead of an empty array.
            if (iCount <= 0)
                return null;

            stMODBusAddressInfo[] stReturn = new stMODBusAddressInfo[iCount];
            for (int i = 0; i < stReturn.Length; i++)
                stReturn[i] = stMODBusAddressInfoNew();
            
            return stReturn;
            
        }//public static stMODBUsAddressinfo[] stMODBUsAddressinfoNew(int iCount)


        #endregion

    }//class BMODBUsInfo

}//namespace Binder.MODBus.Info
