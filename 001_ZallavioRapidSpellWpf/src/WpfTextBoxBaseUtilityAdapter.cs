using System;
using System.Windows.Input;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using Color = System.Windows.Media.Color;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;

namespace Zallavio.RapidSpell.Wpf
{
    
    /// <summary>
    /// Keeps misspelling underlines aligned with a WPF text box as its text changes. Each Underline
    /// pairs a character range with an ErrorAdornerBase drawn on the box's adorner layer.
    /// </summary>
    public class WpfTextBoxBaseUtilityAdapter
    {

        protected System.Windows.Documents.AdornerLayer myAdornerLayer;
        /// <summary>
        /// Adorners created before the box is loaded have no adorner layer to go on, so they are
        /// held here and added in TextControl_Loaded.
        /// </summary>
        protected List<Adorner> adornersToAddOnLoad = new List<Adorner>();

        protected System.Windows.Controls.Primitives.TextBoxBase textBox;
        protected ErrorAdornerBase adorner;
        protected WpfBaseAdapter textAdapter;
        protected IAYTTextBox textAdapterIAYT;
        /// <summary>
        /// Set when an adorner reports it could not render; the next LayoutUpdated clears it and
        /// forces a repaint.
        /// </summary>
        protected bool adornersUnRenderable = false; //used to determine if repaint is necessary. Adorners aren't always rendered on the first Load, or if a tree is re-loaded

        //input handling utility variables
        protected string currentText, oldText;

        //Realtime parsing (Spell as you type) Utility variables
        private bool debugMessages = false;

        /// <summary>
        /// Holds {start, end} of the last edit as returned by IdentifyChange, in current-text
        /// coordinates.
        /// </summary>
        private int[] changeIndices = new int[2];


        //underlining utility variables
        protected Boolean doUpdatesMovedUnderlines = false;
        /// <summary>
        /// Kept sorted by Start and then End (see UnderlineComparer), because FindUnderLineAt
        /// relies on BinarySearch and Underline inserts at the index it returns.
        /// </summary>
        protected ArrayList underlines = new ArrayList();

        /// <summary>
        /// Character index of the last right click, or -1 when that click did not land on a visible
        /// underline.
        /// </summary>
        protected int lastRightClickChar = -1;
        /// <summary>
        /// Raised while Underline runs so that the TextChanged relay stays silent during
        /// underlining.
        /// </summary>
        internal bool ignoreTextChange = false;

        public event System.Windows.Input.KeyEventHandler KeyUp;
        public event System.Windows.Input.KeyEventHandler KeyDown;

        private void rea_RenderImpossible(object sender, EventArgs e)
        {
            adornersUnRenderable = true;
        }

        protected void RegisterAdorner(ErrorAdornerBase rea)
        {
            rea.RenderImpossible += rea_RenderImpossible;
        }

        /// <summary>
        /// Repaints only after a render failure was flagged, so ordinary layout passes cost nothing
        /// here.
        /// </summary>
        void t_LayoutUpdated(object sender, EventArgs e)
        {
            if (adornersUnRenderable)
            {
                adornersUnRenderable = false;
                RepaintUnderlines();
            }
        }

        /// <summary>
        /// Fetches the adorner layer once and flushes the queued adorners into it. The null check
        /// makes a second Loaded, for example after the tree is re-attached, a no-op.
        /// </summary>
        private void TextControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {

            #region TextboxSetup
            //for the TextBox
            if (myAdornerLayer == null)
            {
                // GetAdornerLayer returns null when the box has no decorator above it. The queued
                // adorners then stay queued for a later Loaded.
                myAdornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(textBox);

                if (myAdornerLayer != null)
                {
                    foreach (Adorner a in adornersToAddOnLoad)
                        myAdornerLayer.Add(a);

                    adornersToAddOnLoad.Clear();
                }
            }
            #endregion
        }


        private void TextControl_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            OnKeyUp(e);
        }
        private void TextControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        /// <summary>
        /// Maps the click point to a character index and keeps it only when it falls inside a
        /// visible underline. Ends are inclusive, so a click just after a word still counts.
        /// </summary>
        protected void ProcessRightMouseUp(MouseEventArgs e)
        {
            lastRightClickChar = textAdapterIAYT.GetCharIndexFromPos(e.GetPosition(textBox));
            if (!isPositionInUnderline(lastRightClickChar))
                lastRightClickChar = -1;
        }



        /// <summary>
        /// Compares the current text with the previous text and returns
        /// the start and end indices of the changed range.
        /// </summary>
        protected int[] IdentifyChange()
        {
            // Both ends stay -1 until a difference is found; the fallbacks below fill them in.
            int changeStart = -1, changeEnd = -1;
            //left to right pass, find first point of difference
            int length;
            bool CChangeLongerThanOC = false;

            if (currentText.Length > oldText.Length)
            {
                CChangeLongerThanOC = true;
                // Only the shorter length can be compared pairwise. The extra tail of the longer
                // string is the change itself.
                length = oldText.Length;
            }
            else
            {
                length = currentText.Length;
            }

            for (int i = 0; i < length && changeStart < 0; i++)
                if (currentText[i] != oldText[i])
                    changeStart = i;

            // No difference inside the common prefix means the edit is a pure append or truncation
            // at the end. Example: "cat" to "cats" gives changeStart 3.
            if (changeStart == -1)
                changeStart = (CChangeLongerThanOC) ? oldText.Length : currentText.Length;
            //right to left pass, find first point of difference

            for (int i = 1; i <= length && changeEnd < 0; i++)
                if (currentText[currentText.Length - i] != oldText[oldText.Length - i])
                    changeEnd = currentText.Length - i + 1; //this value plus one character should be 
            //repainted, to erase extra underline

            if (changeEnd < changeStart)
            {
                // most likely we are seeing a change in which the change goes
                // across the end of one string into the begining of the other.
                // to handle it, the partial string should be highlighted...
                changeEnd = changeStart;
            }

            // An empty old or new text makes the whole current text the changed range. Example: ""
            // to "abc" gives {0, 3}.
            if (length == 0)
            {
                changeStart = 0;
                changeEnd = currentText.Length;
            }

            return new int[2] { changeStart, changeEnd };
        }

        /// <summary>
        /// With bump set, the adorner is moved visually before the indices change. FindUnderLineAt
        /// passes false because the adorner position is updated separately.
        /// </summary>
        protected virtual void MoveUnderline(Underline u, int start, int end, bool bump)
        {
            if (bump) //sometimes dont want bump to occur
                u.Adorner.BumpUnderlineTo(start, end);
            u.Start = start;
            u.End = end;
        }

        /// <summary>
        /// Returns true if the given index is
        /// within any underline range known
        /// by the class.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool isPositionInUnderline(int index)
        {
            int uStart, uEnd;
            bool retval = false;
            Underline u;

            for (int i = 0; i < underlines.Count; i++)
            {
                u = (Underline)underlines[i];
                uStart = u.Start;
                uEnd = u.End;
                if (uStart <= index && uEnd >= index && u.Hidden == false)
                    retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Hides an underline without
        /// actually removing it
        /// </summary>
        /// <param name="startPosition">The string index where the underline begins</param>
        /// <param name="endPosition">The string index where the underline ends</param>
        public virtual void HideUnderline(int startPosition, int endPosition)
        {
            int insert;
            Underline u = FindUnderLineAt(startPosition, endPosition, out insert, false);
            if (u != null)
            {
                u.Adorner.active = false;
            }
        }
        /// <summary>
        /// Reverses the operation of hideUnderline
        /// If used to bring the underline back after 
        /// it should have already been hidden, it will
        /// always "unhide" the underline.
        /// </summary>
        /// <param name="startPosition">The string index where the underline begins</param>
        /// <param name="endPosition">The string index where the underline ends</param>
        public virtual void UnhideUnderline(int startPosition, int endPosition)
        {
            int insert;
            Underline u = FindUnderLineAt(startPosition, endPosition, out insert, false);
            if (u != null)
            {
                u.Adorner.active = true;
            }
        }



        #region Serialized-underline Methods

        /// <summary>
        /// All removal of underlines relating to changes in the text
        /// are done in this function. For clarity, all moving of
        /// underlines within is also placed some scope containing
        /// this code.
        /// </summary>
        ///<remarks>
        /// <para>
        /// The overall algorithm approach for optimal efficiency in this case 
        /// is to find any underlines which are in a position to change by a 
        /// determinable amount, and then do the change. The first change check
        /// is looking for underlines which are in a position to move because they follow a
        /// change. The next is looking for those which
        /// are in a position to stay as they are, because they precede the 
        /// change. Lastly the hastest isover-lapping. Only overlapping 
        /// requires if statements at the end, and thus boost
        /// performance on large texts.
        /// </para>
        /// </remarks>
        internal void DoUpdates(string newText)
        {
            doUpdatesMovedUnderlines = false;

            if (newText != null) currentText = newText;

            changeIndices = IdentifyChange();
            // Signed length delta. Positive for an insert, negative for a delete.
            int difference = currentText.Length - oldText.Length;
            oldText = currentText;

            Underline underline;


            // The i >= 0 guard and i-- after a removal keep the index on the element that moved
            // into the removed slot.
            for (int i = 0; i < underlines.Count && i >= 0; i++)
            {
                underline = ((Underline)underlines[i]);

                if (debugMessages) Console.WriteLine("DoUpdates: " + underline.OriginalBadWord.Word + " " + underline.Start);

                //unhide if changes touch
                if (changeIndices[0] == underline.Start || changeIndices[0] == underline.End ||
                    changeIndices[1] == underline.Start || changeIndices[1] == underline.End)
                    underline.Hidden = false;

                int start = underline.Start;
                int end = underline.End;

                //changed start
                if (changeIndices[0] <= underline.Start)
                {
                    if (underline.Start + difference < changeIndices[0])
                    {
                        start = changeIndices[0];
                    }
                    else
                    {
                        start = underline.Start + difference;
                    }
                }
                // The end shifts whenever it lies strictly after the edit start, even if the start
                // did not move, which stretches or shrinks an underline the edit lands inside.
                if (changeIndices[0] < underline.End)
                {
                    if (underline.End + difference < changeIndices[0])
                    {
                        end = changeIndices[0];
                    }
                    else
                    {
                        end = underline.End + difference;
                    }
                }

                //updates the current underline's indices and removes recalculated overlaping items
                if (start != underline.Start || end != underline.End)
                {
                    MoveUnderline(underline, start, end, true);
                    doUpdatesMovedUnderlines = true;
                }

                #region Check if current underline now overlaps the edit
                //Check if current underline now overlaps the edit
                int c_i0 = changeIndices[0];
                int c_i1 = changeIndices[1];
                // Re-read after MoveUnderline, so the overlap test uses the moved positions.
                int i_start = underline.Start;
                int i_end = underline.End;



                //if any of these conditions are true, then the change overlaps the current underline then
                if ((c_i0 >= i_start && c_i0 < i_end)
                     || (c_i1 > i_start && c_i1 <= i_end)
                     || ((c_i0 <= i_start && c_i1 >= i_end))
                     || (i_start == i_end))//length of 1 errors are removed here underline was removed
                {

                    //remove the offending underline and re-process that line of the spellcheck
                    RemoveUnderline(underline.Start, underline.End, underline.Style, Color.FromRgb(255, 0, 0));
                    if (debugMessages) Console.WriteLine("DoUpdates.Remove: " + underline.OriginalBadWord.Word + " " + underline.Start + " @" + underlines.Count);
                    i--; //some underline was removed
                }
                #endregion
            }

            OnFinishUpdates();
        }

        /// <summary>
        /// This method is called after the changes are completed by DoUpdates.
        /// </summary>
        protected virtual void OnFinishUpdates()
        {
            RepaintUnderlines();
        }

        /// <summary>
        /// Removes all underlines and their adorners.
        /// </summary>
        public virtual void RemoveAllUnderlines()
        {
            for (int i = 0; i < underlines.Count; i++)
            {
                RemoveAdorner(((Underline)underlines[i]).Adorner);
                underlines.RemoveAt(i);
                i--;
            }
        }

        /// <summary>
        /// Removes all underlines and detaches the event handlers.
        /// </summary>
        internal void Finish()
        {
            RemoveAllUnderlines();
            RemoveHandlers();
           
            isFinished = true;
        }



        /// <summary>
        /// Gets the Underlines list.
        /// </summary>
        /// <returns>ArrayList</returns>
        public ArrayList GetUnderlines()
        {
            return underlines;
        }



        #endregion

        private void Init()
        {
            //is there some current string of the text control, be it empty
            oldText = textAdapterIAYT.Text;
        }


        #region utility variables


        #region Serialized-underline Utility variables



        UnderlineComparer underlineComparer = new UnderlineComparer();

        /// <summary>
        /// Orders by Start ascending and then by End ascending. Returns 0 only when both are equal.
        /// </summary>
        private class UnderlineComparer : IComparer
        {

            public int Compare(object x, object y)
            {
                Underline a = x as Underline;
                Underline b = y as Underline;
                if (a.Start < b.Start)
                    return -1;
                else if (a.Start > b.Start)
                    return 1;
                else if (a.Start == b.Start && a.End == b.End)
                    return 0;
                else if (a.Start == b.Start && a.End < b.End)
                    return -1;
                else
                    return 1;

            }
        }

        #endregion


        #endregion

        /// <summary>
        /// Subscribes to the wrapped box and, when the box is already loaded, attaches the adorner
        /// layer at once. Init records the starting text so the first edit has something to compare
        /// against.
        /// </summary>
        public WpfTextBoxBaseUtilityAdapter(IAYTTextBox t)
        {
            textAdapterIAYT = t;
            textAdapter = t as WpfBaseAdapter;
            // Casts t to WpfBaseAdapter without a check: t must be a WpfBaseAdapter.
            t.TextChanged += t_TextChanged;
            t.MouseUp += t_MouseUp;
            textBox = (t as WpfBaseAdapter).WrappedTextBox;
            
            if (textBox.IsLoaded) 
                TextControl_Loaded(this, null);
            else
                textBox.Loaded += TextControl_Loaded;
            
            
            textBox.LayoutUpdated += t_LayoutUpdated;

            textBox.KeyUp += TextControl_KeyUp;
            // PreviewKeyDown is used so that KeyDown listeners see the key before the text box
            // handles it.
            textBox.PreviewKeyDown += TextControl_KeyDown;
            
            Init();
        }

        private void RemoveHandlers()
        {
            textAdapterIAYT.TextChanged -= t_TextChanged;
            textAdapterIAYT.MouseUp -= t_MouseUp;
            textBox.Loaded -= TextControl_Loaded;
            textBox.LayoutUpdated -= t_LayoutUpdated;
            textBox.KeyUp -= TextControl_KeyUp;
            textBox.PreviewKeyDown -= TextControl_KeyDown;
        }

        void t_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                ProcessRightMouseUp(e);
            }
        }
        public event EventHandler TextChanged;

        // Record a possible change to the text.  
        void t_TextChanged(object sender, EventArgs e)
        {
            currentText = textAdapterIAYT.Text;

            DoUpdates(null);

            // Fire the event so that people who might be listening know 
            // when a a change takes place.
            if (TextChanged != null && !ignoreTextChange) 
                TextChanged(this, EventArgs.Empty);
        }

        

        #region using tags

        private bool isFinished = false;

        public bool IsFinished
        {
            get
            {
                return isFinished;
            }
        }

        internal ArrayList Underlines
        {
            get
            {
                return underlines;
            }
            set
            {
                underlines = value;
            }
        }

        /// <summary>
        /// Underlines a given range with the required utilities
        /// </summary>
        /// <param name="start">Position of the string where underline begins</param>
        /// <param name="end">Position of the string where underline ends</param>
        /// <param name="u">Style of the underline</param>
        /// <param name="c">Color of the underline</param>
        public virtual void Underline(int start, int end, UnderlineStyle u, System.Windows.Media.Color c, BadWord originalBadWord)
        {
            ignoreTextChange = true;
            Underline ul;
            int insert;
            // With adjust set, a near match found by FindUnderLineAt is moved to start and end
            // here.
            if ((ul = FindUnderLineAt(start, end, out insert, true)) == null) //true = adjust for sorting purposes only
            {
                // The new adorner is also kept in the adorner field, overwriting the previous one.
                adorner = textAdapter.CreateErrorAdorner(start, end, u, c);
                RegisterAdorner(adorner);

                Underline underline = new Underline(start, end, u, c, originalBadWord, this.adorner);

                underlines.Insert(insert, underline);
                if (myAdornerLayer == null)
                    adornersToAddOnLoad.Add(adorner);
                else
                    myAdornerLayer.Add(adorner);

            }
            else //update existing underline
            {
                ul.OriginalBadWord = originalBadWord;
                ul.Adorner.UpdateUnderlinePosition(start, end);
            }
            ignoreTextChange = false;
        }


        /// <summary>
        /// Removes the underline at a partiulat place.
        /// </summary>
        /// <param name="start">Position of the string where underline begins</param>
        /// <param name="end">Position of the string where underline ends</param>
        public virtual void RemoveUnderline(int start, int end, UnderlineStyle u, System.Windows.Media.Color c)
        {
            Underline ul;
            int insert;//index location of underline
            if ((ul = FindUnderLineAt(start, end, out insert, false)) != null && insert >= 0)//the underline must already exist
            {
                underlines.RemoveAt(insert);
                RemoveAdorner(ul.Adorner);
            }
        }

        /// <summary>
        /// If the layer is not yet attached, the adorner is only dropped from the pending queue.
        /// Otherwise it is removed from the layer and unhooked.
        /// </summary>
        void RemoveAdorner(ErrorAdornerBase adorner)
        {
            
            if (adorner != null && myAdornerLayer != null)
            {
                myAdornerLayer.Remove(adorner);
                adorner.Unregister();
                adorner.RenderImpossible -= rea_RenderImpossible;
            }
            else if (myAdornerLayer == null)
                adornersToAddOnLoad.Remove(adorner);
        }

        internal int LastRightClickChar
        {
            get
            {
                return lastRightClickChar;
            }
        }

        /// <summary>
        /// Returns an exact match, or a neighbour within one slot of the insertion point that
        /// contains or is contained by the range. insert is the match index, or the sorted
        /// insertion index when nothing matches.
        /// </summary>
        internal Underline FindUnderLineAt(int start, int end, out int insert, bool adjust)
        {
            int index = underlines.BinarySearch(new Underline(start, end, UnderlineStyle.Single, System.Windows.Media.Colors.Red, null, null), underlineComparer);
            if (index < 0)
            {
                //looking for fist match, in case duplicate of same underlined word
                insert = ~index; 
                Underline u;
                for (int i = insert > 0 ? insert - 1 : 0; i < underlines.Count && i <= insert + 1; i++)
                {
                    u = (Underline)underlines[i];
                    if ((u.Start >= start && u.End <= end) || (u.Start <= start && u.End >= end))
                    {
                        if (adjust)
                        {
                            //may need to move underline to correct place
                            MoveUnderline(u, start, end, false); //No bump - need adorner to follow location
                        }
                        insert = i;
                        return u;
                    }
                }
                return null;
            }
            insert = index;
            return underlines[index] as Underline;
        }

        /// <summary>
        /// Removes all underlines marking a given word as a bad word.
        /// The AYT control keeps track of which underline is which word,
        /// so if the user changes a word then we need to remove the
        /// underline for that instance, but not all instances (another 
        /// instance may be underlined with a different underline
        /// if it was found on a different dictionary for example).
        /// </summary>
        /// <param name="word"></param>
        public void RemoveUnderlinesFor(string word)
        {
            Underline u = null;
            int count = underlines.Count;
            // count and i are both reduced after each removal so the loop neither skips nor
            // overruns. Every underline needs a non-null OriginalBadWord here.
            for (int i = 0; i < count; i++)
            {
                u = (Underline)underlines[i];
                if (u.OriginalBadWord.Word == word)
                {
                    RemoveUnderline(u.Start, u.End, u.Style, Color.FromRgb(255, 0, 0)); //hard coded col ok, not involved in remove underline code
                    count--;
                    i--;
                }
            }
            RepaintUnderlines();
        }



        #endregion

        #region Underlining methods

        protected void prePaint()
        {
        }

        public void FullPaint(bool refreshTextBox)
        {

        }

        protected void paint()
        {
        }

        /// <summary>
        /// Invalidates the whole adorner layer. Does nothing before load.
        /// </summary>
        internal virtual void RepaintUnderlines()
        {
            if (myAdornerLayer != null)
            {
                myAdornerLayer.Update();
            }
        }

        protected void OnKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            if (KeyUp != null)
                KeyUp(this, e);
        }

        protected void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(this, e);
        }

        #endregion

    }
}
