/*
 * Holds a chamber's connection and description settings as plain, settable strings, with no
 * validation or connection logic of its own; the auto-properties here satisfy the iOfflineData
 * members.
 */
namespace Binder.ZALRONORProgramEditorTime.Logic
{
    /// <summary>
    /// This class manages the connection to a chamber
    /// </summary>
    public class ChamberData : iOfflineData
    {
        #region Properties

        /// <summary>
        /// IP and Port are stored as strings, so no numeric or format check happens when they are
        /// assigned.
        /// </summary>
        public string IP { get; set; }

        public string Port { get; set; }

        public string MACAddress { get; set; }

        public string Controllertype { get; set; }

        public string Chambertype { get; set; }

        public string Comtype { get; set; }

        public string ProgramController { get; set; }

        public string COMPort { get; set; }

        public string PathIni { get; set; }
        #endregion

    }
}
