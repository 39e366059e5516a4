namespace Binder.ZALRONORProgramEditorTime.Logic
{
    /// <summary>
    /// This interface describes a model to represent information about a chamber without a direct connection or Program.
    /// </summary>
    public interface iOfflineData
    {
       /// <summary>
       /// Chamber description without connection details; ChamberData adds IP, Port, COMPort and
       /// PathIni.
       /// </summary>
       string MACAddress { get; set; }

       string Controllertype { get; set; }

       string Chambertype { get; set; }

       string Comtype { get; set; }

       string ProgramController { get; set; }
    }
}
