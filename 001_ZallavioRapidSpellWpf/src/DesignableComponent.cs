/*
 * Draws a translucent blue placeholder box with a text label for a component that has no visuals
 * of its own, but only while a designer hosts it. At run time, rendering passes straight to the
 * base element. Subclasses pass the label and the fixed size to the constructor.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.ComponentModel;

namespace Zallavio.RapidSpell.Wpf
{
    public abstract class DesignableComponent : FrameworkElement 
    {
        string designerLabel;

        /// <summary>
        /// The Width and Height set here are also the size of the design-time box drawn in
        /// OnRender.
        /// </summary>
        public DesignableComponent(string label, double width, double height) : base()
        {
            designerLabel = label;
            Width = width;
            Height = height;
        }

        public bool DesignMode
        {
            get
            {
              return DesignerProperties.GetIsInDesignMode(this);
            }
        }

        RadialGradientBrush brush = null;
        Pen pen = null;
        Brush textBrush;

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (DesignMode)
            {
                // The brushes are built on the first design-time render and reused by every later
                // render.
                if (brush == null)
                {
                    brush = new RadialGradientBrush(Colors.LightBlue, Colors.DarkBlue);
                    brush.Center = new Point(-1, 0);
                    brush.RadiusX = 2;
                    brush.RadiusY = 2;
                    brush.Opacity = 0.3;
                    textBrush = new SolidColorBrush(Colors.DarkBlue);
                    textBrush.Opacity = 0.7;
                }
                if (pen == null)
                    pen = new Pen(brush, 1.0);

                drawingContext.DrawRectangle(brush, pen,
                    new Rect(new Size(Width, Height)));
                drawingContext.DrawText(new FormattedText(designerLabel, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, textBrush),
                    new Point(5, 5));
            }

            base.OnRender(drawingContext);
        }
    }
}
