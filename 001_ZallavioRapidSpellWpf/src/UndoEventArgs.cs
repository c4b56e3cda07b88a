/*
 * Event data carrying the UndoableOperation that was undone, set once by the constructor and
 * exposed read-only.
 */
using System;

namespace Zallavio.RapidSpell.Wpf
{
    public class UndoEventArgs : EventArgs
    {
        private UndoableOperation undoneOperation;

        public UndoableOperation UndoneOperation {
            get {
                return undoneOperation;
            }
        }
        public UndoEventArgs(UndoableOperation undoneOperation)
        {
            this.undoneOperation = undoneOperation;
        }
    }
}
