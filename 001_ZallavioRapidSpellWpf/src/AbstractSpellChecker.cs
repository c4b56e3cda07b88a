/*
 * Declares the contract a spell-check engine must meet: the handler signature for found-error
 * events and the ICheckerEngine interface. Its members cover checking text, stepping through bad
 * words, finding suggestions, changing or ignoring words, managing the user dictionary and main
 * dictionary source, setting parsing options, and saving and restoring undoable state points.
 */
using System.Collections;
using System.IO;
using Zallavio.RapidSpell.Wpf.Event;
using Zallavio.RapidSpell.Wpf.FrameWorkSpecific;

namespace Zallavio.RapidSpell.Wpf
{
    #region Delegates & EventARgs

    /// <summary>
    /// Handlers receive the sender as a plain object and the error details in
    /// FoundSpellingErrorEventArgs.
    /// </summary>
    public delegate void FoundSpellingErrorEventHandler(object s, FoundSpellingErrorEventArgs e);

    #endregion


    public interface ICheckerEngine
    {
        //methods
        RapidSpellChecker.State GetUndoableStatePoint();
        void RevertToUndoableStatePoint(RapidSpellChecker.State state);
        void Check(string text);
        /// <summary>
        /// This overload adds a flag for whether the text begins a text body.
        /// </summary>
        void Check(string text, bool isStartOfTextBody);
        void SetOptionalContext(string beforeToCheckSnippet, string afterToCheckSnippet);
        bool LookUp(string word);
        BadWord NextBadWord();
        bool IgnoreIncorrectSentenceCapitalization { get; set; }
        bool IgnoreInEnglishLowerCaseI { get; set; }
        AdvancedTextBoundary TextBoundary { get; set; }
        /// <summary>
        /// The list is an untyped ArrayList, so callers must know the element type themselves.
        /// </summary>
        ArrayList IgnoreList { get; set; }
        ArrayList FindSuggestions();
        ArrayList FindSuggestions(string word);
        void SetIncludeUserDictionaryInSuggestions(bool includeUserDictionaryInSuggestions);
        /// <summary>
        /// Two overloads accept either a UserDictionary object or a string.
        /// </summary>
        void SetUserDictionary(UserDictionary userDictionary);
        void SetUserDictionary(string userDictionary);
		bool AddWord(string word);
        int GetSuggestionsMethod();
        void SetSuggestionsMethod(int method);
        void SetIgnoreCapitalizedWords(bool ignore);
        bool IgnoreXML { get; set; }
        void SetConsiderationRange(int range);
        void SetSeparateHyphenWords(bool separate);
        UserDictionary userDictionary { get; }
		string DictFilePath { get; set; }
        LanguageType LanguageParser { get; set; }
		
        void SetPosition(int pos);
        bool GetIncludeUserDictionaryInSuggestions();
        bool GetIgnoreCapitalizedWords();
        int GetConsiderationRange();
		void ChangeBadWord(string newWord);
		void ChangeBadWord(BadWord badWord, string newWord);
		void IgnoreAll(string word);
        bool LookIntoHyphenatedText { get; set; }
        bool CheckCompoundWords { get; set; }
        bool SuggestSplitWords { get; set; }
        /// <summary>
        /// A stream is an alternative to naming a file through DictFilePath.
        /// </summary>
        void SetDictFileStream(Stream dictFileStream);
        bool WarnDuplicates { get; set; }
        bool IgnoreWordsWithDigits { get; set; }
        BadWord CurrentBadWord { get; }
        bool IgnoreURLsAndEmailAddresses { get; set; }
        bool V2Parser { get; set; }
        bool AllowMixedCase { get; set; }
        bool AllowAnyCase { get; set; }
        bool FindCapitalizedSuggestions { get; set; }
    }
}
