using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic {
    /// <summary>
    /// Stellt die Stromeigenschaft(Einheit) dar
    /// </summary>
    public class Current : iUnit {

        #region Singleton

        /// <summary>
        /// Created once when the type is initialised. Instance always returns this same object, so
        /// every use of the current unit shares identifier 7, symbol "A" and the SandyBrown graph
        /// line.
        /// </summary>
        private static readonly Current _instance = new Current();

        #endregion

        #region Construction(Singleton)

        /// <summary>
        /// Private so that no code outside this class can create a second current unit.
        /// </summary>
        private Current() { }

        #endregion

        #region public methodes

        /// <summary>
        /// gibt die Instanzt der Einheit zurück
        /// </summary>
        public static Current Instance { get { return _instance; } }
        #endregion

        #region public properties

        /// <summary>
        /// gibt die durch den MB2Server vorgegebene Nummer an
        /// </summary>
        public int Identifier { get { return 7; } }

        /// <summary>
        /// gibt den Namen der Einheit wieder
        /// </summary>
        public string Symbol { get { return "A"; } }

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
        public Color Graphcolor { get { return Color.SandyBrown; } }

        #endregion

    }
}
