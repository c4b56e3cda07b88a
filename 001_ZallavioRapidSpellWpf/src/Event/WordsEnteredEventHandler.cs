/*
 * Declares the callback signature taking a sender and WordsEnteredEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf.Event
{
    public delegate void WordsEnteredEventHandler(object sender, WordsEnteredEventArgs e);
}
