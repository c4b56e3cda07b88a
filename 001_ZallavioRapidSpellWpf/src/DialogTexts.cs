/*
 * Holds the editable captions and messages for a spell-check dialog, its options dialog and its
 * user dictionary dialog, and copies them onto those views. Each text is a plain property over a
 * field that starts with an English string. A matching private default* field holds the same
 * English string, and that string is the key passed to CultureText.Get together with a
 * LanguageType. ApplyLanguage moves to a new language by replacing only the texts that still equal
 * the old language's form of their key, so edited texts survive, and it records the new language
 * in curLang. The design-time ResetText setter reads curLang and overwrites texts with that
 * language's defaults. The three ApplyTo overloads each copy one group of texts onto a view
 * interface, so a view sees a language change or an edit only when ApplyTo is called after it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.ComponentModel.Design;

using Zallavio.RapidSpell.Wpf.Localization;
using System.Windows.Controls;
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show this object as an expandable node whose
    /// string properties can be edited in place; the design-only ResetText entry appears among
    /// them.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DialogTexts
    {
        /// <summary>
        /// Eight UserDictionaryForm* texts are declared in this block: Add, Cancel, OK, Delete,
        /// DictionaryLabel, Contents, Title and WordLabel. LoadingDictionaryText sits among them
        /// but is not one of them. ApplyTo(IDialogViewUserDictionaryEdit), ResetText and
        /// ApplyLanguage each handle exactly these eight.
        /// </summary>
        public string UserDictionaryFormAddText
        {
            get { return userDictionaryFormAddText; }
            // Like every setter here, it stores any value, including null or an empty string,
            // without a check and without a change notification. A view picks up the new value
            // only on the next ApplyTo call.
            set { userDictionaryFormAddText = value; }
        }
        /// <summary>
        /// Starts identical to defaultUserDictionaryFormAddText, the key that ApplyLanguage and
        /// ResetText use for this text. If one string is changed without the other, the starting
        /// text no longer equals the key the lookups work from.
        /// </summary>
        private string userDictionaryFormAddText = "Add";

        public string UserDictionaryFormCancelText
        {
            get { return userDictionaryFormCancelText; }
            set { userDictionaryFormCancelText = value; }
        }
        private string userDictionaryFormCancelText = "Cancel";

        /// <summary>
        /// UserDictionaryFormOKText and OptionsFormOKText both start as "OK", and the two Cancel
        /// texts also match. They are still separate fields, each translated and applied to its own
        /// view, so editing one leaves the other alone.
        /// </summary>
        public string UserDictionaryFormOKText
        {
            get { return userDictionaryFormOKText; }
            set { userDictionaryFormOKText = value; }
        }
        private string userDictionaryFormOKText = "OK";

        public string UserDictionaryFormDeleteText
        {
            get { return userDictionaryFormDeleteText; }
            set { userDictionaryFormDeleteText = value; }
        }
        private string userDictionaryFormDeleteText = "Delete";

        public string UserDictionaryFormDictionaryLabelText
        {
            get { return userDictionaryFormDictionaryLabelText; }
            set { userDictionaryFormDictionaryLabelText = value; }
        }
        private string userDictionaryFormDictionaryLabelText = "Dictionary:";

        /// <summary>
        /// ApplyLanguage translates this text together with the main-dialog group, but none of the
        /// three ApplyTo overloads copies it onto a view.
        /// </summary>
        public string LoadingDictionaryText
        {
            get { return loadingDictionaryText; }
            set { loadingDictionaryText = value; }
        }
        private string loadingDictionaryText = "Loading Dictionary...";

        public string UserDictionaryFormContentsText
        {
            get { return userDictionaryFormContentsText; }
            set { userDictionaryFormContentsText = value; }
        }
        private string userDictionaryFormContentsText = "User Dictionary Contents";

        public string UserDictionaryFormTitleText
        {
            get { return userDictionaryFormTitleText; }
            set { userDictionaryFormTitleText = value; }
        }
        private string userDictionaryFormTitleText = "User Dictionary";

        public string UserDictionaryFormWordLabelText
        {
            get { return userDictionaryFormWordLabelText; }
            set { userDictionaryFormWordLabelText = value; }
        }
        private string userDictionaryFormWordLabelText = "Word:";

        /// <summary>
        /// The fourteen OptionsForm* texts begin here and run through
        /// OptionsFormCheckAsYouTypeText. ApplyTo(IDialogViewOptions), ResetText and ApplyLanguage
        /// each handle all fourteen.
        /// </summary>
        public string OptionsFormAdvancedSettingsText
        {
            get { return optionsFormAdvancedSettingsText; }
            set { optionsFormAdvancedSettingsText = value; }
        }
        private string optionsFormAdvancedSettingsText = "Advanced Settings";

        public string OptionsFormUserDictionaryEditText
        {
            get { return optionsFormUserDictionaryEditText; }
            set { optionsFormUserDictionaryEditText = value; }
        }
        private string optionsFormUserDictionaryEditText = "User Dictionary...";

        public string OptionsFormOKText
        {
            get { return optionsFormOKText; }
            set { optionsFormOKText = value; }
        }
        private string optionsFormOKText = "OK";

        public string OptionsFormAlwaysSuggestCorrectionsText
        {
            get { return optionsFormAlwaysSuggestCorrectionsText; }
            set { optionsFormAlwaysSuggestCorrectionsText = value; }
        }
        private string optionsFormAlwaysSuggestCorrectionsText = "Always suggest corrections";

        public string OptionsFormIgnoreInternetAddressesText
        {
            get { return optionsFormIgnoreInternetAddressesText; }
            set { optionsFormIgnoreInternetAddressesText = value; }
        }
        private string optionsFormIgnoreInternetAddressesText = "Ignore internet addresses and emails";

        public string OptionsFormIgnoreWordsWithNumbersText
        {
            get { return optionsFormIgnoreWordsWithNumbersText; }
            set { optionsFormIgnoreWordsWithNumbersText = value; }
        }
        private string optionsFormIgnoreWordsWithNumbersText = "Ignore words with numbers";

        public string OptionsFormIgnoreWordsInUppercaseText
        {
            get { return optionsFormIgnoreWordsInUppercaseText; }
            set { optionsFormIgnoreWordsInUppercaseText = value; }
        }
        private string optionsFormIgnoreWordsInUppercaseText = "Ignore words in UPPERCASE";

        public string OptionsFormSuggestFromMainDictionaryOnlyText
        {
            get { return optionsFormSuggestFromMainDictionaryOnlyText; }
            set { optionsFormSuggestFromMainDictionaryOnlyText = value; }
        }
        private string optionsFormSuggestFromMainDictionaryOnlyText = "Suggest from main dictionary only";

        public string OptionsFormIgnoreImproperCaseText
        {
            get { return optionsFormIgnoreImproperCaseText; }
            set { optionsFormIgnoreImproperCaseText = value; }
        }
        /// <summary>
        /// The \" escapes put literal double quotes around the two examples inside the text.
        /// defaultOptionsFormIgnoreImproperCaseText uses the same escapes, and the two must match
        /// character for character so they describe the same default.
        /// </summary>
        private string optionsFormIgnoreImproperCaseText = "Ignore improper case (eg. \"australia\", \"tABle\")";

        public string OptionsFormBasicSettingsText
        {
            get { return optionsFormBasicSettingsText; }
            set { optionsFormBasicSettingsText = value; }
        }
        private string optionsFormBasicSettingsText = "Basic Settings";

        public string OptionsFormRecheckTextText
        {
            get { return optionsFormRecheckTextText; }
            set { optionsFormRecheckTextText = value; }
        }
        private string optionsFormRecheckTextText = "Recheck Text";

        public string OptionsFormTitleText
        {
            get { return optionsFormTitleText; }
            set { optionsFormTitleText = value; }
        }
        /// <summary>
        /// "Spelling" is also the starting value of CheckCompletePopUpTitle and DialogTitleText.
        /// Each of the three is compared and replaced on its own in ApplyLanguage, so customizing
        /// one does not stop the others from being translated.
        /// </summary>
        private string optionsFormTitleText = "Spelling";

        public string OptionsFormCancelText
        {
            get { return optionsFormCancelText; }
            set { optionsFormCancelText = value; }
        }
        private string optionsFormCancelText = "Cancel";

        public string OptionsFormCheckAsYouTypeText
        {
            get { return optionsFormCheckAsYouTypeText; }
            set { optionsFormCheckAsYouTypeText = value; }
        }
        private string optionsFormCheckAsYouTypeText = "Check spelling as you type";


        /// <summary>
        /// The twenty-two main-dialog texts start here and continue after ResetText down to
        /// DialogTitleText. ApplyTo(IUserInterfaceFormPresenter), ResetText and ApplyLanguage each
        /// cover these twenty-two.
        /// </summary>
        public string IgnoreButtonText
        {
            get { return ignoreButtonText; }
            set { ignoreButtonText = value; }
        }
        /// <summary>
        /// The ampersand is part of the stored string. ApplyTo passes it on unchanged, and
        /// defaultIgnoreButtonText contains it too, so it takes part in the equality test in
        /// ApplyLanguage.
        /// </summary>
        private string ignoreButtonText = "&Ignore";

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after this one is
        /// set, so the reset texts show at once. DesignOnly marks it as a design-time entry, and
        /// NotifyParentProperty reports the change to the property that holds this object.
        /// </summary>
        [RefreshProperties(RefreshProperties.All), Description("(Design Only) Resets the UI texts to default values for GUILanguage."), DesignOnly(true), NotifyParentProperty(true)]
        public bool ResetText
        {
            // Any assignment, true or false, runs the full reset, because the value is never read.
            // This makes the property act as a command button in the grid.
            set
            {
                // Each text becomes CultureText.Get of its default key for curLang. curLang is the
                // language last passed to ApplyLanguage, or ENGLISH before any call. Unlike
                // ApplyLanguage, this step overwrites edited texts as well as untouched ones.
                IgnoreButtonText = CultureText.Get(defaultIgnoreButtonText, curLang);
                NotInDictionaryLabelText = CultureText.Get(defaultNotInDictionaryLabelText, curLang);
                InDictionaryLabelText = CultureText.Get(defaultInDictionaryLabelText, curLang);
                FinishedCheckingSelectionPopUpText = CultureText.Get(defaultFinishedCheckingSelectionPopUpText, curLang);
                FinishedCheckingSelectionPopUpTitle = CultureText.Get(defaultFinishedCheckingSelectionPopUpTitle, curLang);
                CheckCompletePopUpText = CultureText.Get(defaultCheckCompletePopUpText, curLang);
                CheckCompletePopUpTitle = CultureText.Get(defaultCheckCompletePopUpTitle, curLang);
                CheckingSpellingText = CultureText.Get(defaultCheckingSpellingText, curLang);
                ResumeButtonText = CultureText.Get(defaultResumeButtonText, curLang);
                DialogTitleText = CultureText.Get(defaultDialogTitleText, curLang);
                IgnoreAllButtonText = CultureText.Get(defaultIgnoreAllButtonText, curLang);
                AddButtonText = CultureText.Get(defaultAddButtonText, curLang);
                SuggestionsLabelText = CultureText.Get(defaultSuggestionsLabelText, curLang);
                ChangeButtonText = CultureText.Get(defaultChangeButtonText, curLang);
                ChangeAllButtonText = CultureText.Get(defaultChangeAllButtonText, curLang);
                CancelButtonText = CultureText.Get(defaultCancelButtonText, curLang);
                FindSuggestionsLabelText = CultureText.Get(defaultFindSuggestionsLabelText, curLang);
                FindingSuggestionsLabelText = CultureText.Get(defaultFindingSuggestionsLabelText, curLang);
                RemoveDuplicateWordText = CultureText.Get(defaultRemoveDuplicateWordText, curLang);
                NoSuggestionsText = CultureText.Get(defaultNoSuggestionsText, curLang);
                OptionsButtonText = CultureText.Get(defaultOptionsText, curLang);
                UndoButtonText = CultureText.Get(defaultUndoButtonText, curLang);

                // The fourteen options-dialog texts are reset here under the same rule, whatever
                // their current values.
                OptionsFormCheckAsYouTypeText = CultureText.Get(defaultOptionsFormCheckAsYouTypeText, curLang);
                OptionsFormAdvancedSettingsText = CultureText.Get(defaultOptionsFormAdvancedSettingsText, curLang);
                OptionsFormAlwaysSuggestCorrectionsText = CultureText.Get(defaultOptionsFormAlwaysSuggestCorrectionsText, curLang);
                OptionsFormSuggestFromMainDictionaryOnlyText = CultureText.Get(defaultOptionsFormSuggestFromMainDictionaryOnlyText, curLang);
                OptionsFormOKText = CultureText.Get(defaultOptionsFormOKText, curLang);
                OptionsFormCancelText = CultureText.Get(defaultOptionsFormCancelText, curLang);
                OptionsFormBasicSettingsText = CultureText.Get(defaultOptionsFormBasicSettingsText, curLang);
                OptionsFormIgnoreImproperCaseText = CultureText.Get(defaultOptionsFormIgnoreImproperCaseText, curLang);
                OptionsFormIgnoreWordsInUppercaseText = CultureText.Get(defaultOptionsFormIgnoreWordsInUppercaseText, curLang);
                OptionsFormIgnoreInternetAddressesText = CultureText.Get(defaultOptionsFormIgnoreInternetAddressesText, curLang);
                OptionsFormRecheckTextText = CultureText.Get(defaultOptionsFormRecheckTextText, curLang);
                OptionsFormTitleText = CultureText.Get(defaultOptionsFormTitleText, curLang);
                OptionsFormUserDictionaryEditText = CultureText.Get(defaultOptionsFormUserDictionaryEditText, curLang);
                OptionsFormIgnoreWordsWithNumbersText = CultureText.Get(defaultOptionsFormIgnoreWordsWithNumbersText, curLang);

                // The eight user-dictionary texts are reset last, again for curLang.
                UserDictionaryFormAddText = CultureText.Get(defaultUserDictionaryFormAddText, curLang);
                UserDictionaryFormCancelText = CultureText.Get(defaultUserDictionaryFormCancelText, curLang);
                UserDictionaryFormContentsText = CultureText.Get(defaultUserDictionaryFormContentsText, curLang);
                UserDictionaryFormDeleteText = CultureText.Get(defaultUserDictionaryFormDeleteText, curLang);
                UserDictionaryFormDictionaryLabelText = CultureText.Get(defaultUserDictionaryFormDictionaryLabelText, curLang);
                UserDictionaryFormOKText = CultureText.Get(defaultUserDictionaryFormOKText, curLang);
                UserDictionaryFormTitleText = CultureText.Get(defaultUserDictionaryFormTitleText, curLang);
                UserDictionaryFormWordLabelText = CultureText.Get(defaultUserDictionaryFormWordLabelText, curLang);
                // The message box appears only after every assignment above has run. It blocks
                // until the user dismisses it, and it is shown on each assignment to ResetText.
                System.Windows.MessageBox.Show("UI text reset to default values");
            }
            get
            {
                // Always false, so the grid shows the entry as unset and it can be triggered
                // again.
                return false;
            }
        }


        /// <summary>
        /// This text is backed by the field optionsText and keyed by defaultOptionsText. These are
        /// the only pair whose names drop the word Button, and ApplyLanguage and ResetText both use
        /// defaultOptionsText for it.
        /// </summary>
        public string OptionsButtonText
        {
            get { return optionsText; }
            set { optionsText = value; }
        }
        private string optionsText = "Options...";

        public string UndoButtonText
        {
            get { return undoButtonText; }
            set { undoButtonText = value; }
        }
        private string undoButtonText = "Undo";

        public string IgnoreAllButtonText
        {
            get { return ignoreAllButtonText; }
            set { ignoreAllButtonText = value; }
        }
        /// <summary>
        /// The ampersand position differs from text to text, for example before A in Ignore All and
        /// before g in Change All. Each default key repeats its text's exact position.
        /// </summary>
        private string ignoreAllButtonText = "Ignore &All";

        public string ChangeButtonText
        {
            get { return changeButtonText; }
            set { changeButtonText = value; }
        }
        private string changeButtonText = "&Change";


        public string ChangeAllButtonText
        {
            get { return changeAllButtonText; }
            set { changeAllButtonText = value; }
        }
        private string changeAllButtonText = "Chan&ge All";

        public string AddButtonText
        {
            get { return addButtonText; }
            set { addButtonText = value; }
        }
        private string addButtonText = "A&dd";

        public string CancelButtonText
        {
            get { return cancelButtonText; }
            set { cancelButtonText = value; }
        }
        private string cancelButtonText = "Canc&el";

        public string FindSuggestionsLabelText
        {
            get { return findSuggestionsLabelText; }
            set { findSuggestionsLabelText = value; }
        }
        private string findSuggestionsLabelText = "Find Suggestions?";

        public string FindingSuggestionsLabelText
        {
            get { return findingSuggestionsLabelText; }
            set { findingSuggestionsLabelText = value; }
        }
        private string findingSuggestionsLabelText = "Finding Suggestions...";

        public string RemoveDuplicateWordText
        {
            get { return removeDuplicateWordText; }
            set { removeDuplicateWordText = value; }
        }
        private string removeDuplicateWordText = "Remove duplicate word";

        public string NoSuggestionsText
        {
            get { return noSuggestionsText; }
            set { noSuggestionsText = value; }
        }
        private string noSuggestionsText = "No Suggestions.";

        public string NotInDictionaryLabelText
        {
            get { return notInDictionaryLabelText; }
            set { notInDictionaryLabelText = value; }
        }
        private string notInDictionaryLabelText = "Not In Dictionary:";

        public string InDictionaryLabelText
        {
            get { return inDictionaryLabelText; }
            set { inDictionaryLabelText = value; }
        }
        private string inDictionaryLabelText = "In Dictionary:";

        public string SuggestionsLabelText
        {
            get { return suggestionsLabelText; }
            set { suggestionsLabelText = value; }
        }
        private string suggestionsLabelText = "Suggestions:";

        public string FinishedCheckingSelectionPopUpText
        {
            get { return finishedCheckingSelectionPopUpText; }
            set { finishedCheckingSelectionPopUpText = value; }
        }
        private string finishedCheckingSelectionPopUpText = "Finished checking selection, would you like to check the rest of the text?";

        public string FinishedCheckingSelectionPopUpTitle
        {
            get { return finishedCheckingSelectionPopUpTitle; }
            set { finishedCheckingSelectionPopUpTitle = value; }
        }
        private string finishedCheckingSelectionPopUpTitle = "Finished Checking Selection";

        public string CheckCompletePopUpText
        {
            get { return checkCompletePopUpText; }
            set { checkCompletePopUpText = value; }
        }
        private string checkCompletePopUpText = "The spelling check is complete.";

        public string CheckCompletePopUpTitle
        {
            get { return checkCompletePopUpTitle; }
            set { checkCompletePopUpTitle = value; }
        }
        private string checkCompletePopUpTitle = "Spelling";

        public string CheckingSpellingText
        {
            get { return checkingSpellingText; }
            set { checkingSpellingText = value; }
        }
        private string checkingSpellingText = "Checking Document...";

        public string ResumeButtonText
        {
            get { return resumeButtonText; }
            set { resumeButtonText = value; }
        }
        private string resumeButtonText = "&Resume";

        public string DialogTitleText
        {
            get { return dialogTitleText; }
            set { dialogTitleText = value; }
        }
        private string dialogTitleText = "Spelling";


        /// <summary>
        /// Copies the twenty-two main-dialog texts onto the presenter one assignment at a time, in
        /// field order. A null rs throws NullReferenceException at the first assignment. Nothing is
        /// copied back, so edits made on the presenter afterwards do not reach this object. Call
        /// this again after ApplyLanguage or after changing a text.
        /// </summary>
        public void ApplyTo(IUserInterfaceFormPresenter rs)
        {
            rs.IgnoreButtonText = IgnoreButtonText;
            rs.NotInDictionaryLabelText = NotInDictionaryLabelText;
            rs.InDictionaryLabelText = InDictionaryLabelText;
            rs.FinishedCheckingSelectionPopUpText= FinishedCheckingSelectionPopUpText;
            rs.FinishedCheckingSelectionPopUpTitle = FinishedCheckingSelectionPopUpTitle;
            rs.CheckCompletePopUpText = CheckCompletePopUpText;
            rs.CheckCompletePopUpTitle = CheckCompletePopUpTitle;
            rs.CheckingSpellingText = CheckingSpellingText;
            rs.ResumeButtonText = ResumeButtonText;
            rs.DialogTitleText = DialogTitleText;
            rs.IgnoreAllButtonText = IgnoreAllButtonText;
            rs.AddButtonText = AddButtonText;
            rs.SuggestionsLabelText=SuggestionsLabelText;
            rs.ChangeButtonText = ChangeButtonText;
            rs.ChangeAllButtonText = ChangeAllButtonText;
            rs.CancelButtonText = CancelButtonText;
            rs.FindSuggestionsLabelText = FindSuggestionsLabelText;
            rs.FindingSuggestionsLabelText = FindingSuggestionsLabelText;
            rs.RemoveDuplicateWordText = RemoveDuplicateWordText;
            rs.NoSuggestionsText = NoSuggestionsText;
            rs.OptionsButtonText = OptionsButtonText;
            rs.UndoButtonText = UndoButtonText;
        }

        /// <summary>
        /// Copies the eight user-dictionary texts onto the view. Their order differs from the
        /// declarations, but each is assigned once. A null o fails at the first assignment.
        /// </summary>
        public void ApplyTo(IDialogViewUserDictionaryEdit o)
        {
            o.UserDictionaryFormCancelText = UserDictionaryFormCancelText;
            o.UserDictionaryFormContentsText= UserDictionaryFormContentsText;
            o.UserDictionaryFormDeleteText = UserDictionaryFormDeleteText;
            o.UserDictionaryFormDictionaryLabelText = UserDictionaryFormDictionaryLabelText;
            o.UserDictionaryFormOKText= UserDictionaryFormOKText;
            o.UserDictionaryFormTitleText= UserDictionaryFormTitleText;
            o.UserDictionaryFormWordLabelText = UserDictionaryFormWordLabelText;
            o.UserDictionaryFormAddText = UserDictionaryFormAddText;

        }

        /// <summary>
        /// Copies the fourteen options-dialog texts onto the view in the same order ResetText and
        /// ApplyLanguage use. As with the other overloads, the view receives a snapshot of the
        /// values at the time of the call.
        /// </summary>
        public void ApplyTo(IDialogViewOptions o)
        {
                o.OptionsFormCheckAsYouTypeText = OptionsFormCheckAsYouTypeText;
                o.OptionsFormAdvancedSettingsText = OptionsFormAdvancedSettingsText;
                o.OptionsFormAlwaysSuggestCorrectionsText = OptionsFormAlwaysSuggestCorrectionsText;
                o.OptionsFormSuggestFromMainDictionaryOnlyText = OptionsFormSuggestFromMainDictionaryOnlyText;
                o.OptionsFormOKText = OptionsFormOKText;
                o.OptionsFormCancelText = OptionsFormCancelText;
                o.OptionsFormBasicSettingsText = OptionsFormBasicSettingsText;
                o.OptionsFormIgnoreImproperCaseText = OptionsFormIgnoreImproperCaseText;
                o.OptionsFormIgnoreWordsInUppercaseText = OptionsFormIgnoreWordsInUppercaseText;
                o.OptionsFormIgnoreInternetAddressesText = OptionsFormIgnoreInternetAddressesText;
                o.OptionsFormRecheckTextText = OptionsFormRecheckTextText;
                o.OptionsFormTitleText = OptionsFormTitleText;
                o.OptionsFormUserDictionaryEditText = OptionsFormUserDictionaryEditText;
                o.OptionsFormIgnoreWordsWithNumbersText = OptionsFormIgnoreWordsWithNumbersText;
            
        }

        /// <summary>
        /// Translates only the texts the user has not changed. For each text, if its current value
        /// equals CultureText.Get(key, oldlang), it becomes CultureText.Get(key, newlang);
        /// otherwise it stays. For example, ChangeButtonText set to "Fix" does not equal the
        /// oldlang form of "&amp;Change", so it stays "Fix", while an untouched ChangeButtonText
        /// moves to the newlang form. The test is string ==, which is ordinal and case-sensitive,
        /// so a text that differs only in letter case counts as edited.
        /// </summary>
        public void ApplyLanguage(LanguageType newlang, LanguageType oldlang)
        {

            // curLang is updated first and unconditionally, and the checks below use the
            // parameters rather than curLang. If oldlang is not the language the texts are
            // actually in, they fail the check and keep their old wording, even though ResetText
            // will now use newlang.
            curLang = newlang;

            // CultureText.Get is called twice per text, once per language, and texts are
            // independent of one another. A text that was set to null never equals a non-null
            // lookup, so it is left null.
            if (IgnoreButtonText == CultureText.Get(defaultIgnoreButtonText, oldlang)) IgnoreButtonText = CultureText.Get(defaultIgnoreButtonText, newlang);
            if (NotInDictionaryLabelText == CultureText.Get(defaultNotInDictionaryLabelText, oldlang)) NotInDictionaryLabelText = CultureText.Get(defaultNotInDictionaryLabelText, newlang);
            if (InDictionaryLabelText == CultureText.Get(defaultInDictionaryLabelText, oldlang)) InDictionaryLabelText = CultureText.Get(defaultInDictionaryLabelText, newlang);
            if (FinishedCheckingSelectionPopUpText == CultureText.Get(defaultFinishedCheckingSelectionPopUpText, oldlang)) FinishedCheckingSelectionPopUpText = CultureText.Get(defaultFinishedCheckingSelectionPopUpText, newlang);
            if (FinishedCheckingSelectionPopUpTitle== CultureText.Get(defaultFinishedCheckingSelectionPopUpTitle, oldlang)) FinishedCheckingSelectionPopUpTitle = CultureText.Get(defaultFinishedCheckingSelectionPopUpTitle, newlang);
            if (CheckCompletePopUpText == CultureText.Get(defaultCheckCompletePopUpText, oldlang)) CheckCompletePopUpText = CultureText.Get(defaultCheckCompletePopUpText, newlang);
            if (CheckCompletePopUpTitle == CultureText.Get(defaultCheckCompletePopUpTitle, oldlang)) CheckCompletePopUpTitle = CultureText.Get(defaultCheckCompletePopUpTitle, newlang);
            if (CheckingSpellingText == CultureText.Get(defaultCheckingSpellingText, oldlang)) CheckingSpellingText = CultureText.Get(defaultCheckingSpellingText, newlang);
            if (ResumeButtonText == CultureText.Get(defaultResumeButtonText, oldlang)) ResumeButtonText = CultureText.Get(defaultResumeButtonText, newlang);
            if (DialogTitleText== CultureText.Get(defaultDialogTitleText, oldlang)) DialogTitleText = CultureText.Get(defaultDialogTitleText, newlang);
            if (IgnoreAllButtonText== CultureText.Get(defaultIgnoreAllButtonText, oldlang)) IgnoreAllButtonText = CultureText.Get(defaultIgnoreAllButtonText, newlang);
            if (AddButtonText == CultureText.Get(defaultAddButtonText, oldlang)) AddButtonText = CultureText.Get(defaultAddButtonText, newlang);
            if (SuggestionsLabelText == CultureText.Get(defaultSuggestionsLabelText, oldlang)) SuggestionsLabelText = CultureText.Get(defaultSuggestionsLabelText, newlang);
            if (ChangeButtonText == CultureText.Get(defaultChangeButtonText, oldlang)) ChangeButtonText = CultureText.Get(defaultChangeButtonText, newlang);
            if (ChangeAllButtonText == CultureText.Get(defaultChangeAllButtonText, oldlang)) ChangeAllButtonText = CultureText.Get(defaultChangeAllButtonText, newlang);
            if (CancelButtonText == CultureText.Get(defaultCancelButtonText, oldlang)) CancelButtonText = CultureText.Get(defaultCancelButtonText, newlang);
            if (FindSuggestionsLabelText == CultureText.Get(defaultFindSuggestionsLabelText, oldlang)) FindSuggestionsLabelText = CultureText.Get(defaultFindSuggestionsLabelText, newlang);
            if (FindingSuggestionsLabelText == CultureText.Get(defaultFindingSuggestionsLabelText, oldlang)) FindingSuggestionsLabelText = CultureText.Get(defaultFindingSuggestionsLabelText, newlang);
            if (RemoveDuplicateWordText == CultureText.Get(defaultRemoveDuplicateWordText, oldlang)) RemoveDuplicateWordText = CultureText.Get(defaultRemoveDuplicateWordText, newlang);
            if (NoSuggestionsText == CultureText.Get(defaultNoSuggestionsText, oldlang)) NoSuggestionsText = CultureText.Get(defaultNoSuggestionsText, newlang);
            if (OptionsButtonText == CultureText.Get(defaultOptionsText, oldlang)) OptionsButtonText = CultureText.Get(defaultOptionsText, newlang);
            if (UndoButtonText == CultureText.Get(defaultUndoButtonText, oldlang)) UndoButtonText = CultureText.Get(defaultUndoButtonText, newlang);
            // LoadingDictionaryText is translated here with the main-dialog group, under the same
            // rule as the other texts.
            if (LoadingDictionaryText == CultureText.Get(defaultLoadingDictionaryText, oldlang)) LoadingDictionaryText = CultureText.Get(defaultLoadingDictionaryText, newlang);

            // The fourteen options-dialog texts follow the same compare-then-replace rule.
            if (OptionsFormCheckAsYouTypeText == CultureText.Get(defaultOptionsFormCheckAsYouTypeText, oldlang)) OptionsFormCheckAsYouTypeText = CultureText.Get(defaultOptionsFormCheckAsYouTypeText, newlang);
            if (OptionsFormAdvancedSettingsText == CultureText.Get(defaultOptionsFormAdvancedSettingsText, oldlang)) OptionsFormAdvancedSettingsText = CultureText.Get(defaultOptionsFormAdvancedSettingsText, newlang);
            if (OptionsFormAlwaysSuggestCorrectionsText == CultureText.Get(defaultOptionsFormAlwaysSuggestCorrectionsText, oldlang)) OptionsFormAlwaysSuggestCorrectionsText = CultureText.Get(defaultOptionsFormAlwaysSuggestCorrectionsText, newlang);
            if (OptionsFormSuggestFromMainDictionaryOnlyText == CultureText.Get(defaultOptionsFormSuggestFromMainDictionaryOnlyText, oldlang)) OptionsFormSuggestFromMainDictionaryOnlyText = CultureText.Get(defaultOptionsFormSuggestFromMainDictionaryOnlyText, newlang);
            if (OptionsFormOKText == CultureText.Get(defaultOptionsFormOKText, oldlang)) OptionsFormOKText = CultureText.Get(defaultOptionsFormOKText, newlang);
            if (OptionsFormCancelText == CultureText.Get(defaultOptionsFormCancelText, oldlang)) OptionsFormCancelText = CultureText.Get(defaultOptionsFormCancelText, newlang);
            if (OptionsFormBasicSettingsText == CultureText.Get(defaultOptionsFormBasicSettingsText, oldlang)) OptionsFormBasicSettingsText = CultureText.Get(defaultOptionsFormBasicSettingsText, newlang);
            if (OptionsFormIgnoreImproperCaseText == CultureText.Get(defaultOptionsFormIgnoreImproperCaseText, oldlang)) OptionsFormIgnoreImproperCaseText = CultureText.Get(defaultOptionsFormIgnoreImproperCaseText, newlang);
            if (OptionsFormIgnoreWordsInUppercaseText == CultureText.Get(defaultOptionsFormIgnoreWordsInUppercaseText, oldlang)) OptionsFormIgnoreWordsInUppercaseText = CultureText.Get(defaultOptionsFormIgnoreWordsInUppercaseText, newlang);
            if (OptionsFormIgnoreInternetAddressesText == CultureText.Get(defaultOptionsFormIgnoreInternetAddressesText, oldlang)) OptionsFormIgnoreInternetAddressesText = CultureText.Get(defaultOptionsFormIgnoreInternetAddressesText, newlang);
            if (OptionsFormRecheckTextText == CultureText.Get(defaultOptionsFormRecheckTextText, oldlang)) OptionsFormRecheckTextText = CultureText.Get(defaultOptionsFormRecheckTextText, newlang);
            if (OptionsFormTitleText == CultureText.Get(defaultOptionsFormTitleText, oldlang)) OptionsFormTitleText = CultureText.Get(defaultOptionsFormTitleText, newlang);
            if (OptionsFormUserDictionaryEditText == CultureText.Get(defaultOptionsFormUserDictionaryEditText, oldlang)) OptionsFormUserDictionaryEditText = CultureText.Get(defaultOptionsFormUserDictionaryEditText, newlang);
            if (OptionsFormIgnoreWordsWithNumbersText == CultureText.Get(defaultOptionsFormIgnoreWordsWithNumbersText, oldlang)) OptionsFormIgnoreWordsWithNumbersText = CultureText.Get(defaultOptionsFormIgnoreWordsWithNumbersText, newlang);

            // The eight user-dictionary texts come last. After this line every text that matched
            // its oldlang form is in the newlang form, and a view shows it only after ApplyTo.
            if (UserDictionaryFormAddText == CultureText.Get(defaultUserDictionaryFormAddText, oldlang)) UserDictionaryFormAddText = CultureText.Get(defaultUserDictionaryFormAddText, newlang);
            if (UserDictionaryFormCancelText == CultureText.Get(defaultUserDictionaryFormCancelText, oldlang)) UserDictionaryFormCancelText = CultureText.Get(defaultUserDictionaryFormCancelText, newlang);
            if (UserDictionaryFormContentsText == CultureText.Get(defaultUserDictionaryFormContentsText, oldlang)) UserDictionaryFormContentsText = CultureText.Get(defaultUserDictionaryFormContentsText, newlang);
            if (UserDictionaryFormDeleteText == CultureText.Get(defaultUserDictionaryFormDeleteText, oldlang)) UserDictionaryFormDeleteText= CultureText.Get(defaultUserDictionaryFormDeleteText, newlang);
            if (UserDictionaryFormDictionaryLabelText== CultureText.Get(defaultUserDictionaryFormDictionaryLabelText, oldlang)) UserDictionaryFormDictionaryLabelText = CultureText.Get(defaultUserDictionaryFormDictionaryLabelText, newlang);
            if (UserDictionaryFormOKText == CultureText.Get(defaultUserDictionaryFormOKText, oldlang)) UserDictionaryFormOKText = CultureText.Get(defaultUserDictionaryFormOKText, newlang);
            if (UserDictionaryFormTitleText == CultureText.Get(defaultUserDictionaryFormTitleText, oldlang)) UserDictionaryFormTitleText = CultureText.Get(defaultUserDictionaryFormTitleText, newlang);
            if (UserDictionaryFormWordLabelText == CultureText.Get(defaultUserDictionaryFormWordLabelText, oldlang)) UserDictionaryFormWordLabelText= CultureText.Get(defaultUserDictionaryFormWordLabelText, newlang);
        }

        /// <summary>
        /// Language the default texts were last switched to. It starts at ENGLISH, only
        /// ApplyLanguage changes it, and only the ResetText setter reads it.
        /// </summary>
        private LanguageType curLang = LanguageType.ENGLISH;
        /// <summary>
        /// Each default* field is the English lookup key for one text. None of them is reassigned
        /// anywhere in this class, and each equals the starting value of its property's backing
        /// field.
        /// </summary>
        private string defaultIgnoreButtonText = "&Ignore";
        private string defaultNotInDictionaryLabelText = "Not In Dictionary:";
        private string defaultInDictionaryLabelText = "In Dictionary:";
        private string defaultFinishedCheckingSelectionPopUpText = "Finished checking selection, would you like to check the rest of the text?";
        private string defaultFinishedCheckingSelectionPopUpTitle= "Finished Checking Selection";
        private string defaultCheckCompletePopUpText = "The spelling check is complete.";
        /// <summary>
        /// Three keys share "Spelling": this one, defaultDialogTitleText and
        /// defaultOptionsFormTitleText. Lookups and comparisons still happen per text, so the
        /// shared string causes no cross-over between them.
        /// </summary>
        private string defaultCheckCompletePopUpTitle = "Spelling";
        private string defaultCheckingSpellingText = "Checking Document...";
        private string defaultResumeButtonText = "&Resume";
        private string defaultDialogTitleText = "Spelling";
        private string defaultIgnoreAllButtonText = "Ignore &All";
        private string defaultAddButtonText = "A&dd";
        private string defaultSuggestionsLabelText = "Suggestions:";
        private string defaultChangeButtonText = "&Change";
        private string defaultChangeAllButtonText = "Chan&ge All";
        private string defaultCancelButtonText = "Canc&el";
        private string defaultFindSuggestionsLabelText = "Find Suggestions?";
        private string defaultFindingSuggestionsLabelText = "Finding Suggestions...";
        private string defaultRemoveDuplicateWordText = "Remove duplicate word";
        private string defaultNoSuggestionsText = "No Suggestions.";
        /// <summary>
        /// Key for OptionsButtonText, named without the Button part like its backing field
        /// optionsText.
        /// </summary>
        private string defaultOptionsText = "Options...";
        private string defaultUndoButtonText = "Undo";
        /// <summary>
        /// Key for LoadingDictionaryText, which only ApplyLanguage uses.
        /// </summary>
        private string defaultLoadingDictionaryText = "Loading Dictionary...";
        private string defaultOptionsFormCheckAsYouTypeText = "Check spelling as you type";
        private string defaultOptionsFormAlwaysSuggestCorrectionsText = "Always suggest corrections";
        private string defaultOptionsFormIgnoreInternetAddressesText = "Ignore internet addresses and emails";
        private string defaultOptionsFormIgnoreWordsWithNumbersText = "Ignore words with numbers";
        private string defaultOptionsFormIgnoreWordsInUppercaseText = "Ignore words in UPPERCASE";
        private string defaultOptionsFormSuggestFromMainDictionaryOnlyText = "Suggest from main dictionary only";
        /// <summary>
        /// Must keep the same escaped quotes as optionsFormIgnoreImproperCaseText so the two remain
        /// the same string.
        /// </summary>
        private string defaultOptionsFormIgnoreImproperCaseText = "Ignore improper case (eg. \"australia\", \"tABle\")";
        private string defaultOptionsFormBasicSettingsText = "Basic Settings";
        private string defaultOptionsFormAdvancedSettingsText = "Advanced Settings";
        private string defaultOptionsFormRecheckTextText = "Recheck Text";
        private string defaultOptionsFormUserDictionaryEditText = "User Dictionary...";
        private string defaultOptionsFormTitleText = "Spelling";
        private string defaultOptionsFormOKText = "OK";
        private string defaultOptionsFormCancelText = "Cancel";
        private string defaultUserDictionaryFormContentsText = "User Dictionary Contents";
        private string defaultUserDictionaryFormTitleText = "User Dictionary";
        private string defaultUserDictionaryFormWordLabelText = "Word:";
        private string defaultUserDictionaryFormDictionaryLabelText = "Dictionary:";
        private string defaultUserDictionaryFormDeleteText = "Delete";
        private string defaultUserDictionaryFormOKText = "OK";
        private string defaultUserDictionaryFormCancelText = "Cancel";
        /// <summary>
        /// Keys for the user-dictionary texts. OK and Cancel repeat the options-dialog keys but are
        /// looked up separately.
        /// </summary>
        private string defaultUserDictionaryFormAddText = "Add";
    }
}
