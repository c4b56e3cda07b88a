/*
 * Builds the WPF menu items for a misspelt word's context menu and maps a clicked item back to its
 * index or header text. The agent passes in suggestion strings and option flags, and every item's
 * Click goes to the agent's OnPopUpClick. That handler then calls GetItemIndex or GetMenuItemText
 * against the same array, and the counts from the last build stay on the instance.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Zallavio.RapidSpell.Wpf.Event.Objects
{
    public class AYTContextMenuManager
    {

        /// <summary>
        /// Set by each CreateMenuItems call: the total item count and an offset of 1 for an enabled
        /// Add plus 2 when the ignore options are shown.
        /// </summary>
        int menuItemCount, menuOffset;

        /// <summary>
        /// Items go in this order: suggestions, then Ignore (always present), then Ignore All (only
        /// with showIgnoreMenuOptions), then Add. For example, three suggestions with both flags
        /// set give six items: indices 0–2 are suggestions, 3 is Ignore, 4 is Ignore All and 5 is
        /// Add.
        /// </summary>
        internal Object[] CreateMenuItems(
            ArrayList suggestions,
            bool allowAddToDict,
            RapidSpellAsYouTypeAgent listener,
            bool showAddMenuOption,
            string addMenuText,
            string ignoreAllMenuText,
            string ignoreMenuText,
            bool showIgnoreMenuOptions)
        {
            // With no suggestions a single disabled item is returned.
            if (suggestions == null || suggestions.Count == 0)
            {
                // Ignore and Add are not offered in this case.
                return new Object[] { no_suggestions() };
            }

            // Add needs both flags, so a menu without the ignore options never gets an Add item.
            bool add = showAddMenuOption && showIgnoreMenuOptions;
            bool ignores = showIgnoreMenuOptions;
            bool suggest = suggestions.Count != 0;


            // Order: suggestions, Ignore, Ignore All, Add
            string[] MenuItemStrings = new string[
                (suggest ? suggestions.Count : 0)
                + (add ? 1 : 0)
                + (ignores ? 2 : 1)];

            int i = 0;

            if (suggest)
            {
                foreach (String str in suggestions)
                {
                    MenuItemStrings[i] = str;
                    ++i;
                }
            }

            // Ignore
            MenuItemStrings[i] = ignoreMenuText;
            ++i;

            if (ignores)
            {
                // Ignore All
                MenuItemStrings[i] = ignoreAllMenuText;
                ++i;
            }

            if (add)
            {
                MenuItemStrings[i] = addMenuText;
                ++i;
            }

            Object[] toReturn = CreateMenuItems(MenuItemStrings, listener);

            // A disabled Add stays in the list, so the positions counted from the end (which
            // OnPopUpClick relies on) do not shift.
            if (add && !allowAddToDict)
            {
                ((MenuItem)toReturn[toReturn.Length - 1]).IsEnabled = false;
            }

            // The item second from the end is made bold: Ignore All when Add is present, and
            // Ignore when it is not.
            if (ignores)
            {
                ((MenuItem)toReturn[toReturn.Length - 2]).FontWeight = FontWeights.Bold;
            }
            
            menuItemCount = toReturn.Length;
            menuOffset = 0;
            if (allowAddToDict && showAddMenuOption) menuOffset++;
            if (ignores) menuOffset += 2;


            return toReturn;
        }

        /// <summary>
        /// Every item keeps the agent in Tag and sends its Click to the agent's OnPopUpClick.
        /// </summary>
        private Object[] CreateMenuItems(String[] suggestions, RapidSpellAsYouTypeAgent listener)
        {
            Object[] returnerMenuItems = new Object[suggestions.Length];
            for (int i = 0; i < suggestions.Length; ++i)
            {
                MenuItem newMenuItem = new MenuItem();
                newMenuItem.Header = suggestions[i];
                newMenuItem.Tag = listener;
                newMenuItem.Click += new RoutedEventHandler(listener.OnPopUpClick);
                returnerMenuItems[i] = newMenuItem;

            }
            return returnerMenuItems;
        }

        /// <summary>
        /// Compares by reference and returns the last match, or -1 when the item is not in the
        /// array. menuItems must not be null.
        /// </summary>
        public int GetItemIndex(Object itemHit, object[] menuItems)
        {
            int itemIndex = -1;       
            for (int i = 0; i < menuItems.Length; ++i)
                if (menuItems[i] == itemHit) itemIndex = i;

            return itemIndex;
        }

        private Object no_suggestions()
        {
            MenuItem mi = new MenuItem();
            mi.Header = Utils.getDotNetResString("NoSuggestions");
            mi.IsEnabled = false;
            return mi;
        }

        /// <summary>
        /// Any sender that is not a MenuItem gives an empty string, which OnPopUpClick treats as no
        /// usable click.
        /// </summary>
        public String GetMenuItemText(Object ev)
        {
            if (ev is MenuItem)
            {
                return ((MenuItem)ev).Header.ToString();
            }
            return "";
        }
    }
}
