/*
 * Moves one element of a list to a new position as an undoable command, keeping both indices so
 * Undo can reverse the move. Do takes the element out at OldIndex and reinserts it at NewIndex,
 * and Undo moves it back. Both do nothing when the indices are equal or either one is not below
 * the list's count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Binder.ZALRONORProgramEditorTime.Common;

namespace Binder.CustomControls
{
    public class MoveRowCommand : UndoableCommand
    {
        #region [ collection storage ]
        System.Collections.IList _database;
        #endregion

        #region [ properties ]
        public int OldIndex { get; private set; }
        public int NewIndex { get; private set; }
        #endregion

        #region [ constructor ]
        public MoveRowCommand(System.Collections.IList database, int oldIndex, int newIndex)
        {
            _database = database;
            this.OldIndex = oldIndex;
            this.NewIndex = newIndex;
        }
        #endregion

        #region [ UndoableCommand implementation ]
        public override void Do()
        {
            //insert into database
            //** performs no input validation for out of bounds exceptions
            if (this.OldIndex < _database.Count && this.NewIndex < _database.Count)
            {
                if (this.OldIndex == this.NewIndex)
                    return;

                var removedItem = _database[this.OldIndex];
                _database.RemoveAt(this.OldIndex);
                // After removal NewIndex is at most Count, so the insert is in range; [A,B,C] with
                // old 0, new 2 gives [B,C,A].
                _database.Insert(this.NewIndex, removedItem);

            }
        }

        public override void Undo()
        {

            //performs no input validation for out of bounds exceptions
            if (this.OldIndex < _database.Count && this.NewIndex < _database.Count)
            {
                if (this.OldIndex == this.NewIndex)
                    return;

                // Reverses Do by taking the item from NewIndex; [B,C,A] with old 0, new 2 gives
                // [A,B,C] again.
                var removedItem = _database[this.NewIndex];
                _database.RemoveAt(this.NewIndex);
                _database.Insert(this.OldIndex, removedItem);
            }

        }
        #endregion
    }
}
