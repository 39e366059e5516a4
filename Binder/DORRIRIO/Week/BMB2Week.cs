/*
 * Defines the data shapes for week programs. Enums name the table columns, weekdays, tracks,
 * temporary path slots and the stages of remote operations. One struct holds per-program settings
 * and paths, and another holds one timed program line. Constants and two factory properties hand
 * out default instances. Each factory property builds a new struct on every read, so a caller can
 * change its copy without affecting anyone else's.
 */
using Binder.Arrays;
using Binder.MODBus.Info;
using System;

namespace Binder.DORRIRIO.Week
{
    public class BMB2Week
    {
        public enum enActive
        {
            Inactive,
            Active
        }

        /// <summary>
        /// Eight columns, matching the eight widths in iColumnProportionalWide. The last three are
        /// the track flags T1..T3, which the header row shows as the single entry "1|2|3".
        /// </summary>
        public enum enColumn
        {
            Number,
            Value,
            Weekday,
            Time,
            Active,
            T1,
            T2,
            T3
        }

        /// <summary>
        /// Daily takes value 0, so Sunday is 1 and Saturday is 7. This differs from
        /// System.DayOfWeek, where Sunday is 0, so converting between the two needs an offset of
        /// one rather than a plain cast.
        /// </summary>
        public enum enDayOfWeek
        {
            Daily,
            Sunday,
            Monday,
            Tuesday,
            Wednesday,
            Thursday,
            Friday,
            Saturday
        }

        public enum enDeviceConfigGetStat
        {
            Off,
            GetDeviceInfo,
            GetDeviceInfoDone
        }

        public enum enRemoteDeleteProgramStat
        {
            Off,
            GetDeviceInfo,
            GetDeviceInfoDone,
            GetProgramList,
            GetProgramListDone
        }

        public enum enRemoteProgDORRIRIO
        {
            Off,
            Get,
            GetDone,
            Send,
            SendDone,
            DeleteOneProg 
        }

        public enum enRemoteProgStat
        {
            Off,
            GetDeviceInfo,
            GetDeviceInfoDone,
            GetProgramList,
            GetProgramListDone
        }

        /// <summary>
        /// Each member indexes the strPathLocalTemp array of stProgWeekInfos. stProgInfosDefault
        /// sizes that array to the member count, five slots here.
        /// </summary>
        public enum enTempPath
        {
            UnZiped,
            Zip,
            MB2ConfigIni,
            ProgramIni,
            APTCOM3Ini
        }

        public enum enTrackNo
        {
            T1,
            T2,
            T3
        }

        public enum enTracks
        {
            Off,
            On
        }

        public struct stProgWeekInfos
        {
            public bool blProgramController;
            public string strChamberTyp;
            public string strControllertype;
            public string strProgName;
            public int i32ProgsMax;
            public int i32ProgsStepsMax;
            public bool blRampStepPerProgStep;
            public bool blTracksEnable;
            public string strInfoText;
            public BMODBusInfo.stMODBusAddressInfo[] stMODBusAddressInfoParameter;
            public BMODBusInfo.stMODBusAddressInfo stMODBusAddressInfoTracks;
            public stProgramWeekLine[] stNewLine;
            public int i32ProgNumber;
            public int i32ParameterCount; //paramerter count from programm (only for 32 Bit two words is the step a parameter)
            public string strPathLocalUserZip;
            public string strPathLocalFileUserZip;
            public string[] strPathLocalTemp; //unzip
            public string[] strPathLocalTempWPGFiles;
        }

        public struct stProgramWeekLine
        {
            public int i32No;
            public string strValue;
            public string strTolMin;
            public string strTolMax;
            /// <summary>
            /// Typed as the base Enum, so it holds a boxed value. The default line stores
            /// BMB2Week.enDayOfWeek.Monday, and reading it back as a number needs a cast or
            /// Convert.ToInt32.
            /// </summary>
            public Enum enDayOfWeek;
            public DateTime dtTimeOfDay;
            public bool blActive;
            /// <summary>
            /// One flag per track. The default line leaves this null, so code that sets tracks must
            /// allocate the array first.
            /// </summary>
            public bool[] blTracks;
            public UInt32 ui32Jump;
            public byte ui8RepeatCycles;
            public byte ui8TargetSection;
        }

        //090  -  0.0  - Sonntag      - 14:36:03 -   0  - 000
        //No               Value       Day          H:M:S     Act.     T1|T2|T3
        public static readonly string[] strFileHeaderLine = new string[] { "No.", "Value", "Day", "H:M:S", "Activity", "1|2|3" };
        /// <summary>
        /// Relative widths, not pixels: the eight entries sum to 100, so each is a percentage
        /// share. For example, the Value column gets 20 of 100.
        /// </summary>
        public static readonly int[] iColumnProportionalWide = new int[] { 10, 20, 20, 20, 15, 5, 5, 5 };
        private const string strAddNewLine = "Add new ...";
        public const string strProgNameDefault = "WeekProgram";
        public const string strFileExtensionProgWeek = "wpg";
        public const string strFileProgName = "ProgName.txt";
        public const string strFileInfoText = "InfoText.txt";
        public const string strUnkownInfoText = "No User Info Text";
        public const int iParameterMaxCount = 100;
        public static string GetAddNewLineString { get { return strAddNewLine; } }
        /// <summary>
        /// -1 marks a count that is not known; stProgInfosDefault starts both the program maximum
        /// and the step maximum with it.
        /// </summary>
        public const int i32NoInfo = -1;
        public const int iNoProgNumber = -1;
        /// <summary>
        /// Default line: number 0, value and both tolerances "0", Monday, a time of day of
        /// DateTime.MinValue (midnight of year 1), active, and no track array. ui32Jump,
        /// ui8RepeatCycles and ui8TargetSection keep 0.
        /// </summary>
        public static stProgramWeekLine stProgramWeekLineNew
        {
            get
            {
                return new stProgramWeekLine()
                {
                    i32No = 0,
                    strValue = "0",
                    strTolMin = "0",
                    strTolMax = "0",
                    enDayOfWeek = BMB2Week.enDayOfWeek.Monday,
                    dtTimeOfDay = new DateTime(),
                    blActive = true,
                    blTracks = null
                };             
            }
        }
        /// <summary>
        /// strPathLocalTemp gets one null entry per enTempPath member. Fields not listed keep the
        /// language defaults of null, false or 0: controller type, info text, tracks enable,
        /// parameter count and WPG file paths. Track address info comes from
        /// BMODBusInfo.stMODBusAddressInfoNew, while the parameter address array stays null.
        /// </summary>
        public static stProgWeekInfos stProgInfosDefault 
        { 
            get 
            {
                return new stProgWeekInfos
                {
                    blProgramController = false,
                    strChamberTyp = null,
                    strProgName = null,
                    i32ProgsMax = BMB2Week.i32NoInfo,
                    i32ProgsStepsMax = BMB2Week.i32NoInfo,
                    blRampStepPerProgStep = false,
                    stMODBusAddressInfoParameter = null,
                    stNewLine = null,
                    i32ProgNumber = BMB2Week.iNoProgNumber,
                    stMODBusAddressInfoTracks = BMODBusInfo.stMODBusAddressInfoNew(),
                    strPathLocalTemp = new string[Enum.GetNames(typeof(enTempPath)).Length],
                    strPathLocalUserZip = null,
                    strPathLocalFileUserZip = null
                };
            } 
        }
    }
}
