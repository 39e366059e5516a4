using System.Drawing;

namespace Binder.CustomControls
{
    public class DiagramConfig
    {
        public Pen GraphColor { get; set; }
        public Pen SystemBoarder { get; set; }

        public DiagramConfig()
        {
            GraphColor = new Pen(Color.Blue, 2);
            SystemBoarder = new Pen(Color.Black);
        }
    }
}
