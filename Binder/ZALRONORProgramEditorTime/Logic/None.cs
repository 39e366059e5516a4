/*
 * A singleton iUnit with identifier 0, symbol "_" and a YellowGreen graph colour. Units exposes
 * it, so identifier 0 resolves to this instance rather than to null.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class None : iUnit
    {
        private None() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly None _instance = new None();
        public static None Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 0; }
        }

        public string Symbol
        {
            get { return "_"; }
        }

        public float MinT
        {
            get { return -99999; }
        }

        public float MaxT
        {
            get { return 99999; }
        }

        /// <summary>
        /// Pressure also uses YellowGreen, so the two units cannot be told apart by colour alone.
        /// </summary>
        public Color Graphcolor
        {
            get { return Color.YellowGreen; }
        }

        #endregion
    }
}
