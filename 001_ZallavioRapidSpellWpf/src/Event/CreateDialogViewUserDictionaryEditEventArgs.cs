/*
 * Event arguments holding one user dictionary edit view, stored as given without any null check.
 */
using System;
using Zallavio.RapidSpell.Wpf.Options;
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public class CreateDialogViewUserDictionaryEditEventArgs : System.EventArgs
    {
        private IDialogViewUserDictionaryEdit newView;

        public CreateDialogViewUserDictionaryEditEventArgs(IDialogViewUserDictionaryEdit newView)
        {
            this.newView = newView;
        }

        /// <summary>
        /// Has a setter, so an event handler can replace the view held by these arguments.
        /// </summary>
        public IDialogViewUserDictionaryEdit NewView
        {
            get { return newView; }
            set { newView = value; }
        }
    }
}
