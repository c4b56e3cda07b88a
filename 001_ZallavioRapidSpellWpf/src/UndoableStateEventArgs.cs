/*
 * Base event data for word actions. It keeps a RapidSpellChecker.State that handlers may replace
 * through the setter. Its BadWord stays null unless a derived constructor assigns the protected
 * field.
 */
using System;

namespace Zallavio.RapidSpell.Wpf
{
    public class UndoableStateEventArgs : EventArgs
    {
        private RapidSpellChecker.State undoableState;

        protected BadWord word = null;

        public UndoableStateEventArgs(RapidSpellChecker.State undoableState)
        {
            this.undoableState = undoableState;
        }

        public BadWord BadWord {
            get
            {
                return word;
            }
        }
    
        public RapidSpellChecker.State UndoableState {
            get {
                return undoableState;
            }
            set {
                undoableState = value;
            }
        }
    }
}
