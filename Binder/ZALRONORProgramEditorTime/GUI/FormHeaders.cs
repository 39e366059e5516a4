namespace Binder.ZALRONORProgramEditorTime.GUI
{
    public static class FormHeaders
    {
        public const string MainForm = "MB2 Program Editor";
        public const string OverwritePrompt = "Overwrite program";
    }
}
