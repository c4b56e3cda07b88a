using System;
using System.Collections.Generic;
using System.Collections;

namespace Zallavio.RapidSpell.Wpf.Event
{
    /// <summary>
    /// The list passed in is kept by reference and MenuItems has no setter, so handlers change the
    /// menu by editing that list in place. The three positions are character indices fixed at
    /// construction.
    /// </summary>
    public partial class SpellContextMenuEventArgs : System.EventArgs
    {
        public SpellContextMenuEventArgs(IList menuItems, int charIndex, int rwordStart, int rwordEnd)
        {
            this.menuItems = menuItems;
            this.rightClickCharIndex = charIndex;
            this.rightClickWordStart = rwordStart;
            this.rightClickWordEnd = rwordEnd;
        }

        public IList MenuItems
        {
            get { return menuItems; }
        }

        /// <summary>
        /// Return the character at which the user last right clicked.
        /// </summary>
        public int RightClickCharIndex
        {
            get { return rightClickCharIndex; }
        }

        /// <summary>
        /// Return the start char of the word the user last right clicked.
        /// </summary>
        public int RightClickWordStart
        {
            get { return rightClickWordStart; }
        }

        /// <summary>
        /// Return the end char of the word the user last right clicked.
        /// </summary>
        public int RightClickWordEnd
        {
            get { return rightClickWordEnd; }
        }
        private IList menuItems;
        private int rightClickCharIndex;
        private int rightClickWordStart;
        private int rightClickWordEnd;
    }
}
