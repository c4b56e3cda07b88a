using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zallavio.RapidSpell.Wpf
{
	/// <summary>
	/// This interface is the core of the As You Type spell checking
	/// mechanism's ability to interoperate with both rich text boxes
	/// and standard text boxes.
    /// 
	/// </summary>
	public interface IAYTTextBox
	{

		/// <summary>
		/// Each text box wrapper exposes one utility adapter, which tracks underlines for it.
		/// </summary>
		WpfTextBoxBaseUtilityAdapter GetTBU();   // used to get the utility class required for doing the underlining and spell checking
				
        int SelectionStart { get; set; }   // getter and setter for the cursor or selection start position
		
        int SelectionLength { get; set; }   // getter and setter for the selection length
		
        int Width { get; set; }    // used for the spell check form position calculation
		
        int Height { get; set; }    // used for the spell check form position calculation
		
        void Dispose(); // need this so we can colse the underlying sp variable and release file if necessary

        event EventHandler TextChanged; // standard event handler
        event KeyEventHandler KeyUp;
        event KeyEventHandler KeyDown;
        event MouseButtonEventHandler MouseDown;
        /// <summary>
        /// Raised when the wrapper is disposed, so listeners can detach.
        /// </summary>
        event EventHandler Disposed;

        /// This property is used as a secondary menu when building the as you type
        /// context menu - AYT uses it to append standard items such as cut, copy, paste
        System.Windows.Controls.ContextMenu ContextMenu { get; set; }
        
        /// This property is used as the primary menu when building the as you type
        /// context menu - suggestions and AYT-UI items will be inserted above or 
        /// below this default menu.
        ContextMenu ContextMenuDefault { get; set; }

        /// This is used to get position information to display the spell check form
        /// correctly from the control
		System.Windows.Point GetPosFromCharIndex(int index);
		
		
        // Summary:
        //     Gets or sets the currently selected text in this System.Windows.Controls.TextBox.
        //
        // Returns:
        //     The currently selected text in the System.Windows.Controls.TextBox.

        string SelectedText { get; set; }
		
        //
        // Summary:
        //     Gets the text that is contained in this System.Windows.Controls.TextBox.
        //
        // Returns:
        //     The text that is displayed by the System.Windows.Controls.TextBox.
        string Text { get; }
		
        //
        // Summary:
        //     Gets the number of characters in the text of the System.Windows.Controls.TextBox.
        //
        // Returns:
        //     The number of characters in the text box.
        int TextLength { get; }
		
        //
        // Summary:
        //     Invalidates the System.Windows.Controls.TextBox control and causes the control
        //     to be redrawn.
        void Refresh();


        bool ReadOnly { get; }

        bool Enabled { get; }

        event RoutedEventHandler LostFocus;

        event RoutedEventHandler GotFocus;

        event ContextMenuEventHandler ContextMenuOpening;

        event MouseButtonEventHandler MouseUp;

        /// <summary>
        /// Returns a vertical offset for drawing an underline under the given character.
        /// </summary>
        int GetBaselineOffsetAtCharIndex(int index);

        /// <summary>
        /// The point is in the text box's own coordinates, as produced by e.GetPosition(textBox) in
        /// the utility adapter.
        /// </summary>
        int GetCharIndexFromPos(Point pos);
    }
}
