namespace Binder.ZALRONORProgramEditorTime.GUI
{
    public static class PromptTexts
    {
        public const string Overwrite = "This folder holds a program already. Overwrite it?";
    }
}
