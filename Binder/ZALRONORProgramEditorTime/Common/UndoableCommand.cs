/*
 * Extends Command with an abstract Undo meant to reverse what Do performed.
 */
namespace Binder.ZALRONORProgramEditorTime.Common
{
    public abstract class UndoableCommand : Command
    {
        public abstract void Undo();
    }
}
