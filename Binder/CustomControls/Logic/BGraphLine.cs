using System.Drawing;


namespace Binder.CustomControls.Logic
{
    public class BGraphLine : BGraphicalObject<PointF>
    {
        #region Fields
        private const float _grabWidth = 3;
        #endregion Fields

        #region Contructor
        public BGraphLine(Pen pen, PointF anchor, int length) : base(pen)
        {
            Anchor = anchor;
            LineLength = length;
        }
        #endregion Contructor

        #region Properties
        public int LineLength { get; set; }
        #endregion Properties

        #region Methods
        public override void Draw(Graphics g)
        {
            g.DrawLine(Pen, Anchor.X, Anchor.Y, Anchor.X, Anchor.Y + LineLength);
        }
        public override bool Contains(PointF pt)
        {
            return new RectangleF(Anchor.X - _grabWidth, Anchor.Y, 2 * _grabWidth, LineLength).Contains(pt);
        }
        #endregion Methods
    }
}
