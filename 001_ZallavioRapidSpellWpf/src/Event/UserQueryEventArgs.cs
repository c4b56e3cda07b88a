/*
 * Event arguments pairing a BadWord with a text box object.
 */
using System;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public class UserQueryEventArgs : System.EventArgs
    {
        private BadWord badWord;
        /// <summary>
        /// Typed as object, so any kind of text box can be passed and readers must cast it.
        /// </summary>
        private object textBox;

        /// <summary>
        /// Settable, while TextBox is read-only.
        /// </summary>
        public BadWord BadWord
        {
            get { return badWord; }
            set { badWord = value; }
        }

        public object TextBox {
            get { return textBox; }
        }

        public UserQueryEventArgs(BadWord theBadWord, object textBox)
        {
            badWord = theBadWord;
            this.textBox = textBox;
        }
    }
}
