using System.Linq;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    /// <summary>
    /// This class contains the values that have been read from the Chamber, or inserted manualy.
    /// </summary>
    public class ChamberSpecificValues
    {
        public string ModbusAddress { get; set; }

        public string DisplayName { get; set; }

        public float StandardValue { get; set; }

        public float LimitLow { get; set; }

        public float LimitHigh { get; set; }

        /// <summary>
        /// Stored as a number. Units.GetUnitByIdentifier maps such a number to an iUnit, or returns
        /// null when none matches.
        /// </summary>
        public int Unit { get; set; }
    }
}
