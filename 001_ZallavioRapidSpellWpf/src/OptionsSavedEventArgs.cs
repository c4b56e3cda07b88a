/*
 * Event data holding one read-only flag, TextRecheckRequired, fixed when the arguments are
 * constructed.
 */
using System;

namespace Zallavio.RapidSpell.Wpf
{
    public class OptionsSavedEventArgs : EventArgs
    {
        private bool textRecheckRequired;

        public bool TextRecheckRequired {
            get
            {
                return textRecheckRequired;
            }
        }
        public OptionsSavedEventArgs(bool textRecheckRequired)
        {
            this.textRecheckRequired = textRecheckRequired;
        }
    }
}
