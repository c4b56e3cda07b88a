using System.Windows.Controls;
using System.Windows.Media;
using Zallavio.RapidSpell.Wpf;

namespace SpellChecker
{
    /// <summary>
    /// An adorner that draws nothing, used when AYT errors should not be shown on the TextBox.
    /// </summary>
    public class SytezaNullAdorner : ErrorAdorner
    {
        public SytezaNullAdorner(TextBox adornedElement, int start, int end, IAYTTextBox iayt, UnderlineStyle u, Color c) :
            base(adornedElement, start, end, iayt, u, c)
        {
            // Not hit-testable, so mouse input passes through to the text box.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// Deliberately empty: the error exists but is never painted.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
        }
    }
}
