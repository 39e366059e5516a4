namespace Binder.ZALRONORProgramEditorTime.GUI
{
    public static class ErrorTexts
    {
        public const string NoProgramFile = "The selected folder holds no program file.";
        public const string NetworkError = "The chamber could not be reached.";
    }
}
