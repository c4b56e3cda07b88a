/*
 * Gives a WPF text box a ready-made context menu of Cut, Copy, Paste, Delete and Select All, with
 * Undo and a separator at the top when showUndo is true. The constructor builds and wires every
 * item once, and GetMenu hands out that same menu instance each time. Each click handler forwards
 * to the matching edit command on the stored text box.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Zallavio.RapidSpell.Wpf
{
	/// <summary>
	/// Summary description for CutCopyPasteContextMenuMaker.
	/// </summary>
	public class CutCopyPasteContextMenuMaker
	{
		private ContextMenu newMenu = new ContextMenu();
		private MenuItem menuItem1;
		private Separator menuItem2;
		private MenuItem menuItem3;
		private MenuItem menuItem4;
		private MenuItem menuItem5;
		private MenuItem menuItem6;
		private Separator menuItem7;
		private MenuItem menuItem8;
		TextBoxBase textBox;
		/// <summary>
		/// Constructor using a Textbox 
		/// </summary>
		public CutCopyPasteContextMenuMaker(TextBoxBase textBox, bool showUndo){
			this.textBox = textBox;	
			menuItem1 = new MenuItem();
			menuItem2 = new Separator();
			menuItem3 = new MenuItem();
			menuItem4 = new MenuItem();
			menuItem5 = new MenuItem();
			menuItem6 = new MenuItem();
			menuItem7 = new Separator();
			menuItem8 = new MenuItem();

			// Undo and its separator are added to the menu only when showUndo is set; menuItem1 is
			// still created and wired below, but it is never shown.
			if (showUndo){
				newMenu.Items.Add(menuItem1);
				newMenu.Items.Add(menuItem2);
				newMenu.Items.Add(menuItem3);
				newMenu.Items.Add(menuItem4);
				newMenu.Items.Add(menuItem5);
				newMenu.Items.Add(menuItem6);
				newMenu.Items.Add(menuItem7);
				newMenu.Items.Add(menuItem8);
			}else{
				newMenu.Items.Add(menuItem3);
				newMenu.Items.Add(menuItem4);
				newMenu.Items.Add(menuItem5);
				newMenu.Items.Add(menuItem6);
				newMenu.Items.Add(menuItem7);
				newMenu.Items.Add(menuItem8);
			}
			
			menuItem1.Header = "Undo";
			// Handlers declared with EventArgs can back a RoutedEventHandler because
			// RoutedEventArgs derives from EventArgs and delegate parameter types are
			// contravariant.
			menuItem1.Click += new System.Windows.RoutedEventHandler(cmUndoClick); 
			menuItem3.Header = "Cut";
			menuItem3.Click += new System.Windows.RoutedEventHandler(cmCutClick); 
			menuItem4.Header = "Copy";
			menuItem4.Click += new System.Windows.RoutedEventHandler(cmCopyClick); 
			menuItem5.Header = "Paste";
			menuItem5.Click += new System.Windows.RoutedEventHandler(cmPasteClick);
			menuItem6.Header = "Delete";
			menuItem6.Click += new System.Windows.RoutedEventHandler(cmDeleteClick);
			menuItem8.Header = "Select All";
			menuItem8.Click += new System.Windows.RoutedEventHandler(cmSelectAllClick); 

		}

		public ContextMenu GetMenu(){
			return newMenu;
		}


		private void cmUndoClick(object sender, System.EventArgs e)	{
			this.textBox.Undo();
		}
		private void cmCutClick(object sender, System.EventArgs e)	{
			this.textBox.Cut();
		}
		private void cmCopyClick(object sender, System.EventArgs e)	{
			this.textBox.Copy();
		}
		private void cmPasteClick(object sender, System.EventArgs e)	{
			this.textBox.Paste();
		}
		private void cmDeleteClick(object sender, System.EventArgs e)	{
			// TextBoxBase offers no shared way to replace the selection, so each concrete box type
			// is cleared through its own API; any other TextBoxBase type is left unchanged.
			if (this.textBox is TextBox)
				(this.textBox as TextBox).SelectedText = "";
			if (this.textBox is RichTextBox)
				(this.textBox as RichTextBox).Selection.Text = "";

		}
		private void cmSelectAllClick(object sender, System.EventArgs e)	{
			this.textBox.SelectAll();
		}	
	}
}
