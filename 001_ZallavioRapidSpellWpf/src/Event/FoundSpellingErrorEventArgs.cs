using System;

namespace Zallavio.RapidSpell.Wpf.Event
{
    /// <summary>
    /// Contains the information about the spelling misspelling that was found, delivered by the
    /// FoundSpellingError event of a RapidSpellChecker, SpellCheckeDlg, or RapidSpellAsYouType
    /// </summary>
    public class FoundSpellingErrorEventArgs : System.EventArgs
    {
        public FoundSpellingErrorEventArgs(BadWord badWord,
            IAYTTextBox textComponent)
        {
            _BadWord = badWord; _TextComponent = textComponent;
        }

        private BadWord _BadWord;
        /// <summary>
        /// The BadWord containing the misspelling which has precipitated the
        /// FoundSpellingError event.
        /// </summary>
        public BadWord BadWord { get { return _BadWord; } set { _BadWord = value; } }

        private IAYTTextBox _TextComponent;
        /// <summary>
        /// A IAYTTextBox instance of the text box where the WordChanged event
        /// was initiated, if available.
        /// </summary>
        public IAYTTextBox TextComponent { get { return _TextComponent; } }

        /// <summary>
        /// The same text box as TextComponent.
        /// </summary>
        public IAYTTextBox TextBox { get { return _TextComponent; } }

        /// <summary>
        /// Left null, nothing is replaced; the agent applies it only after a word-ending key.
        /// </summary>
        private string _Replacement;
        /// <summary>
        /// If set, will replace the misspelt word with this value, if RapidSpellChecker,
        /// SpellCheckDlg, or RapidSpellAsYouType are performing auto-correct operations.
        /// </summary>
        public string Replacement { get { return _Replacement; } set { _Replacement = value; } }
    }
}
