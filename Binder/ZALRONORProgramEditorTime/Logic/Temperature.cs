/*
 * A singleton iUnit with identifier 1, symbol °C and a red graph colour. The private constructor
 * keeps a single instance, and Units exposes it so that GetUnitByIdentifier(1) returns it.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class Temperature : iUnit
    {
        private Temperature() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly Temperature _instance = new Temperature();
        public static Temperature Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 1; }
        }

        public string Symbol
        {
            get { return "°C"; }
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
            get { return Color.Red; }
        }

        #endregion
    }
}
