/*
 * Event arguments carrying a list of words together with an IAYTTextBox; both are read-only after
 * construction.
 */
using System;
using System.Collections;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public class WordsEnteredEventArgs : System.EventArgs
    {
        /// <summary>
        /// Kept as the reference passed in, not copied, so later changes the caller makes to the
        /// list show through Words.
        /// </summary>
        private IList words;
        private IAYTTextBox sourceTextBox;

        public WordsEnteredEventArgs(IList words, IAYTTextBox sourceTextBox)
        {
            this.words = words;
            this.sourceTextBox = sourceTextBox;
        }

        /// <summary>
        /// Words entered (i.e. not allowing punctuation).
        /// </summary>
        public IList Words
        {
            get { return words; }
        }
        
        public IAYTTextBox SourceTextBox
        {
            get { return sourceTextBox; }
        }
    }
}
