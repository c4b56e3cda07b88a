/*
 * Wraps a WPF RichTextBox so the spell checker can treat it as a plain-text box. It re-raises the
 * box's focus, key, mouse, context-menu and text-change events with the adapter as sender. It also
 * translates between plain-text offsets and the FlowDocument's symbol offsets. Two strings are
 * built by walking the document's context positions: the plain text, where paragraph, line-break
 * and list-item ends become newlines, and a symbol text with one character per symbol offset,
 * using a marker character for element edges and other non-text positions. Selection, caret,
 * hit-testing and positioning members pass offsets through these conversions, while underline
 * repainting goes through the utility adapter returned by GetTBU.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text;
using System.ComponentModel;
using Zallavio.RapidSpell;

namespace Zallavio.RapidSpell.Wpf
{
	/// <summary>
	/// Adapter for <see cref="RichTextBox"/> controls.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This provides a wrapper around the standard WPF <b>RichTextBox</b> to make
	/// it work automatically with RapidSpell.
	/// </para>
	/// </remarks>
	[Serializable]
    public class WpfRichTextBoxAdapter : WpfBaseAdapter, ISpellCheckableTextComponent, IAYTTextBox
	{

        public event System.Windows.RoutedEventHandler LostFocus;
        public event System.Windows.RoutedEventHandler GotFocus;

        /// <summary>
        /// Created lazily for the wrapped box on the first get. Select adds this same instance to
        /// the adorner layer, and Dispose unregisters it.
        /// </summary>
        public SelectionAdorner SelectionAdorner
        {
            get{
                if (myAdorner == null) myAdorner = new SelectionAdorner(txc);
                return myAdorner;
            }
            set {myAdorner = value;}
        }

        public event System.EventHandler Disposed;

        public event ContextMenuEventHandler ContextMenuOpening;

        // required for an IAYTTextBox implementor:
        public bool ReadOnly 
        {
            get{
                return txc.IsReadOnly;
            }
        }
        public bool Enabled
        {
            get {
                return txc.IsEnabled;
                        }
        }
        /// <summary>
        /// Two adapters are equal when they wrap the same RichTextBox; GetHashCode hashes that box
        /// too.
        /// </summary>
        public override bool Equals(object obj)
        {
            WpfRichTextBoxAdapter cta = obj as WpfRichTextBoxAdapter;
            if (cta == null) return false;
            return (this.txc == cta.txc);
        }

        public override int GetHashCode()
        {
            return txc == null ? 0 : txc.GetHashCode();
        }

		RichTextBox txc;

        delegate ContextMenu cmMethod();
        delegate void cmMethod2(ContextMenu value2);

        AdornerLayer myAdornerLayer;
        SelectionAdorner myAdorner;

        /// <summary>
        /// create an error adorner for the wrapped WPF RichTextBox
        /// </summary>
        public override ErrorAdornerBase CreateErrorAdorner(int start, int end, UnderlineStyle u, System.Windows.Media.Color c)
        {
            return new RichErrorAdorner(this.txc, start, end, this, u, c);
        }
        
        /// <summary>
		/// 	Class constructor which takes as arguments the <see cref="RichTextBox"/> to wrap, and the
		/// 	<see cref="System.Boolean"/> which tells whether to create the adapter's
		/// 	Cut/Copy/Paste context menu replacement.
		/// </summary>
        public WpfRichTextBoxAdapter(RichTextBox textBox, bool createCutCopyPasteReplacement)
        {
            // symbol is the one-character string form of symbolChar, which SymbolText appends for
            // non-text positions. symbolChar is a field initializer, so it is already set when
            // this line runs.
            symbol = symbolChar + "";
            this.txc = textBox;
            this.theWrappedTextBox = textBox;//not i.e. SpellCheckDocument, since spellcheckdocument wraps around this
            // Builds the plain-text register from the box's current content before any handlers
            // are attached.
            InitPlainTextRegister();
            // Each handler below re-raises the box's event with the adapter as sender. Dispose
            // detaches the same set.
            this.txc.ContextMenuOpening += new ContextMenuEventHandler(txc_ContextMenuOpening);
            this.txc.TextChanged += new TextChangedEventHandler(txc_TextChanged);
            this.txc.KeyDown += new KeyEventHandler(OnKeyDown);
            this.txc.KeyUp += new KeyEventHandler(OnKeyUp);

            this.txc.PreviewMouseDown += new MouseButtonEventHandler(OnMouseDown);
            this.txc.PreviewMouseUp += new MouseButtonEventHandler(OnMouseUp);
            this.txc.GotFocus += new RoutedEventHandler(txc_GotFocus);
            this.txc.LostFocus += new RoutedEventHandler(txc_LostFocus);
                // The cut/copy/paste menu is only stored in ContextMenuDefault. It is not assigned
                // to the box's ContextMenu here, so ContextMenuDefault stays null when the flag is
                // false.
                if (createCutCopyPasteReplacement)
                {
                    CutCopyPasteContextMenuMaker ccpm = new CutCopyPasteContextMenuMaker(txc, true);
                    defaultContextMenu = ccpm.GetMenu();
                }
        }   

        void txc_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (GotFocus != null) GotFocus(this, e);
        }

        void txc_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (LostFocus != null) LostFocus(this, e);
        }

        void txc_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (ContextMenuOpening != null) ContextMenuOpening(this, e);
        }

        void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null) KeyDown(this, e);
        }

        void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (KeyUp != null) KeyUp(this, e);
        }

        void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (MouseDown != null)
            {
                MouseDown(this, e);
            }
         }

        void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (MouseUp != null)
            {
                MouseUp(this, e);
            }
        }

        void txc_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Changes made while the current utility adapter has ignoreTextChange set are
            // swallowed and not forwarded. GetTBU may create a fresh utility adapter on this call.
            if (!this.GetTBU().ignoreTextChange)
                if (TextChanged != null) TextChanged(this, new EventArgs());
        }

        /// <summary>
        /// Detaching with new delegate instances works because delegates compare equal by target
        /// and method. The adorner is then unregistered and Disposed is raised, but the box
        /// reference itself is kept.
        /// </summary>
        public void Dispose()
        {
            if (txc != null)
            {
                this.txc.ContextMenuOpening -= new ContextMenuEventHandler(txc_ContextMenuOpening);
                this.txc.TextChanged -= new TextChangedEventHandler(txc_TextChanged);
                this.txc.KeyDown -= new KeyEventHandler(OnKeyDown);
                this.txc.KeyUp -= new KeyEventHandler(OnKeyUp);
                this.txc.PreviewMouseDown -= new MouseButtonEventHandler(OnMouseDown);
                this.txc.PreviewMouseUp -= new MouseButtonEventHandler(OnMouseUp);
                this.txc.GotFocus -= new RoutedEventHandler(txc_GotFocus);
                this.txc.LostFocus -= new RoutedEventHandler(txc_LostFocus);
            }
            if (myAdorner != null) myAdorner.Unregister();
            if (Disposed != null) Disposed(this, new EventArgs());
        }

        /// <summary>
        /// Always reports false, and assignments are ignored.
        /// </summary>
        public bool HideSelection { get { return false; } set { } } //not available in wpf

        /// <summary>
        /// Gets or sets the plain text of the wrapped <b>System.Windows.Controls.RichTextBox</b>.
        /// </summary>
        public string Text
        {
            get
            {
                // Rebuilds the register only while plainTextReady is false.
                InitPlainTextRegister();
                return plainTextRegister.ToString();
            }
            // Replaces everything between the document's ContentStart and ContentEnd with the
            // given string.
            set
            {
                //Clear doc, then insert text
                TextRange range = new TextRange(txc.Document.ContentStart, txc.Document.ContentEnd);
                range.Text = value;
            }
        }
        /// <summary>
        /// Holds the plain-text translation built by InitPlainTextRegister. It is cleared and
        /// refilled on each rebuild.
        /// </summary>
        StringBuilder plainTextRegister = new StringBuilder();

        char symbolChar = '✏';
        bool plainTextReady = false;
        /// <summary>
        /// Walks every context position from ContentStart to ContentEnd. Text positions append
        /// their run, and empty positions that close a Paragraph, LineBreak or ListItem append a
        /// newline. Example: two paragraphs holding "ab" and "c" yield "ab\nc\n", which the final
        /// step trims to "ab\nc".
        /// </summary>
        private void InitPlainTextRegister()
        {
            if (!plainTextReady)
            {
                //Create plain text translation
                TextPointer navigator = txc.Document.ContentStart;
                plainTextRegister.Length = 0;


                while (navigator.CompareTo(txc.Document.ContentEnd) < 0)
                {
                    // GetTextInRun returns the whole run from this position, and the next context
                    // position then jumps past that run, so each character is appended once.
                    string s = navigator.GetTextInRun(LogicalDirection.Forward);
                    if (s.Length > 0)
                    {
                        plainTextRegister.Append(s);
                    }
                    else
                        if(isLineBreaker(navigator.Parent, navigator))
                            plainTextRegister.Append("\n");
                    navigator = navigator.GetNextContextPosition(LogicalDirection.Forward);
                }
                // Drops a single trailing newline, normally the one produced by the last block's
                // end.
                if (plainTextRegister.Length > 0 && plainTextRegister[plainTextRegister.Length - 1] == '\n') plainTextRegister.Remove(plainTextRegister.Length - 1, 1);
            }
        }

        /// <summary>
        /// True only when the navigator sits exactly at the content end of its parent, and that
        /// parent is a Paragraph, LineBreak or ListItem.
        /// </summary>
        private bool isLineBreaker(DependencyObject parent, TextPointer navigator)
        {
            return (
                (parent is Paragraph && (parent as Paragraph).ContentEnd.CompareTo(navigator) == 0)
                || (parent is LineBreak && (parent as LineBreak).ContentEnd.CompareTo(navigator) == 0)
                || (parent is ListItem && (parent as ListItem).ContentEnd.CompareTo(navigator) == 0)
               );
        }

        string symbol;
        /// <summary>
        /// Yields one character per symbol offset: run text as is, "\n" at line-breaker positions,
        /// and the marker for every other non-text position. Example: one Paragraph holding one Run
        /// "ab" gives marker, marker, "ab", marker, "\n", covering symbol offsets 0 to 5.
        /// </summary>
        private string SymbolText
        {
            get
            {
                StringBuilder symbolText = new StringBuilder();
                for (TextPointer nav = txc.Document.ContentStart; nav.CompareTo(txc.Document.ContentEnd) < 0; nav = nav.GetNextContextPosition(LogicalDirection.Forward))
                {
                    string runText = nav.GetTextInRun(LogicalDirection.Forward);
                    if (isLineBreaker(nav.Parent, nav)) runText = "\n";
                    if(runText.Length==0){
                        runText = symbol;
                    }
                    symbolText.Append(runText);
                }
                return symbolText.ToString();
            }
        }


        /// <summary>
        /// Counts the characters among the first symbolOffset entries of SymbolText that are not
        /// the marker. With the one-paragraph "ab" example, symbol offset 3 (between a and b)
        /// covers marker, marker, "a" and gives plain offset 1. The offset must not exceed
        /// SymbolText's length.
        /// </summary>
        private int ConvertSymbolOffsetToPlain(int symbolOffset)
        {
            string symbolText = SymbolText;
            int debugSymbolOffset = 0;
            for (int i = 0; i < symbolOffset; i++)
            {
                if (symbolText[i] != symbolChar) debugSymbolOffset++;
            }
            return debugSymbolOffset;
            
        }

        /// <summary>
        /// Advances through SymbolText until plainOffset+1 non-marker characters have been passed,
        /// then returns the index of the last one. With the "ab" example, plain 0 gives symbol 2
        /// and plain 1 gives symbol 3. An offset past the end stops at the last index.
        /// </summary>
        private int ConvertPlainOffsetToSymbol(int plainOffset)
        {
            string symbolText = SymbolText;
            string plainText = Text;
            int debugPlainOffset = 0;
            int countNewLines = 0;
            int i = 0;
            for (; debugPlainOffset <= plainOffset && i<symbolText.Length; i++) //debugs through string until passed plaintext index
            {
                if (symbolText[i] != symbolChar)
                {
                    if (symbolText[i] == '\n') countNewLines++;
                    debugPlainOffset++;
                }
                else countNewLines++;
            }
            return i-1;
        }
		
		public int SelectionStart
		{
            get
            {
                // Falls back to the caret when the selection or its start is null.
                if (txc.Selection != null && txc.Selection.Start != null) return ConvertSymbolOffsetToPlain(txc.Document.ContentStart.GetOffsetToPosition(txc.Selection.Start));
                else return ConvertSymbolOffsetToPlain(txc.Document.ContentStart.GetOffsetToPosition(txc.CaretPosition));
            }
			set
			{
                // Delegates to CaretPosition, which converts the plain offset to a symbol
                // position.
                this.CaretPosition = value;
			}
		}


        public int SelectionEnd
        {
            get
            {
                // Uses the selection end converted to plain text. SelectionLength is this value
                // minus SelectionStart.
                return ConvertSymbolOffsetToPlain(txc.Document.ContentStart.GetOffsetToPosition(txc.Selection.End));
            }
        }

		public int SelectionLength
		{
			get
			{
                return this.SelectionEnd - this.SelectionStart;
			}
			set
			{
                // Selects value plain characters starting at the current SelectionStart.
                this.Select(SelectionStart, SelectionStart + value);
			}
		}

        ContextMenu defaultContextMenu = null;
		public ContextMenu ContextMenuDefault
		{
			get
			{
				return defaultContextMenu;
			}
			set
			{
				defaultContextMenu = value;
			}
		}
		
		public ContextMenu ContextMenu
		{
			get
			{
				return txc.ContextMenu;
			}
			set
			{
                txc.ContextMenu = value;
			}
		}
        
        /// <summary>
        /// Returns the pointers to the ranges between ind1 and ind2 in plain text.
        /// </summary>
        public TextPointer[] GetPointerAtIndex(int ind1, int ind2)
        {
            TextPointer pos1 = txc.Document.ContentStart;
            TextPointer pos2 = txc.Document.ContentStart;
            int ind1s = ConvertPlainOffsetToSymbol(ind1);
            int ind2s = ConvertPlainOffsetToSymbol(ind2);
            pos1 = txc.Document.ContentStart.GetPositionAtOffset(ind1s);
            pos2 = txc.Document.ContentStart.GetPositionAtOffset(ind2s);
            return new TextPointer[] { pos1, pos2 };
        }

        
        /// <summary>
        /// Counts insertion positions stepped over from the first insertion position until reaching
        /// targ or the end of the document. This counts insertion positions, not plain-text
        /// characters.
        /// </summary>
        private int GetIndexOfPointer(TextPointer targ)
        {
            TextPointer nav = txc.Document.ContentStart;
            if(!nav.IsAtInsertionPosition) nav = nav.GetInsertionPosition(LogicalDirection.Forward);
            int toReturn = 0;
            while (nav.CompareTo(targ) < 0 && (nav = nav.GetNextInsertionPosition(LogicalDirection.Forward)) != null)
            {
                toReturn++;
            }
            return toReturn;
        }


        /// <summary>
        /// from and to are plain-text offsets. The selection adorner is added to the adorner layer
        /// once, on the first call that finds it. GetAdornerLayer returns null when the control
        /// has no adorner layer above it.
        /// </summary>
        public void Select(int from, int to)
        {
            if (myAdornerLayer == null)
            {
                myAdornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(txc);
                if (myAdornerLayer != null) myAdornerLayer.Add(this.SelectionAdorner);
            }

            TextPointer textPointerFrom = txc.Document.ContentStart.GetPositionAtOffset(from);
            TextPointer textPointerTo = txc.Document.ContentStart.GetPositionAtOffset(to);
            
            // Both ends are converted from plain to symbol offsets. The end pointer is moved back
            // to the nearest insertion position before being passed to Selection.Select.
            txc.Selection.Select(txc.Document.ContentStart.GetPositionAtOffset(ConvertPlainOffsetToSymbol(from)), txc.Document.ContentStart.GetPositionAtOffset(ConvertPlainOffsetToSymbol(to)).GetInsertionPosition(LogicalDirection.Backward));
            // The adorner draws only for a non-empty range. from equal to or beyond to deactivates
            // it.
            this.SelectionAdorner.active = to - from > 0;
            if (myAdornerLayer != null) myAdornerLayer.Update();
            
        }
  

        public int CaretPosition
        {
            get
            {
                // Converts the caret's symbol offset from ContentStart to a plain offset. The
                // setter does the reverse through ConvertPlainOffsetToSymbol.
                return ConvertSymbolOffsetToPlain(txc.Document.ContentStart.GetOffsetToPosition(txc.CaretPosition));                
            }
            set
            {
                txc.CaretPosition = txc.Document.ContentStart.GetPositionAtOffset(ConvertPlainOffsetToSymbol(value));
            }
        }
        
        

		public string SelectedText
		{
			get
			{
                // Read and written directly through the box's selection, with no offset
                // conversion.
                return txc.Selection.Text;
			}
			set
			{
				txc.Selection.Text = value;
			}
		}
		
		public void ScrollToCaret()	
		{
			// The character rect is relative to the box, so adding the current scroll offsets
			// gives a position within the document.
			Rect caretRect = txc.Selection.Start.GetCharacterRect(LogicalDirection.Forward);
			double cursorDocumentPosTop = caretRect.Top + txc.VerticalOffset;
			double cursorDocumentPosLeft = caretRect.Left + txc.HorizontalOffset;

			// Scroll so the characters are vertically centered in the RichTextBox
			txc.ScrollToVerticalOffset(cursorDocumentPosTop - txc.ActualHeight / 2);
			txc.ScrollToHorizontalOffset(cursorDocumentPosLeft - txc.ActualWidth / 2);
		}
		
		
		public int GetBaselineOffsetAtCharIndex(int index)
		{
			// Always returns 0 regardless of index.
			return 0;
		}
		
		public int GetCharIndexFromPos(System.Windows.Point pos)
		{
            // snapToText true returns the nearest text position rather than null for points
            // between characters. A null result maps to -1.
            TextPointer textPointer = txc.GetPositionFromPoint(pos,true);
            
            if (textPointer != null)
                return ConvertSymbolOffsetToPlain(txc.Document.ContentStart.GetOffsetToPosition(textPointer));
            
            else return -1;
		}
		
		public Point GetPosFromCharIndex(int index)
		{
            int index2 = ConvertPlainOffsetToSymbol(index);
            // Returns the bottom-left corner of the forward character rect at the converted symbol
            // position. GetPosFromCharIndex2 returns the whole rect.
            return txc.Document.ContentStart.GetPositionAtOffset(index2).GetCharacterRect(LogicalDirection.Forward).BottomLeft;
		}

        public Rect GetPosFromCharIndex2(int index)
        {
            int index2 = ConvertPlainOffsetToSymbol(index);
            return txc.Document.ContentStart.GetPositionAtOffset(index2).GetCharacterRect(LogicalDirection.Forward);
        }

        public  WpfTextBoxBaseUtilityAdapter GetTBU()
        {
            // Replaces the cached utility adapter when none exists or the current one reports
            // IsFinished, so callers always get a live one.
            if (tbu == null || tbu.IsFinished) tbu = new WpfTextBoxBaseUtilityAdapter(this);
            return tbu;
        }

        WpfTextBoxBaseUtilityAdapter tbu = null;


     

        

        
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int Width
        {
            get
            {
                // The rendered width in double is truncated to int. It is set even when Width is not.
                return (int)txc.ActualWidth;
            }
            set
            {
                txc.Width = (double)value;
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    	public int Height
		{
			get
			{
                return (int)txc.ActualHeight;
			}
			set
			{
                txc.Height = (double)value;
			}
		}

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        public event MouseButtonEventHandler MouseDown;
        public event MouseButtonEventHandler MouseUp;
        
        

       
        public  void Refresh()
        {
            // Repaints the underlines through the current utility adapter.
            this.GetTBU().RepaintUnderlines();
		}

       

        public event EventHandler TextChanged;

        #region IAYTTextBox Members


        public int TextLength
        {
            get
            {
                // Rebuilds the plain text through Text on each read, so newlines count as one
                // character each.
                return Text.Length;
            }
        }

        #endregion


        #region WpfBaseAdapter Members

        public RichTextBox TextControl
        {
            get
            {
                // Exposes the wrapped box itself, the same instance compared by Equals.
                return txc;
            }
        }

        #endregion
    }
}
