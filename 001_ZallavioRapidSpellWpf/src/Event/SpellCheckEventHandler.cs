/*
 * Declares the callback signature taking a sender and SpellCheckEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf.Event
{
    public delegate void SpellCheckEventHandler(object sender, SpellCheckEventArgs e);
}
