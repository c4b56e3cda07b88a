using System;
using System.Windows.Controls;
using Zallavio.RapidSpell;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Wraps a System.Windows.Controls Avalon WPF control, for example, it
    /// wraps a TextBox, RichTextBox, FlowDocumentReader, and FlowDocumentViewer.
    /// </summary>
    public class SpellCheckableTextComponentWrapper : ISpellCheckableTextComponent2
    {
        /// <summary>
        /// Every member below forwards to tbb. GotFocus and Disposed are re-raised with this
        /// wrapper as the sender, so handlers see the wrapper and not the inner control.
        /// </summary>
        public ISpellCheckableTextComponent tbb;

        internal ISpellCheckableTextComponent InnerSpellCheckableTextComponent
        {
            get { return this.tbb; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="textBox">The control to wrap.  Can be a TextBox, RichTextBox, 
        /// FlowDocumentReader or a FlowDocumentViewer.</param>
        public SpellCheckableTextComponentWrapper(ISpellCheckableTextComponent textBox)
        {
            tbb = textBox;
            // Both handlers are removed again in Dispose.
            tbb.GotFocus += new RoutedEventHandler(FocusPiper);
            tbb.Disposed += new EventHandler(tbb_Disposed);
        }

        void tbb_Disposed(object sender, EventArgs e)
        {
            if (Disposed != null)
                Disposed(this, e);
        }

        public void Dispose()
        {
            if (tbb != null)
            {
                // Removing a new delegate works because delegates compare equal by target and
                // method. This unhooks the handler added in the constructor.
                tbb.GotFocus -= new RoutedEventHandler(FocusPiper);
                tbb.Disposed -= new EventHandler(tbb_Disposed);
                // The handlers are removed first, so a Disposed raised by the inner Dispose is not
                // passed on to this wrapper's subscribers.
                tbb.Dispose();
            }
        }

        /// <summary>
        /// Hide selection highlighting when the control doesnt have focus
        /// </summary>
        public bool HideSelection
        {
            get
            {
                return tbb.HideSelection;
            }
            set
            {
                tbb.HideSelection = value;
            }
        }

        /// <summary>
        /// Spellcheckable text
        /// </summary>
        public string Text
        {
            get
            {
                return tbb.Text;
            }
            set
            {
                tbb.Text = value;
            }
        }

        /// <summary>
        /// The start index of the selected text
        /// </summary>
        public int SelectionStart
        {
            get
            {
                return tbb.SelectionStart;
            }
            set
            {
                this.tbb.SelectionStart = value;
            }
        }

        /// <summary>
        /// The length of the selected text.
        /// </summary>
        public int SelectionLength
        {
            get
            {
                return tbb.SelectionLength;
            }
            set
            {
                this.tbb.SelectionLength = value;
            }
        }

        /// <summary>
        /// The last index of the selected text
        /// </summary>
        public int SelectionEnd
        {
            get
            {
                return tbb.SelectionEnd;
            }
        }

        /// <summary>
        /// Select the specified text
        /// </summary>
        /// <param name="f">The start index of text to select</param>
        /// <param name="t">The last index of text to select</param>
        public void Select(int f, int t)
        {
            this.tbb.SelectionStart = f;
            this.tbb.SelectionLength = t - f;
        }

        /// <summary>
        /// Set or get where the insertion point (cursor) is.
        /// </summary>
        public int CaretPosition
        {
            get
            {
                // The caret is read as the selection start. Setting it here does not touch
                // SelectionLength.
                return tbb.SelectionStart;
            }
            set
            {

                this.tbb.SelectionStart = value;
            }
        }

        /// <summary>
        /// Get or set the currently selected text.
        /// </summary>
        public string SelectedText
        {
            get
            {
                return this.tbb.SelectedText;
            }
            set
            {
                this.tbb.SelectedText = value;
            }
        }

        /// <summary>
        /// If text is not all visible, scroll so that it is.
        /// </summary>
        public void ScrollToCaret()
        {
            tbb.ScrollToCaret();
        }

        public bool ReadOnly
        {
            get
            {
                return tbb.ReadOnly;
            }
        }

        public bool Enabled
        {
            get
            {
                return tbb.Enabled;
            }

        }

        public event RoutedEventHandler GotFocus;
        public event EventHandler Disposed;

        public void FocusPiper(object sndr, RoutedEventArgs args)
        {
            // The sender becomes the wrapper, and the RoutedEventArgs are passed through
            // unchanged.
            if (this.GotFocus != null)
                this.GotFocus(this, args);
        }
    }
}
