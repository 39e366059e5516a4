using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic {
    /// <summary>
    /// Stellt die TimeRelative-Eigenschaft(Einheit) dar
    /// </summary>
    public class TimeRelative : iUnit {

        #region Singleton

        /// <summary>
        /// Created once when the type is initialised. Instance always returns this same object, so
        /// every use of the relative time unit shares identifier 3, symbol "sec" and the turquoise
        /// graph line.
        /// </summary>
        private static readonly TimeRelative _instance = new TimeRelative();

        #endregion

        #region Construction(Singleton)

        /// <summary>
        /// Private so that no code outside this class can create a second relative time unit.
        /// </summary>
        private TimeRelative() { }

        #endregion

        #region public methodes

        /// <summary>
        /// gibt die Instanzt der Einheit zurück
        /// </summary>
        public static TimeRelative Instance { get { return _instance; } }
        #endregion

        #region public properties

        /// <summary>
        /// gibt die durch den MB2Server vorgegebene Nummer an
        /// </summary>
        public int Identifier { get { return 3; } }

        /// <summary>
        /// gibt den Namen der Einheit wieder
        /// </summary>
        public string Symbol { get { return "sec"; } }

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
        public Color Graphcolor { get { return Color.Turquoise; } }

        #endregion

    }
}
