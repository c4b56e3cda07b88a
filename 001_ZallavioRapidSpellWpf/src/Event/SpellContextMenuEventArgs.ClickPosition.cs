using System;


namespace Zallavio.RapidSpell.Wpf.Event
{
    /// <summary>
    /// Contains the information about the context menu that is due to be displayed, delivered by the
    /// SpellContextMenuRequest event of RapidSpellAsYouType.
    /// </summary>
    public partial class SpellContextMenuEventArgs : System.EventArgs
    {
        /// <summary>
        /// 0 and -1 are defaults kept when the short constructor is used.
        /// </summary>
        private int _ClickPosition = 0;
        /// <summary>
        /// The RTX box's character index of the last time the user clicked (right-clicked)
        /// on the word that this context menu concerns.
        /// </summary>
        public int ClickPosition
        {
            get { return _ClickPosition; }
        }

        private int _WordStart = -1;
        /// <summary>
        /// The RTX box's character index of the start of the word that this context menu
        /// contextmenu concerns.
        /// </summary>
        public int WordStart
        {
            get { return _WordStart; }
        }

        private int _WordEnd = -1;
        /// <summary>
        /// The RTX box's character index of the end of the word that this context menu
        /// contextmenu concerns.
        /// </summary>
        public int WordEnd
        {
            get { return _WordEnd; }
        }

        internal SpellContextMenuEventArgs(object[] menuItems)
        {
            this.menuItems = menuItems;
        }

        internal SpellContextMenuEventArgs(object[] menuItems, int clickPosition, int wordStart, int wordEnd)
        {
            this.menuItems = menuItems;
            this._ClickPosition = clickPosition;
            this._WordStart = wordStart;
            this._WordEnd = wordEnd;
        }
    }
}
