using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// The underline of a misspelling in a TextBox, as RichErrorAdorner is for a RichTextBox. A
    /// word that wraps is underlined on each of its lines.
    /// </summary>
	[ToolboxItem(false)]
    public class ErrorAdorner : ErrorAdornerBase
    {
        protected TextBox tb;

        public ErrorAdorner(TextBox adornedElement, int start, int end, IAYTTextBox iayt, UnderlineStyle u, Color c) : base(adornedElement, u, c)
        {
            this.iayt = iayt;
            this.start = start;
            this.end = end;
            this.tb = adornedElement;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!active)
                return;
            // The text may have shrunk since the error was found; such a range is not drawn.
            if (start >= end || end > tb.Text.Length)
                return;

            int firstLine = tb.GetLineIndexFromCharacterIndex(start);
            int lastLine = tb.GetLineIndexFromCharacterIndex(end - 1);
            if (firstLine < 0 || lastLine < 0)
            {
                OnRenderImpossible();
                return;
            }

            for (int line = firstLine; line <= lastLine; line++)
            {
                int lineStart = tb.GetCharacterIndexFromLineIndex(line);
                int from = Math.Max(start, lineStart);
                int to = Math.Min(end, lineStart + tb.GetLineLength(line));
                Rect r0 = tb.GetRectFromCharacterIndex(from);
                Rect r1 = tb.GetRectFromCharacterIndex(to - 1, true);
                if (r0.IsEmpty || r1.IsEmpty)
                {
                    OnRenderImpossible();
                    return;
                }
                ConnectAndPaint(drawingContext, r0, r1);
            }

            //if we were able to render correctly, then we next time we fail, we should do a full re-render
            numberOfFailedRenderAttempts = 0;
        }
    }
}
