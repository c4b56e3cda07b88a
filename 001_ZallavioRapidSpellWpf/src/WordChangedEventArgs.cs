/*
 * Event data for a word replacement. Besides the undoable state and bad word from the base class,
 * it holds the All flag, the replacement string, a list of change indices, a wrapped change delta
 * and the text box as object.
 */
using System;
using System.Collections;

namespace Zallavio.RapidSpell.Wpf
{
    public class WordChangedEventArgs : UndoableStateEventArgs
    {
        private bool all = false;
        private string replacement = null;
        private ArrayList changeIndices;
        private int wrappedChangeDelta = 0;
        private Object textBox;

        public int WrappedChangeDelta {
            get
            {
                return wrappedChangeDelta;
            }
        }
        public ArrayList ChangeIndices
        {
            get
            {
                return changeIndices;
            }
        }
        public bool All
        {
            get
            {
                return all;
            }
        }
        public string Replacement
        {
            get
            {
                return replacement;
            }
        }
        public Object TextBox
        {
            get
            {
                return textBox;
            }
        }

        /// <summary>
        /// Values are stored as given, with no checks. The ArrayList stays the caller's own list,
        /// so later changes to it show through ChangeIndices.
        /// </summary>
        public WordChangedEventArgs(bool all,BadWord badWord, string replacement, RapidSpellChecker.State undoableState, ArrayList changeIndices, int wrappedChangeDelta, Object textBox) : base(undoableState)
	    {
            this.all = all;
            word = badWord;
            this.replacement = replacement;
            this.changeIndices = changeIndices;
            this.wrappedChangeDelta = wrappedChangeDelta;
            this.textBox = textBox;
	    }
    }
}
