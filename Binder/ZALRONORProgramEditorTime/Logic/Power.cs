/*
 * A singleton iUnit with identifier 8, symbol W and a SpringGreen graph colour. The private
 * constructor keeps a single instance, and Units exposes it so that GetUnitByIdentifier(8) returns
 * it.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class Power : iUnit
    {
        private Power() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly Power _instance = new Power();
        public static Power Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 8; }
        }

        public string Symbol
        {
            get { return "W"; }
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
            get { return Color.SpringGreen; }
        }

        #endregion


    }
}
