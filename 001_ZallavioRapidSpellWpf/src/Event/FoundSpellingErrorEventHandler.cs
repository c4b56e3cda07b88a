/*
 * Declares the callback signature taking a sender and FoundSpellingErrorEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf.Event
{
    public delegate void FoundSpellingErrorEventHandler(object s, FoundSpellingErrorEventArgs e);
}
