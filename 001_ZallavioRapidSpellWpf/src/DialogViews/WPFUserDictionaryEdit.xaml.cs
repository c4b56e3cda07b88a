/*
 * Shows the user dictionary in a modal WPF window where the user can add and delete words.
 * ShowDialog binds the list box to the caller's ArrayList and waits until the window closes. The
 * Add and Delete buttons do not change the list themselves; they raise AddWord or RemoveWord with
 * the word typed in the box, and the subscriber is expected to edit the shared list. The list box
 * is then rebound so the changes appear. Selecting an entry copies it into the word box, so Delete
 * acts on the selected word.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    /// <summary>
    /// Interaction logic for WPFUserDictionaryEdit.xaml
    /// </summary>
    partial class WPFUserDictionaryEdit : Window, IDialogViewUserDictionaryEdit
    {

        /// <summary>
        /// Holds the same list reference that ShowDialog received; RefreshList rebinds to it, and
        /// it is null until ShowDialog runs.
        /// </summary>
        private ArrayList userDictionaryContents;

        /// <summary>
        /// These label properties write straight to control content; each getter returns null when
        /// the content is not a string.
        /// </summary>
        public string UserDictionaryFormAddText
        {
            get { return addBT.Content as string; }
            set { addBT.Content = value; }
        }

        public string UserDictionaryFormCancelText
        {
            get { return cancelBT.Content as string; }
            set { cancelBT.Content = value; }
        }

        public string UserDictionaryFormOKText
        {
            get { return okBT.Content as string; }
            set { okBT.Content = value; }
        }

        public string UserDictionaryFormDeleteText
        {
            get { return deleteBT.Content as string; }
            set { deleteBT.Content = value; }
        }

        public string UserDictionaryFormDictionaryLabelText
        {
            get { return label1.Content as string; }
            set { label1.Content = value; }
        }

        public string UserDictionaryFormContentsText
        {
            get { return groupBox1.Header as string; }
            set { groupBox1.Header = value; }
        }

        public string UserDictionaryFormTitleText
        {
            get { return Title; }
            set { Title = value; }
        }

        public string UserDictionaryFormWordLabelText
        {
            get { return label2.Content as string; }
            set { label2.Content = value; }
        }

        /// <summary>
        /// Both events carry the word box text as typed, including an empty string.
        /// </summary>
        public event Zallavio.RapidSpell.Wpf.Options.UserDictionaryEditEventHandler AddWord;
        public event Zallavio.RapidSpell.Wpf.Options.UserDictionaryEditEventHandler RemoveWord;

        public WPFUserDictionaryEdit()
        {
            InitializeComponent();
        }

        #region IDialogViewUserDictionaryEdit Members

        /// <summary>
        /// Nothing is released here; the window itself closes through Close.
        /// </summary>
        public void Dispose()
        {
            //nothing needed
        }

        /// <summary>
        /// The WPF ShowDialog returns a nullable bool: true maps to OK, and false or null maps to
        /// Cancel.
        /// </summary>
        public DialogResult ShowDialog(object owner, ArrayList userDictionaryContents)
        {
            this.userDictionaryContents = userDictionaryContents;
            listBox1.ItemsSource = userDictionaryContents;
            return ShowDialog() == true ? DialogViews.DialogResult.OK : DialogViews.DialogResult.Cancel;
        }

        #endregion

        private void addBT_Click(object sender, RoutedEventArgs e)
        {
            // The null check skips raising the event when there are no subscribers.
            if (AddWord != null)
                AddWord(this, new Options.UserDictionaryEditEventArgs(Options.UserDictionaryEditEventArgs.EditType.Add, wordTB.Text));
            // Rebinding after the handler runs shows any change it made to the shared list; the
            // box is then cleared for the next word.
            RefreshList();
            wordTB.Text = "";
        }

        private void deleteBT_Click(object sender, RoutedEventArgs e)
        {
        	if (RemoveWord != null)
            	RemoveWord(this, new Options.UserDictionaryEditEventArgs(Options.UserDictionaryEditEventArgs.EditType.Remove, wordTB.Text));
            RefreshList();
        }

        void RefreshList()
        {
            // ArrayList raises no change notifications, so the source is set to null and back to
            // make the list box read the items again.
            listBox1.ItemsSource = null;
            listBox1.ItemsSource = userDictionaryContents;
        }

        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Turning a selection into text ties Delete to the chosen entry; clearing the
            // selection empties the box.
            if (listBox1.SelectedItem != null)
                wordTB.Text = listBox1.SelectedItem.ToString();
            else
                wordTB.Text = "";
        }

        private void okBT_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true makes the ShowDialog overload above return OK.
            DialogResult = true;
            Close();
        }

        private void cancelBT_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
