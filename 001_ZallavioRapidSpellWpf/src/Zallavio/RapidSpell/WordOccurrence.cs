namespace Zallavio.RapidSpell
{
    /// <summary>
    /// A word and where it stands in a text, as handed to WordsEntered listeners.
    /// </summary>
    public class WordOccurrence
    {
        public WordOccurrence(string word, int start, int end)
        {
            Word = word;
            Start = start;
            End = end;
        }

        public string Word { get; private set; }

        public int Start { get; private set; }

        public int End { get; private set; }
    }
}
