/*
 * A tab page whose only change is turning on double buffering when constructed.
 */
using System.Windows.Forms;

namespace Binder.HelperClasses
{
    internal class DoubleBufferedTabPage : TabPage
    {
        public DoubleBufferedTabPage()
        {
            this.DoubleBuffered = true;
        }
    }
}
