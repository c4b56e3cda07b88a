/*
 * Shows a trial welcome window with fixed text and title. Either button closes it, and the window
 * records whether Register was the one chosen.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Interaction logic for TrialWelcomeForm.xaml
    /// </summary>
    internal partial class TrialWelcomeForm : Window
    {
        protected string welcomeString = "Developers, thank you for trying our product, we hope that you will be able to fully evaluate it for your needs, if you have any questions, please email technical sales; ";
        protected string title = "Zallavio RapidSpell WPF, trial.";

        /// <summary>
        /// Left false by Continue and set true by Register, so the caller can tell after the window
        /// closes which button ended it.
        /// </summary>
        public bool registerClicked = false;
        public TrialWelcomeForm()
        {
            InitializeComponent();


            welcomeTextLabel.Text = welcomeString;
            Title = title;
           
        }

       
        private void register_Click(object sender, RoutedEventArgs e)
        {
            registerClicked = true;
            Close();
        }
        private void continueButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Process.Start hands the mail link to the system shell, which opens the default mail
        /// client.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("mailto:sales@spellvendor.example?subject=RapidSpell WPF licensing dialog question...");
        }

        /// <summary>
        /// Opens a help page in the default browser through the system shell.
        /// </summary>
        private void Hyperlink_Click_1(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://spellvendor.example/kb/Default.aspx?ToDo=view&questId=76&catId=44");
        }
    }
}
