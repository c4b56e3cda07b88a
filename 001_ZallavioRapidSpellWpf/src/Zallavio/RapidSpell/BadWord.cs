namespace Zallavio.RapidSpell
{
    /// <summary>
    /// A word that the checker flagged, with its offsets in the checked text and the reason.
    /// </summary>
    public class BadWord
    {
        /// <summary>The word is in no dictionary.</summary>
        public const int REASON_MISSPELLING = 0;
        /// <summary>The word repeats the word before it, as in "the the".</summary>
        public const int REASON_DUPLICATE = 1;
        /// <summary>The word starts a sentence with a lower-case letter.</summary>
        public const int REASON_CAPITALIZATION = 2;

        public BadWord(string word, int startPosition, int endPosition) : this(word, startPosition, endPosition, REASON_MISSPELLING)
        {
        }

        public BadWord(string word, int startPosition, int endPosition, int reason)
        {
            Word = word;
            StartPosition = startPosition;
            EndPosition = endPosition;
            Reason = reason;
        }

        public string Word { get; set; }

        /// <summary>Offset of the first character.</summary>
        public int StartPosition { get; set; }

        /// <summary>Offset just after the last character.</summary>
        public int EndPosition { get; set; }

        public int Reason { get; set; }

        public string GetWord()
        {
            return Word;
        }

        public int GetStartPosition()
        {
            return StartPosition;
        }

        public int GetEndPosition()
        {
            return EndPosition;
        }

        /// <summary>
        /// Moves both offsets by delta.
        /// </summary>
        public void Shift(int delta)
        {
            StartPosition += delta;
            EndPosition += delta;
        }

        /// <summary>
        /// The same word at the same offsets, whatever the reason, as the ignore-once lists match
        /// a bad word found again.
        /// </summary>
        public override bool Equals(object obj)
        {
            BadWord other = obj as BadWord;
            return other != null && other.Word == Word && other.StartPosition == StartPosition && other.EndPosition == EndPosition;
        }

        public override int GetHashCode()
        {
            return StartPosition ^ (EndPosition << 16);
        }

        public BadWord Clone()
        {
            return new BadWord(Word, StartPosition, EndPosition, Reason);
        }
    }
}
