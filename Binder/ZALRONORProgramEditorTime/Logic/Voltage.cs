/*
 * A singleton iUnit with identifier 6, symbol V and an orange graph colour. The private
 * constructor keeps a single instance, and Units exposes it so that GetUnitByIdentifier(6) returns
 * it.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class Voltage : iUnit
    {
        private Voltage() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly Voltage _instance = new Voltage();
        public static Voltage Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 6; }
        }

        public string Symbol
        {
            get { return "V"; }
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
            get { return Color.Orange; }
        }

        #endregion


    }
}
