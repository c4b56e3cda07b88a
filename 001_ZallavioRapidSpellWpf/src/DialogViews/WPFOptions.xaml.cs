using System;
using System.Windows;
using Zallavio.RapidSpell.Wpf.Options;
using System.Windows.Controls;

namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    /// <summary>
    /// Interaction logic for WPFOptions.xaml
    /// </summary>
    internal partial class WPFOptions : Window, IDialogViewOptions
    {
        /// <summary>
        /// Only the parameterless constructor is shown, so every caption stays at its XAML default
        /// until a caller assigns the text properties below.
        /// </summary>
        public WPFOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the OptionsFormAdvancedSettingsText.
        /// </summary>
        /// <value>The OptionsFormAdvancedSettingsText.</value>
        public string OptionsFormAdvancedSettingsText
        {
            // The getter calls ToString on Header, so it throws if Header was ever set to null.
            get { return this.advancedGroup.Header.ToString(); }
            set { this.advancedGroup.Header = value; }

        }

        /// <summary>
        /// Gets or sets the OptionsFormUserDictionaryEditText.
        /// </summary>
        /// <value>The OptionsFormUserDictionaryEditText.</value>
        public string OptionsFormUserDictionaryEditText
        {
            // The getter calls ToString on Content, so it throws if Content was ever set to null.
            get { return this.userDictionaryBT.Content.ToString(); }
            set { this.userDictionaryBT.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormOKText.
        /// </summary>
        /// <value>The OptionsFormOKText.</value>
        public string OptionsFormOKText
        {
            get { return this.okBT.Content.ToString(); }
            set { this.okBT.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormAlwaysSuggestCorrectionsText.
        /// </summary>
        /// <value>The OptionsFormAlwaysSuggestCorrectionsText.</value>
        public string OptionsFormAlwaysSuggestCorrectionsText
        {
            get { return this.alwaysSuggestCB.Content.ToString(); }
            set { this.alwaysSuggestCB.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormIgnoreInternetAddressesText.
        /// </summary>
        /// <value>The OptionsFormIgnoreInternetAddressesText.</value>
        public string OptionsFormIgnoreInternetAddressesText
        {
            get { return this.ignoreInternetAndEmailsCB.Content.ToString(); }
            set { this.ignoreInternetAndEmailsCB.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormIgnoreWordsWithNumbersText.
        /// </summary>
        /// <value>The OptionsFormIgnoreWordsWithNumbersText.</value>
        public string OptionsFormIgnoreWordsWithNumbersText
        {
            get { return this.ignoreWordsWithNumbersCB.Content.ToString(); }
            set { this.ignoreWordsWithNumbersCB.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormIgnoreWordsInUppercaseText.
        /// </summary>
        /// <value>The OptionsFormIgnoreWordsInUppercaseText.</value>
        public string OptionsFormIgnoreWordsInUppercaseText
        {
            get { return this.ignoreUpperCaseCB.Content.ToString(); }
            set { this.ignoreUpperCaseCB.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormSuggestFromMainDictionaryOnlyText.
        /// </summary>
        /// <value>The OptionsFormSuggestFromMainDictionaryOnlyText.</value>
        public string OptionsFormSuggestFromMainDictionaryOnlyText
        {
            get { return this.suggestFromMainOnlyCB.Content.ToString(); }
            set { this.suggestFromMainOnlyCB.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormIgnoreImproperCaseText.
        /// </summary>
        /// <value>The OptionsFormIgnoreImproperCaseText.</value>
        public string OptionsFormIgnoreImproperCaseText
        {
            get { return this.ignoreAnyCaseCB.Content.ToString(); }
            set { this.ignoreAnyCaseCB.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormBasicSettingsText.
        /// </summary>
        /// <value>The OptionsFormBasicSettingsText.</value>
        public string OptionsFormBasicSettingsText
        {
            get { return this.basicGroup.Header.ToString(); }
            set { this.basicGroup.Header = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormRecheckTextText.
        /// </summary>
        /// <value>The OptionsFormRecheckTextText.</value>
        public string OptionsFormRecheckTextText
        {
            get { return this.recheckBT.Content.ToString(); }
            set { this.recheckBT.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormTitleText.
        /// </summary>
        /// <value>The OptionsFormTitleText.</value>
        public string OptionsFormTitleText
        {
            get 
            {
                return this.Title;
            }
            set
            {
                // The window title and the header of the first tab are kept the same, and the
                // getter only reads Title. Indexing Items[0] assumes the XAML keeps at least one
                // TabItem, and the result is null if that first item is not a TabItem.
                this.Title = value;
                (tabControl1.Items[0] as TabItem).Header = value;
            }
        }

        /// <summary>
        /// Gets or sets the OptionsFormCancelText.
        /// </summary>
        /// <value>The OptionsFormCancelText.</value>
        public string OptionsFormCancelText
        {
            get { return this.cancelBT.Content.ToString(); }
            set { this.cancelBT.Content = value; }
        }

        /// <summary>
        /// Gets or sets the OptionsFormCheckAsYouTypeText.
        /// </summary>
        /// <value>The OptionsFormCheckAsYouTypeText.</value>
        public string OptionsFormCheckAsYouTypeText
        {
            get { return this.checkAsYouTypeCB.Content.ToString(); }
            set { this.checkAsYouTypeCB.Content = value; }
        }

        #region IDialogViewOptions Members

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// Occurs when [edit user dictionary].
        /// </summary>
        public event EventHandler EditUserDictionary;

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        public UserOptions Options
        {
            get
            {
                // Every read of Options first copies the current check box states into the stored
                // object, so callers see edits even before OK is pressed, and even after Cancel.
                UpdateOptions();
                return this.options;
            }
            set
            {
                // The object is stored by reference and later changed in place by UpdateOptions.
                // It must be set before Options is read or OK is clicked, because both dereference
                // it.
                this.options = value;
                UpdateScreen();
            }
        }

        void UpdateScreen()
        {
            this.ignoreAnyCaseCB.IsChecked = options.AllowAnyCase;
            this.ignoreWordsWithNumbersCB.IsChecked = options.IgnoreWordsWithDigits;
            this.ignoreUpperCaseCB.IsChecked = options.IgnoreCapitalizedWords;
            // This check box is the inverse of IncludeUserDictionaryInSuggestions, so checked
            // means user dictionary words are left out of suggestions.
            this.suggestFromMainOnlyCB.IsChecked = !options.IncludeUserDictionaryInSuggestions;
            this.checkAsYouTypeCB.IsChecked = options.CheckAsYouType;
            this.alwaysSuggestCB.IsChecked = options.FindSuggestions;
            this.ignoreInternetAndEmailsCB.IsChecked = options.IgnoreURLsAndEmailAddresses;
        }

        /// <summary>
        /// The argument order must match the SetUserOptions signature. The two literal false values
        /// fill positions that have no control in this dialog, so whatever the caller had there is
        /// overwritten with false.
        /// </summary>
        void UpdateOptions()
        {
            // The comparisons with true or false turn nullable IsChecked into plain bools; an
            // indeterminate (null) box counts as unchecked everywhere except the suggest-from-main
            // box, where null does not count as false and so the user dictionary is left out of
            // suggestions.
            options.SetUserOptions(
                this.checkAsYouTypeCB.IsChecked == true,
                this.suggestFromMainOnlyCB.IsChecked == false,
                this.ignoreWordsWithNumbersCB.IsChecked == true,
                this.ignoreInternetAndEmailsCB.IsChecked == true,
                this.ignoreUpperCaseCB.IsChecked == true,
                false,
                ignoreAnyCaseCB.IsChecked == true,
                this.alwaysSuggestCB.IsChecked == true,
                false);
        }


        /// <summary>
        /// Occurs when [recheck document request].
        /// </summary>
        public event EventHandler RecheckDocumentRequest;

        private UserOptions options;

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="showCheckAsYouTypeOption">if set to <c>true</c> [show check as you type option].</param>
        /// <param name="showFindSuggestionsOption">if set to <c>true</c> [show find suggestions option].</param>
        /// <param name="showUserDictionaryButton">if set to <c>true</c> [show user dictionary button].</param>
        /// <returns></returns>
        public DialogResult ShowDialog(
            object owner,
            bool showCheckAsYouTypeOption,
            bool showFindSuggestionsOption,
            bool showUserDictionaryButton)
        {
            // Hidden keeps the control's layout space, so the remaining controls do not shift when
            // an option is turned off.
            userDictionaryBT.Visibility = showUserDictionaryButton ? Visibility.Visible : Visibility.Hidden;
            checkAsYouTypeCB.Visibility = showCheckAsYouTypeOption ? Visibility.Visible : Visibility.Hidden;
            alwaysSuggestCB.Visibility = showFindSuggestionsOption ? Visibility.Visible : Visibility.Hidden;
            // Window.ShowDialog returns a nullable bool. Only true maps to OK; false or null, such
            // as closing with the title bar, maps to Cancel.
            return (this.ShowDialog() == true) ? DialogViews.DialogResult.OK : DialogViews.DialogResult.Cancel;
        }

        #endregion

        /// <summary>
        /// Setting DialogResult on a modal window closes it already, so the Close call that follows
        /// is redundant.
        /// </summary>
        private void cancelBT_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void okBT_Click(object sender, RoutedEventArgs e)
        {
            // The options are written back before closing so that the caller can read them right
            // after ShowDialog returns OK.
            UpdateOptions();
            this.DialogResult = true;
            this.Close();
        }

        private void recheckBT_Click(object sender, RoutedEventArgs e)
        {
            // The handler reference is checked before the call so that clicking with no subscriber
            // raises no exception. The dialog stays open while the recheck runs.
            if (RecheckDocumentRequest != null)
                RecheckDocumentRequest(this,e);
        }

        private void userDictionaryBT_Click(object sender, RoutedEventArgs e)
        {
            if (EditUserDictionary != null)
                EditUserDictionary(this,e);
        }

    }
}
