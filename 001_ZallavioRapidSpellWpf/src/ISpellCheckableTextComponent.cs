using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Text control the checker works through. The members mirror a plain text box: the caret, a
    /// selection given by start and length, and the whole text.
    /// </summary>
    public interface ISpellCheckableTextComponent
    {
        void Select(int from, int to);

        /// <summary>
        /// Gets or sets the insertion point, or caption position, which is always 
        /// the beginning of the current selection.
        /// </summary>
        int CaretPosition { get; set; }

        /// <summary>
        /// ReadOnly and Enabled have only getters, so the checker can read them but cannot change
        /// them.
        /// </summary>
        bool ReadOnly { get;  }
        
        bool Enabled { get; }
        
        bool HideSelection { get; set; }
        
        string Text { get; set; }

        /// <summary>
        /// Plain method: the interface does not extend IDisposable, so a using statement will not
        /// accept it.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Gets or sets the starting position of text selected in the text component.
        /// </summary>
        int SelectionStart { get; set; }

        /// <summary>
        /// Getter only; the selection is moved through Select, SelectionStart or SelectionLength.
        /// </summary>
        int SelectionEnd { get; }
        
        /// <summary>
        /// Gets or sets the number of characters selected in the text component.
        /// </summary>
        int SelectionLength { get; set; }

        /// <summary>
        /// Gets or sets a string containing the currently selected text in the 
        /// text component.
        /// </summary>
        string SelectedText { get; set; }

        void ScrollToCaret();

        event System.Windows.RoutedEventHandler GotFocus;
        
        event System.EventHandler Disposed;
    }    
}
