/*
 * Event arguments pairing an options dialog view with the UserOptions it is created for.
 */
using System;
using Zallavio.RapidSpell.Wpf.Options;
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public class CreateDialogViewOptionsEventArgs : System.EventArgs
    {
        private IDialogViewOptions newView;
        private UserOptions options;

        public CreateDialogViewOptionsEventArgs(IDialogViewOptions newView, UserOptions options)
        {
            this.newView = newView;
            this.options = options;
        }

        /// <summary>
        /// Settable, unlike Options, so a handler can substitute its own options view while the
        /// options object stays as passed to the constructor.
        /// </summary>
        public IDialogViewOptions NewView
        {
            get { return newView; }
            set { newView = value; }
        }

        public UserOptions Options
        {
            get { return options; }
        }
    }
}
