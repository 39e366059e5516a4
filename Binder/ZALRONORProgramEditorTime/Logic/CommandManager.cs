using System.Collections;
using Binder.ZALRONORProgramEditorTime.Common;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    /// <summary>
    /// Verwaltet den Änderungsverlauf (Undo/Redo)
    /// </summary>
    public class CommandManager
    {
        #region UndoRedo

        /// <summary>
        /// Der Command wird ausgeführt und in den entsprechenden Stack gelegt wenn nötig
        /// </summary>
        /// <param name="cmd">Ein Command-Objekt</param>
        public void DoCommand(Common.Command cmd)
        {
            if (cmd != null) // überprüfen ob Objekt erzeugt wurde
                cmd.Do();

            if (cmd is UndoableCommand && cmd != null)
            {
                undoCommandStack.Push(cmd);
                redoCommandStack.Clear();
            }
        }

        /// <summary>
        /// new Command wird gestacked
        /// </summary>
        /// <param name="cmd"></param>
        public void Add(Common.Command cmd)
        {
            if (cmd is UndoableCommand && cmd != null)
            {
                undoCommandStack.Push(cmd);
                redoCommandStack.Clear();
            }
        }

        /// <summary>
        /// Das letzte Änderung wird rückgängig gemacht
        /// </summary>
        /// <returns>der rückgängig gemachte Befehl, null wenn keiner da ist</returns>
        public UndoableCommand Undo()
        {
            if (UndoAvailable())
            {
                UndoableCommand cmd = ((UndoableCommand)undoCommandStack.Pop());
                redoCommandStack.Push(cmd);
                cmd.Undo();
                return cmd;
            }
            return null;
        }

        /// <summary>
        /// Redo-Befehl
        /// </summary>
        /// <returns>der wiederholte Befehl, null wenn keiner da ist</returns>
        public UndoableCommand Redo()
        {
            if (RedoAvailable())
            {
                UndoableCommand cmd = ((UndoableCommand)redoCommandStack.Pop());
                undoCommandStack.Push(cmd);
                cmd.Do();
                return cmd;
            }
            return null;
        }

        /// <summary>
        /// Liefert true falls Undo möglich ist
        /// </summary>
        /// <returns>Undo abfrage</returns>
        public bool UndoAvailable()
        {
            if (undoCommandStack.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Liefert true falls Redo möglich ist
        /// </summary>
        /// <returns>Redo abfrage</returns>
        public bool RedoAvailable()
        {
            if (redoCommandStack.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Löscht den aktuesllen Änderungsverlauf
        /// </summary>
        public void Clear()
        {
            undoCommandStack.Clear();
            redoCommandStack.Clear();
        }

        /// <summary>
        /// Stack für Undo-Command - Zugriffe
        /// </summary>
        private Stack undoCommandStack = new Stack();

        /// <summary>
        /// Stack für Redo-Command - Zugriffe
        /// </summary>
        private Stack redoCommandStack = new Stack();

        #endregion
    }
}
