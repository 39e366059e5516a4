/*
 * Inserts one new default-constructed element, typed by the list's first generic argument, as an
 * undoable command.
 */
namespace Binder.CustomControls
{
    using System;
    using System.Collections;
    using Binder.ZALRONORProgramEditorTime.Common;

    public class AddRowCommand : UndoableCommand
	{
		private IList _database;
		private int _insertedIndex;

        public int Segment { get; private set; }

        public AddRowCommand(IList database, int segment)
		{
			_database = database;
			Segment = segment;
		}

		public override void Do()
		{
			Type elementType = _database.GetType().GetGenericArguments()[0];
			// A segment past the end, such as Count 3 with Segment 5, makes it append instead, so
			// the element lands at index 3. Either way the index used is kept for Undo.
			if (_database.Count >= this.Segment)
			{
				_database.Insert(this.Segment, Activator.CreateInstance(elementType));
				_insertedIndex = this.Segment;
			}
			else
			{
				_insertedIndex = _database.Add(Activator.CreateInstance(elementType));
			}
		}
	
		public override void Undo()
		{
            _database.RemoveAt(_insertedIndex);
		}
	
	}

}
