/*
 * Adds the text box, typed as object; the constructor sets the inherited word itself because the
 * base constructor takes only the state.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public class WordAddedEventArgs : UndoableStateEventArgs
    {
        private object textBox;
        public object TextBox{
            get {
                return textBox;
            }
        }
        public WordAddedEventArgs(BadWord word, RapidSpellChecker.State undoableState, object textBox) : base(undoableState)
	    {
            this.word = word;
            this.textBox = textBox;
	    }
    }
}
