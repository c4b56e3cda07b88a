/*
 * Declares the callback signature taking a sender and UndoEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public delegate void UndoEventHandler(object sender, UndoEventArgs e);
}
