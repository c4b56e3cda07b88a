/*
 * Event arguments reporting whether a spell check was cancelled; the value is fixed once
 * constructed.
 */
using System;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public class SpellCheckEventArgs : System.EventArgs
    {
        private bool cancelled = false;

        public bool Cancelled
        {
            get { return cancelled; }
        }

        /// <summary>
        /// Leaves Cancelled at its initial value of false.
        /// </summary>
        public SpellCheckEventArgs()
        {

        }

        public SpellCheckEventArgs(bool cancelled)
        {
            this.cancelled = cancelled;
        }
    }
}
