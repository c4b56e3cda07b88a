using System;

namespace Zallavio.RapidSpell.Wpf.FrameWorkSpecific
{
    /// <summary>
    /// Offsets are character positions in the string last passed to SetText.
    /// The text is cut into words (letters and digits, joined by an apostrophe or hyphen that
    /// stands between two of them) and the gaps between words; a boundary is where a word or a
    /// gap starts or ends, and at both ends of the text.
    /// </summary>
    public class SimpleTextBoundary
    {
        public const int ENGLISH = 0;
        public const int GERMAN = 1;
        public const int FRENCH = 2;

        protected const byte GAP = 0;
        protected const byte WORD = 1;
        /// <summary>Part of a word only when a word character stands on both sides.</summary>
        protected const byte JOINER = 2;

        private string text = "";
        private bool[] inWord;
        private bool separateHyphenWords;
        private int languageParsing = ENGLISH;

        /// <summary>
        /// Whether a hyphen splits "word-end" into two words.
        /// </summary>
        public bool SeparateHyphenWords
        {
            get { return separateHyphenWords; }
            set { separateHyphenWords = value; inWord = null; }
        }

        /// <summary>
        /// ENGLISH, GERMAN or FRENCH; under FRENCH an apostrophe always splits a word.
        /// </summary>
        public int LanguageParsing
        {
            get { return languageParsing; }
            set { languageParsing = value; inWord = null; }
        }

        protected string Text
        {
            get { return text; }
        }

        public virtual void SetText(string text)
        {
            this.text = text ?? "";
            inWord = null;
        }

        public virtual int Last()
        {
            return text.Length;
        }

        /// <summary>
        /// The first boundary after offset; offset must lie inside the text.
        /// </summary>
        public virtual int Following(int offset)
        {
            bool[] w = Classified();
            if (offset < 0 || offset >= text.Length)
                throw new ArgumentOutOfRangeException("offset", offset, "Following needs an offset inside the text.");
            int i = offset + 1;
            while (i < text.Length && w[i - 1] == w[i])
                i++;
            return i;
        }

        /// <summary>
        /// The last boundary before offset, or -1 when there is none.
        /// </summary>
        public virtual int Preceding(int offset)
        {
            bool[] w = Classified();
            if (offset <= 0)
                return -1;
            int i = Math.Min(offset, text.Length) - 1;
            while (i > 0 && w[i - 1] == w[i])
                i--;
            return i;
        }

        public virtual bool IsBoundary(int offset)
        {
            bool[] w = Classified();
            if (offset == 0 || offset == text.Length)
                return true;
            return offset > 0 && offset < text.Length && w[offset - 1] != w[offset];
        }

        /// <summary>
        /// Whether a word starts at offset.
        /// </summary>
        public bool IsBoundaryLeft(int offset)
        {
            bool[] w = Classified();
            return offset >= 0 && offset < text.Length && w[offset] && (offset == 0 || !w[offset - 1]);
        }

        /// <summary>
        /// Whether a word ends at offset.
        /// </summary>
        public bool IsBoundaryRight(int offset)
        {
            bool[] w = Classified();
            return offset > 0 && offset <= text.Length && w[offset - 1] && (offset == text.Length || !w[offset]);
        }

        /// <summary>
        /// Sets each character's kind: GAP, WORD or JOINER. A run of joiners takes the same kind
        /// throughout.
        /// </summary>
        protected virtual void Mark(string text, byte[] kinds)
        {
            for (int i = 0; i < text.Length; i++)
                kinds[i] = CharKind(text[i]);
        }

        protected byte CharKind(char c)
        {
            if (char.IsLetterOrDigit(c))
                return WORD;
            if (c == '\'' || c == '\u2019')
                return languageParsing == FRENCH ? GAP : JOINER;
            if (c == '-')
                return separateHyphenWords ? GAP : JOINER;
            return GAP;
        }

        private bool[] Classified()
        {
            if (inWord != null)
                return inWord;
            byte[] kinds = new byte[text.Length];
            Mark(text, kinds);
            bool[] w = new bool[text.Length];
            for (int i = 0; i < kinds.Length; )
            {
                if (kinds[i] != JOINER)
                {
                    w[i] = kinds[i] == WORD;
                    i++;
                    continue;
                }
                int end = i;
                while (end < kinds.Length && kinds[end] == JOINER)
                    end++;
                bool joins = i > 0 && kinds[i - 1] == WORD && end < kinds.Length && kinds[end] == WORD;
                for (int j = i; j < end; j++)
                    w[j] = joins;
                i = end;
            }
            inWord = w;
            return w;
        }
    }
}
