/*
 * Declares the callback signature taking a sender and UserDictionaryEditEventArgs.
 */
using Zallavio.RapidSpell.Wpf.Event;

namespace Zallavio.RapidSpell.Wpf.Options
{
    public delegate void UserDictionaryEditEventHandler(
        object s, UserDictionaryEditEventArgs e
        );
}
