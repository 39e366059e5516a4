/*
 * Constants for the time-program editor: default step values, lower and upper limits, view
 * settings, and the column order of the step table. Times are in seconds.
 */
namespace Binder.DORRIRIO.Time.DefaultValues
{
    public class BMB2TimeDefaultValues
    {
        public const string cstrZALRONORProgramEditorTimeIni = "MB2ProgramEditorTime";
        public const int ci32NumberOfObjects = 10;
        /// <summary>
        /// 3600 seconds is a one-hour default step time.
        /// </summary>
        public const int ci32StandardTimeInSeconds = 3600;
        public const int ci32Mode = 0;

        public const int ci32StdTimeSpanInView10= 10;
        public const int ci32StdTimeSpanInView36000 = 36000;

        public const float cflTolBandValueLow = -99999.0f;
        public const float cflTolBandValueHigh = 99999.0f;
        /// <summary>
        /// Column positions in the step table; the table layout must follow this order.
        /// </summary>
        public enum enTableColumnIndex : int
        {
            Time = 0,
            Value = 1,
            ToleranceMin = 2,
            ToleranceMax = 3,
            Section = 4,
            Repeats = 5,
            Mode = 6,
        }

        public const int ci32defaultTime = 3600;
        public const int ci32defaultSection = 0;
        public const int ci32defaultRepeats = 0;
        public const int ci32defaultMode = 0;

        public const int ci32TimeMin = 0;
        public const int ci32SectionMin = 0;
        /// <summary>
        /// The repeat count may go as low as -1; 0xFF (255) is defined next to it.
        /// </summary>
        public const int ci32RepeatsMin = -1;
        public const int ci32RepeatsJumoDefinedMinus1IstUnendlichFuerMODBus = 0xFF;

        public const string cstrUsedUnit = "";

        public const int ci32TimeSpanInView = 36000;
        public const float cflWidthOfView = 0.0F;
        public const float cflYIndexLowerBoarder = 0.0F;
        public const float cflYIndexUpperBoarder = 1000.0F;
        public const float cflYIndexLowerLimit = 0.0F;
        public const float cflYIndexUpperLimit = 0.0F;

        /// <summary>
        /// 360000 seconds equals 100 hours, the largest time span allowed.
        /// </summary>
        public const int ci32TimeSpanMax = 360000; // 100 Stunden
        public const int ci32TimeSpanMin = 1;       // 1 Sekunde
        public const int ci32SectionsMax = 100;

        public const int ci32TrackCount = 16;
    }
}
