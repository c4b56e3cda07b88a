/*
 * Declares the callback signature taking a sender and WordChangedEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public delegate void WordChangedEventHandler(object sender, WordChangedEventArgs e);
}
