/*
 * Declares the callback signature taking a sender and WordIgnoredEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public delegate void WordIgnoredEventHandler(object sender, WordIgnoredEventArgs e);
}
