/*
 * A singleton iUnit with identifier 4, symbol mbar and a YellowGreen graph colour, the same colour
 * that None uses. Units exposes the single instance so that GetUnitByIdentifier(4) returns it.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class Pressure : iUnit
    {
        private Pressure() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly Pressure _instance = new Pressure();
        public static Pressure Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 4; }
        }

        public string Symbol
        {
            get { return "mbar"; }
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
            get { return Color.YellowGreen; }
        }

        #endregion
    }
}
