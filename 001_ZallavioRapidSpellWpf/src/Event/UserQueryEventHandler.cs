/*
 * Declares the callback signature taking a sender and UserQueryEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf.Event
{
    public delegate void UserQueryEventHandler(
        object s, UserQueryEventArgs e
    );
}
