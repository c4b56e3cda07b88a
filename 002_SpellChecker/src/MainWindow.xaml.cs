using System.Windows;
using System.Windows.Controls;
using Zallavio.RapidSpell.Wpf;

namespace SpellChecker
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IFormServiceHost
    {
        readonly FormServiceController formServiceController;
        private RapidSpellAsYouType rapidSpellAsYouType;
        private RapidSpellDialog rapidSpellDialog;

        public MainWindow()
        {
            InitializeComponent();
            // The controller is created after InitializeComponent and receives this window as its
            // host.
            formServiceController = new FormServiceController(this);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both parts are looked up by name in the window template; if the template lacks them
            // the fields stay null.
            rapidSpellAsYouType = GetTemplateChild("PART_RapidSpellAsYouType") as RapidSpellAsYouType;
            rapidSpellDialog = GetTemplateChild("PART_RapidSpellDialog") as RapidSpellDialog;
        }

        /// <summary>
        /// Exposed for the service controller through IFormServiceHost; null until OnApplyTemplate
        /// has run.
        /// </summary>
        public RapidSpellAsYouType RapidSpellAsYouType
        {
            get { return rapidSpellAsYouType; }

        }

        public RapidSpellDialog RapidSpellDialog
        {
            get { return rapidSpellDialog; }
        }

        public FormServiceController ServiceController
        {
            get { return formServiceController; }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // The window's spell-checking text boxes are handed to the dialog first; it throws
            // while it holds none.
            FormServiceController.ForceSpellCheck(button1);
            rapidSpellDialog.Check();
        }
    }
}
