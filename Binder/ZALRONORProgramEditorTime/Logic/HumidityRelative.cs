/*
 * A singleton iUnit with identifier 13, symbol %rH and a blue graph colour. The private
 * constructor and the static readonly field keep a single shared instance, which Units exposes and
 * GetUnitByIdentifier finds by matching its identifier.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class HumidityRelative : iUnit
    {
        private HumidityRelative() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly HumidityRelative _instance = new HumidityRelative();
        public static HumidityRelative Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 13; }
        }

        public string Symbol
        {
            get { return "%rH"; }
        }

        /// <summary>
        /// Every unit shown uses the same band of -99999 to 99999 for MinT and MaxT.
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
            get { return Color.Blue; }
        }

        #endregion

    }
}
