using System.Windows.Controls;
using System.Windows.Media;
using Zallavio.RapidSpell.Wpf;

namespace SpellChecker
{
    public class SytezaWpfPlainTextBoxAdapter : WpfTextBoxAdapter
    {
        private readonly bool nullAdorner;

        // This must be public! The constructor must also be the exactly same as the base class plus the nullAdorner flag.
        public SytezaWpfPlainTextBoxAdapter(TextBox textBox, bool createCutCopyPasteReplacement, bool nullAdorner) :
            base(textBox, createCutCopyPasteReplacement)
        {
            this.nullAdorner = nullAdorner;
        }

        //Factory for creating the error adorner.
        public override ErrorAdornerBase CreateErrorAdorner(int start, int end, UnderlineStyle u, Color c)
        {
            // When the flag is set, errors are still tracked but nothing is drawn.
            if (nullAdorner)
            {
                // The wrapped box is passed with an as-cast, so a box that is not a TextBox
                // arrives as null.
                return new SytezaNullAdorner(theWrappedTextBox as TextBox, start, end, this, u, c); 
            }

            return new SytezaPlainAdorner(theWrappedTextBox as TextBox, start, end, this, u, c); 
        }
    }
}
