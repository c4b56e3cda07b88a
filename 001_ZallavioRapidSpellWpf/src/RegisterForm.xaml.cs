using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Interaction logic for RegisterForm.xaml
    /// </summary>
    internal partial class RegisterForm : Window
    {
        public RegisterForm()
        {
            InitializeComponent();
        }

        private void cancelBT_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void registerBT_Click(object sender, RoutedEventArgs e)
        {
            // The trimmed text is both checked and stored, so stray spaces pasted around a key
            // neither fail validation nor end up in the stored key.
            if (KLicenseProvider.IsKeyValid(keyTB.Text.Trim(), typeof(RapidSpellChecker)))
            {
                string wrotekey = KLicenseProvider.SetStoredKey(keyTB.Text.Trim());
               
                MessageBox.Show(this, "That key has been set, please run a rebuild. ('Rebuild Solution' in Visual Studio.)");
                // The dialog closes only on a valid key; an invalid one leaves it open so the user
                // can correct the text.
                Close();
            }
            else
            {
                MessageBox.Show("The key does not appear valid, please check it and ensure it is for this version of the product.");
            }
        }
    }

    /// <summary>
    /// Application's startup class, needed because starting a Window object will not create it.
    /// </summary>
    public class StartupRegisterForm : Application
    {
        /// <summary>
        /// Start up form.
        /// </summary>
        /// <param name="args">Command line options</param>
        public static void Main(string[] args)
        {
            // An Application instance must exist before Run, which then shows the window and pumps
            // messages until it closes.
            StartupRegisterForm app = new StartupRegisterForm();

            app.Run(new RegisterForm());
        }
    }
}
