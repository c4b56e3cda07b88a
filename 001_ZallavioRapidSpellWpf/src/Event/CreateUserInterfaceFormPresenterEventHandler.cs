/*
 * Declares the callback signature taking a sender and CreateUserInterfaceFormPresenterEventArgs.
 */
namespace Zallavio.RapidSpell.Wpf.Event
{
    public delegate void CreateUserInterfaceFormPresenterEventHandler(object s, CreateUserInterfaceFormPresenterEventArgs e);
}
