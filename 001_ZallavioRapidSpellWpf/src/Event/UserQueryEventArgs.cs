using System;

namespace Zallavio.RapidSpell.Wpf.Event
{
    /// <summary>
    /// A handler may replace BadWord. TextBox is fixed at construction and typed as object, so any
    /// control can be passed.
    /// </summary>
    public class UserQueryEventArgs : System.EventArgs
    {
        private BadWord badWord;
        private object textBox;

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

    /// <summary>
    /// Replacement stays null unless a handler sets it. BadWord can also be replaced, but the
    /// IAYTTextBox is read-only.
    /// </summary>
    public class FoundSpellingErrorEventArgs : System.EventArgs
    {
        private BadWord badWord;
        private string replacement;
        private IAYTTextBox textBox;

        public string Replacement
        {
            get { return replacement; }
            set { replacement = value; }
        }

        public BadWord BadWord
        {
            get { return badWord; }
            set { badWord = value; }
        }

        public IAYTTextBox TextBox
        {
            get {
                return textBox;
            }
        }

        public FoundSpellingErrorEventArgs(BadWord theBadWord, IAYTTextBox textBox)
        {
            badWord = theBadWord;
            this.textBox = textBox;
        }
    }
}
