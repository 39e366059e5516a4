namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public static class ProgramStructure
    {
        public const string NameFile = "ProgName.txt";
        /// <summary>
        /// Includes the leading dot, so it is appended to a name without adding one.
        /// </summary>
        public const string FileEnding = ".tpg";  //don't change this!!!

        /// <summary>
        /// This boundary is only a visual indicator of the program structure
        /// </summary>
        public const int MaximumSegments = 100;
    }
}
