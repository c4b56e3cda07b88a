/*
 * Declares the callback signature taking a sender and WordAddedEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public delegate void WordAddedEventHandler(object sender, WordAddedEventArgs e);
}
