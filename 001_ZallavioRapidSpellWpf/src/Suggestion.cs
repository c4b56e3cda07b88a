namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// One replacement candidate for a misspelled word, with the Score used to rank it against
    /// other candidates.
    /// </summary>
    public class Suggestion
    {
        private string _word;
        private int _score;
        public Suggestion(string word, int score)
        {
            _word = word;
            _score = score;
        }
        public virtual string Word
        {
            get
            {
                return _word;
            }
            set
            {
                _word = value;
            }
        }

        public virtual int Score
        {
            get
            {
                return _score;
            }
            set
            {
                _score = value;
            }
        }
		
		/// <summary>
        /// Whether or not the specified list contains the given suggestion. 
        /// </summary>
        /// <param name="list">The list to search in</param>
        /// <param name="suggestion">The suggestion to look for</param>
        public static bool Contains(System.Collections.ArrayList list, Suggestion suggestion)
        {
            // A null list counts as containing nothing, so callers need no null check first.
            if (list == null)
                return false;
            else
            {
                for (int a = 0; a < list.Count; a++)
                {
                    // Matching is by Word alone and uses string equality, so it is case-sensitive
                    // and ignores Score. A null suggestion throws here only when the list is
                    // non-empty, and any element that is not a Suggestion fails the cast.
                    if (((Suggestion)list[a]).Word == suggestion.Word)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Whether or not the specified list contains the given suggestion. 
        /// </summary>
        /// <param name="list">The list to search in</param>
        /// <param name="suggestion">The suggestion to look for</param>
        public static bool Contains(System.Collections.ArrayList list, string suggestion)
        {
            if (list == null)
                return false;
            else
            {
                for (int a = 0; a < list.Count; a++)
                {
                    // Same Word-only, case-sensitive test as the Suggestion overload; a null word
                    // matches only an element whose Word is null.
                    if (((Suggestion)list[a]).Word == suggestion)
                        return true;
                }
                return false;
            }
        }
    }
}
