using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic.SetupObjects
{
    /// <summary>
    /// This class manages the properties of a Unit like Power or Temperature
    /// </summary>
    public class UnitSpecificValues
    {
        /// <summary>
        /// Settable counterpart of DiagramTableData, which holds the same three values read-only.
        /// </summary>
        public Color GraphColor { get; set; }
        public float minTolerance { get; set; }
        public float maxTolerance { get; set; }
    }
}
