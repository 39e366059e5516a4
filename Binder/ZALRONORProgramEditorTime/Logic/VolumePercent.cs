/*
 * A singleton iUnit with identifier 9, symbol "% Vol." and a teal graph colour. The private
 * constructor keeps a single instance, and Units exposes it so that GetUnitByIdentifier(9) returns
 * it.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class VolumePercent : iUnit
    {
        private VolumePercent() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly VolumePercent _instance = new VolumePercent();
        public static VolumePercent Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Properties

        public int Identifier
        {
            get { return 9; }
        }

        public string Symbol
        {
            get { return "% Vol."; }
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
            get { return Color.Teal; }
        }

        #endregion
    }
}
