/*
 * An immutable value that pairs a minimum and maximum tolerance with a graph colour; the private
 * setters mean only the constructor sets them.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public struct DiagramTableData
    {
        public float MinTolerance { get; private set; }
        public float MaxTolerance { get; private set; }

        public Color GraphColor { get; private set; }

        public DiagramTableData (float minT, float maxT, Color graphcolor)
            : this()
	    {
            MinTolerance = minT;
            MaxTolerance = maxT;
            GraphColor = graphcolor;
	    }
    }
}
