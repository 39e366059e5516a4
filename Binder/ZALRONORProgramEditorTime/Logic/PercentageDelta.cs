using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic {
    /// <summary>
    /// Stellt die delta-Eigenschaft(Einheit) dar
    /// </summary>
    public class PercentageDelta : iUnit {

        #region Singleton

        /// <summary>
        /// Created once when the type is initialised. Instance always returns this same object, so
        /// every use of the delta unit shares identifier 11, symbol "d%" and the purple graph line.
        /// </summary>
        private static readonly PercentageDelta _instance = new PercentageDelta();

        #endregion

        #region Construction(Singleton)

        /// <summary>
        /// Private so that no code outside this class can create a second delta unit.
        /// </summary>
        private PercentageDelta() { }

        #endregion

        #region public methodes

        /// <summary>
        /// gibt die Instanzt der Einheit zurück
        /// </summary>
        public static PercentageDelta Instance { get { return _instance; } }
        #endregion

        #region public properties

        /// <summary>
        /// gibt die durch den MB2Server vorgegebene Nummer an
        /// </summary>
        public int Identifier { get { return 11; } }

        /// <summary>
        /// gibt den Namen der Einheit wieder
        /// </summary>
        public string Symbol { get { return "d%"; } }

        /// <summary>
        /// gibt den minimalen Tempereaturbereich an
        /// </summary>
        public float MinT { get { return -99999; } }

        /// <summary>
        /// gibt den maximalen Tempereaturbereich an
        /// </summary>
        public float MaxT { get { return 99999; } }

        /// <summary>
        /// gibt die Farbe der Linie im Graph wieder
        /// </summary>
        public Color Graphcolor { get { return Color.Purple; } }

        #endregion

    }
}
