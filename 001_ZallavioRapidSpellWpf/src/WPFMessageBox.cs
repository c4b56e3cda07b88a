/*
 * Shows a standard WPF MessageBox, converting the library's button and icon choices into WPF's
 * values and WPF's answer back into the library's DialogResult.
 */
using System.Windows;
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// WPF's message box, asked and answered in the library's own button, icon and result types.
    /// </summary>
    public static class WPFMessageBox
    {
        public static DialogResult Show(string title, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBoxButton button;
            switch (buttons)
            {
                case MessageBoxButtons.YesNo: button = MessageBoxButton.YesNo; break;
                case MessageBoxButtons.YesNoCancel: button = MessageBoxButton.YesNoCancel; break;
                case MessageBoxButtons.OKCancel:
                // WPF has no OK/Close pair, so OKClose shows OK and Cancel, and the Cancel answer
                // is mapped back to Close below.
                case MessageBoxButtons.OKClose: button = MessageBoxButton.OKCancel; break;
                default: button = MessageBoxButton.OK; break;
            }
            MessageBoxImage image;
            switch (icon)
            {
                case MessageBoxIcon.Information:
                case MessageBoxIcon.OK: image = MessageBoxImage.Information; break;
                case MessageBoxIcon.Question: image = MessageBoxImage.Question; break;
                case MessageBoxIcon.Error: image = MessageBoxImage.Error; break;
                case MessageBoxIcon.Alert: image = MessageBoxImage.Warning; break;
                default: image = MessageBoxImage.None; break;
            }
            switch (MessageBox.Show(text, title, button, image))
            {
                case MessageBoxResult.Yes: return DialogResult.Yes;
                case MessageBoxResult.No: return DialogResult.No;
                // With Close the box shows a single OK button, because Close falls to the default
                // case above, so pressing it is reported as Close.
                case MessageBoxResult.OK: return buttons == MessageBoxButtons.Close ? DialogResult.Close : DialogResult.OK;
                // Any other answer, such as Cancel, is reported as Cancel, except that it becomes
                // Close for OKClose.
                default: return buttons == MessageBoxButtons.OKClose ? DialogResult.Close : DialogResult.Cancel;
            }
        }
    }
}
