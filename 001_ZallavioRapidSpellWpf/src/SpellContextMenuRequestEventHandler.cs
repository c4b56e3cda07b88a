/*
 * Declares the callback signature taking a sender and SpellContextMenuEventArgs.
 */
using Zallavio.RapidSpell.Wpf.Event;

namespace Zallavio.RapidSpell.Wpf
{
    public delegate void SpellContextMenuRequestEventHandler(object sender, SpellContextMenuEventArgs e);
}
