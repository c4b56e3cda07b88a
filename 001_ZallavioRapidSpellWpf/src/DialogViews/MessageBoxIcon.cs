/*
 * Lists the icon choices passed to IDialogView.ShowMessageBox with a message.
 */
namespace Zallavio.RapidSpell.Wpf.DialogViews
{    
    public enum MessageBoxIcon
    {
        Information, Question, Error, OK, Alert, Default
    }
}
