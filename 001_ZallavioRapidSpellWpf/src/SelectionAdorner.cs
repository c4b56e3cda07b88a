/*
 * Draws a thin red rectangle around the current text selection of a TextBox or RichTextBox, but
 * only while the public active flag is set. Each render recomputes the box from the control's
 * selection. The constructor hooks the control's scroll notifications so that the adorner layer
 * re-renders as the content moves, and Unregister removes that hook. The fill and outline come
 * from settable brush and pen properties whose defaults are created on first use.
 */
using System;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows;

namespace Zallavio.RapidSpell.Wpf
{
    //this adorner is used to render a selection box around the textbox/richtextbox when the user has 
    //selected a word in their text.
    [ToolboxItem(false)]
    public class SelectionAdorner : Adorner
    {
        /// <summary>
        /// Turns drawing on or off; the change shows on the next render.
        /// </summary>
        public bool active = false;

        private Brush renderBrush = null;
        private Pen renderPen = null;
        /// <summary>
        /// Builds the box from the character rectangles at both ends of the selection. A TextBox
        /// uses indexes SelectionStart and SelectionStart+SelectionLength, and a RichTextBox uses
        /// its Selection pointers. An empty selection draws nothing.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect selectionStart = new Rect(0, 0, 0, 0);
            Rect selectionEnd = new Rect(0, 0, 0, 0);
            bool selected = false;

            if (this.AdornedElement is TextBox)
            {
                TextBox t = (AdornedElement as TextBox);
                if (t.SelectionLength > 0)
                {
                    selectionStart = t.GetRectFromCharacterIndex(t.SelectionStart);
                    selectionEnd = t.GetRectFromCharacterIndex(t.SelectionStart + t.SelectionLength);
                    selected = true;
                }
            }
            else if (this.AdornedElement is RichTextBox)
            {
                RichTextBox t = (AdornedElement as RichTextBox);
                if (t.Selection.End.CompareTo(t.Selection.Start) > 0)//if end comes after start. 
                {
                    selectionStart = t.Selection.Start.GetCharacterRect(LogicalDirection.Forward);
                    selectionEnd = t.Selection.End.GetCharacterRect(LogicalDirection.Forward);
                    selected = true;
                }
            }

            if(selected && active)
            {
                // Union gives the box covering both end rectangles, and Inflate adds 2 on every
                // side, so (10,20,30x15) becomes (8,18,34x19).
                selectionEnd.Union(selectionStart);
                if (!selectionEnd.IsEmpty)
                {
                    selectionEnd.Inflate(2, 2);
                    {   
                        // Draws only when the inflated box lies inside the control. The bottom
                        // limit leaves 16 units when the horizontal scrollbar is visible, else 1,
                        // so a selection scrolled out of view isn't drawn. The cast finds a
                        // TextBoxBase because selected is only set for TextBox or RichTextBox.
                        // Zero corner radii give a plain rectangle.
                        if (selectionEnd.Bottom < AdornedElement.RenderSize.Height - ((AdornedElement as System.Windows.Controls.Primitives.TextBoxBase).HorizontalScrollBarVisibility == ScrollBarVisibility.Visible? 16:1) //-scrollbar height - 1
                            
                            && selectionEnd.Top > 0
                            && selectionEnd.Left > 0
                            && selectionEnd.Right < AdornedElement.RenderSize.Width
                            )//check within bounds of textbox
                            drawingContext.DrawRoundedRectangle(HighlightFillBrush, HighlightLinePen, selectionEnd, 0, 0);
                    }
                }
            }
        }
        /// <summary>
        /// Routed ScrollChanged from the control's inner scroll viewer triggers a layer update, so
        /// the box follows the text as it scrolls.
        /// </summary>
        public SelectionAdorner(UIElement adornedElement):base(adornedElement)
        {
            if (AdornedElement is TextBoxBase)
            {
                (AdornedElement as TextBoxBase).AddHandler(ScrollViewer.ScrollChangedEvent, new RoutedEventHandler(SelectionAdorner_ScrollChanged));
            }
        }
        /// <summary>
        /// Removes the scroll handler added in the constructor.
        /// </summary>
        public void Unregister()
        {
            if (AdornedElement is TextBoxBase)
            {
                (AdornedElement as TextBoxBase).RemoveHandler(ScrollViewer.ScrollChangedEvent, new RoutedEventHandler(SelectionAdorner_ScrollChanged));
            }
        }

        void SelectionAdorner_SelectionChanged(object sender, RoutedEventArgs e)
        {
            AdornerLayer.GetAdornerLayer(AdornedElement).Update();
        }

        void SelectionAdorner_ScrollChanged(object sender, RoutedEventArgs e)
        {
            AdornerLayer.GetAdornerLayer(AdornedElement).Update();
        }
        /// <summary>
        /// The default fill is red at 0.02 opacity, almost transparent. Setting null brings the
        /// default back on the next read.
        /// </summary>
        public Brush HighlightFillBrush
        {
            get
            {
                if (renderBrush == null)
                {
                    renderBrush = new SolidColorBrush(Colors.Red);
                    renderBrush.Opacity = .02; // only alpha matters
                }
                return renderBrush;
                
            }
            set
            {
                renderBrush = value;
            }
        }
        /// <summary>
        /// The default outline is a red pen 0.5 wide. Setting null brings it back on the next read.
        /// </summary>
        public Pen HighlightLinePen
        {
            get
            {
                if (renderPen == null)
                {
                    renderPen = new Pen(new SolidColorBrush(Colors.Red), .5);
                    
                }
                return renderPen;
                
            }
            set
            {
                renderPen = value;
            }
        }
    }
}
