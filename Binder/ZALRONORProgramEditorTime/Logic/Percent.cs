/*
 * A singleton iUnit with identifier 2, symbol % and a yellow graph colour. The private constructor
 * keeps a single instance, and Units exposes it so that GetUnitByIdentifier(2) returns it.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class Percent : iUnit
    {
        private Percent() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly Percent _instance = new Percent();
        public static Percent Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 2; }
        }

        public string Symbol
        {
            get { return "%"; }
        }

        /// <summary>
        /// This -99999 to 99999 band is the same in every unit shown.
        /// </summary>
        public float MinT
        {
            get { return -99999; }
        }

        public float MaxT
        {
            get { return 99999; }
        }

        public Color Graphcolor
        {
            get { return Color.Yellow; }
        }

        #endregion
    }
}
