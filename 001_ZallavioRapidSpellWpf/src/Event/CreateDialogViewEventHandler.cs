/*
 * Declares the callback signature taking a sender and CreateDialogViewEventArgs.
 */
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public delegate void CreateDialogViewEventHandler(object sender, CreateDialogViewEventArgs e);
}
