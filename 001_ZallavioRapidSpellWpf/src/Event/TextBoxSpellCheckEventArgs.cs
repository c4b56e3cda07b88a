/*
 * Event arguments carrying the integer index of a text box, read-only after construction.
 */
using System;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public class TextBoxSpellCheckEventArgs : System.EventArgs
    {
        private int textBoxIndex = 0;

        public int TextBoxIndex
        {
            get { return textBoxIndex; }
        }

        public TextBoxSpellCheckEventArgs(int textBoxIndex)
        {
            this.textBoxIndex = textBoxIndex;
        }
    }
}
