/*
 * Wraps a WPF TextBox so spell-check code can read and change its text, caret and selection, and
 * receive its events through one object. Once a box is attached, key, mouse, text, focus and
 * context-menu events from it are raised again with the adapter as sender. A selection adorner on
 * the box's adorner layer is created lazily and switched on whenever a non-empty selection is set
 * through the adapter. Handlers are detached when the box is replaced or set to null, on Dispose,
 * and from the finalizer through the box's dispatcher.
 */
using System;
using Zallavio.RapidSpell;
using Zallavio.RapidSpell.Wpf;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Threading;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Most members read or write the wrapped box directly, so they expect TextControl to be set
    /// first.
    /// </summary>
    public class WpfTextBoxAdapter : WpfBaseAdapter, ISpellCheckableTextComponent, IAYTTextBox
    {
        /// <summary>
        /// The wrapped box; null until one is passed to the constructor or TextControl.
        /// </summary>
        private TextBox txc;

        public event ContextMenuEventHandler ContextMenuOpening;
        #region ISpellCheckableTextComponent Members

        public int CaretPosition
        {
            get
            {
                return txc.CaretIndex;
            }
            set
            {
                txc.CaretIndex = value;
            }
        }

        #endregion
        #region Object overrides

        /// <summary>
        /// Two adapters are equal when they wrap the same TextBox instance, so two adapters built
        /// over one box count as one. Two adapters with no box are also equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            WpfTextBoxAdapter ad = obj as WpfTextBoxAdapter;
            if (ad == null)
                return false;
            return this.txc == ad.txc;
        }

        public override int GetHashCode()
        {
            // Hashes the wrapped TextBox, as Equals compares it, so an equal adapter finds the
            // same Hashtable entry.
            return txc == null ? 0 : txc.GetHashCode();
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Handlers come off first, so the box raises nothing further through this adapter.
        /// Disposed is raised last, after the adorner is unregistered.
        /// </summary>
        public void Dispose()
        {
            RemoveHandlers();

            if (myAdorner != null)
                myAdorner.Unregister();

            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds an adorner on the wrapped box that spans characters start to end, drawn in the
        /// given underline style and colour.
        /// </summary>
        public override ErrorAdornerBase CreateErrorAdorner(int start, int end, UnderlineStyle u, Color c)
        {
            return new ErrorAdorner(txc, start, end, this, u, c);
        }

        #endregion
        #region debug

        private bool debugMessages = false;

        public event RoutedEventHandler LostFocus;

        public event RoutedEventHandler GotFocus;

        #endregion
        SelectionAdorner myAdorner;
        AdornerLayer myAdornerLayer;
        /// <summary>
        /// Created on first read over the current box. setTextControl clears it so the next read
        /// builds one for the new box.
        /// </summary>
        public SelectionAdorner SelectionAdorner
        {
            get
            {
                if (myAdorner == null)
                    myAdorner = new SelectionAdorner(this.txc);
                return myAdorner;
            }
            set { myAdorner = value; }
        }

        /// <summary>
        /// The adorner layer is looked up until found. GetAdornerLayer returns null when the text
        /// box has no adorner decorator above it, for example before it is in the visual tree.
        /// </summary>
        void EnsureAdorner()
        {
            if (myAdornerLayer == null)
            {
                myAdornerLayer = AdornerLayer.GetAdornerLayer(this.txc);
                if (myAdornerLayer != null) myAdornerLayer.Add(this.SelectionAdorner);
            }
        }

        public int UnderlineYOffset
        {
            get
            {
                return underlineYOffset;
            }
            set
            {
                underlineYOffset = value;
            }
        }
        /// <summary>
        /// Defaults to one unit below the text.
        /// </summary>
        private int underlineYOffset = 1;

        #region ISpellCheckableNonNativeTextComponent Members

        public int SelectionLength
        {
            get
            {
                return txc.SelectionLength;
            }
            // Besides setting the length, this shows the selection highlight only for a length
            // above zero and then redraws the layer. If no adorner layer is found yet, the flag is
            // still set but nothing is drawn.
            set
            {   
                txc.SelectionLength = value;
                EnsureAdorner();
                SelectionAdorner.active = value > 0;
                if (myAdornerLayer != null) myAdornerLayer.Update();
            }
        }

        #endregion

        /// <summary>
        /// Takes an end index rather than a length and expects to be at least from. For example,
        /// Select(5, 9) selects 4 characters and turns the highlight on, while Select(5, 5) selects
        /// nothing and turns it off.
        /// </summary>
        public void Select(int from, int to)
        {
            EnsureAdorner();
            txc.Select(from, to - from);
            SelectionAdorner.active = (to-from) > 0;
            if (myAdornerLayer != null) myAdornerLayer.Update();
        }

        public bool ReadOnly
        {
            get { return txc.IsReadOnly; }
        }

        public bool Enabled
        {
            get { return txc.IsEnabled; }
        }

        /// <summary>
        /// Compares the wrapped boxes, as Equals does, but takes the adapter type directly.
        /// </summary>
        public bool IsManagingSameControl(WpfTextBoxAdapter ad)
        {
            return (ad.txc == this.txc);
        }

        #region Ctor / setup methods

        /// <summary>
        /// Holds the cut/copy/paste menu made by the constructor. It is kept apart from the box's
        /// own ContextMenu, which the ContextMenu property exposes.
        /// </summary>
        private ContextMenu defaultContextMenu = null;

        /// <summary>
        /// Cached utility adapter handed out by GetTBU.
        /// </summary>
        private WpfTextBoxBaseUtilityAdapter tbu = null;

        /// <summary>
        /// A null box is allowed here and can be attached later through TextControl.
        /// </summary>
        public WpfTextBoxAdapter(TextBox txc, bool createCutCopyPasteReplacement) 
        {
            if (txc != null)
                setTextControl(txc);

            if (createCutCopyPasteReplacement)
            {
                CutCopyPasteContextMenuMaker ccp = new CutCopyPasteContextMenuMaker(txc, true);
                defaultContextMenu = ccp.GetMenu();
            }

            
        }

        private void OnTBDisposed(object s, EventArgs e)
        {
            RemoveHandlers();
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegates compare equal by target and
        /// method. Removing one that was never added does nothing, so calling this twice, or before
        /// any box is set, is harmless.
        /// </summary>
        private void RemoveHandlers()
        {
            if (txc != null)
            {
                txc.TextChanged -= new TextChangedEventHandler(OnTextChanged);
                txc.KeyDown -= new KeyEventHandler(OnKeyDown);
                txc.KeyUp -= new KeyEventHandler(OnKeyUp);
                txc.PreviewMouseDown -= new MouseButtonEventHandler(OnMouseDown);
                txc.PreviewMouseUp -= new MouseButtonEventHandler(OnMouseUp);
                txc.ContextMenuOpening -= new ContextMenuEventHandler(txc_ContextMenuOpening); //also used for spelling suggestions in context menu
                txc.LostFocus -= new RoutedEventHandler(txc_LostFocus);
                txc.GotFocus -= new RoutedEventHandler(txc_GotFocus);
            }
        }

        private void setTextControl(TextBox txc)
        {
            // Handlers on the old box must be detached while this.txc still refers to it, before
            // it is replaced below.
            RemoveHandlers();
            // The selection adorner and its layer belong to the old box and are made again for the new one.
            if (myAdorner != null) { myAdorner.Unregister(); if (myAdornerLayer != null) myAdornerLayer.Remove(myAdorner); }
            myAdorner = null; myAdornerLayer = null;

            theWrappedTextBox = txc;

            this.txc = txc;
            txc.TextChanged += new TextChangedEventHandler(OnTextChanged);
            txc.KeyDown += new KeyEventHandler(OnKeyDown);
            txc.KeyUp += new KeyEventHandler(OnKeyUp);
            // The Preview (tunnelling) mouse events reach this adapter before the TextBox runs its
            // own mouse handling. Subscribers therefore also see clicks that the box marks as
            // handled.
            txc.PreviewMouseDown += new MouseButtonEventHandler(OnMouseDown);
            txc.PreviewMouseUp += new MouseButtonEventHandler(OnMouseUp);

            txc.ContextMenuOpening += new ContextMenuEventHandler(txc_ContextMenuOpening); //also used for spelling suggestions in context menu
            txc.LostFocus += new RoutedEventHandler(txc_LostFocus);
            txc.GotFocus += new RoutedEventHandler(txc_GotFocus);
        }

        void txc_GotFocus(object sender, RoutedEventArgs e)
        {
             if (GotFocus != null)
                GotFocus(this, e);
        }

        void txc_LostFocus(object sender, RoutedEventArgs e)
        {
            if (LostFocus != null)
                LostFocus(this, e);
        }

        /// <summary>
        /// Raised again with the adapter as sender. Listeners can still reach the box's event
        /// arguments, for example to build a suggestions menu.
        /// </summary>
        void txc_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            
            if (ContextMenuOpening != null)
                 ContextMenuOpening(this, e);
        }

        #endregion
        #region Getters / Setters

        /// <summary>
        /// True once a box has been attached.
        /// </summary>
        internal bool IsReady
        {
            get { return txc != null; }
        }

        [Description("The TextBox to be spell checked.")]
        [Category("Behavior")]
        public TextBox TextControl
        {
            get { return txc; }
            // Setting null detaches the handlers from the old text box before dropping it.
            set { if (value != null) setTextControl(value); else { RemoveHandlers(); txc = null; } }
        }

        /// <summary>
        /// Only checks that a box is set, throwing otherwise. It always reports false, and
        /// assigning a value has no effect.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HideSelection
        {
            get
            {
                if (txc == null)
                    throw new InvalidOperationException(
                        "TextControl property not set to (non-null) instance (set TextControl property before starting spell check).");
                return false;
            }
            set
            {
            }
        }

        public void ScrollToCaret()
        {
            Rect r = txc.GetRectFromCharacterIndex(txc.SelectionStart);
            double y = r.Top + txc.VerticalOffset;
            double x = r.Left + txc.HorizontalOffset;    
            txc.ScrollToVerticalOffset(y - txc.ActualHeight/2);
            txc.ScrollToHorizontalOffset(x-txc.ActualWidth/2);
        }

        #endregion

        #region ISpellCheckableTextComponent Members


        ~WpfTextBoxAdapter()
        {
            if (txc == null)
                return;

            // Runs on the text box's dispatcher because the finalizer runs on the finalizer
            // thread, and WPF event handlers must be detached on the thread that owns the control.
            // BeginInvoke posts the call without blocking the finalizer.
            txc.Dispatcher.BeginInvoke(new ThreadStart(
                () =>
                {
                    RemoveHandlers();
                }
            ));

        }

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

        #endregion

        #region Event Handlers
       
        /// <summary>
        /// Each forwarding handler below raises the adapter's own event with this adapter as
        /// sender, so subscribers hold the adapter rather than the TextBox.
        /// </summary>
        public void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (TextChanged != null)
                TextChanged(this,e);

        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(this, e);
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (KeyUp != null)
                KeyUp(this, e);
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (MouseUp != null)
            {
                MouseUp(this, e);
            }
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (MouseDown != null)
            {
                MouseDown(this, e);
            }

        }

        #endregion

        #region IAYTTextBox Members

        public event EventHandler TextChanged;

        public event KeyEventHandler KeyUp;

        public event KeyEventHandler KeyDown;

        public event MouseButtonEventHandler MouseDown;

        public event EventHandler Disposed;

        public event MouseButtonEventHandler MouseUp;

        public int SelectionStart
        {
            get
            {
                return txc.SelectionStart;
            }
            set
            {
                txc.SelectionStart = value;
            }
        }

        /// <summary>
        /// The exclusive end of the selection. For example, a start of 4 and a length of 3 gives 7.
        /// </summary>
        public int SelectionEnd
        {
            get { return txc.SelectionStart + txc.SelectionLength; }
        }

        /// <summary>
        /// Always returns 0 for every index.
        /// </summary>
        public int GetBaselineOffsetAtCharIndex(int index)
        {
            return 0;
        }

        /// <summary>
        /// With snapToText false, WPF returns -1 when the point is not over a character, so callers
        /// must handle -1.
        /// </summary>
        public int GetCharIndexFromPos(Point pos)
        {
            return txc.GetCharacterIndexFromPoint(pos, false);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedText
        {
            get
            {
                return txc.SelectedText;
            }
            set
            {
                txc.SelectedText = value;
            }
        }

        /// <summary>
        /// Returns the top-left corner of the character's rectangle, in the same coordinates
        /// GetCharIndexFromPos takes.
        /// </summary>
        public Point GetPosFromCharIndex(int index)
        {
            return txc.GetRectFromCharacterIndex(index).Location;

        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Text
        {
            get
            {
                return txc.Text;

            }

            set
            {
                txc.Text = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TextLength
        {
            // Reads the full Text each time, so the cost grows with the length of the text.
            get { return this.Text.Length; }
        }

        /// <summary>
        /// Asks WPF to redraw the box on its next render pass; nothing is drawn synchronously.
        /// </summary>
        public void Refresh()
        {
            txc.InvalidateVisual();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Width
        {
            // Width and Height read the rendered size, which is set even when no size was requested.
            get { return (int)txc.ActualWidth; }
            set { txc.Width = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Height
        {
            get { return (int)txc.ActualHeight; }
            // The setter requests a size and the getter reports the rendered size, so a read
            // straight after a write may still return the old value until layout runs.
            set { txc.Height = value; }
        }


        #endregion

        #region Misc Methods

        /// <summary>
        /// Reuses the cached utility adapter until it reports IsFinished, then builds a new one
        /// over this adapter.
        /// </summary>
        public WpfTextBoxBaseUtilityAdapter GetTBU()
        {
            if (tbu == null || tbu.IsFinished)
                tbu = new WpfTextBoxBaseUtilityAdapter(this);
            return tbu;
        }

        /// <summary>
        /// Replaces the cached utility adapter; GetTBU returns it until it finishes.
        /// </summary>
        public void SetTBU(WpfTextBoxBaseUtilityAdapter tbu)
        {
            this.tbu = tbu;
        }

        #endregion
        private delegate ContextMenu cmMethod();
        private delegate void cmMethod2(ContextMenu value2);

        /// <summary>
        /// Always returns 0, as if the first character were always visible.
        /// </summary>
        public int GetFirstVisibleCharIndex()
        {
            return 0;
        }
    }
}
