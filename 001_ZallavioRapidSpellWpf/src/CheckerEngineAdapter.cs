/*
 * Implements ICheckerEngine as an abstract base where nearly every member is a placeholder.
 * Setters discard their value, and getters return fixed defaults: false, null, empty lists,
 * English or hashing suggestions. A subclass overrides only the virtual members it needs. The only
 * state kept is the ignore list and the WordAdded handler chain. AddWord is the one member that
 * calls others: it takes an undo point from GetUndoableStatePoint and raises WordAdded.
 * Non-virtual members cannot be overridden and can only be hidden with new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Provides compatibility with 3rd party engines that do not inherit from ICheckerEngine, and that
    /// have that compile with picking the RapidSpell version to use.
    /// </summary>
    public abstract class CheckerEngineAdapter : ICheckerEngine
    {
        /// <summary>
        /// Starts as an empty list, and IgnoreList returns and replaces this same reference, so a
        /// caller that edits the returned list changes the engine's list; a null assignment is
        /// stored as is.
        /// </summary>
        ArrayList _ignoreList = new ArrayList();

        /// <summary>
        /// Non-virtual like IgnoreInEnglishLowerCaseI below: the getter always reports false and
        /// the setter discards the value, whatever a subclass does.
        /// </summary>
        public bool IgnoreIncorrectSentenceCapitalization
        {
            get { return false; }
            set { }
        }

        public bool IgnoreInEnglishLowerCaseI
        {
            get { return false;}
            set { }
        }

        /// <summary>
        /// The base returns null, so AddWord puts a null state into its event args unless a
        /// subclass overrides this.
        /// </summary>
        public virtual RapidSpellChecker.State GetUndoableStatePoint()
        {
            return null;
        }

        public virtual void RevertToUndoableStatePoint(RapidSpellChecker.State state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Null while no handler is subscribed; it is changed only through the CompareExchange
        /// loops in the add and remove accessors.
        /// </summary>
        WordAddedEventHandler wordAddedHandlers;
        /// <summary>
        /// Lock-free subscription: Delegate.Combine and Delegate.Remove build new delegates, and
        /// the swap is retried until no other thread has changed wordAddedHandlers between the read
        /// and the exchange.
        /// </summary>
        public event WordAddedEventHandler WordAdded
        {
            add
            {
                // Example: the chain holds A, one thread adds B while another adds C; if C's
                // exchange lands first, B's exchange returns A+C instead of A, and the next pass
                // combines A+C with B to store A+C+B.
                WordAddedEventHandler current = this.wordAddedHandlers;
                WordAddedEventHandler wordAdded;
                do
                {
                    wordAdded = current;
                    WordAddedEventHandler newValue = (WordAddedEventHandler)Delegate.Combine(wordAdded, value);
                    current = System.Threading.Interlocked.CompareExchange
                        <WordAddedEventHandler>(ref this.wordAddedHandlers, newValue, wordAdded);
                }
                while ((object)current != (object)wordAdded);
            }
            remove
            {
                WordAddedEventHandler current = this.wordAddedHandlers;
                WordAddedEventHandler wordAdded;
                do
                {
                    wordAdded = current;
                    // Removing a handler that is not in the chain gives back the same delegate, so
                    // the exchange stores an unchanged value and the loop ends after one pass.
                    WordAddedEventHandler newValue = (WordAddedEventHandler)Delegate.Remove(wordAdded, value);
                    current = System.Threading.Interlocked.CompareExchange<WordAddedEventHandler>(ref this.wordAddedHandlers, newValue, wordAdded);
                }
                while ((object)current != (object)wordAdded);
            }
        }

        /// <summary>
        /// Does nothing, and with NextBadWord returning null the base engine never reports a
        /// misspelling.
        /// </summary>
        public virtual void Check(string text)
        { }

        /// <summary>
        /// Non-virtual, and it does not forward to Check(string), so overriding the single-argument
        /// Check has no effect on calls through this overload.
        /// </summary>
        public void Check(string text, bool isStartOfTextBody) { }

        public void UnloadMainDictionary() { }

        public virtual void SetOptionalContext(string beforeToCheckSnippet, string afterToCheckSnippet){}

        public virtual BadWord NextBadWord(){ return null; }

        public virtual ArrayList FindSuggestions()
        {
            return new ArrayList();
        }

        public virtual ArrayList FindSuggestions(string word)
        {
            return new ArrayList();
        }

        public virtual void SetIncludeUserDictionaryInSuggestions(bool includeUserDictionaryInSuggestions)
        { }

        public virtual void SetUserDictionary(UserDictionary userDictionary){ }

        public virtual void SetUserDictionary(string userDictionary) { }

        /// <summary>
        /// Each read builds a new AdvancedTextBoundary and the setter discards its value, so an
        /// assigned boundary is never read back.
        /// </summary>
        public FrameWorkSpecific.AdvancedTextBoundary TextBoundary
        {
            get
            {
                return new FrameWorkSpecific.AdvancedTextBoundary();
            }
            set
            {}
        }

        /// <summary>
        /// Raises WordAdded with a BadWord for the word at positions -1 and -1, then returns false
        /// in every case; the word is not stored, and LookUp accepts every word anyway.
        /// </summary>
        public virtual bool AddWord(string word) 
        {
            if (wordAddedHandlers != null)
                wordAddedHandlers(this, new WordAddedEventArgs(new BadWord(word, -1, -1), GetUndoableStatePoint(), null)); //raise the event so the client hears others talking!
            return false;
        }

        /// <summary>
        /// Stays fixed at the hashing method because SetSuggestionsMethod discards its argument.
        /// </summary>
        public virtual int GetSuggestionsMethod()
        {
            return RapidSpellChecker.HASHING_SUGGESTIONS;
        }

        public virtual void SetSuggestionsMethod(int method)
        { }

        public virtual void SetIgnoreCapitalizedWords(bool ignore)
        { }

        public virtual bool IgnoreXML
        {
            get
            {
                return false;
            }
            set
            { }
        }

        /// <summary>
        /// Virtual, so a subclass can supply its own list, but AddWord and IgnoreAll in the base
        /// never read or change it.
        /// </summary>
        public virtual ArrayList IgnoreList
        {
            get
            {
                return _ignoreList;
            }
            set
            {
                _ignoreList = value;
            }
        }

        public virtual void SetConsiderationRange(int range)
        { }

        public virtual void SetSeparateHyphenWords(bool separate)
        { }

        /// <summary>
        /// Stays null even after either SetUserDictionary overload, since both discard their
        /// argument.
        /// </summary>
        public virtual UserDictionary userDictionary
        {
            get
            {
                return null;
            }
        }

        public virtual string DictFilePath
        {
            get
            {
                return null;
            }
            set
            { }
        }

        /// <summary>
        /// Always reports English; an assigned language is dropped.
        /// </summary>
        public virtual LanguageType LanguageParser
        {
            get
            {
                return LanguageType.ENGLISH;
            }
            set
            { }
        }

        public virtual void SetPosition(int pos)
        { }

        public virtual bool GetIncludeUserDictionaryInSuggestions()
        {
            return false;
        }

        public virtual bool GetIgnoreCapitalizedWords()
        {
            return false;
        }

        public virtual int GetConsiderationRange()
        {
            return 0;
        }

        /// <summary>
        /// Non-virtual and empty; the BadWord overload below is the virtual one.
        /// </summary>
        public void ChangeBadWord(string newWord){}

        public virtual void ChangeBadWord(BadWord badWord, string newWord){}

        public virtual void IgnoreAll(string word)
        { }

        public virtual bool LookIntoHyphenatedText
        {
            get
            {
                return false;
            }
            set
            { }
        }

        public virtual bool CheckCompoundWords
        {
            get
            {
                return false;
            }
            set
            { }
        }

        public virtual bool SuggestSplitWords
        {
            get
            {
                return false;
            }
            set
            { }
        }

        /// <summary>
        /// Unlike the other boolean options here, it reports true, so words containing digits count
        /// as ignored by default.
        /// </summary>
        public virtual bool IgnoreWordsWithDigits
        {
            get
            {
                return true;
            }
            set
            { }
        }

        /// <summary>
        /// Treats every word as correctly spelled unless overridden.
        /// </summary>
        public virtual bool LookUp(string word)
        {
            return true;
        }

        public virtual void SetDictFileStream(Stream dictFileStream)
        { }

        public virtual bool WarnDuplicates
        {
            get
            {
                return false;
            }
            set
            { }
        }

        public virtual BadWord CurrentBadWord
        {
            get
            {
                return null;
            }
        }

        public virtual bool IgnoreURLsAndEmailAddresses
        {
            get
            {
                return false;
            }
            set
            { }
        }

        public virtual bool V2Parser
        {
            get
            {
                return false;
            }
            set
            { }
        }

        public virtual bool AllowMixedCase
        {
            get
            {
                return false;
            }
            set
            { }
        }

        /// <summary>
        /// Non-virtual like FindCapitalizedSuggestions, so both stay false for every subclass.
        /// </summary>
        public bool AllowAnyCase
        {
            get
            {
                return false;
            }
            set
            { }
        }

        public bool FindCapitalizedSuggestions
        {
            get
            {
                return false;
            }
            set
            { }
        }
    }
}
