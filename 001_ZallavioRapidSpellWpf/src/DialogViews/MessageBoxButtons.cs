/*
 * Lists the button sets IDialogView.ShowMessageBox can be asked to show.
 */
namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    public enum MessageBoxButtons
    {
        YesNo, YesNoCancel, OKCancel, OKClose, OK, Close
    }
}
