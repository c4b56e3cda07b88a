/*
 * Event data for an ignored word. It holds the All flag, the text box as object and, through the
 * base class, the bad word and undoable state, all set once in the constructor.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public class WordIgnoredEventArgs : UndoableStateEventArgs
    {
        private bool all = false;
        private object textBox = null;

        public bool All {
            get 
            {
                return all;
            }
        }
        public object TextBox {
            get {
                return textBox;
            }
        }

        public WordIgnoredEventArgs(bool all,BadWord badWord, object textBox, RapidSpellChecker.State undoableState) : base(undoableState)
	    {
            this.all = all;
            word = badWord;
            this.textBox = textBox;
	    }
    }
}
