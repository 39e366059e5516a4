using System.Drawing;


namespace Binder.CustomControls.Logic
{
    public class BXIndex : BGraphicalObject<PointF>
    {
        #region Fields
        private string _label;
        private RectangleF _rect;
        #endregion Fields

        #region Contructor
        public BXIndex(Pen pen, PointF anchor, string label) : base(pen)
        {
            Anchor = anchor;
            this._label = label;
            this._rect = new RectangleF(anchor.X + 2, anchor.Y + 5, 55, 15); // Beschriftung rechts vom Strich
        }
        #endregion Contructor

        #region Methods
        public override void Draw(Graphics g)
        {
            g.DrawLine(Pen, Anchor.X, Anchor.Y, Anchor.X, Anchor.Y + 5); // Strich an der Achse
            g.DrawString(_label, SystemFonts.DefaultFont, Pen.Brush, _rect);
        }
        public override bool Contains(PointF pt)
        {
            return _rect.Contains(pt);
        }
        #endregion Methods
    }
}
