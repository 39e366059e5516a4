/*
 * Fixed FTP directory paths, each written with a leading and a trailing slash.
 */
namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public static class FTPPaths
    {
        public static readonly string ProgramDirectory = "/Program/User0/ProgramTime/";

        public static readonly string ProgramIni = "/Config/Program/";
    }
}
