/*
 * Event arguments carrying one user interface form presenter, stored as passed in.
 */
using System;
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public class CreateUserInterfaceFormPresenterEventArgs : System.EventArgs
    {
        private IUserInterfaceFormPresenter newPresenter;

        public CreateUserInterfaceFormPresenterEventArgs(IUserInterfaceFormPresenter newPresenter)
        {
            this.newPresenter = newPresenter;
        }

        /// <summary>
        /// Has a setter, so an event handler can put a different presenter in place of the one
        /// given to the constructor.
        /// </summary>
        public IUserInterfaceFormPresenter NewPresenter
        {
            get { return newPresenter; }
            set { newPresenter = value; }
        }

    }
}
