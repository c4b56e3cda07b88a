/*
 * A mutable record describing one underlined span tied to an error adorner. Its start, end, style,
 * color, hidden flag and original BadWord can all change after construction, while the adorner
 * reference is fixed and readable only inside the assembly.
 */
using System.Windows.Media;

namespace Zallavio.RapidSpell.Wpf
{
    public class Underline
    {
        private int start;
        private int end;
        private UnderlineStyle style;
        private Color color;
        /// <summary>
        /// The constructor does not take this, so every underline starts with Hidden false.
        /// </summary>
        private bool hidden = false;
        private BadWord originalBadWord;
        private ErrorAdornerBase adorner;
        /// <summary>
        /// Read-only and internal; only the constructor sets the adorner.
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

        public Underline(int start, int end, UnderlineStyle style, Color color, BadWord originalBadWord, ErrorAdornerBase adorner)
        {
            this.adorner = adorner;
            this.start = start;
            this.end = end;
            this.style = style;
            this.color = color;
            this.originalBadWord = originalBadWord;
        }

        public int Start { get { return start; } set { start = value; } }

        public int End { get { return end; } set { end = value; } }

        public UnderlineStyle Style { get { return style; } set { style = value; } }

        public Color Color { get { return color; } set { color = value; } }
    }
}
