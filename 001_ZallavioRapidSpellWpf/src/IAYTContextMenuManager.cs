/*
 * Declares how the spell-as-you-type feature builds context menu items from suggestions and later
 * finds their positions and text.
 */
using System.Collections;
using Zallavio.RapidSpell.Wpf.Options;

namespace Zallavio.RapidSpell.Wpf
{
    interface IAYTContextMenuManager
    {
        object[] CreateMenuItems(ArrayList suggestions, bool addMenuIsValid, RapidSpellAsYouTypeAgent rayt, 
              bool ShowAddMenuOption, string AddMenuText, string IgnoreAllMenuText,
              string IgnoreMenuText, bool createIgnoreAddItems);
        bool CreatesToolStripItems { get; }

        /// <summary>
        /// The item's position is looked up in the array that CreateMenuItems returned.
        /// </summary>
        int GetItemIndex(object item,object[]items);
        string GetMenuItemText(object item);
    }
}
