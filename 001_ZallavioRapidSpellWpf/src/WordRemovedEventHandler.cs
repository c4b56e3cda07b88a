/*
 * Declares the callback signature taking a sender and WordRemovedEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public delegate void WordRemovedEventHandler(object sender, WordRemovedEventArgs e);
}
