namespace Zallavio.RapidSpell.Wpf.FrameWorkSpecific
{
    /// <summary>
    /// Offsets are character positions in the string last passed to SetText.
    /// </summary>
    abstract class SimpleTextBoundary
    {
        public abstract void SetText(string text);

        public abstract int Last();

        public abstract int Following(int offset);

        public abstract int Preceding(int offset);

        public abstract bool IsBoundary(int offset);
    }
}
