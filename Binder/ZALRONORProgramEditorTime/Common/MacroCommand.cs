/*
 * Groups undoable commands into one, running them in insertion order on Do and in the opposite
 * order on Undo.
 */
using System.Collections.Generic;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public class MacroCommand : UndoableCommand
    {
        List<UndoableCommand> _commandList = new List<UndoableCommand>();

        public List<UndoableCommand> CommandList
        {
            get { return _commandList; }
        }
        
        public void Add(UndoableCommand command)
        {
            _commandList.Add(command);
        }

        public override void Do()
        {
            for (int i = 0; i < _commandList.Count; i++)
            {
                if (_commandList[i] != null)
                {
                    _commandList[i].Do();
                }
            }
        }

        public override void Undo()
        {
            // Undo walks backwards so later commands are reversed before earlier ones, mirroring
            // Do; null entries are skipped in both passes.
            for (int i = _commandList.Count - 1; i >= 0; i--)
            {
                if (_commandList[i] != null)
                {
                    _commandList[i].Undo();
                }
            }
        }
    }
}
