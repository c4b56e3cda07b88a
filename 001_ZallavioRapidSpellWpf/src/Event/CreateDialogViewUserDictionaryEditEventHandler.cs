/*
 * Declares the callback signature taking a sender and CreateDialogViewUserDictionaryEditEventArgs.
 */
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf.Event
{
    public delegate void CreateDialogViewUserDictionaryEditEventHandler(object sender, CreateDialogViewUserDictionaryEditEventArgs e);
}
