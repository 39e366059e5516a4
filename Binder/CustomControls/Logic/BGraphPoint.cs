/*
 * Draws a point as a rectangle outline centred on Anchor, and Contains hit-tests against that
 * rectangle.
 */
using System.Drawing;


namespace Binder.CustomControls.Logic
{
    public class BGraphPoint : BGraphicalObject<PointF>
    {
        #region Fields
        private RectangleF _rect;
        #endregion Fields

        #region Contructor
        public BGraphPoint(Pen pen, RectangleF rect) : base(pen)
        {
            Anchor = new PointF(rect.X, rect.Y);
            this._rect = rect;
        }
        #endregion Contructor

        #region Methods
        public override void Draw(System.Drawing.Graphics g)
        {
            // Anchor is truncated to whole pixels and the rectangle is centred on it, so a 6x4
            // rect built at (10,10) draws from (7,8).
            _rect.X = (int)Anchor.X - _rect.Width / 2f; 
            _rect.Y = (int)Anchor.Y - _rect.Height / 2f;
            g.DrawRectangle(
                Pen, 
                _rect.X,
                _rect.Y,
                _rect.Width,
                _rect.Height);
        }
        /// <summary>
        /// Uses the rectangle as last placed by Draw, or the constructor's rectangle unchanged
        /// before any Draw.
        /// </summary>
        public override bool Contains(PointF pt)
        {
            return _rect.Contains(pt);
        }
        #endregion Methods

    }
}
