using System;
using System.Drawing;


namespace Binder.CustomControls.Logic
{
    public class BYIndex : BGraphicalObject<PointF>
    {
        #region Fields
        private float _value;
        private RectangleF _rect;
        #endregion Fields

        #region Contructor
        public BYIndex(Pen pen, PointF anchor, float value) : base(pen)
        {
            Anchor = anchor;
            this._value = value;
            this._rect = new RectangleF(0, Math.Max(0, anchor.Y - 7), anchor.X - 3, 14);
        }
        #endregion Contructor

        #region Methods
        public override void Draw(Graphics g)
        {
            g.DrawLine(Pen, Anchor.X - 3, Anchor.Y, Anchor.X, Anchor.Y); // Strich an der Achse
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Far;
                g.DrawString(_value.ToString("0.##"), SystemFonts.DefaultFont, Pen.Brush, _rect, format);
            }
        }
        public override bool Contains(PointF pt)
        {
            return _rect.Contains(pt);
        }
        #endregion Methods
    }
}
