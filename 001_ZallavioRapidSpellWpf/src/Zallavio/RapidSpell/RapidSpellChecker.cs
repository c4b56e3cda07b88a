using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Zallavio.RapidSpell.Wpf;
using Zallavio.RapidSpell.Wpf.FrameWorkSpecific;

namespace Zallavio.RapidSpell
{
    /// <summary>
    /// The spell-check engine. Check(text) sets the text, then each NextBadWord() returns the
    /// next word found in neither the main dictionary, the user dictionary nor the ignore list,
    /// with its offsets in that text, until it returns null.
    /// </summary>
    public class RapidSpellChecker : ICheckerEngine, IDisposable
    {
        /// <summary>Suggestions are the words spelled most like the bad word.</summary>
        public const int HASHING_SUGGESTIONS = 0;
        /// <summary>Suggestions are the words that sound like the bad word.</summary>
        public const int PHONETIC_SUGGESTIONS = 1;

        private const int MaxSuggestions = 15;
        private const int MinCompoundPart = 3;
        private static readonly string[] ApostropheEndings = { "s", "t", "d", "m", "ll", "re", "ve" };
        private static readonly Regex Tag = new Regex("<[^>]*>");
        private static readonly Dictionary<string, WordList> SharedWordLists = new Dictionary<string, WordList>();

        private WordList wordList;
        private string dictFilePath;
        private Stream dictFileStream;
        private UserDictionary theUserDictionary;
        private string userDictionaryPath;
        private ArrayList ignoreList = new ArrayList();
        private AdvancedTextBoundary textBoundary = new AdvancedTextBoundary();

        private string text = "";
        private int position;
        private string previousWord;
        private BadWord currentBadWord;
        private string contextBefore;

        private int suggestionsMethod = HASHING_SUGGESTIONS;
        private int considerationRange = 500;
        private bool includeUserDictionaryInSuggestions;
        private bool ignoreCapitalizedWords;

        public event WordAddedEventHandler WordAdded;
        public event WordChangedEventHandler WordChanged;
        public event WordIgnoredEventHandler WordIgnored;

        public RapidSpellChecker()
        {
            ShareDictionary = true;
            WarnDuplicates = true;
            IgnoreWordsWithDigits = true;
            IgnoreURLsAndEmailAddresses = true;
            LookIntoHyphenatedText = true;
            FindCapitalizedSuggestions = true;
            V2Parser = true;
        }

        /// <summary>
        /// Where checking stands, for going back to it after an undo: the start of the current bad
        /// word, or the position reached, and the ignore list as it was.
        /// </summary>
        public class State
        {
            internal State(int position, ArrayList ignoreList)
            {
                Position = position;
                IgnoreList = ignoreList;
            }

            internal int Position { get; private set; }

            internal ArrayList IgnoreList { get; private set; }
        }

        #region Options

        /// <summary>Whether checkers that read the same dictionary share one loaded copy.</summary>
        public bool ShareDictionary { get; set; }

        public bool WarnDuplicates { get; set; }

        public bool IgnoreWordsWithDigits { get; set; }

        public bool IgnoreURLsAndEmailAddresses { get; set; }

        public bool IgnoreIncorrectSentenceCapitalization { get; set; }

        /// <summary>Whether a lower-case "i" passes.</summary>
        public bool IgnoreInEnglishLowerCaseI { get; set; }

        /// <summary>Whether a hyphenated word passes when each of its parts does.</summary>
        public bool LookIntoHyphenatedText { get; set; }

        /// <summary>Whether a word made of dictionary words, as "thisthetest", passes.</summary>
        public bool CheckCompoundWords { get; set; }

        /// <summary>Whether "thecat" is offered "the cat".</summary>
        public bool SuggestSplitWords { get; set; }

        /// <summary>Whether a word spelled right but with capitals mixed in, as "HeLLo", passes.</summary>
        public bool AllowMixedCase { get; set; }

        /// <summary>Whether a word passes in any case, as "africa" for "Africa".</summary>
        public bool AllowAnyCase { get; set; }

        /// <summary>Whether dictionary words with a capital, as names, are offered for a lower-case word.</summary>
        public bool FindCapitalizedSuggestions { get; set; }

        public bool IgnoreXML
        {
            get { return textBoundary.IgnoreXML; }
            set { textBoundary.IgnoreXML = value; }
        }

        public bool V2Parser
        {
            get { return textBoundary.V2Parser; }
            set { textBoundary.V2Parser = value; }
        }

        public LanguageType LanguageParser
        {
            get
            {
                switch (textBoundary.LanguageParsing)
                {
                    case SimpleTextBoundary.GERMAN: return LanguageType.GERMAN;
                    case SimpleTextBoundary.FRENCH: return LanguageType.FRENCH;
                    default: return LanguageType.ENGLISH;
                }
            }
            set
            {
                textBoundary.LanguageParsing = value == LanguageType.GERMAN ? SimpleTextBoundary.GERMAN
                    : value == LanguageType.FRENCH ? SimpleTextBoundary.FRENCH : SimpleTextBoundary.ENGLISH;
            }
        }

        public AdvancedTextBoundary TextBoundary
        {
            get { return textBoundary; }
            set { textBoundary = value ?? new AdvancedTextBoundary(); }
        }

        public ArrayList IgnoreList
        {
            get { return ignoreList; }
            set { ignoreList = value ?? new ArrayList(); }
        }

        public void SetIgnoreCapitalizedWords(bool ignore)
        {
            ignoreCapitalizedWords = ignore;
        }

        public bool GetIgnoreCapitalizedWords()
        {
            return ignoreCapitalizedWords;
        }

        public void SetSeparateHyphenWords(bool separate)
        {
            textBoundary.SeparateHyphenWords = separate;
        }

        public void SetSuggestionsMethod(int method)
        {
            suggestionsMethod = method;
        }

        public int GetSuggestionsMethod()
        {
            return suggestionsMethod;
        }

        /// <summary>
        /// How many of the closest dictionary words are weighed for suggestions; 1 or less leaves
        /// it as it is.
        /// </summary>
        public void SetConsiderationRange(int range)
        {
            if (range > 1)
                considerationRange = range;
        }

        public int GetConsiderationRange()
        {
            return considerationRange;
        }

        public void SetIncludeUserDictionaryInSuggestions(bool includeUserDictionaryInSuggestions)
        {
            this.includeUserDictionaryInSuggestions = includeUserDictionaryInSuggestions;
        }

        public bool GetIncludeUserDictionaryInSuggestions()
        {
            return includeUserDictionaryInSuggestions;
        }

        #endregion

        #region Dictionaries

        /// <summary>
        /// A gzip-compressed word list file used in place of the built-in one; null for the
        /// built-in list.
        /// </summary>
        public string DictFilePath
        {
            get { return dictFilePath; }
            set
            {
                dictFilePath = value;
                dictFileStream = null;
                wordList = null;
            }
        }

        /// <summary>
        /// A gzip-compressed word list read in place of the built-in one.
        /// </summary>
        public void SetDictFileStream(Stream dictFileStream)
        {
            this.dictFileStream = dictFileStream;
            dictFilePath = null;
            wordList = null;
        }

        public void UnloadMainDictionary()
        {
            wordList = null;
            lock (SharedWordLists)
                SharedWordLists.Clear();
        }

        private WordList MainDictionary
        {
            get
            {
                if (wordList != null)
                    return wordList;
                if (dictFileStream != null)
                    return wordList = new WordList(dictFileStream);
                string key = dictFilePath == null ? WordList.BuiltInName : Path.GetFullPath(dictFilePath);
                if (!ShareDictionary)
                    return wordList = LoadWordList();
                lock (SharedWordLists)
                {
                    if (!SharedWordLists.TryGetValue(key, out wordList))
                        SharedWordLists[key] = wordList = LoadWordList();
                }
                return wordList;
            }
        }

        private WordList LoadWordList()
        {
            using (Stream stream = dictFilePath == null ? WordList.OpenResource(WordList.BuiltInName) : File.OpenRead(dictFilePath))
                return new WordList(stream);
        }

        public UserDictionary userDictionary
        {
            get { return theUserDictionary; }
        }

        public void SetUserDictionary(UserDictionary userDictionary)
        {
            theUserDictionary = userDictionary;
            userDictionaryPath = null;
        }

        /// <summary>
        /// Uses the plain text file at path as the user dictionary.
        /// </summary>
        public void SetUserDictionary(string userDictionary)
        {
            userDictionaryPath = userDictionary;
            ReloadUserDictionary();
            if (userDictionary == null)
                theUserDictionary = null;
        }

        /// <summary>
        /// Reads the user dictionary file named by SetUserDictionary(path) again, after it was
        /// changed elsewhere. A dictionary object handed in is read afresh at each look-up.
        /// </summary>
        public void ReloadUserDictionary()
        {
            if (userDictionaryPath != null)
                theUserDictionary = new UserDictionary(userDictionaryPath);
        }

        /// <summary>
        /// The user dictionary's words as they stand now, in a list of their own, since
        /// suggestions are looked for on another thread.
        /// </summary>
        private ArrayList UserWords()
        {
            ArrayList userWords = new ArrayList();
            if (theUserDictionary != null && theUserDictionary.IsValid())
                theUserDictionary.ReadAll(userWords);
            return userWords;
        }

        /// <summary>
        /// Adds the word to the user dictionary, or to the ignore list when there is none.
        /// </summary>
        public bool AddWord(string word)
        {
            bool added;
            if (theUserDictionary != null)
                added = theUserDictionary.AddWord(word);
            else
            {
                if (!ignoreList.Contains(word))
                    ignoreList.Add(word);
                added = true;
            }
            if (WordAdded != null)
                WordAdded(this, new WordAddedEventArgs(BadWordFor(word), GetUndoableStatePoint(), null));
            return added;
        }

        /// <summary>
        /// Lets the word pass for the rest of this checker's life.
        /// </summary>
        public void IgnoreAll(string word)
        {
            if (!ignoreList.Contains(word))
                ignoreList.Add(word);
            if (WordIgnored != null)
                WordIgnored(this, new WordIgnoredEventArgs(true, BadWordFor(word), null, GetUndoableStatePoint()));
        }

        private BadWord BadWordFor(string word)
        {
            if (currentBadWord != null && currentBadWord.Word == word)
                return currentBadWord.Clone();
            return new BadWord(word, -1, -1);
        }

        #endregion

        #region Checking

        public string Text
        {
            get { return text; }
        }

        /// <summary>Start of the word GetNextWord returned last.</summary>
        public int _WordStart { get; private set; }

        /// <summary>End of the word GetNextWord returned last.</summary>
        public int _WordEnd { get; private set; }

        public BadWord CurrentBadWord
        {
            get { return currentBadWord; }
        }

        /// <summary>
        /// Starts checking text from its beginning, as the start of a document.
        /// </summary>
        public string Check(string text)
        {
            Check(text, true);
            return this.text;
        }

        void ICheckerEngine.Check(string text)
        {
            Check(text, true);
        }

        /// <summary>
        /// Starts checking text from its beginning; isStartOfTextBody tells whether it opens the
        /// document, and so its first word a sentence.
        /// </summary>
        public void Check(string text, bool isStartOfTextBody)
        {
            this.text = text ?? "";
            textBoundary.SetText(this.text);
            textBoundary.TextBefore = isStartOfTextBody ? "" : contextBefore;
            contextBefore = null;
            position = 0;
            previousWord = null;
            currentBadWord = null;
        }

        /// <summary>
        /// The text before and after the text that the next Check takes, for the rules that look
        /// past its ends; that Check uses it up.
        /// </summary>
        public void SetOptionalContext(string beforeToCheckSnippet, string afterToCheckSnippet)
        {
            contextBefore = beforeToCheckSnippet;
        }

        /// <summary>
        /// Continues checking from pos.
        /// </summary>
        public void SetPosition(int pos)
        {
            position = Math.Max(0, Math.Min(pos, text.Length));
            previousWord = null;
            currentBadWord = null;
        }

        /// <summary>
        /// The next word of the text, good or bad, or null at the end; sets _WordStart and
        /// _WordEnd.
        /// </summary>
        public string GetNextWord()
        {
            int start = position;
            while (start < text.Length && !textBoundary.IsBoundaryLeft(start))
                start = textBoundary.Following(start);
            if (start >= text.Length)
            {
                position = text.Length;
                return null;
            }
            int end = textBoundary.Following(start);
            _WordStart = start;
            _WordEnd = end;
            position = end;
            return text.Substring(start, end - start);
        }

        /// <summary>
        /// Whether start and end both lie on word boundaries of the checked text; offset 0 always does.
        /// </summary>
        public bool IsWord(int start, int end)
        {
            return textBoundary.IsBoundary(start) && textBoundary.IsBoundary(end);
        }

        public BadWord NextBadWord()
        {
            string word;
            while ((word = GetNextWord()) != null)
            {
                string previous = previousWord;
                previousWord = word;
                int reason;
                if (Flagged(word))
                    reason = BadWord.REASON_MISSPELLING;
                else if (WarnDuplicates && IsDuplicateWord(previous, word, _WordStart, text))
                    reason = BadWord.REASON_DUPLICATE;
                else if (!IgnoreIncorrectSentenceCapitalization && char.IsLower(word[0]) && textBoundary.IsStartOfSentence(_WordStart))
                    reason = BadWord.REASON_CAPITALIZATION;
                else
                    continue;
                currentBadWord = new BadWord(word, _WordStart, _WordEnd, reason);
                return currentBadWord;
            }
            currentBadWord = null;
            return null;
        }

        /// <summary>
        /// Whether the word, standing in the checked text, is to be shown as a misspelling: it is
        /// not in a dictionary and no option lets it pass.
        /// </summary>
        public bool Flagged(string word)
        {
            if (IgnoreWordsWithDigits && HasDigit(word))
                return false;
            if (IgnoreURLsAndEmailAddresses && InUrlOrEmail())
                return false;
            return !LookUp(word);
        }

        private bool InUrlOrEmail()
        {
            int start = _WordStart, end = _WordEnd;
            while (start > 0 && !char.IsWhiteSpace(text[start - 1])) start--;
            while (end < text.Length && !char.IsWhiteSpace(text[end])) end++;
            string token = text.Substring(start, end - start);
            return token.IndexOf('@') > 0 || token.IndexOf("://", StringComparison.Ordinal) > 0
                || token.StartsWith("www.", StringComparison.OrdinalIgnoreCase);
        }

        private static bool HasDigit(string word)
        {
            foreach (char c in word)
                if (char.IsDigit(c)) return true;
            return false;
        }

        /// <summary>
        /// Whether the word is spelled right: in the main or user dictionary or the ignore list,
        /// in a case that the options allow.
        /// </summary>
        public bool LookUp(string word)
        {
            if (IgnoreXML)
                word = WebUtility.HtmlDecode(Tag.Replace(word, ""));
            word = word.Replace('\u2019', '\'');
            if (word.Length == 0 || ignoreList.Contains(word))
                return true;
            ArrayList userWords = null;
            if (LookUpCased(word, ref userWords))
                return true;
            if (word.IndexOf('-') >= 0 && LookIntoHyphenatedText)
            {
                bool any = false;
                foreach (string part in word.Split('-'))
                {
                    if (part.Length == 0) continue;
                    if (!LookUpCased(part, ref userWords)) return false;
                    any = true;
                }
                return any;
            }
            int apostrophe = word.LastIndexOf('\'');
            if (apostrophe > 0 && Array.IndexOf(ApostropheEndings, word.Substring(apostrophe + 1).ToLowerInvariant()) >= 0)
            {
                string stem = word.Substring(0, apostrophe);
                return LookUpCased(stem, ref userWords) || (stem.Length > 1 && stem.EndsWith("n", StringComparison.OrdinalIgnoreCase) && LookUpCased(stem.Substring(0, stem.Length - 1), ref userWords));
            }
            if (CheckCompoundWords && word.Length >= 2 * MinCompoundPart)
                return FindCompoundWords(word, new ArrayList(), ref userWords);
            return false;
        }

        /// <summary>
        /// Looks a single word up under the case rules: as written; in lower case when it is
        /// capitalised; in any case when it is all capitals; mixed or any case as the options
        /// allow. userWords is the user dictionary's word list, read on first need.
        /// </summary>
        private bool LookUpCased(string word, ref ArrayList userWords)
        {
            if (InDictionaries(word, false, ref userWords))
                return true;
            if (IsAllCaps(word))
                return ignoreCapitalizedWords || InDictionaries(word, true, ref userWords);
            if (IsStartsWithCap(word) && word.Substring(1) == word.Substring(1).ToLowerInvariant())
                return InDictionaries(word.ToLowerInvariant(), false, ref userWords);
            if (word == "i" && IgnoreInEnglishLowerCaseI)
                return true;
            if (AllowMixedCase && IsMixedCase(word)
                && (InDictionaries(word.ToLowerInvariant(), false, ref userWords) || InDictionaries(MakeCap(word.ToLowerInvariant()), false, ref userWords)))
                return true;
            return AllowAnyCase && InDictionaries(word, true, ref userWords);
        }

        private bool InDictionaries(string word, bool ignoreCase, ref ArrayList userWords)
        {
            WordList main = MainDictionary;
            if (ignoreCase ? main.ContainsIgnoringCase(word) : main.Contains(word))
                return true;
            if (userWords == null)
                userWords = UserWords();
            foreach (string userWord in userWords)
            {
                if (string.Equals(userWord, word, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    return true;
            }
            return false;
        }

        private static bool IsMixedCase(string word)
        {
            bool upper = false;
            for (int i = 1; i < word.Length; i++)
                upper |= char.IsUpper(word[i]);
            return upper && !IsAllCaps(word);
        }

        /// <summary>
        /// Splits word into dictionary words of at least three letters, adding them to words from
        /// the last to the first; false when it cannot be split so.
        /// </summary>
        public bool FindCompoundWords(string word, ArrayList words)
        {
            ArrayList userWords = null;
            return FindCompoundWords(word, words, ref userWords);
        }

        private bool FindCompoundWords(string word, ArrayList words, ref ArrayList userWords)
        {
            for (int i = word.Length - MinCompoundPart; i >= MinCompoundPart; i--)
            {
                string tail = word.Substring(i);
                string head = word.Substring(0, i);
                if (!LookUpCased(tail, ref userWords))
                    continue;
                int count = words.Count;
                words.Add(tail);
                if (LookUpCased(head, ref userWords))
                {
                    words.Add(head);
                    return true;
                }
                if (FindCompoundWords(head, words, ref userWords))
                    return true;
                words.RemoveRange(count, words.Count - count);
            }
            return false;
        }

        /// <summary>
        /// Adds to anagrams the dictionary words made of the same letters as word.
        /// </summary>
        public void FindAnagrams(string word, ArrayList anagrams)
        {
            string letters = SortedLetters(word);
            foreach (string candidate in MainDictionary.Words)
            {
                if (candidate.Length == word.Length && candidate != word && SortedLetters(candidate) == letters)
                    anagrams.Add(candidate);
            }
        }

        private static string SortedLetters(string word)
        {
            char[] letters = word.ToLowerInvariant().ToCharArray();
            Array.Sort(letters);
            return new string(letters);
        }

        /// <summary>
        /// Whether word repeats lastWord, case aside, with only white space between them; start is
        /// where word stands in text.
        /// </summary>
        public static bool IsDuplicateWord(string lastWord, string word, int start, string text)
        {
            if (lastWord == null || !string.Equals(lastWord, word, StringComparison.OrdinalIgnoreCase))
                return false;
            int i = start;
            while (i > 0 && char.IsWhiteSpace(text[i - 1]))
                i--;
            int lastStart = i - lastWord.Length;
            return i < start && lastStart >= 0
                && string.Compare(text, lastStart, lastWord, 0, lastWord.Length, StringComparison.OrdinalIgnoreCase) == 0;
        }

        #endregion

        #region Changes and undo

        /// <summary>
        /// Replaces the current bad word in the text with newWord.
        /// </summary>
        public void ChangeBadWord(string newWord)
        {
            if (currentBadWord == null)
                throw new NoCurrentBadWordException("There is no current bad word to change.");
            ChangeBadWord(currentBadWord, newWord);
        }

        /// <summary>
        /// Replaces the text that badWord spans with newWord, moves the offsets after it and
        /// continues checking after newWord. badWord is left as it was: a current bad word at
        /// that place becomes a new object for newWord.
        /// </summary>
        public void ChangeBadWord(BadWord badWord, string newWord)
        {
            int start = Math.Max(0, Math.Min(badWord.StartPosition, text.Length));
            int end = Math.Max(start, Math.Min(badWord.EndPosition, text.Length));
            BadWord changed = new BadWord(text.Substring(start, end - start), start, end, badWord.Reason);
            int delta = newWord.Length - (end - start);
            text = text.Substring(0, start) + newWord + text.Substring(end);
            textBoundary.SetText(text);
            if (position >= end) position += delta;
            else if (position > start) position = start + newWord.Length;
            if (currentBadWord != null)
            {
                if (currentBadWord == badWord || currentBadWord.StartPosition == start)
                    currentBadWord = new BadWord(newWord, start, start + newWord.Length, currentBadWord.Reason);
                else if (currentBadWord.StartPosition >= end)
                    currentBadWord.Shift(delta);
            }
            previousWord = null;
            if (WordChanged != null)
                WordChanged(this, new WordChangedEventArgs(false, changed, newWord, GetUndoableStatePoint(), null, 0, null));
        }

        public State GetUndoableStatePoint()
        {
            return new State(currentBadWord != null ? currentBadWord.StartPosition : position, (ArrayList)ignoreList.Clone());
        }

        /// <summary>
        /// Goes back to where checking stood and to the ignore list as it was at state.
        /// </summary>
        public void RevertToUndoableStatePoint(State state)
        {
            if (state == null)
                return;
            SetPosition(state.Position);
            ignoreList = (ArrayList)state.IgnoreList.Clone();
        }

        #endregion

        #region Suggestions

        /// <summary>
        /// Suggestions for the current bad word, best first.
        /// </summary>
        public ArrayList FindSuggestions()
        {
            if (currentBadWord == null)
                throw new NoCurrentBadWordException("There is no current bad word to find suggestions for.");
            return FindSuggestions(currentBadWord.Word);
        }

        /// <summary>
        /// Suggestions for word, best first, in the capitals of word.
        /// </summary>
        public ArrayList FindSuggestions(string word)
        {
            ArrayList suggestions = new ArrayList();
            if (string.IsNullOrEmpty(word))
                return suggestions;
            string lower = word.ToLowerInvariant();
            ArrayList userWords = null;
            if (SuggestSplitWords)
            {
                for (int i = 1; i < word.Length; i++)
                {
                    string left = word.Substring(0, i), right = word.Substring(i);
                    if ((left.Length > 1 || left == "a" || left == "I") && (right.Length > 1 || right == "a")
                        && LookUpCased(left, ref userWords) && LookUpCased(right, ref userWords))
                        suggestions.Add(left + " " + right);
                }
            }

            List<string> candidates = suggestionsMethod == PHONETIC_SUGGESTIONS
                ? new List<string>(MainDictionary.SoundingLike(PhoneticKey(word)))
                : ClosestCandidates(lower);
            if (includeUserDictionaryInSuggestions)
            {
                foreach (string userWord in userWords ?? UserWords())
                    candidates.Add(userWord);
            }

            int maxDistance = suggestionsMethod == PHONETIC_SUGGESTIONS ? int.MaxValue : (lower.Length <= 3 ? 1 : 2);
            List<KeyValuePair<int, string>> scored = new List<KeyValuePair<int, string>>();
            foreach (string candidate in candidates)
            {
                if (!FindCapitalizedSuggestions && char.IsUpper(candidate[0]) && !char.IsUpper(word[0]))
                    continue;
                int distance = EditDistance(lower, candidate.ToLowerInvariant());
                if (distance <= maxDistance && candidate != word)
                    scored.Add(new KeyValuePair<int, string>(distance * 2 + (candidate[0] == word[0] ? 0 : 1), candidate));
            }
            scored.Sort((a, b) => a.Key != b.Key ? a.Key.CompareTo(b.Key) : string.CompareOrdinal(a.Value, b.Value));

            foreach (KeyValuePair<int, string> pair in scored)
            {
                string suggestion = pair.Value;
                if (IsAllCaps(word) && word.Length > 1)
                    suggestion = suggestion.ToUpperInvariant();
                else if (IsStartsWithCap(word))
                    suggestion = MakeCap(suggestion);
                if (!suggestions.Contains(suggestion))
                    suggestions.Add(suggestion);
                if (suggestions.Count >= MaxSuggestions)
                    break;
            }
            return suggestions;
        }

        /// <summary>
        /// The dictionary words of about the same length that share the most letters with word,
        /// as many as the consideration range.
        /// </summary>
        private List<string> ClosestCandidates(string word)
        {
            int[] letters = LetterCounts(word);
            List<KeyValuePair<int, string>> near = new List<KeyValuePair<int, string>>();
            foreach (string candidate in MainDictionary.Words)
            {
                if (Math.Abs(candidate.Length - word.Length) > 2)
                    continue;
                int[] counts = LetterCounts(candidate.ToLowerInvariant());
                int difference = 0;
                for (int i = 0; i < counts.Length; i++)
                    difference += Math.Abs(counts[i] - letters[i]);
                if (difference <= 4)
                    near.Add(new KeyValuePair<int, string>(difference, candidate));
            }
            near.Sort((a, b) => a.Key.CompareTo(b.Key));
            List<string> closest = new List<string>();
            for (int i = 0; i < near.Count && i < considerationRange; i++)
                closest.Add(near[i].Value);
            return closest;
        }

        private static int[] LetterCounts(string word)
        {
            int[] counts = new int[27];
            foreach (char c in word)
                counts[c >= 'a' && c <= 'z' ? c - 'a' : 26]++;
            return counts;
        }

        /// <summary>
        /// The number of letters to insert, delete, replace or swap with a neighbour to turn a
        /// into b.
        /// </summary>
        private static int EditDistance(string a, string b)
        {
            int[,] d = new int[a.Length + 1, b.Length + 1];
            for (int i = 0; i <= a.Length; i++) d[i, 0] = i;
            for (int j = 0; j <= b.Length; j++) d[0, j] = j;
            for (int i = 1; i <= a.Length; i++)
            {
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + cost);
                    if (i > 1 && j > 1 && a[i - 1] == b[j - 2] && a[i - 2] == b[j - 1])
                        d[i, j] = Math.Min(d[i, j], d[i - 2, j - 2] + 1);
                }
            }
            return d[a.Length, b.Length];
        }

        /// <summary>
        /// A key that words which sound alike share: the consonant sounds, with the vowels after
        /// the first letter dropped and repeated sounds written once.
        /// </summary>
        internal static string PhoneticKey(string word)
        {
            string w = word.ToLowerInvariant();
            if (w.StartsWith("kn") || w.StartsWith("gn") || w.StartsWith("wr") || w.StartsWith("ps"))
                w = w.Substring(1);
            StringBuilder key = new StringBuilder();
            for (int i = 0; i < w.Length; i++)
            {
                char c = w[i];
                char next = i + 1 < w.Length ? w[i + 1] : '\0';
                string sound;
                switch (c)
                {
                    case 'a': case 'e': case 'i': case 'o': case 'u': case 'y':
                        sound = i == 0 ? "A" : "";
                        break;
                    case 'c':
                        sound = next == 'e' || next == 'i' || next == 'y' ? "S" : next == 'h' ? "X" : "K";
                        break;
                    case 'g':
                        sound = next == 'e' || next == 'i' || next == 'y' ? "J" : next == 'h' ? "" : "K";
                        break;
                    case 'p':
                        sound = next == 'h' ? "F" : "P";
                        break;
                    case 's':
                        sound = next == 'h' ? "X" : "S";
                        break;
                    case 't':
                        sound = next == 'h' ? "0" : "T";
                        break;
                    case 'h': case 'w':
                        sound = "";
                        break;
                    case 'q': case 'k':
                        sound = "K";
                        break;
                    case 'x':
                        sound = "KS";
                        break;
                    case 'z':
                        sound = "S";
                        break;
                    case 'v':
                        sound = "F";
                        break;
                    case 'd':
                        sound = "T";
                        break;
                    case 'b':
                        sound = "P";
                        break;
                    default:
                        sound = char.IsLetter(c) ? char.ToUpperInvariant(c).ToString() : "";
                        break;
                }
                if (sound.Length > 0 && (key.Length == 0 || key[key.Length - 1] != sound[0]))
                    key.Append(sound);
            }
            return key.ToString();
        }

        #endregion

        #region Word case

        public static bool IsAllCaps(string word)
        {
            bool letter = false;
            foreach (char c in word)
            {
                if (char.IsLower(c)) return false;
                letter |= char.IsLetter(c);
            }
            return letter;
        }

        public static bool IsStartsWithCap(string word)
        {
            return !string.IsNullOrEmpty(word) && char.IsUpper(word[0]);
        }

        /// <summary>
        /// The word with its first letter in upper case.
        /// </summary>
        public static string MakeCap(string word)
        {
            if (string.IsNullOrEmpty(word))
                return word;
            return char.ToUpper(word[0]) + word.Substring(1);
        }

        #endregion

        public void Dispose()
        {
            wordList = null;
            WordAdded = null;
            WordChanged = null;
            WordIgnored = null;
        }
    }
}
