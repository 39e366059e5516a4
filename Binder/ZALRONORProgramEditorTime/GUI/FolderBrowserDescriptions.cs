namespace Binder.ZALRONORProgramEditorTime.GUI
{
    public static class FolderBrowserDescriptions
    {
        public const string Open = "Select the folder of the program to open.";
        public const string Save = "Select the folder to save the program in.";
        public const string Attach = "Select the folder of the program to attach.";
    }
}
