/*
 * Builds the items of the spelling-error context menu as an array of WPF MenuItem and Separator
 * objects: up to seven suggestions, then a separator if there are any, then Ignore and, when
 * requested, Ignore All and Add. Every menu item sends its Click to the agent's OnPopUpClick.
 */
using System.Collections;
using System.Windows.Controls;

namespace Zallavio.RapidSpell.Wpf{
	/// <summary>
	/// Summary description for AYTContextMenuManager.
	/// </summary>
	internal class AYTContextMenuManager:IAYTContextMenuManager{
		public AYTContextMenuManager(){}

		public bool CreatesToolStripItems{get{return false;}}

		public object[] CreateMenuItems(ArrayList suggestions, bool addMenuIsValid, RapidSpellAsYouTypeAgent rayt, bool ShowAddMenuOption, string AddMenuText, string IgnoreAllMenuText, string IgnoreMenuText, bool createIgnoreAddItems){
			MenuItem newItem; object[] _items;
			int reservedSpace;

			if (ShowAddMenuOption) reservedSpace = 3;
			else reservedSpace = 2;

			// The array is sized to hold exactly what is filled below. For example, with five
			// suggestions and Add shown, reservedSpace is 3 and the length is 1 + 3 + 5 = 9: five
			// suggestions, a separator, Ignore, Ignore All and Add.
			if (createIgnoreAddItems) { 
				if (suggestions.Count >= 7) _items = new object[8 + reservedSpace]; //to put the separators etc.
				else if (suggestions.Count > 0) _items = new object[1 + reservedSpace + suggestions.Count]; //+ for the separator.
				else _items = new object[reservedSpace + suggestions.Count];}
			else{//must be ShowThesaurusOption (for post-process with replace mode)
				reservedSpace = 2;
				if (suggestions.Count >= 7) _items = new object[7 + reservedSpace]; //to put the separators etc.
				else _items = new object[reservedSpace + suggestions.Count];
			}

			int co = 0;

			foreach (string suggestion in suggestions){
				if (co < 7){
					newItem = new MenuItem(); 
					_items[co] = newItem;
					newItem.Header = suggestion; 
					newItem.Click += new System.Windows.RoutedEventHandler(rayt.OnPopUpClick);
					co++;
				}
			}
			if (co > 0){
				Separator _sep = new Separator();
				_items[co] = _sep;
				co++;
			}
			newItem = new MenuItem(); 
			_items[co++] = newItem;
			newItem.Header = IgnoreMenuText; 
			newItem.Click += new System.Windows.RoutedEventHandler(rayt.OnPopUpClick);
			
			if (createIgnoreAddItems){
				newItem = new MenuItem(); 
				_items[co++] = newItem;
				newItem.Header = IgnoreAllMenuText; 
				newItem.Click += new System.Windows.RoutedEventHandler(rayt.OnPopUpClick);

				if (ShowAddMenuOption){
					newItem  = new MenuItem(); 
					// Add fills the last slot, so co is not advanced; the item is shown disabled
					// when addMenuIsValid is false.
					_items[co] = newItem;
					newItem.Header = AddMenuText; 
					newItem.Click += new System.Windows.RoutedEventHandler(rayt.OnPopUpClick);
					if (!addMenuIsValid) 
						newItem.IsEnabled = false;
				}
			}
			return _items;
		}

		public string GetMenuItemText(object item){
			return (item as MenuItem).Header.ToString();
		}
		public int GetItemIndex(object item, object[] items){
			// Separators are skipped, headers are compared as objects, and -1 means no entry
			// matched.
			for (int i = 0; i < items.Length; i++){ 
				if (items[i] is MenuItem 
					&& (item as MenuItem).Header == (items[i] as MenuItem).Header)
					return i;
			}

			return -1;
		}
	}
}
