/*
 * Declares the callback signature taking a sender and OptionsSavedEventArgs.
 */
using Zallavio.RapidSpell.Wpf.Options;

namespace Zallavio.RapidSpell.Wpf
{
    public delegate void OptionsSavedEventHandler(object sender, OptionsSavedEventArgs e);
}
