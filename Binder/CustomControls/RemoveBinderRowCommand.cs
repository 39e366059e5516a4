/*
 * Removes the row at a given index as an undoable command. The row object is captured at
 * construction, so Undo reinserts that same object at the same index.
 */
namespace Binder.CustomControls
{
    using System.Collections;
    using Binder.ZALRONORProgramEditorTime.Common;

    public class RemoveBinderRowCommand : UndoableCommand
	{
        private IList _database;
        private object _oldRow;

        public int Segment { get; private set; }

        public RemoveBinderRowCommand(IList database, int segment)
        {
            _database = database;
            Segment = segment;
            _oldRow = _database[Segment];
        }

        public override void Do()
        {
            _database.RemoveAt(Segment);
        }

        public override void Undo()
        {
            _database.Insert(Segment, _oldRow);
        }
	}

}
