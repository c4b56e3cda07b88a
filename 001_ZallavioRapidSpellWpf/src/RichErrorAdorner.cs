/*
 * Draws an error underline under a character range in a RichTextBox. Integer offsets become
 * TextPointers through the WpfRichTextBoxAdapter, both when constructed and in
 * UpdateUnderlinePosition. OnRender reads the character rectangles for the two pointers and reuses
 * cached rectangles when nothing has moved. When the start and end bottoms differ, it draws two
 * segments split at the visual line break that FindEndOfVisualLinePointers locates.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace Zallavio.RapidSpell.Wpf
{
	[ToolboxItem(false)]
    public class RichErrorAdorner : ErrorAdornerBase
    {
        protected RichTextBox tb;
        protected TextPointer startP;
        protected TextPointer endP;
        
        //drawn rect cache
        Rect cachedStart;
        Rect cachedEnd;
        TextPointer cachedStartP;
        TextPointer cachedEndP;

        public RichErrorAdorner( RichTextBox adornedElement,int start, int end, IAYTTextBox iayt, UnderlineStyle u, System.Windows.Media.Color c ) : base( adornedElement, u, c )
        {
            // iayt must be a WpfRichTextBoxAdapter, because the as-cast yields null for any other
            // type; the returned array holds the start pointer at index 0 and the end pointer at
            // index 1.
            TextPointer[] tp = ( iayt as WpfRichTextBoxAdapter ).GetPointerAtIndex( start, end );
            startP = tp[ 0 ];
            endP = tp[ 1 ];
            this.iayt = iayt;
            this.start = start;
            this.end = end;
            this.tb = adornedElement;
        }

        public override void UpdateUnderlinePosition( int start, int end )
        {
            // The pointers are re-resolved before the base update so the next render draws the new
            // range rather than the old one.
            TextPointer[] tp = ( iayt as WpfRichTextBoxAdapter ).GetPointerAtIndex( start, end );
            startP = tp[ 0 ];
            endP = tp[ 1 ];
            base.UpdateUnderlinePosition( start, end );
        }

        protected override void OnRender( DrawingContext drawingContext )
        {
            // GetCharacterRect needs a valid layout, so this check comes before the active test
            // and hands control to OnRenderImpossible.
            if ( !startP.HasValidLayout || !endP.HasValidLayout )
            {
                OnRenderImpossible();
                return;
            }

                if ( !active )
                    return;

                Rect r0 = startP.GetCharacterRect( LogicalDirection.Forward );
                Rect r1 = new Rect( 0, 0, 0, 0 );

                // A cache hit needs the same pointers and an unmoved start rectangle; a reflow
                // that shifts the start forces a fresh end rectangle lookup.
                if ( cachedStartP != null && startP.CompareTo( cachedStartP ) == 0 &&
                     endP.CompareTo( cachedEndP ) == 0 &&
                     r0.X == cachedStart.X && r0.Y == cachedStart.Y )
                {
                    r0 = cachedStart;
                    r1 = cachedEnd;
                }
                else
                {
                    r1 = endP.GetCharacterRect( LogicalDirection.Forward );

                    cachedStartP = startP;
                    cachedEndP = endP;
                    cachedStart = r0;
                    cachedEnd = r1;
                }


                //if end y != start y, then it means the text must be wrapping, so set end to end of visual line
                if ( !RoughlyTheSame( r1.Bottom, r0.Bottom ) )
                {
                    // Only one break is handled: the first segment runs from the start to the last
                    // position on its line, and the second from the next line's first position to
                    // the end.
                    TextPointer[] tp = FindEndOfVisualLinePointers( startP );
                    // On null nothing is drawn and numberOfFailedRenderAttempts is left unchanged.
                    if ( tp == null )
                        return;
                    ConnectAndPaint( drawingContext,
                              r0,
                              tp[ 0 ].GetCharacterRect( LogicalDirection.Forward ) );
                    ConnectAndPaint( drawingContext,
                              tp[ 1 ].GetCharacterRect( LogicalDirection.Forward ),
                              r1 );
                }
                else
                    ConnectAndPaint( drawingContext,
                              r0,
                              r1 );

                //if we were able to render correctly, then we next time we fail, we should do a full re-render
                numberOfFailedRenderAttempts = 0;
        }

        /// <summary>
        /// Returns the last insertion position whose top matches start's line and the first one
        /// below it, or null if none differs.
        /// </summary>
        private static TextPointer[] FindEndOfVisualLinePointers( TextPointer start )
        {
            TextPointer startOfLine = start;
            TextPointer endOfLine = start;
            double startLineTopPos =
                start.GetCharacterRect( LogicalDirection.Forward ).Top;

            while( ( endOfLine = endOfLine.GetNextInsertionPosition( LogicalDirection.Forward ) ) != null )
            {
                // Tops are compared exactly here, unlike the rough bottom comparison in OnRender.
                if ( endOfLine.GetCharacterRect( LogicalDirection.Forward ).Top != startLineTopPos )
                    return ( new TextPointer[] { startOfLine, endOfLine } );
                else
                    startOfLine = endOfLine;
            }
            return null;  //let the calling function do something about this being null
        }
    }
}
