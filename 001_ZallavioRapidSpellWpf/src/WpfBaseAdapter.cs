/*
 * Wraps a WPF text control for spell checking. The static Create overloads choose
 * WpfTextBoxAdapter or WpfRichTextBoxAdapter from the control's type and pass the cut/copy/paste
 * menu flag through, while each subclass builds the error adorners for its own control.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Zallavio.RapidSpell.Wpf.Options;

namespace Zallavio.RapidSpell.Wpf
{
    public abstract class WpfBaseAdapter
    {
        protected TextBoxBase theWrappedTextBox;
        public static WpfBaseAdapter Create(System.Windows.Controls.TextBox tb, bool showCutCopyPasteMenuOnTextBoxBase)
        {
            return
              new WpfTextBoxAdapter(tb, showCutCopyPasteMenuOnTextBoxBase);
        }
        public static WpfBaseAdapter Create(System.Windows.Controls.RichTextBox tb, bool showCutCopyPasteMenuOnTextBoxBase)
        {
            return
                 new WpfRichTextBoxAdapter(tb, showCutCopyPasteMenuOnTextBoxBase);
        }
        /// <summary>
        /// Dispatches on the runtime type to the matching overload; any TextBoxBase that is neither
        /// a RichTextBox nor a TextBox gives null, so callers must check the result.
        /// </summary>
        public static WpfBaseAdapter Create(System.Windows.Controls.Primitives.TextBoxBase tb,
                                                bool showCutCopyPasteMenuOnTextBoxBase)
        {
            if (tb is RichTextBox)
                return Create(tb as RichTextBox, showCutCopyPasteMenuOnTextBoxBase);
            else
                if(tb is TextBox)
                    return Create(tb as TextBox, showCutCopyPasteMenuOnTextBoxBase);
                else
                    return null;
        }

        

        public TextBoxBase WrappedTextBox
        {
            get { return theWrappedTextBox; }
        }

        /// <summary>
        /// Each subclass builds the adorner that marks the text from start to end with the given
        /// underline style and colour.
        /// </summary>
        public abstract ErrorAdornerBase CreateErrorAdorner(int start, int end, UnderlineStyle u, System.Windows.Media.Color c);
    }
}
