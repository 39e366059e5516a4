/*
 * The contract each unit singleton meets: a numeric identifier, a display symbol, MinT and MaxT
 * bounds, and a graph colour.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public interface iUnit
    {
        int Identifier { get; }

        string Symbol { get; }

        float MinT { get; }

        float MaxT { get; }

        Color Graphcolor { get; }
    }
}
