/*
 * Draws each spelling error as a translucent yellow box with a yellow outline over the character
 * range from start to end of a TextBox, one box per wrapped line the range covers. A change in the
 * adorned TextBox's visibility triggers a redraw, and both event handlers are detached when the
 * adorner unloads. When line or character positions cannot be resolved, it calls
 * OnRenderImpossible instead of drawing.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zallavio.RapidSpell.Wpf;

namespace SpellChecker
{
    /// <summary>
    /// The main adorner to draw error underlines on a TextBox / RichTextBox in RapidSpell method SpellingAsYouType,
    /// defines the Render method on how an AYT error should be drawn ontop of the TextBox.
    /// </summary>
// ReSharper disable once InconsistentNaming
    public class SytezaPlainAdorner : ErrorAdorner
    {
        public SytezaPlainAdorner(TextBox adornedElement, int start, int end, IAYTTextBox iayt, UnderlineStyle u, Color c) :
            base(adornedElement, start, end, iayt, u, c)
        {
            // Hit testing is off so mouse input passes through the boxes to the text box
            // underneath.
            IsHitTestVisible = false;

            adornedElement.IsVisibleChanged += AdornedElementIsVisibleChanged;
            Unloaded += SytezaPlainAdornerUnloaded;
        }

        /// <summary>
        /// The IsVisibleChanged subscription lets the text box hold a reference to this adorner, so
        /// it is removed here together with the Unloaded handler itself.
        /// </summary>
        private void SytezaPlainAdornerUnloaded(object sender, RoutedEventArgs e)
        {
            AdornedElement.IsVisibleChanged -= AdornedElementIsVisibleChanged;
            Unloaded -= SytezaPlainAdornerUnloaded;
        }

        private void AdornedElementIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Forces OnRender to run again so the visibility check below hides or restores the
            // boxes.
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!AdornedElement.IsVisible)
                return;

            if (!active)
                return;

            // Clipping to the text box's render size keeps boxes for lines partly scrolled out of
            // view from spilling past its edges.
            drawingContext.PushClip(new RectangleGeometry(new Rect(0, 0, AdornedElement.RenderSize.Width, AdornedElement.RenderSize.Height)));

            int firstVisibleIndex = tb.GetFirstVisibleLineIndex();
            int lastVisibleIndex = tb.GetLastVisibleLineIndex();

            if (lastVisibleIndex == -1 || firstVisibleIndex == -1)
            {
                Debug.WriteLine("Render is Impossible because there are no visible lines.");
                OnRenderImpossible();
            }
            else
            {
                int firstSoftLineIndex;
                int lastSoftLineIndex;
                try
                {
                    firstSoftLineIndex = tb.GetLineIndexFromCharacterIndex(start);
                    lastSoftLineIndex = tb.GetLineIndexFromCharacterIndex(end);

                    if (firstSoftLineIndex == -1 || lastSoftLineIndex == -1)
                    {
                        Debug.WriteLine("Render is Impossible");
                        OnRenderImpossible();
                        return;
                    }
                    if (firstSoftLineIndex < firstVisibleIndex - 1 || firstSoftLineIndex > lastVisibleIndex + 1)
                        return;
                }
                catch (ArgumentOutOfRangeException)
                {
                    OnRenderImpossible();
                    return;
                }

                // otherwise continue:
                int textLength = tb.Text.Length;
                // Indexes that no longer fit the current text draw nothing.
                if (start < textLength && end <= textLength)
                {
                    // get visible bounding rectangle
                    Rect line = tb.GetRectFromCharacterIndex(start);
                    if (line.IsEmpty)
                    {
                        Debug.WriteLine("Render is Impossible");
                        OnRenderImpossible();
                    }
                    else
                    {
                        // draw it onto the document display
                        Debug.WriteLine(String.Format("start: {0}, end: {1}, tb.Text: {2}", start, end, String.IsNullOrWhiteSpace(tb.Text) ? "Null" : tb.Text));
                        var brush = new SolidColorBrush { Color = Colors.Yellow, Opacity = 0.2 };
                        var pen = new Pen(Brushes.Yellow, 1);
                        for (int i = firstSoftLineIndex; i <= lastSoftLineIndex; i++)
                        {
                            int startcharidx = i == firstSoftLineIndex ? start : tb.GetCharacterIndexFromLineIndex(i);
                            // For lines before the last, the trailing edge of the line's final
                            // character is used, so the box reaches the end of that character.
                            Rect posTo = i == lastSoftLineIndex ? tb.GetRectFromCharacterIndex(end) : tb.GetRectFromCharacterIndex(tb.GetCharacterIndexFromLineIndex(i) + tb.GetLineLength(i) - 1, true);
                            // The union stretches the end rectangle back to the start character,
                            // giving one box spanning the line's part of the range.
                            posTo.Union(tb.GetRectFromCharacterIndex(startcharidx));

                            drawingContext.DrawRectangle(brush, pen, posTo);
                        }
                        Debug.WriteLine("Render succeeded.");
                    }
                }
            }
        }
    }
}
