using System;

namespace Zallavio.RapidSpell.Wpf.FrameWorkSpecific
{
    /// <summary>
    /// Adds mark-up to SimpleTextBoundary: with IgnoreXML a tag, comment or non-breaking space
    /// belongs to the gap around it, an inline tag such as &lt;b&gt; between letters joins them,
    /// and a letter entity such as &amp;eacute; counts as a letter.
    /// </summary>
    public class AdvancedTextBoundary : SimpleTextBoundary
    {
        private static readonly string[] InlineTags = { "b", "i", "u", "em", "strong", "font", "span", "sub", "sup", "small", "big" };
        private static readonly string[] LetterEntityEndings = { "acute", "grave", "circ", "uml", "tilde", "ring", "cedil", "slash", "lig" };

        private bool ignoreXML;

        public bool IgnoreXML
        {
            get { return ignoreXML; }
            set { ignoreXML = value; SetText(Text); }
        }

        /// <summary>
        /// Kept for the callers that choose the parser; both parsers follow the rules above.
        /// </summary>
        public bool V2Parser { get; set; }

        /// <summary>
        /// The text that comes before the checked text: "" at the start of a document, null when
        /// unknown. It decides whether offset 0 starts a sentence.
        /// </summary>
        internal string TextBefore { get; set; }

        /// <summary>
        /// Whether position follows white space after a full stop, question or exclamation mark,
        /// or is the start of the document.
        /// </summary>
        public bool IsStartOfSentence(int position)
        {
            string text = Text;
            int i = Math.Min(position, text.Length) - 1;
            while (i >= 0 && char.IsWhiteSpace(text[i]))
                i--;
            if (i >= 0)
                return i < position - 1 && IsSentenceEnd(text[i]);
            if (TextBefore == null)
                return false;
            int j = TextBefore.Length - 1;
            while (j >= 0 && char.IsWhiteSpace(TextBefore[j]))
                j--;
            if (j < 0)
                return true;
            return (position > 0 || j < TextBefore.Length - 1) && IsSentenceEnd(TextBefore[j]);
        }

        private static bool IsSentenceEnd(char c)
        {
            return c == '.' || c == '?' || c == '!';
        }

        protected override void Mark(string text, byte[] kinds)
        {
            base.Mark(text, kinds);
            if (!ignoreXML)
                return;
            for (int i = 0; i < text.Length; )
            {
                int end;
                byte kind;
                if (text[i] == '<')
                    end = TagEnd(text, i, out kind);
                else if (text[i] == '&')
                    end = EntityEnd(text, i, out kind);
                else
                {
                    i++;
                    continue;
                }
                for (int j = i; j < end; j++)
                    kinds[j] = kind;
                i = end;
            }
        }

        private static int TagEnd(string text, int start, out byte kind)
        {
            kind = GAP;
            if (string.CompareOrdinal(text, start, "<!--", 0, 4) == 0)
            {
                int close = text.IndexOf("-->", start + 4, StringComparison.Ordinal);
                return close < 0 ? text.Length : close + 3;
            }
            int depth = 0;
            int i = start;
            do
            {
                if (text[i] == '<') depth++;
                else if (text[i] == '>') depth--;
                i++;
            }
            while (depth > 0 && i < text.Length);

            int nameStart = start + 1;
            if (nameStart < i && text[nameStart] == '/')
                nameStart++;
            int nameEnd = nameStart;
            while (nameEnd < i && char.IsLetter(text[nameEnd]))
                nameEnd++;
            string name = text.Substring(nameStart, nameEnd - nameStart).ToLowerInvariant();
            if (Array.IndexOf(InlineTags, name) >= 0)
                kind = JOINER;
            return i;
        }

        private static int EntityEnd(string text, int start, out byte kind)
        {
            kind = GAP;
            int i = start + 1;
            while (i < text.Length && i - start <= 10 && (char.IsLetterOrDigit(text[i]) || text[i] == '#'))
                i++;
            if (i == start + 1 || i >= text.Length || text[i] != ';')
                return start + 1;
            string name = text.Substring(start + 1, i - start - 1);
            if (name == "nbsp" || name == "#160")
                kind = GAP;
            else if (IsLetterEntity(name))
                kind = WORD;
            else
                kind = JOINER;
            return i + 1;
        }

        private static bool IsLetterEntity(string name)
        {
            foreach (string ending in LetterEntityEndings)
            {
                if (name.Length > ending.Length && name.EndsWith(ending, StringComparison.Ordinal) && char.IsLetter(name[0]))
                    return true;
            }
            return false;
        }
    }
}
