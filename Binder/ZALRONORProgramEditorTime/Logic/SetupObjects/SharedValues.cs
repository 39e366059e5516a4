namespace Binder.ZALRONORProgramEditorTime.Logic.SetupObjects
{
    /// <summary>
    /// gemeinsame Einstellungsobjekte
    /// </summary>
    public class SharedValues
    {
        #region properties
        /// <summary>
        /// die Consts-Werte
        /// </summary>
        public int StdNumberOfSegments { get; set; }

        /// <summary>
        /// die Consts-Werte
        /// </summary>
        public int StdTimeInSeconds { get; set; }

        /// <summary>
        /// die Consts-Werte
        /// </summary>
        public int StdTimeSpanInView { get; set; }

        /// <summary>
        /// Modus der aktuellen Applikation
        /// </summary>
        public int Mode { get; set; }
	    #endregion
    }
}
