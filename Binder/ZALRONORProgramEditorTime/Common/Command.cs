/*
 * Abstract command whose only operation is Do, which carries out its action.
 */
namespace Binder.ZALRONORProgramEditorTime.Common
{
    public abstract class Command
    {
        public abstract void Do();       
    }
}
