using System.IO;
using System.Reflection;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public static class LocalPaths
    {
        /// <summary>
        /// Path the execution dll has been stored in
        /// </summary>
        public static string ExecutionFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

        /// <summary>
        /// The temporary folder and the subpaths of the program
        /// </summary>
        public static string TmpFolder = Path.Combine(ExecutionFolder, "tmp");
        /// <summary>
        /// Initializers run in textual order, so these need ExecutionFolder and TmpFolder set above
        /// them. They won't follow later reassignments.
        /// </summary>
        public static string ChambersFolder = Path.Combine(ExecutionFolder, "chambers");

        public static string GetProgramFolder = Path.Combine(LocalPaths.TmpFolder, "Program");
    }
}
