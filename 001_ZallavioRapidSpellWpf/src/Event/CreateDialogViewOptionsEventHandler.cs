/*
 * Declares the callback signature taking a sender and CreateDialogViewOptionsEventArgs.
 */
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public delegate void CreateDialogViewOptionsEventHandler(object sender, CreateDialogViewOptionsEventArgs e);
}
