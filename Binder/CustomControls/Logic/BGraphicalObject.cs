/*
 * Base for drawable shapes: a subclass supplies Draw and a Contains hit-test over the anchor's
 * type T, while the base holds the Pen and Anchor, both settable after construction.
 */
using System.Drawing;

namespace Binder.CustomControls.Logic
{
    public abstract class BGraphicalObject<T>
    {
        #region Fields
        private Pen _pen;
        /// <summary>
        /// Holds default(T) until a subclass or caller assigns it.
        /// </summary>
        private T _anchor;
        #endregion Fields
        #region Methods
        public abstract void Draw(Graphics g);
        public abstract bool Contains(T pt);
        #endregion Methods

        #region Constructors
        public BGraphicalObject(Pen pen)
        {
            this._pen = pen;
        }
        #endregion Constructors

        #region Properties
        public Pen Pen
        {
            get { return _pen; }
            set { _pen = value; }
        }
        public T Anchor
        {
            get { return this._anchor; }
            set { this._anchor = value; }
        }
        #endregion Properties
    }
}
