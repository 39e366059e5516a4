/*
 * A singleton iUnit with identifier 5, symbol cd and a SteelBlue graph colour. The private
 * constructor keeps a single instance, and Units exposes it so GetUnitByIdentifier can resolve 5
 * to it.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class Light : iUnit
    {
        private Light() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly Light _instance = new Light();
        public static Light Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 5; }
        }

        public string Symbol
        {
            get { return "cd"; }
        }

        /// <summary>
        /// This -99999 to 99999 band matches the one in every other unit shown.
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
            get { return Color.SteelBlue; }
        }

        #endregion


    }
}
