/*
 * Draws underline decorations over a WPF text box as an adorner, for a character range held in
 * start and end. The constructor stores the underline style and colour and hooks the box's
 * ScrollChanged so the adorner layer redraws on scroll; Unregister unhooks it. ConnectAndPaint
 * takes screen rectangles for the two ends of the range, drops ranges outside the element and
 * draws through the static paintUnderline.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace Zallavio.RapidSpell.Wpf {
	/// <summary>
	/// Base class for adorners that underline spelling errors in a text box.
	/// </summary>
	[ToolboxItem(false)]
	public class ErrorAdornerBase : Adorner{
		protected internal bool active=true;

		/// <summary>
		/// Character range of the flagged text; IsAt tests against it and both move methods
		/// overwrite it.
		/// </summary>
		protected int start, end;
		protected int  numberOfFailedRenderAttempts = 0;
		UnderlineStyle u;
		Color c;

		protected IAYTTextBox iayt;

			/// <summary>
		/// Occurs when a AnnotationTextBox could not paint its error highlights.
		/// </summary>
		internal event System.EventHandler RenderImpossible;

		Brush renderBrush = null;
		public Brush HighlightFillBrush{
			get{
				// Created lazily from the constructor colour at 2% opacity, so the fill barely
				// tints the text; a value given to the setter replaces it.
				if (renderBrush == null){
					renderBrush = new SolidColorBrush(c);
					renderBrush.Opacity = .02;
				}
				return renderBrush;
			}
			set{renderBrush = value;}
		}

		Pen renderPen = null;
		public Pen HighlightLinePen{
			get{
				if (renderPen == null){
					renderPen = new Pen(new SolidColorBrush(c), 0.5);
				}
				return renderPen;
			}
			set{renderPen = value;}
		}

		public ErrorAdornerBase(TextBoxBase tbb,UnderlineStyle u,Color c) : base(tbb){
			this.u = u; this.c = c;
			tbb.AddHandler(ScrollViewer.ScrollChangedEvent,
				new RoutedEventHandler(SelectionAdorner_ScrollChanged));
			this.tbb = tbb;
		}

		protected void OnRenderImpossible(){
			// The counter advances on every call, even with no subscribers, so the event is raised
			// at most 100 times: the 101st call compares 100 < 100.
			if ((numberOfFailedRenderAttempts++) < 100 
				&& RenderImpossible != null)
				RenderImpossible(this,
					System.EventArgs.Empty);
		}
		protected System.Windows.Controls.Primitives.TextBoxBase tbb;
		
		public virtual void Unregister(){
			tbb.RemoveHandler(ScrollViewer.ScrollChangedEvent,
				new RoutedEventHandler(SelectionAdorner_ScrollChanged));
		}
		private void SelectionAdorner_ScrollChanged(object sender, RoutedEventArgs e)
		{
			if (AdornedElement != null)
			{
				AdornerLayer layer = AdornerLayer.GetAdornerLayer(AdornedElement);
				if (layer != null)
					layer.Update();
			}
		}

		/// <summary>
		///Moves this underline. Extents retained, but start position can change.
		/// </summary>
		public virtual void UpdateUnderlinePosition(int start, int end){
			this.start = start; this.end = end;
		}

		/// <summary>
		/// Moves underline ensuring new extents.
		/// </summary>
		public virtual void BumpUnderlineTo(int start, int end)
		{
			this.start = start; this.end = end;
		}

		public bool IsAt(int start, int end){
			// True when the stored range lies inside the given one or contains it. With a stored
			// range of 5–10, a query of 3–12 or 6–8 matches, but 8–12 overlaps only partly and
			// returns false.
			if (this.start >= start
				&& this.end <= end)
				return true;
			if(this.start <= start
				&& this.end>=end)
				return true;
			return false;
		}

		internal static bool RoughlyTheSame(double p, double p_2){
			if (p == p_2)
				return true;
			else {
				// The tolerance is 1% of p: p = 200 and p_2 = 201.5 differ by 1.5, which is within
				// 2, so the result is true. For p of zero or below the tolerance is not positive,
				// so only exact equality counts.
				if (Math.Abs(p_2 - p) > p/100)
					return false;
				else return true;}

		}
		protected void ConnectAndPaint(System.Windows.Media.DrawingContext drawingContext, Rect selectionStartPos_scr, Rect selectionEndPos_scr){
			if (selectionStartPos_scr.Left > selectionEndPos_scr.Left){
				Rect temp = selectionStartPos_scr;
				selectionStartPos_scr = selectionEndPos_scr;
				selectionEndPos_scr = temp;
			}

			// After Union the end rectangle covers both ends. It must fit inside the element, with
			// 16 units kept free at the bottom when a horizontal scroll bar is visible and 1
			// otherwise, or nothing is drawn.
			selectionEndPos_scr.Union(selectionStartPos_scr);
			if (!selectionEndPos_scr.IsEmpty){
				if (selectionEndPos_scr.Bottom < (AdornedElement.RenderSize.Height - (tbb.HorizontalScrollBarVisibility == ScrollBarVisibility.Visible ? 16 : 1))
					&& selectionEndPos_scr.Top > 0
					&& selectionEndPos_scr.Left > 0
					&& selectionEndPos_scr.Right < AdornedElement.RenderSize.Width){
					// Shrinking heights to 88% lifts the line above the glyph bottoms. With ends
					// at (10,20,5,10) and (40,20,5,10) the union spans 10–45 across and 20–30
					// down; heights become 8.8, so the line runs from (10,28.8) to (45,28.8).
					selectionStartPos_scr.Height = selectionStartPos_scr.Height*0.88;
					selectionEndPos_scr.Height = selectionEndPos_scr.Height*0.88;
					paintUnderline(drawingContext, selectionStartPos_scr.BottomLeft,
						selectionEndPos_scr.BottomRight,
						this.u, this.HighlightLinePen);}
			}
		}

		public static void paintUnderline(System.Windows.Media.DrawingContext g, System.Windows.Point start, System.Windows.Point end, UnderlineStyle style, System.Windows.Media.Pen pen){
			System.Windows.Point temp;

			if (start.X > end.X)
			{
				temp = start;
				start = end;
				end = temp;
			}

			double X;
			switch (style){
				case UnderlineStyle.Single:
					g.DrawLine(pen, start, end);
					break;
				case UnderlineStyle.Dashed:
					// This sets DashStyle on the pen that was passed in, so that pen stays dashed
					// for any later drawing.
					pen.DashStyle = new DashStyle(new double[2] {6,6},0);
					g.DrawLine(pen, start, end);
					break;
				case UnderlineStyle.Double:
					g.DrawLine(pen, start, end);
					end.Y += 2;
					start.Y = end.Y;
					g.DrawLine(pen, start, end);
					break;
				case UnderlineStyle.Wavy:
					if (end.X - start.X <= 4){
						g.DrawLine(pen, start, end);
						break;
						}
					// Zigzag of 2-unit strokes on a 4-unit period, with upstrokes starting 2 after
					// each downstroke. From X 0 to 10, downstrokes start at 0, 4 and 8 and
					// upstrokes at 2 and 6.
					for (X = start.X; X <= end.X -2; X+=4){
						g.DrawLine(pen, new System.Windows.Point(X, start.Y), new System.Windows.Point(X+2, start.Y+2));
					}
					for (X = start.X+2; X <= end.X -2; X+=4){
						g.DrawLine(pen, new System.Windows.Point(X, start.Y+2), new System.Windows.Point(X+2, start.Y));
					}
					break;
				case UnderlineStyle.Wavy2: //slightly narrower than normal wavy.
					if (end.X - start.X <= 4){
						g.DrawLine(pen, start, end);
						break;
						}
					// Period 6 with 2-unit downstrokes and 3-unit upstrokes, so short gaps open
					// between the peaks.
					for (X = start.X; X <= end.X -3; X+=6){
						g.DrawLine(pen, new System.Windows.Point(X, start.Y), new System.Windows.Point(X+2, start.Y+2));
					}
					for (X = start.X+3; X <= end.X -3; X+=6){
						g.DrawLine(pen, new System.Windows.Point(X, start.Y+2), new System.Windows.Point(X+3, start.Y));
					}
					break;
				case UnderlineStyle.Wavy3: //slightly wider than normal wavy.
					if (end.X - start.X <= 4){
						g.DrawLine(pen, start, end);
						break;
						}
					for (X = start.X; X <= end.X -3; X+=6){
						g.DrawLine(pen, new System.Windows.Point(X, start.Y), new System.Windows.Point(X+3, start.Y+2));
					}
					for (X = start.X+3; X <= end.X -3; X+=6){
						g.DrawLine(pen, new System.Windows.Point(X, start.Y+2), new System.Windows.Point(X+3, start.Y));
					}
					break;
				case UnderlineStyle.ThinWavy: //like normal wavy but slightly higher up from font, so doesnt strike bottom loops off lowercase letters such as 'p'.
					if (end.X - start.X <= 4){
						g.DrawLine(pen, start, end);
						break;
						}
					// The same 4-unit zigzag, but only 1 unit high and sitting just above start.Y.
					for (X = start.X; X <= end.X -2; X+=4){
						g.DrawLine(pen, new System.Windows.Point(X, start.Y-1), new System.Windows.Point(X+2, start.Y));
					}
					for (X = start.X+2; X <= end.X -2; X+=4){
						g.DrawLine(pen, new System.Windows.Point(X, start.Y), new System.Windows.Point(X+2, start.Y-1));
					}
					break;
				case UnderlineStyle.Bar:
					g.DrawLine(pen, start, end);
					g.DrawLine(pen, new System.Windows.Point(start.X-1, start.Y+1), new System.Windows.Point(start.X-1, start.Y-4)); // -1 to move left of begin
					g.DrawLine(pen, new System.Windows.Point(end.X+1, end.Y+1), new System.Windows.Point(end.X+1, end.Y-4));		// +1 to move to the right of end
					break;
				case UnderlineStyle.ThinBar:
					g.DrawLine(pen, new System.Windows.Point(start.X, start.Y-1), new System.Windows.Point(end.X, end.Y-1));
					g.DrawLine(pen, new System.Windows.Point(start.X, start.Y), new System.Windows.Point(start.X, start.Y-2));
					g.DrawLine(pen, new System.Windows.Point(end.X, end.Y), new System.Windows.Point(end.X, end.Y-2));
					break;
				default:
					g.DrawLine(pen, start, end);
					break;
			}
		}
	}
}
