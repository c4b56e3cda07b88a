/*
 * Event arguments holding one dialog view; because NewView has a setter, a handler can replace the
 * view these arguments carry.
 */
using System;
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public class CreateDialogViewEventArgs : System.EventArgs
    {
        private IDialogView newView;

        public CreateDialogViewEventArgs(IDialogView newView)
        {
            this.newView = newView;
        }

        public IDialogView NewView
        {
            get { return newView; }
            set { newView = value; }
        }
    }
}
