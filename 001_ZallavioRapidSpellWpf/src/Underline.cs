using System.Windows.Media;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Holds one marked error span. Start, End, Style, Color, Hidden and OriginalBadWord can all be
    /// changed after construction.
    /// </summary>
    public class Underline
    {
        private int s;
        private int e;
        private UnderlineStyle u;
        private Color c;
        /// <summary>
        /// Hidden is false for a new underline until something sets it.
        /// </summary>
        private bool hidden = false;
        private BadWord originalBadWord;
        private ErrorAdornerBase adorner;
        /// <summary>
        /// The adorner has no setter, so it stays the one given at construction.
        /// </summary>
        internal ErrorAdornerBase Adorner { get { return adorner; } }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; }
        }

        public BadWord OriginalBadWord
        {
            get { return originalBadWord; }
            set { originalBadWord = value; }
        }

        public Underline(int start, int end, UnderlineStyle u, Color c, BadWord originalBadWord, ErrorAdornerBase adorner)
        {
            this.adorner = adorner;
            this.s = start;
            this.e = end;
            this.u = u;
            this.c = c;
            this.originalBadWord = originalBadWord;
        }

        public int Start { get { return s; } set { s = value; } }

        public int End { get { return e; } set { e = value; } }

        public UnderlineStyle Style { get { return u; } set { u = value; } }

        public Color Color { get { return c; } set { c = value; } }
    }
}
