/*
 * Enumerates the five outcomes a dialog or message box can return.
 */
namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    public enum DialogResult
    {
        Yes,
        No,
        OK,
        Cancel,
        Close
    }
}
