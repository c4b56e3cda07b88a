using System;
using System.Collections;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Class for recording which actions should be undone in the
    /// spell checking dialog undo button.
    /// </summary>
    public class UndoableOperation
    {
        /// <summary>
        /// Represents an undoable spell checking operation.
        /// </summary>
        public enum Operation { Ignore, IgnoreAll, Change, ChangeAll, Add };

        private Operation operationType;
        /// <summary>
        /// The event args from the operation are kept whole, so that undoing it can read what the
        /// operation recorded.
        /// </summary>
        private UndoableStateEventArgs sourceEvent;

        /// <summary>
        /// The UndoableStateEventArgs that was raised by the operation that
        /// this UndoableOperation "remembers"
        /// </summary>
        public UndoableStateEventArgs SourceEvent
        {
            get { return sourceEvent; }
        }

        /// <summary>
        /// The type of operation that is stored by the instance of UndoableOperation
        /// </summary>
        public Operation OperationType
        {
            get { return operationType; }
        }

        /// <summary>
        /// Creates a new instance of UndoableOperation
        /// </summary>
        /// <param name="operationType">The type of spell checking operation being stored</param>
        /// <param name="sourceEvent">The event which caused the operation that this instance of
        /// UndoableOperation "remembers"</param>
        public UndoableOperation(Operation operationType, UndoableStateEventArgs sourceEvent)
        {
            this.operationType = operationType;
            this.sourceEvent = sourceEvent;
        }
    }

    /// <summary>
    /// Manages undoable operations in the spell check case (rather than the in-text AYT case).
    /// </summary>
    public class UndoManager
    {
        /// <summary>
        /// The list is used as a stack: the newest operation is at the end, and Pop takes from
        /// there.
        /// </summary>
        private ArrayList operations;

        public event EventHandler BufferEmptied;
        public event EventHandler BufferAddedTo;

        /// <summary>
        /// Construct a new instance of UndoManager.
        /// </summary>
        public UndoManager()
        {
            this.operations = new ArrayList();
        }

        private void AddOperation(UndoableOperation op)
        {
            this.operations.Add(op);
            // BufferAddedTo fires after every add, not only when the buffer was empty.
            if (BufferAddedTo != null)
                BufferAddedTo(this, EventArgs.Empty);
        }

        /// <summary>
        /// Should be hooked up to the WordIgnored event of SpellingChecker (or other).
        /// Records the source event of this call, and the ignore mode.
        /// </summary>
        public void g_WordIgnored(object s, WordIgnoredEventArgs e)
        {
            UndoableOperation op;
            // e.All selects the IgnoreAll variant, so undo can tell a single ignore from
            // ignore-all.
            if (!e.All)
                op = new UndoableOperation(UndoableOperation.Operation.Ignore, e);
            else
                op = new UndoableOperation(UndoableOperation.Operation.IgnoreAll, e);
            this.AddOperation(op);
        }
        
        /// <summary>
        /// Should be hooked up to the WordChanged event of SpellingChecker (or other).
        /// Records the source event of this call, and the change mode.
        /// </summary>
        public void g_WordChanged(object s, WordChangedEventArgs e)
        {
            UndoableOperation op;
            // e.All selects the ChangeAll variant, so undo can tell a single change from
            // change-all.
            if (!e.All)
                op = new UndoableOperation(UndoableOperation.Operation.Change, e);
            else
                op = new UndoableOperation(UndoableOperation.Operation.ChangeAll, e);
            this.AddOperation(op);
        }

        /// <summary>
        /// Should be hooked up to the WordAdded event of SpellingChecker (or other).
        /// Records the source event of this call, and the add operation.
        /// </summary>
        public void g_WordAdded(object s, WordAddedEventArgs e)
        {
            // Add has no "all" variant, so every add is recorded the same way.
            UndoableOperation op = new UndoableOperation(UndoableOperation.Operation.Add, e);
            this.AddOperation(op);
        }

        /// <summary>
        /// Removes the most recent UndoableOperation from the Undo buffer and return it.
        /// </summary>
        /// <returns>The most recent UndoableOperation from the Undo buffer</returns>
        public UndoableOperation Pop()
        {
            // An empty buffer returns null instead of throwing, and BufferEmptied does not fire.
            if (this.operations.Count == 0)
                return null;
            UndoableOperation toReturn = this.operations[this.operations.Count - 1] as UndoableOperation;
            this.operations.RemoveAt(this.operations.Count - 1);

            // BufferEmptied fires only on the pop that takes the count from 1 to 0.
            if (this.operations.Count == 0)
                if (BufferEmptied != null)
                    BufferEmptied(this, EventArgs.Empty);
            return toReturn;
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        public virtual void Dispose()
        {
            // Unlike Reset, Dispose clears the buffer without raising BufferEmptied.
            operations.Clear();
        }

        /// <summary>
        /// Reset the manager by clearing the Undo buffer.
        /// </summary>
        public virtual void Reset()
        {
            this.operations.Clear();
            // The event is raised even if the buffer was already empty.
            if (BufferEmptied != null)
                BufferEmptied(this, EventArgs.Empty);
        }
    }
}
