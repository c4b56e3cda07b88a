using System;
using System.Collections;
using System.IO;
using Zallavio.RapidSpell;
using System.ComponentModel;
using System.Threading;
using Zallavio.RapidSpell.Wpf;
using Zallavio.RapidSpell.Wpf.Options;
using Zallavio.RapidSpell.Wpf.DialogViews;
using Zallavio.RapidSpell.Wpf.Event;
using Zallavio.RapidSpell.Wpf.Localization;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Xaml;
namespace Zallavio.RapidSpell.Wpf
{
    // Apply the KLicenseProvider to this component
    [LicenseProvider(typeof(KLicenseProvider))]
    public class RapidSpellDialog : DesignableComponent
    {
        // A license object that represents the license applied by this
        // class' license provider
        License license = null;

        /// <summary>
        /// Created in Check() and recreated there once its dialog view has been disposed. It is
        /// null until the first Check().
        /// </summary>
        IUserInterfaceFormPresenter rs = null;
        private ICheckerEngine theSpellChecker = null;

        string settingsFileName = "RapidSpell_UserSettings.xml";


        private LanguageType guiLanguage = LanguageType.ENGLISH;
        private LanguageType languageParser = LanguageType.ENGLISH;

        private Options.UserOptions _UserOptions = null;
        private Options.OptionsPresenter _OptionsPresenter = null;
        private bool optionsEnabled = true;

        private ImageSource _icon = null;
        private WindowStyle _windowStyle = WindowStyle.SingleBorderWindow;
        private WindowStartupLocation _windowStartupLocation;

        /// <summary>
        /// Static, so the message appears at most once per AppDomain, not once per dialog instance.
        /// </summary>
        private static bool haveShownEval = false;

        /// <summary>
        /// Create a new RapidSpellDialog.
        /// </summary>
        public RapidSpellDialog() : base("RapidSpellDialog", 86, 28)
        {
            // Licence validation runs only when no key is set there. A LicenseException is
            // swallowed, so construction still succeeds and license stays null.
            if (ComClientInteropSupport._key == null) {
                try
                {
                    license = LicenseManager.Validate(typeof(RapidSpellDialog), this);
                }
                catch (LicenseException)
                {
                }
            }
        }

        /// <summary>
        /// Create a new RapidSpellDialog and add the new component to the container.
        /// </summary>
        ///<param name="container">
        ///The container where this component will be added to.
        ///</param>
        public RapidSpellDialog(IContainer container) : base("RapidSpellDialog", 86, 28)
        {
        }

        #region Editor Attributes

        /// <summary>
        /// Where to store user options.
        /// </summary>
        [Category("Behavior")]
        [Description("Where the user's options are stored.")]
        public Options.UserOptions.StorageType OptionsStorageLocation
        {
            get
            {
                return _StorageLocation;
            }
            // Only read when Options is assigned, including its lazy creation. A later change does
            // not reach an existing UserOptions.
            set {
                _StorageLocation = value;
            }
        }

        /// <summary>
        /// The ignore all operation scope.
        /// </summary>
        [Category("Behavior")]
        [Description("The scope that ignore-all should have.  Set to AllAssignedTextBoxes to perform the operation on all textboxes.")]
        public Zallavio.RapidSpell.Wpf.OperationScope AllOperationScope
        {
            get {
                return _AllOperationScope;
            }
            set {
                _AllOperationScope = value;
            }
        }

        /// <summary>
        /// Whether to warn of words which are duplicated ie. 'the the'
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to show duplicate words as errors (eg. 'this is is an error').")]
        public bool WarnDuplicates {
            get {
                return warnDuplicates;
            }
            set {
                warnDuplicates = value;
            }
        }

        /// <summary>
        /// Sets the texts and captions for all dialogs and messages.
        /// </summary>
        [Category("Appearance")]
        [Description("The UI texts.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DialogTexts Texts
        {
            get { return texts; }
            set { texts = value; }
        }

        [Category("Behavior")]
        [Description("Whether to ignore words with numbers in them (eg. A10 or 7-11).")]
        public bool IgnoreWordsWithDigits
        {
            get
            {
                return ignoreWordsWithDigits;
            }
            set
            {
                ignoreWordsWithDigits = value;
            }
        }

        /// <summary>
        /// Whether to show the dialog, even if there are no spelling errors to display initially.
        /// </summary>
        /// <value>false</value>
        [Category("Behavior")]
        [Description("Whether to show dialog even when there are no errors in the text box. If set to false causes a spell check before opening the dialog, if there are no errors a message box appears instead of the dialog.")]
        public bool AlwaysShowDialog
        {
            get
            {
                return alwaysShowDialog;
            }
            // When false, CheckPart2 runs a full check first and skips the dialog for a component
            // with no errors left.
            set
            {
                alwaysShowDialog = value;
            }
        }


        [Category("Behavior")]
        [Description("Whether to look for capitalized suggestions, note this will slow FindSuggestions down by about 7 times.")]
        public bool FindCapitalizedSuggestions
        {
            get
            {
                return findCapitalizedSuggestions;
            }
            set
            {
                findCapitalizedSuggestions = value;
            }
        }



        [Category("Appearance")]
        [Description("Whether 'not in dictionary' text box is multiline or single line.")]
        public bool QueryTextBoxMultiline
        {
            get
            {
                return queryTextBoxMultiline;
            }
            set
            {
                queryTextBoxMultiline = value;
            }
        }

        /// <summary>
        /// Whether to show this component in the taskbar.
        /// </summary>
        /// <value>false</value>
        [Category("Appearance")]
        [Description("Gets or sets a value indicating whether the form is displayed in the Windows taskbar.")]
        public bool ShowInTaskbar
        {
            get
            {
                return showInTaskBar;
            }
            set
            {
                showInTaskBar = value;
            }
        }

        /// <summary>
        /// Whether the spell checker runs modally, blocking the parent window.
        /// </summary>
        /// <value>false</value>
        [Category("Behavior")]
        [Description("Whether the spell checker will run modally. (Modal operation blocks the parent form).")]
        public bool Modal
        {
            get
            {
                return modal;
            }
            set
            {
                modal = value;
            }
        }

        /// <summary>
        /// Whether the dialog is drawn on top of every other window.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether the form is 'always on top'.")]
        public bool TopMost
        {
            get
            {
                return topMost;
            }
            set {
                topMost = value;
            }
        }

        /// <summary>
        /// Whether to show the 'check as you type' option in the options dialog.
        /// </summary>
        /// <value>false</value>
        [Category("Appearance")]
        [Description("Whether to show the 'check as you type' option check box in the options form.")]
        public bool ShowOptionForCheckAsYouType
        {
            get
            {
                return showOptionForCheckAsYouType;
            }
            set
            {
                showOptionForCheckAsYouType = value;
            }
        }

        /// <summary>
        /// Whether the dialog has a control box.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether a control box is displayed in the caption bar of the form.")]
        public bool ControlBox
        {
            get
            {
                return controlBox;
            }
            set {
                controlBox = value;
            }
        }

        /// <summary>
        /// The dialog location when it first opens.
        /// </summary>
        [Category("Appearance")]
        [Description("Where to position dialog the first time it is opened.")]
        public System.Windows.Point Location
        {
            get{
                return dialogLocation;
            }
            set {
                dialogLocation = value;
            }        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICheckerEngine CheckerEngine {
            get
            {
                // Created on first use, so callers never receive null. Dispose clears it, and the
                // next get then makes a new engine.
                if (theSpellChecker == null)
                    theSpellChecker = new RapidSpellChecker();
                return theSpellChecker;
            }
            set
            {
                // Null is ignored, so the current engine is kept.
                if (value != null)
                {
                    theSpellChecker = value;
                }
            }
        }

        /// <summary>
        /// The user interface form's presenter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IUserInterfaceFormPresenter UserInterfaceFormPresenter {
            get {
                return rs;
            }
        }

        #endregion

        ~RapidSpellDialog()
        {
            // Dispose touches the dialog view and WPF text components, which belong to the
            // dispatcher thread. The finalizer thread therefore posts the work to that dispatcher
            // without waiting for it, so a busy or shut-down dispatcher cannot block finalization.
            this.Dispatcher.BeginInvoke(new ThreadStart(delegate()
            {
                Dispose(true);
            }));
        }

        private void showEval()
        {
            if (!haveShownEval)
            {
                haveShownEval = true;
                System.Windows.MessageBox.Show("This is an evaluation version of RapidSpell's TX 16 support, to purchase please contact sales@vendor.example.");
            }
        }

        /// <summary>
        /// Whether to allow any case variations of words in the dictionary.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to allow words spelt with incorrect case, eg. 'africa', instead of 'Africa', this is more relaxed than AllowMixedCase.")]
        public bool AllowAnyCase
        {
            get
            {
                return allowAnyCase;
            }
            set
            {
                allowAnyCase = value;
            }
        }

        /// <summary>
        /// The WPF dialog's window style.
        /// </summary>
        [Category("Appearance")]
        [Description("The dialog window's style.")]
        public WindowStyle WindowStyle
        {
            get
            {
                return _windowStyle;
            }
            set
            {
                _windowStyle = value;
            }
        }

        /// <summary>
        /// The WPF dialog's icon.
        /// </summary>
        [Category("Appearance")]
        [Description("The dialog window's icon.")]
        public ImageSource Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
            }
        }

        /// <summary>
        /// The dialog's startup position.
        /// </summary>
        [Category("Appearance")]
        [Description("The dialog window's startup location.")]
        public WindowStartupLocation WindowStartupLocation
        {
            get
            {
                return _windowStartupLocation;
            }
            set
            {
                _windowStartupLocation = value;
                // Any assignment, even of the default value, marks the position as explicit.
                // ApplyFormProperties then applies it, and CheckerLoaded no longer uses Location
                // or the last remembered position.
                startPositionSet = true;
            }
        }

        /// <summary>
        /// Whether to ignore email addresses and URLs to websites.
        /// </summary>
        /// <value>true</value>
        [Category("Behavior")]
        [Description("Whether to ignore URLs and email addresses (requires V2Parser=true).")]
        public bool IgnoreURLsAndEmailAddresses
        {
            get
            {
                return ignoreURLsAndEmailAddresses;
            }
            set
            {
                ignoreURLsAndEmailAddresses = value;
            }
        }

        [Category("Behavior")]
        [Description("Whether to use parser version 2 - Set to false for backwards (pre v3.4) compatibility.")]
        public bool V2Parser
        {
            get
            {
                return v2Parser;
            }
            set
            {
                v2Parser = value;
            }
        }

        /// <summary>
        /// Whether to allow mixed case words - allowable case combinations are:
        /// AAAAAA
        /// ------
        /// 
        /// aaaaaa
        /// ------
        /// 
        /// Aaaaaa
        /// ------
        /// 
        /// aAAAAA
        /// </summary>
        /// <value>false</value>
        [Category("Behavior")]
        [Description("Whether to allow words spelt with mixed case, eg. MIxEd.")]
        public bool AllowMixedCase
        {
            get {
                return allowMixedCase;
            }
            set
            {
                allowMixedCase = value;
            }
        }

        /// <summary>
        /// The options values.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual  Options.UserOptions Options
        {
            get
            {
                // Goes through the setter rather than the field, so a freshly made UserOptions
                // also receives the file name, storage location and enabled flag.
                if (_UserOptions == null) Options = new Options.UserOptions();
                return _UserOptions;
            }
            set {

                // The file name, storage location and enabled flag are copied once, at assignment
                // time. Assigning null is allowed, and the next get replaces it with a new
                // UserOptions.
                _UserOptions = value;

                if (_UserOptions != null)
                {
                    _UserOptions.UserOptionsFileName = this.OptionsFileName;
                    _UserOptions.StorageLocation = this.OptionsStorageLocation;
                    _UserOptions.Enabled = this.OptionsEnabled;
                }

            }
        }

        [Description("The file name used to store the settings (by default in IsolatedStorage).  Changing this can ensure different applications have unique user settings.")]
        [Category("Behavior")]
        public string OptionsFileName
        {
            get
            {
                return settingsFileName;
            }
            // Copied into UserOptions only when Options is assigned. Changing it afterwards does
            // not affect an existing UserOptions.
            set
            {
                settingsFileName = value;
            }
        }

        /// <summary>
        /// The options presenter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual Options.OptionsPresenter OptionsPresenter
        {
            get
            {
                // Created on first use. CheckPart2 hands this same instance to each presenter.
                if (_OptionsPresenter == null) _OptionsPresenter = new Options.OptionsPresenter();
                return _OptionsPresenter;
            }
            set {
                _OptionsPresenter = value;
            }
        }

        /// <summary>
        /// Removes the TextBoxBase component from the list of TextBoxBases to be checked.
        /// </summary>
        /// <param name="textBoxBase">
        /// The TextBoxBase component to be removed from the list of
        /// components to check.
        /// </param>
        public virtual void RemoveTextComponent(TextBoxBase textBoxBase)
        {
            if (textComponents != null)
            {
                // RemoveTextComponent replaces the field with a new array, but foreach keeps
                // walking the array it started with. The loop therefore still visits every
                // original entry. Only direct WpfBaseAdapter entries are compared against
                // textBoxBase.
                foreach (ISpellCheckableTextComponent tc in textComponents)
                {
                    if(tc is WpfBaseAdapter)
                    if (((tc as WpfBaseAdapter).WrappedTextBox) == textBoxBase) RemoveTextComponent(tc);
                }
            }
        }

        /// <summary>
        /// Adds a TextBoxBase component to the list of TextBoxBases to be checked.
        /// </summary>
        /// <param name="textBoxBase">
        /// The component to be added to the list of components to check.
        /// </param>
        public virtual void AddTextComponent(TextBoxBase textBoxBase)
        {
            // Wraps the box in an adapter and adds it through the component overload, so it is
            // appended after any existing entries.
            AddTextComponent(WpfBaseAdapter.Create(textBoxBase, false) as ISpellCheckableTextComponent);
        }

        public void ClearTextComponents()
        {
            for (int i=0; i<textComponents.Length; i++) RemoveTextComponent(textComponents[i--]);
        }

        public virtual void AddTextComponent(ISpellCheckableTextComponent textComponent)
        {
            ArrayList a = new ArrayList();
            if (textComponents != null)
                a.AddRange(textComponents);
            a.Add(textComponent);
            // Goes through ThirdPartyTextComponentsToCheck, so Disposed handlers are moved to the
            // new array. Adding the same component twice gives two entries, and existing null
            // slots are kept.
            ThirdPartyTextComponentsToCheck = (ISpellCheckableTextComponent[])a.ToArray(typeof(ISpellCheckableTextComponent));
        }

        /// <summary>
        /// A component which supports the ISpellCheckableTextComponent interface.
        /// </summary>
        [Category("Behavior")]
        [Description("The 3rd Party Component that this GUI will spell check.")]
        [Browsable(false)]
        public ISpellCheckableTextComponent ThirdPartyTextComponentToCheck
        {
            get
            {
                // Returns the first component only while the list was last set through this
                // property. Setting TextBox clears the flag, and this getter then returns null.
                if (isChecking3rdParty)
                    return textComponents[0];
                else return null;
            }
            set
            {
                try
                {
                    // Null is ignored. A non-null value replaces the whole list with this single
                    // component.
                    if (value != null)
                    {

                        textComponents = new ISpellCheckableTextComponent[1];
                        textComponents[0] = value;

                        isChecking3rdParty = true;
                    }

                }
                catch (Exception e)
                {
                    // Any failure while assigning is reported in a message box instead of being
                    // thrown to the caller.
                    ShowMessageBox(e.Message, "Error");
                }
            }
        }
        /// <summary>
        /// The component which will be spell checked.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ISpellCheckableTextComponent[] ThirdPartyTextComponentsToCheck
        {
            get { return textComponents; }
            set
            {

                // A null array is rejected. To empty the list, use ClearTextComponents or
                // RemoveTextComponent.
                if (value == null)
                    throw new ArgumentNullException("Null argument passed to ThirdPartyTextComponentssToCheck.");

                if (value != null)
                {
                    // Handlers are detached from the old components before the swap and attached
                    // to the new ones, so a removed component that is disposed later no longer
                    // reaches textComponent_Disposed.
                    RemoveTextBoxEventHandlers();
                    textComponents = value;
                    AddTextBoxEventHandlers();
                }
            }
        }

        /// <summary>
        /// The text boxes to be spell checked.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TextBoxBase[] TextBoxBasesToCheck
        {
            get
            {
                return refComponentsToCheck;
            }
            set
            {

                if (value != null)
                {

                    refComponentsToCheck = value;

                    // Disposed handlers leave the old components and are attached to the new ones,
                    // as in ThirdPartyTextComponentsToCheck.
                    RemoveTextBoxEventHandlers();
                    // One slot per box, so textComponents[i] corresponds to
                    // refComponentsToCheck[i] and to the value of cptr while it is checked. A box
                    // that is neither a TextBox nor a RichTextBox leaves its slot null, and
                    // Check() skips it.
                    textComponents = new ISpellCheckableTextComponent[value.Length];                    

                    for (int i = 0; i < value.Length; i++)
                    {
                        if (refComponentsToCheck[i] != null)
                        {
                            if (refComponentsToCheck[i] is TextBox)
                                textComponents[i] = new WpfTextBoxAdapter(refComponentsToCheck[i] as TextBox, false);
                            else if (refComponentsToCheck[i] is RichTextBox)
                                textComponents[i] = new WpfRichTextBoxAdapter(refComponentsToCheck[i] as RichTextBox, false);

                        }
                        else
                            textComponents[i] = null;
                    }
                    AddTextBoxEventHandlers();
                                    
                }
                else
                {
                    // A null array clears only the stored reference. The adapters from the
                    // previous assignment stay in textComponents.
                    refComponentsToCheck = null;
                }
            }
        }

        private void RemoveTextBoxEventHandlers()
        {
            if (textComponents != null)
            {
                foreach (ISpellCheckableTextComponent tc in textComponents)
                {
                    if (tc != null) tc.Disposed -= new EventHandler(textComponent_Disposed);
                }
            }
        }

        private void AddTextBoxEventHandlers()
        {
            if (textComponents != null)
            {
                foreach (ISpellCheckableTextComponent tc in textComponents)
                {
                    if (tc != null) tc.Disposed += new EventHandler(textComponent_Disposed);
                }
            }
        }

        void textComponent_Disposed(object sender, EventArgs e)
        {
            // Forgets both the component and its ignore-once list once it has been disposed.
            ignoreOnceBadWords.Remove(sender);
            RemoveTextComponent(sender as ISpellCheckableTextComponent);
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed, otherwise false.
        /// </param>
        protected void Dispose(bool disposing)
        {

            Console.WriteLine("RSD.Disposing");
            // After this, textComponents is null, so Check() falls through to the "no text box"
            // exception until components are assigned again.
            ignoreOnceBadWords.Clear();
            RemoveTextBoxEventHandlers();
            textComponents = null;
            if (rs != null)
            {
                // Detaches the handlers attached in Check(), so the presenter no longer calls back
                // into this disposed dialog.
                rs.SpellCheckFinished -= new RapidSpellGUIPresenter.SpellCheckEventHandler(RSListenerEnd);
                rs.WordIgnored -= new WordIgnoredEventHandler(RSListenerIgnored);
                rs.WordChanged -= new WordChangedEventHandler(RSListenerChanged);
                rs.WordAdded -= new WordAddedEventHandler(RSListenerAdded);

                rs.CreateDialogView -= new CreateDialogViewEventHandler(rs_CreateDialogView);
                rs.CreateDialogViewOptions -= new CreateDialogViewOptionsEventHandler(rs_CreateDialogViewOptions);
                rs.CreateDialogViewUserDictionaryEdit -= new CreateDialogViewUserDictionaryEditEventHandler(rs_CreateDialogViewUserDictionaryEdit);
                rs.RecheckDocumentRequest -= new EventHandler(rs_RecheckDocumentRequest);

                if (rs.OptionsPresenter != null)
                    rs.OptionsPresenter.WordRemoved -= new WordRemovedEventHandler(OptionsPresenter_WordRemoved);

                rs.Ready -= new EventHandler(rs_Ready);
                rs.Undone -= new UndoEventHandler(rs_Undone);

                rs.DialogView.Dispose();
                
            }
            if (license != null)
                license.Dispose();

            license = null;

            // Only an engine of type RapidSpellChecker is disposed here. An engine of another
            // type, supplied through CheckerEngine, is left to whoever created it.
            if(theSpellChecker != null && theSpellChecker is RapidSpellChecker)
                ((RapidSpellChecker)theSpellChecker).Dispose();

            theSpellChecker = null;

        }

        /// <summary>
        /// Whether to check for compound words, setting this to true is essential for languages such as German which allow for compound words.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to check for compound words, setting this to true is essential for languages such as German which allow for compound words.")]
        public bool CheckCompoundWords
        {
            get
            {
                return checkCompoundWords;
            }
            set
            {
                checkCompoundWords = value;
            }
        }

        /// <summary>
        /// Whether to look for connected words in suggestions. Eg.myhouse -> my house.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to look for connected words in suggestions. Eg.myhouse -> my house")]
        public bool SuggestSplitWords {
            get
            {
                return suggestSplitWords;
            }
            set
            {
                suggestSplitWords = value;
            }
        }

        /// <summary>
        /// Whether to use the options.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to use user options.")]
        public virtual bool OptionsEnabled {
            get
            {
                return optionsEnabled;
            }
            // Copied into UserOptions.Enabled only when Options is assigned. errorsInTextBox reads
            // this property directly.
            set
            {
                optionsEnabled = value;
            }
        }

        /// <summary>
        /// The suggestions search method to use.
        /// </summary>
        /// <value>Hash suggestions</value>
        [Category("Behavior")]
        [Description("The suggestions algorithm to use.")]
        public SuggestionsMethodType SuggestionsMethod
        {
            get
            {
                return suggestionsMethod;
            }
            set
            {
                suggestionsMethod = value;
            }
        }

        /// <summary>
        /// The path to a User Dictionary.
        /// </summary>
        [Category("Behavior")]
        [Description("(Optional) The user dictionary file path, if this file doesn't exist it will be created.")]
        public string UserDictionaryFile
        {
            get
            {
                return userDictionaryFile;
            }
            set
            {
                userDictionaryFile = value;
            }
        }

        /// <summary>
        /// The dictionary to be used, if set to null the built-in US English dictionary will be used.
        /// </summary>
        [Category("Behavior")]
        [Description("(Optional) The file to be used as the main dictionary (either a full file path, or the name of an embedded resource), if this is null then the built-in US English dictionary is used.")]
        public string DictFilePath
        {
            get
            {
                return dictFilePath;
            }
            set
            {
                dictFilePath = value;
            }
        }

        /// <summary>
        /// The text parser.
        /// </summary>
        /// <value>
        /// LanguageType.English
        /// </value>
        [Category("Behavior")]
        [Description("The type of language parsing to use. Eg. If the dictionary is set to French, you should use the French parser.")]
        public LanguageType LanguageParser
        {
            get
            {
                return languageParser;
            }
            set
            {
                languageParser = value;
            }
        }

        /// <summary>
        /// The GUI language.
        /// </summary>
        /// <value>
        /// LanguageType.English
        /// </value>
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        [Description("The language to show the UI in.")]
        [RefreshProperties(RefreshProperties.All)]
        public LanguageType GUILanguage
        {
            get
            {
                return guiLanguage;
            }
            set
            {
                // The previous language is passed before the field is overwritten. Swapping these
                // two lines would hand ApplyLanguage the new language twice.
                Texts.ApplyLanguage(value, guiLanguage);
                guiLanguage = value;
            }
        }

        /// <summary>
        /// Whether to ignore XML/HTML tags.  
        /// </summary>
        /// <value>
        /// false
        /// </value>        
        [Category("Behavior")]
        [Description("Whether to ignore XML/HTML tags.  ")]
        public bool IgnoreXML
        {
            get
            {
                return ignoreXML;
            }
            set
            {
                ignoreXML = value;
            }
        }

        /// <summary>
        /// Whether to show the message box which appears when spell checking is complete.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to show the spell check complete dialog box at the end.")]
        public bool ShowFinishedBoxAtEnd
        {
            get
            {
                return showFinishedBoxAtEnd;
            }
            set
            {
                // origShowMessage keeps the caller's choice, because CheckPart2 overwrites
                // showFinishedBoxAtEnd with false while a multi-component run is in progress.
                // During such a run the getter can therefore return false.
                showFinishedBoxAtEnd = value;
                origShowMessage = value;
            }
        }

        /// <summary>
        /// Whether to show the options button.  If set to false the options button will not be shown, user
        /// will be unable to change options.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether to show the options button.")]
        public bool ShowOptionsButton
        {
            get
            {
                return showOptionsButton;
            }
            set
            {
                showOptionsButton = value;
            }
        }

        /// <summary>
        /// Whether to show the undo button.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether to show the undo button.")]
        public bool ShowUndoButton
        {
            get
            {
                return showUndoButton;
            }
            set
            {
                showUndoButton = value;
            }
        }

        /// <summary>
        /// Whether to show the context of the error in the 'not in dictionary' text box.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether to show the query in context of it's sentence/line.")]
        public bool ShowContextSentence
        {
            get
            {
                return showContextSentence;
            }
            set
            {
                showContextSentence = value;
            }
        }

        /// <summary>
        /// Whether to include the user dictionary in suggestions.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether the user dictionary should be used in finding suggestions for misspelt words.")]
        public bool IncludeUserDictionaryInSuggestions
        {
            get
            {
                return includeUserDictionaryInSuggestions;
            }
            set
            {
                includeUserDictionaryInSuggestions = value;
            }
        }

        /// <summary>
        /// Whether to check each textbox from the start of the text when there are multiple 
        /// spellcheckable controls.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to check each textbox from the start of the text when working with multiple textboxes.")]
        public bool CheckFromStartOfTextOnMultiples
        {
            get
            {
                return _CheckFromStartOfTextOnMultiples;
            }
            set
            {
                _CheckFromStartOfTextOnMultiples = value;
            }
        }

        /// <summary>
        /// Whether to ignore capitalized words.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to ignore words with capital letters.")]
        public bool IgnoreCapitalizedWords
        {
            get
            {
                return ignoreCapitalizedWords;
            }
            set
            {
                ignoreCapitalizedWords = value;
            }
        }

        /// <summary>
        /// Whether to ignore wrong sentence capitalization.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to ignore incorrect sentence capitalization.")]
        public bool IgnoreIncorrectSentenceCapitalization
        {
            get { return this._IgnoreIncorrectSentenceCapitalization; }
            set { this._IgnoreIncorrectSentenceCapitalization = value; }
        }

        /// <summary>
        /// Whether to ignore lower case "i"'s in English (they're perfectly valid English).
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to ignore lower case 'i' chars in English.")]
        public bool IgnoreInEnglishLowerCaseI
        {
            get
            {
                return ignoreInEnglishLowerCaseI;
            }
            set
            {
                ignoreInEnglishLowerCaseI = value;
            }
        }

        /// <summary>
        /// Sets the factor for words to consider suggestions for, lower values are faster but may consider less words 
        /// ie. offer less suggestions.  If this is less 1 this method won't do anything
        /// Posssible Levels are > 1 values are all valid
        /// </summary>
        [Category("Advanced")]
        [Description("Sets the factor for words to consider for suggestions, lower values are faster but consider less words for suggestions. If this <= 1 this method won't do anything.")]
        public int ConsiderationRange
        {
            // Not validated here. The value is passed to the presenter unchanged on every
            // CheckPart2.
            get
            {
                return considerationRange;
            }
            set
            {
                considerationRange = value;
            }
        }

        /// <summary>
        /// Whether to 'look into' text with hyphens (-), if the word has hyphens in it and 
        /// this is true,  the parts of the text around the hyphens will be checked individually.
        /// </summary>
        [Category("Advanced")]
        [Description("Whether to 'look into' text with hyphens (-), if the word has hyphens in it and this is true,  the parts of the text around the hyphens will be checked individually.")]
        public bool LookIntoHyphenatedText
        {
            get
            {
                return lookIntoHyphenatedText;
            }
            set
            {
                lookIntoHyphenatedText = value;
            }
        }

        /// <summary>
        /// This event is fired when the checking of a textbox begins.
        /// </summary>
        [Description("Fired when spell checking starts.")]
        public event SpellCheckEventHandler SpellCheckStarted
        {
            add
            {
                SpellCheckEventHandler oldHandler;
                SpellCheckEventHandler lastHandler;

                // This is a lock-free update, and the same pattern is used by every event below.
                // If another thread changed the handler between the read and the exchange,
                // CompareExchange returns that newer value, and the loop retries with it.
                do
                {
                    oldHandler = SpellCheckStartedHandler;
                    SpellCheckEventHandler newHandler =
                        (SpellCheckEventHandler)Delegate.Combine(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref SpellCheckStartedHandler, newHandler, oldHandler);
                }
                while (lastHandler != oldHandler);

            }
            remove
            {
                SpellCheckEventHandler oldHandler;
                SpellCheckEventHandler lastHandler;

                // Same retry loop, removing instead of combining. Removing a handler that is not
                // subscribed leaves the list unchanged.
                do
                {
                    oldHandler = SpellCheckStartedHandler;
                    SpellCheckEventHandler newHandler =
                        (SpellCheckEventHandler)Delegate.Remove(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref SpellCheckStartedHandler, newHandler, oldHandler);

                }
                while (lastHandler != oldHandler);

            }
        }

        /// <summary>
        /// This event is fired when the checking of a textbox ends.
        /// </summary>
        [Description("Fired when spell checking ends.")]
        public event SpellCheckEventHandler SpellCheckFinished
        {
            add
            {
                SpellCheckEventHandler oldHandler;
                SpellCheckEventHandler lastHandler;

                do
                {
                    oldHandler = SpellCheckFinishedHandler;
                    SpellCheckEventHandler newHandler =
                        (SpellCheckEventHandler)Delegate.Combine(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref SpellCheckFinishedHandler, newHandler, oldHandler);
                }
                while (lastHandler != oldHandler);

            }
            remove
            {
                SpellCheckEventHandler oldHandler;
                SpellCheckEventHandler lastHandler;

                do
                {
                    oldHandler = SpellCheckFinishedHandler;
                    SpellCheckEventHandler newHandler =
                        (SpellCheckEventHandler)Delegate.Remove(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref SpellCheckFinishedHandler, newHandler, oldHandler);

                }
                while (lastHandler != oldHandler);

            }
        }

        /// <summary>
        /// This event is fired when a word is ignored (user presses the Ignore or Ignore All button).
        /// </summary>
        [Description("Fired when a word (or all instances of) is ignored.")]
        public event WordIgnoredEventHandler WordIgnored
        {
            add
            {
                WordIgnoredEventHandler oldHandler;
                WordIgnoredEventHandler lastHandler;

                do
                {
                    oldHandler = WordIgnoredHandler;
                    WordIgnoredEventHandler newHandler =
                        (WordIgnoredEventHandler)Delegate.Combine(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref WordIgnoredHandler, newHandler, oldHandler);
                }
                while (lastHandler != oldHandler);

            }
            remove
            {
                WordIgnoredEventHandler oldHandler;
                WordIgnoredEventHandler lastHandler;

                do
                {
                    oldHandler = WordIgnoredHandler;
                    WordIgnoredEventHandler newHandler =
                        (WordIgnoredEventHandler)Delegate.Remove(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref WordIgnoredHandler, newHandler, oldHandler);

                }
                while (lastHandler != oldHandler);

            }
        }

        /// <summary>
        /// This event is fired when a word is changed (user presses the Change or Change All button).
        /// </summary>
        [Description("Fired when a word (or all instances of) is changed.")]
        public event Zallavio.RapidSpell.Wpf.WordChangedEventHandler WordChanged
        {
            add
            {
                WordChangedEventHandler oldHandler;
                WordChangedEventHandler lastHandler;

                do
                {
                    oldHandler = WordChangedHandler;
                    WordChangedEventHandler newHandler =
                        (WordChangedEventHandler)Delegate.Combine(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref WordChangedHandler, newHandler, oldHandler);
                }
                while (lastHandler != oldHandler);

            }
            remove
            {
                WordChangedEventHandler oldHandler;
                WordChangedEventHandler lastHandler;

                do
                {
                    oldHandler = WordChangedHandler;
                    WordChangedEventHandler newHandler =
                        (WordChangedEventHandler)Delegate.Remove(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref WordChangedHandler, newHandler, oldHandler);

                }
                while (lastHandler != oldHandler);
            }
        }

        /// <summary>
        /// This event is fired when checking begins on a textbox, and is mainly used when you have multiple text boxes
        /// to spell check, eg. when working with a number of textboxes on a form a View might want open and close each
        /// textbox as it is being checked.
        /// </summary>
        [Description("Fired when spell check starts on a text box (used in multiple text box checking situations).")]
        public event TextBoxSpellCheckEventHandler SpellCheckStartedTextBox
        {
            add
            {
                TextBoxSpellCheckEventHandler oldHandler;
                TextBoxSpellCheckEventHandler lastHandler;

                do
                {
                    oldHandler = SpellCheckStartedTextBoxHandler;
                    TextBoxSpellCheckEventHandler newHandler =
                        (TextBoxSpellCheckEventHandler)Delegate.Combine(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref SpellCheckStartedTextBoxHandler, newHandler, oldHandler);
                }
                while (lastHandler != oldHandler);

            }
            remove
            {
                TextBoxSpellCheckEventHandler oldHandler;
                TextBoxSpellCheckEventHandler lastHandler;

                do
                {
                    oldHandler = SpellCheckStartedTextBoxHandler;
                    TextBoxSpellCheckEventHandler newHandler =
                        (TextBoxSpellCheckEventHandler)Delegate.Remove(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref SpellCheckStartedTextBoxHandler, newHandler, oldHandler);

                }
                while (lastHandler != oldHandler);

            }
        }

        /// <summary>
        /// This event is fired when checking ends on a textbox, and is mainly used when you have multiple text boxes
        /// to spell check, eg. when working with a number of textboxes on a form a View might want open and close each
        /// textbox as it is being checked.
        /// </summary>
        [Description("Fired when spell check finishes on a text box (used in multiple text box checking situations).")]
        public event TextBoxSpellCheckEventHandler SpellCheckFinishedTextBox
        {
            add
            {
                TextBoxSpellCheckEventHandler oldHandler;
                TextBoxSpellCheckEventHandler lastHandler;

                do
                {
                    oldHandler = SpellCheckFinishedTextBoxHandler;
                    TextBoxSpellCheckEventHandler newHandler =
                        (TextBoxSpellCheckEventHandler)Delegate.Combine(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref SpellCheckFinishedTextBoxHandler, newHandler, oldHandler);
                }
                while (lastHandler != oldHandler);

            }
            remove
            {
                TextBoxSpellCheckEventHandler oldHandler;
                TextBoxSpellCheckEventHandler lastHandler;

                do
                {
                    oldHandler = SpellCheckFinishedTextBoxHandler;
                    TextBoxSpellCheckEventHandler newHandler =
                        (TextBoxSpellCheckEventHandler)Delegate.Remove(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref SpellCheckFinishedTextBoxHandler, newHandler, oldHandler);

                }
                while (lastHandler != oldHandler);

            }
        }

        /// <summary>
        /// Fired when a word is added to the user dictionary.
        /// </summary>
        [Description("Fired when a word is added to user dictionary.")]
        public event Zallavio.RapidSpell.Wpf.WordAddedEventHandler WordAdded
        {
            add
            {
                WordAddedEventHandler oldHandler;
                WordAddedEventHandler lastHandler;

                do
                {
                    oldHandler = WordAddedHandler;
                    WordAddedEventHandler newHandler =
                        (WordAddedEventHandler)Delegate.Combine(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref WordAddedHandler, newHandler, oldHandler);
                }
                while (lastHandler != oldHandler);
            }
            remove
            {
                WordAddedEventHandler oldHandler;
                WordAddedEventHandler lastHandler;

                do
                {
                    oldHandler = WordAddedHandler;
                    WordAddedEventHandler newHandler =
                        (WordAddedEventHandler)Delegate.Remove(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref WordAddedHandler, newHandler, oldHandler);

                }
                while (lastHandler != oldHandler);

            }
        }

        /// <summary>
        /// This event is fired when a word is removed from the user dictionary.
        /// </summary>
        [Description("Fired when a word is removed from user dictionary.")]
        public event Zallavio.RapidSpell.Wpf.WordRemovedEventHandler WordRemoved
        {
            add
            {
                WordRemovedEventHandler oldHandler;
                WordRemovedEventHandler lastHandler;

                do
                {
                    oldHandler = WordRemovedHandler;
                    WordRemovedEventHandler newHandler =
                        (WordRemovedEventHandler)Delegate.Combine(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref WordRemovedHandler, newHandler, oldHandler);
                }
                while (lastHandler != oldHandler);

            }
            remove
            {
                WordRemovedEventHandler oldHandler;
                WordRemovedEventHandler lastHandler;

                do
                {
                    oldHandler = WordRemovedHandler;
                    WordRemovedEventHandler newHandler =
                        (WordRemovedEventHandler)Delegate.Remove(oldHandler, value);
                    lastHandler = System.Threading.Interlocked.CompareExchange(ref WordRemovedHandler, newHandler, oldHandler);

                }
                while (lastHandler != oldHandler);

            }
        }

        /// <summary>
        /// Enable events to invoke on WPF dispatcher thread.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        internal object ProxyInvoke(Delegate d)
        {
            // Runs the delegate on the thread that owns this object and blocks the caller until it
            // has completed.
            return this.Dispatcher.Invoke(d);
        }

        
        #region Methods

        /// <summary>
        /// Calls the Close method on any open dialog.  
        /// </summary>
        public void Close()
        {
            // A view that has already been disposed is left alone, so calling Close twice has no
            // effect.
            if (rs != null && !rs.DialogView.IsDisposed)
            {
                rs.DialogView.Close();
            }
        }

        /// <summary>
        /// Resets the list of ignored words, useful for telling the spell checker to recheck words in
        /// textboxes which have already been checked.
        /// </summary>
        public virtual void ResetIgnoredWords()
        {
            // Clears both the per-component ignore-once lists and the engine's ignore list.
            // Calling this with no engine yet creates one through the CheckerEngine getter.
            ignoreOnceBadWords.Clear();
            CheckerEngine.IgnoreList.Clear();
        }

        /// <summary>
        /// Whether to check textboxes which are disabled.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to spell check textboxes which are disabled.")]
        public bool CheckDisabledTextBoxes{
            get { return _CheckDisabledTextBoxes; }
            set { _CheckDisabledTextBoxes = value; }
        }

        /// <summary>
        /// Whether to check readonly textboxes.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to spell check textboxes which are readonly.")]
        public bool CheckReadOnlyTextBoxes {
            get { return _CheckReadOnlyTextBoxes; }
            set { _CheckReadOnlyTextBoxes = value; }
        }

        public void Check()
        {
            // A null slot is skipped by advancing cptr and recursing, one slot per call. Null
            // slots come from unsupported box types or from null entries passed to
            // TextBoxBasesToCheck. Past the last slot cptr is rewound and the run ends as in
            // RSListenerEnd.
            if ((textComponents != null) && (textComponents.Length > 0) && textComponents[cptr] == null
                && Array.Exists(textComponents, c => c != null))
            {
                //That text component is not there any more (eg. it was disposed of)
                cptr++;                
                if (cptr < textComponents.Length) Check();
                else
                {
                    cptr = 0;
                    if (SpellCheckFinishedHandler != null) SpellCheckFinishedHandler(this, new SpellCheckEventArgs());
                }
            }
            else
            {
                // Reached when the list is null or empty, or holds no box at all.
                if (textComponents == null || textComponents.Length == 0 || textComponents[cptr] == null)
                    throw new Exception("Cannot call RapidSpellDialog.Check() without setting a text box to check. See TextBoxBaseToCheck or ThirdPartyTextComponentToCheck properties.");

                //Begin Spell Check (Modeless - ie. return from this method immediately)
                if (rs == null || rs.DialogView.IsDisposed)
                {
                    if (rs != null) rs.Dispose();

                    // The default presenter is offered to CreateUserInterfaceFormPresenter
                    // subscribers, who may replace NewPresenter with their own.
                    CreateUserInterfaceFormPresenterEventArgs e = new CreateUserInterfaceFormPresenterEventArgs(new RapidSpellGUIPresenter());
                    OnCreateUserInterfaceFormPresenter(e);

                    rs = e.NewPresenter;
                    // The presenter shares this dialog's engine. Engine settings made in
                    // CheckPart2 and errorsInTextBox therefore act on the same object the
                    // presenter checks with.
                    rs.CheckerEngine = CheckerEngine;
                    rs.SpellCheckFinished += new RapidSpellGUIPresenter.SpellCheckEventHandler(RSListenerEnd);
                    rs.WordIgnored += new WordIgnoredEventHandler(RSListenerIgnored);
                    rs.WordChanged += new WordChangedEventHandler(RSListenerChanged);
                    rs.WordAdded += new WordAddedEventHandler(RSListenerAdded);
                    rs.CreateDialogView += new CreateDialogViewEventHandler(rs_CreateDialogView);
                    rs.CreateDialogViewOptions += new CreateDialogViewOptionsEventHandler(rs_CreateDialogViewOptions);
                    rs.CreateDialogViewUserDictionaryEdit += new CreateDialogViewUserDictionaryEditEventHandler(rs_CreateDialogViewUserDictionaryEdit);
                    rs.RecheckDocumentRequest += new EventHandler(rs_RecheckDocumentRequest);
                    rs.Ready += new EventHandler(rs_Ready);
                    rs.Undone += new UndoEventHandler(rs_Undone);
                    rs.UserQuery += new UserQueryEventHandler(rs_UserQuery);
                    // Raised only when a presenter is created here. A run across several
                    // components that reuses one presenter raises SpellCheckStarted once.
                    RSListenerStart(this, new SpellCheckEventArgs());                
                }

                //Part 2
                CheckPart2();
            }

            
        }

        private void CheckPart2()
        {
            // A null or empty path leaves the presenter's user dictionary setting unchanged.
            if (userDictionaryFile != null && !userDictionaryFile.Equals(""))
                rs.UserDictionaryFile = userDictionaryFile;

            rs.Options = this.Options;
            rs.OptionsPresenter = OptionsPresenter;
            rs.OptionsPresenter.WordRemoved -= new WordRemovedEventHandler(OptionsPresenter_WordRemoved);
            rs.OptionsPresenter.WordRemoved += new WordRemovedEventHandler(OptionsPresenter_WordRemoved);
            // The options view edits the engine's own user dictionary, not a copy held by the
            // options.
            rs.Options.UserDictionary = CheckerEngine.userDictionary;


            // With options disabled, the options button is hidden whatever ShowOptionsButton says.
            if (this.Options.Enabled) 
                rs.DialogView.ShowOptionsButton = ShowOptionsButton;
            else
                rs.DialogView.ShowOptionsButton = false;

            OptionsPresenter.ShowCheckAsYouTypeOption = showOptionForCheckAsYouType;
            rs.DialogView.ShowUndoButton = ShowUndoButton;


            rs.SuggestionsMethod = suggestionsMethod;
            rs.WarnDuplicates = WarnDuplicates;
            rs.ShowContextSentence = ShowContextSentence;
            rs.IgnoreCapitalizedWords = ignoreCapitalizedWords;
            rs.IgnoreIncorrectSentenceCapitalization = IgnoreIncorrectSentenceCapitalization;
            rs.IgnoreInEnglishLowerCaseI = IgnoreInEnglishLowerCaseI;
            rs.ConsiderationRange = considerationRange;
            rs.SeparateHyphenWords = separateHyphenWords;
            rs.IncludeUserDictionaryInSuggestions = includeUserDictionaryInSuggestions;
            rs.LookIntoHyphenatedText = lookIntoHyphenatedText;
            rs.IgnoreXML = ignoreXML;
            // There are three cases. A non-empty path is passed on, and null is passed on
            // explicitly. An empty string leaves whatever path the presenter already holds.
            if (dictFilePath != null && !dictFilePath.Equals(""))
                rs.DictFilePath = dictFilePath;
            else if (dictFilePath == null)
                rs.DictFilePath = null;  
            rs.LanguageParser = languageParser;
            rs.GUILanguage = guiLanguage;

            // For all but the last component, the finished box is suppressed and origShowMessage
            // is restored for the last one. With 3 components, cptr 0 and 1 force false, and cptr
            // 2 uses whatever the user set through ShowFinishedBoxAtEnd.
            if ((cptr < (textComponents.Length - 1)))
            {
                //multiple textbox situation, first or mid-component
                //do not show the spellcheck complete message box
                //since there are more text boxes to spell check
                showFinishedBoxAtEnd = false;
            }
            else
            {
                //set the showfinished flag back to its original value
                //since this is the last textbox in the series.
                showFinishedBoxAtEnd = origShowMessage;
            }
            rs.ShowFinishedMessageBox = showFinishedBoxAtEnd;

            // These engine settings can be replaced again by errorsInTextBox from the stored user
            // options when options are enabled.
            rs.CheckerEngine.IgnoreURLsAndEmailAddresses = this.ignoreURLsAndEmailAddresses;
            rs.CheckerEngine.V2Parser = this.v2Parser;

            rs.CheckerEngine.AllowAnyCase = this.allowAnyCase;
            rs.CheckerEngine.AllowMixedCase = this.allowMixedCase;
            rs.AllOperationScope = AllOperationScope;
            rs.CheckCompoundWords = this.checkCompoundWords;
            rs.SuggestSplitWords = this.suggestSplitWords;
            rs.IgnoreWordsWithDigits = this.ignoreWordsWithDigits;
            rs.ModalMode = this.modal;
            rs.FindCapitalizedSuggestions = this.FindCapitalizedSuggestions;
            rs.DialogView.QueryTextBoxMultiline = this.QueryTextBoxMultiline;
            
            // Window-level appearance settings only reach views that are WPF Windows. A custom
            // view of another type keeps its own settings.
            if (rs.DialogView is Window) ApplyFormProperties(rs.DialogView as Window);

            rs.Load += new EventHandler(CheckerLoaded);
            
            Texts.ApplyTo(rs);
            // Keeps the presenter alive between components so one dialog carries on across them,
            // and disposes it only after the last one. With 3 components, cptr 0 and 1 give false
            // and cptr 2 gives true. A single component always gives true.
            if (textComponents.Length > 1 && (cptr != (textComponents.Length - 1)))
                rs.DisposeAtEnd = false;
            else
                rs.DisposeAtEnd = true;

            //Tell the subscribers that a checking is being started.
            OnSpellCheckStartedTextBox(new TextBoxSpellCheckEventArgs(cptr));

            // Each component gets its own ignore-once list, created lazily. The same ArrayList
            // instance goes to the presenter and to errorsInTextBox, and ProcessIgnoreOnce appends
            // to it, so all three share one list.
            if (!ignoreOnceBadWords.ContainsKey(textComponents[cptr]))
                ignoreOnceBadWords[textComponents[cptr]] = new ArrayList();
            rs.SetIgnoreOnceBadWords((ArrayList)ignoreOnceBadWords[textComponents[cptr]]);

            // Reset for every component. It becomes true only when the branch below decides not to
            // show the dialog.
            guiSkipped = false;

            // AlwaysShowDialog skips the pre-check, but read-only and disabled rules still apply.
            if (AlwaysShowDialog && IsTextBoxCheckable(textComponents[cptr]))
            {
                // Starting from the beginning of the text is only requested when there is more
                // than one component.
                rs.CheckFromStartOfText = (textComponents.Length > 1 && CheckFromStartOfTextOnMultiples);
                rs.Check(textComponents[cptr]);
            }
            else if (IsTextBoxCheckable(textComponents[cptr]) && errorsInTextBox(textComponents[cptr], rs.CheckerEngine, (ArrayList)ignoreOnceBadWords[textComponents[cptr]]))
            {
                rs.CheckFromStartOfText = (textComponents.Length > 1 && CheckFromStartOfTextOnMultiples);
                rs.Check(textComponents[cptr]);
            }
            else
            {
                // No dialog is shown for this component. The presenter therefore never raises
                // SpellCheckFinished, so RSListenerEnd is called directly below to advance cptr
                // and keep a multi-component run moving.
                guiSkipped = true;
                if (showFinishedBoxAtEnd)
                    ShowMessageBox(CultureText.Get(Texts.CheckCompletePopUpText, guiLanguage), CultureText.Get(Texts.CheckCompletePopUpTitle, guiLanguage));
                // Removal and disposal happen only on the last component. Otherwise the presenter
                // is kept for the components still to come.
                if (rs.DisposeAtEnd && rs.DialogView.Visible)
                    rs.Remove();
                else if (rs.DisposeAtEnd) //not disposed
                    rs.Dispose();

                RSListenerEnd(this, new SpellCheckEventArgs(false));

            }
        }

        void ShowMessageBox(string text, string title) {
            WPFMessageBox.Show(title, text,MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        void OptionsPresenter_WordRemoved(object sender, WordRemovedEventArgs e)
        {
            // Re-raised with this dialog as sender instead of the options presenter.
            if (WordRemovedHandler != null) WordRemovedHandler(this,e);
        }

        private const int GWL_STYLE = -16, WS_SYSMENU = 0x80000;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Applies form options.
        /// </summary>
        /// <param name="form"></param>
        private void ApplyFormProperties(Window form)
        {
            form.Topmost = TopMost;
            form.WindowStyle = WindowStyle;
            form.Icon = Icon;
            form.ShowInTaskbar = ShowInTaskbar;
            // Applied only after WindowStartupLocation has been assigned. Otherwise CheckerLoaded
            // positions the dialog.
            if (startPositionSet) form.WindowStartupLocation = WindowStartupLocation;
            // Without a control box the caption keeps its title but loses the system menu and its
            // buttons. The style is changed once the window has its handle.
            if (!ControlBox) form.SourceInitialized += (s, e) =>
            {
                IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(form).Handle;
                SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
            };

        }

        /// <summary>
        /// This method is called when spell checking starts.
        /// </summary>
        /// <param name="e">Any data passed with the event.</param>
        protected virtual void OnSpellCheckStartedTextBox(TextBoxSpellCheckEventArgs e)
        {
            if (SpellCheckStartedTextBoxHandler != null) SpellCheckStartedTextBoxHandler(this, e);
        }

        /// <summary>
        /// This method is called when spell checking a textbox finishes.
        /// </summary>
        /// <param name="e">Any data passed with the event.</param>
        protected virtual void OnSpellCheckFinishedTextBox(TextBoxSpellCheckEventArgs e)
        {
            if (SpellCheckFinishedTextBoxHandler != null)
                SpellCheckFinishedTextBoxHandler(this,
                    new TextBoxSpellCheckEventArgs(cptr));
        }

        private void rs_UserQuery(object s, UserQueryEventArgs e)
        {
            if (UserQuery!=null) UserQuery(this, e);
        }

        void rs_Undone(object sender, UndoEventArgs e)
        {
            if (Undone != null) Undone(this, e);
        }

        private bool IsTextBoxCheckable(ISpellCheckableTextComponent spellCheckableTextComponent)
        {
            // A component is checked only if it is writable or read-only checking is on, and it is
            // enabled or disabled checking is on. For example, an enabled read-only box is checked
            // only when CheckReadOnlyTextBoxes is true.
            return (!spellCheckableTextComponent.ReadOnly || CheckReadOnlyTextBoxes) && 
                (spellCheckableTextComponent.Enabled || CheckDisabledTextBoxes);
        }



        private void rs_CreateDialogViewUserDictionaryEdit(object sender, CreateDialogViewUserDictionaryEditEventArgs e)
        {
            OnCreateDialogViewUserDictionaryEdit(e);
        }
        void rs_CreateDialogViewOptions(object s, CreateDialogViewOptionsEventArgs e)
        {
            OnCreateDialogViewOptions(e);
        }
        protected virtual void OnCreateDialogViewUserDictionaryEdit(CreateDialogViewUserDictionaryEditEventArgs e)
        {
            if (CreateDialogViewUserDictionaryEdit != null) CreateDialogViewUserDictionaryEdit(this, e);
            // A subscriber may supply its own view. Otherwise the default is created, and the
            // texts are applied to either one.
            if (e.NewView == null) e.NewView = new WPFUserDictionaryEdit();
            Texts.ApplyTo(e.NewView);
        }

        protected virtual void OnCreateDialogViewOptions(CreateDialogViewOptionsEventArgs e)
        {
            if (CreateDialogViewOptions != null) CreateDialogViewOptions(this, e);
            // A subscriber may supply its own view. Otherwise the default is created, and the
            // texts are applied to either one.
            if (e.NewView == null) e.NewView = new WPFOptions();
            Texts.ApplyTo(e.NewView);
        }

        private void rs_RecheckDocumentRequest(object sender, EventArgs e)
        {
            // The ignore lists are cleared before subscribers are told, so the recheck reports
            // previously ignored words again.
            ResetIgnoredWords();
            if (RecheckDocumentRequest!=null) RecheckDocumentRequest(this, e);
        }

        /// <summary>
        /// Dialog is ready.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rs_Ready(object sender, EventArgs e)
        {
            if (Ready != null) Ready(this, e);
        }

        private void rs_CreateDialogView(object sender, CreateDialogViewEventArgs e)
        {
            OnCreateDialogView(e);
        }

        /// <summary>
        /// This allows the user to overide the creation of the default view, and return their own subclassed views.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCreateDialogView(CreateDialogViewEventArgs e)
        {
            if (CreateDialogView != null) CreateDialogView(this,e);
        }

        /// <summary>
        /// This allows the user to overide the creation of the default UIFormPresenter.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCreateUserInterfaceFormPresenter(CreateUserInterfaceFormPresenterEventArgs e)
        {
            if (CreateUserInterfaceFormPresenter != null) CreateUserInterfaceFormPresenter(this, e);
        }

        /// <summary>
        /// Checks a text component for bad words that have not been ignored.
        /// </summary>
        /// <param name="textComponent">
        /// Text component to work with.
        /// </param>
        /// <param name="engine">
        /// The checker engine to use.
        /// </param>
        /// <param name="ignoreOnceBadWords">
        /// Bad words which were ignored once in this text component.
        /// </param>
        private bool errorsInTextBox(ISpellCheckableTextComponent textComponent, ICheckerEngine engine, ArrayList ignoreOnceBadWords)
        {
            try
            {
                // Component properties are written into Options first, and then Load() reads the
                // stored user settings over them. For these five engine settings, the user's saved
                // choices win over the values assigned on this component. This only happens when
                // options are enabled and not in design mode.
                if (OptionsEnabled && !DesignMode)
                {
                    this.Options.SetUserOptions(
                        this.Options.CheckAsYouType,
                        this.IncludeUserDictionaryInSuggestions,
                        this.IgnoreWordsWithDigits,
                        this.IgnoreURLsAndEmailAddresses,
                        this.IgnoreCapitalizedWords,
                        this.AllowMixedCase,
                        this.AllowAnyCase,
                        this.Options.FindSuggestions,
                        false);

                    this.Options.Load();

                    engine.AllowAnyCase = this.Options.AllowAnyCase;
                    engine.AllowMixedCase = this.Options.AllowMixedCase;
                    engine.SetIgnoreCapitalizedWords(this.Options.IgnoreCapitalizedWords);
                    engine.IgnoreURLsAndEmailAddresses = this.Options.IgnoreURLsAndEmailAddresses;
                    engine.IgnoreWordsWithDigits = this.Options.IgnoreWordsWithDigits;
                }
                engine.SetOptionalContext("", null); 
                engine.Check(textComponent.Text, true);
                BadWord badWord;
                // Returns on the first bad word that is not in this component's ignore-once list.
                // A component whose only errors were ignored once is treated as clean, and its
                // dialog is skipped.
                while ((badWord = engine.NextBadWord()) != null)
                {
                    if (!RapidSpellGUIPresenter.BadWordIsIgnored(badWord, ignoreOnceBadWords))
                        return true;
                }
                return false;
            }
            catch (OutOfMemoryException)
            {
                return true;
            }
        }

        private void CheckerLoaded(object sender, EventArgs e)
        {
            //if no startup location was set, position the dialog where it was last, or at the initial location.
            if (!startPositionSet)
            {

                // (-1,-1) means no position has been recorded yet. RSListenerEnd records one only
                // when both coordinates are above 0, so a dialog closed at X=0 or at a negative
                // coordinate reopens at Location instead.
                if (guiLoc.X != -1 && guiLoc.Y != -1)
                    rs.DialogView.Location = guiLoc;
                else
                    rs.DialogView.Location = Location;
            }            
        }

        /// <summary>
        /// These are the listeners for the rsp spell checker native class.  They are implemented to provide the overall spell
        /// check start event, ignore once event etc for the gui spell check as a whole.
        /// </summary>
        /// <param name="sender">
        /// Object from which the event originated.
        /// </param>
        /// <param name="e">
        /// Any arguments associated with this event.
        /// </param>
        private void RSListenerStart(object sender, Event.SpellCheckEventArgs e)
        {
            if (SpellCheckStartedHandler != null) SpellCheckStartedHandler(this, e);
        }

        private void RSListenerEnd(object sender, SpellCheckEventArgs e)
        {
            // Remembers where the user left the dialog, so the dialog for the next component in a
            // run opens in the same place.
            if (rs.DialogView.Location.X > 0 && rs.DialogView.Location.Y > 0)
                guiLoc = rs.DialogView.Location;

            OnSpellCheckFinishedTextBox(new TextBoxSpellCheckEventArgs(cptr));

            // Advances to the next component. Check() then skips any null slots it finds.
            cptr++;
                        
            // Moves on only while components remain and the user did not cancel. guiSkipped lets
            // the run continue after a component whose dialog was never shown, because in that
            // case rs.Cancelled still reflects an earlier dialog and not this one.
            if (cptr < textComponents.Length && (!rs.Cancelled || guiSkipped))
            {
                Check();
            }
            else
            {
                // Rewinding cptr here lets the next Check() start again from the first component.
                // SpellCheckFinished is raised once for the whole run, whether it completed or was
                // cancelled.
                cptr = 0;

                if (SpellCheckFinishedHandler != null) SpellCheckFinishedHandler(this, e);
                
                
            }
        }

        /// <summary>
        /// Accepts either a component that is already spell-checkable, or a TextBoxBase. A
        /// TextBoxBase is matched against the adapters in textComponents, either directly or inside
        /// a SpellCheckableTextComponentWrapper. Returns null when nothing matches.
        /// </summary>
        private ISpellCheckableTextComponent FindISpellCheckableTextComponent(object textBox)
        {
            if (textBox is ISpellCheckableTextComponent)
                return textBox as ISpellCheckableTextComponent;
            else
            {
                if (textBox is TextBoxBase) {
                    for (int i = 0; i < textComponents.Length; i++)
                    {
                        if (textComponents[i] is SpellCheckableTextComponentWrapper)
                        {
                            if ((textComponents[i] as SpellCheckableTextComponentWrapper)
                                .InnerSpellCheckableTextComponent is WpfBaseAdapter)
                                if ((((textComponents[i] as SpellCheckableTextComponentWrapper).InnerSpellCheckableTextComponent as WpfBaseAdapter).WrappedTextBox == textBox))
                                    return textComponents[i];
                        }
                        if (textComponents[i] is WpfBaseAdapter)
                        {
                            if (((textComponents[i] as WpfBaseAdapter).WrappedTextBox == textBox))
                                return textComponents[i];
                        }

                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Handles ignoring of words which user specifies to only ignore once ie. non-proper nouns.  This is
        /// important to consider when checking multiple textboxes in the same form, since ignoring a word once
        /// for one textbox shouldn't always ignore that word for all textboxes.
        /// </summary>
        /// <param name="e"></param>
        internal void ProcessIgnoreOnce(WordIgnoredEventArgs e)
        {
            // Only ignore-once is recorded here, keyed by component, so the same word in another
            // text box is still reported. Ignore-all (e.All) is not stored in these lists.
            if (!e.All)
            {

                ISpellCheckableTextComponent textBoxBase = FindISpellCheckableTextComponent(e.TextBox);
                // When the text box cannot be matched to a registered component, nothing is
                // recorded. The word would then be reported again in a later pre-check. A word
                // already in the list (the dialog's own ignore, handed back by as-you-type's
                // IgnoreOnce through the coupler) is not added twice, so one undo cancels it.
                if(textBoxBase != null && !RapidSpellGUIPresenter.BadWordIsIgnored(e.BadWord, ignoreOnceBadWords[textBoxBase] as ArrayList)){
                    if (!ignoreOnceBadWords.ContainsKey(textBoxBase))
                    {
                        ignoreOnceBadWords[textBoxBase] = new ArrayList();
                    }
                    (ignoreOnceBadWords[textBoxBase] as ArrayList).Add(e.BadWord);
                }
            }
        }

        private void RSListenerIgnored(object sender, WordIgnoredEventArgs e)
        {
            ProcessIgnoreOnce(e);
            // The ignore-once list is updated before subscribers are told, so handlers already see
            // the word as ignored.
            OnWordIgnored(sender, e);
        }

        protected internal void OnWordIgnored(object sender, WordIgnoredEventArgs e)
        {
            // The presenter's sender is forwarded unchanged. WordRemoved, in contrast, is
            // re-raised with this dialog as sender.
            if (WordIgnoredHandler != null) WordIgnoredHandler(sender, e);
        }

        private bool IsWorkingWithTX()
        {
            return false;
        }

        private void RSListenerChanged(object sender, WordChangedEventArgs e)
        {
            OnWordChanged(sender, e);
        }

        protected internal void OnWordChanged(object sender, WordChangedEventArgs e)
        {
            if (WordChangedHandler != null) WordChangedHandler(sender, e);
        }

        private void RSListenerAdded(object sender, WordAddedEventArgs e)
        {
            OnWordAdded(sender, e);
        }
           
        protected internal void OnWordAdded(object sender, WordAddedEventArgs e)
        {
            if (WordAddedHandler != null) WordAddedHandler(sender, e);
        }


        #endregion

        #region Data
                
            /// <summary>
            /// The component or components which will be spell checked.
            /// </summary>
            private TextBoxBase[] refComponentsToCheck = null;
                        
            /// <summary>
            /// Whether to spell check textboxes which are read only.
            /// </summary>
            private bool _CheckReadOnlyTextBoxes = false;
            /// <summary>
            /// Whether to spell check textboxes which are disabled.
            /// </summary>
            private bool _CheckDisabledTextBoxes = false;

            /// <summary>
            /// The suggestions algorithm to use.
            /// </summary>
            private SuggestionsMethodType suggestionsMethod = SuggestionsMethodType.HashingSuggestions;

            /// <summary>
            /// The user dictionary file path.
            /// </summary>
            private string userDictionaryFile = null;

            /// <summary>
            /// The main dictionary file path or resource name.
            /// </summary>
            private string dictFilePath = null;
                        
            /// <summary>
            /// Whether to find context sentence when querying user.
            /// </summary>
            private bool showContextSentence = true;

            /// <summary>
            /// Whether to separate hyphenated words.
            /// </summary>
            private bool separateHyphenWords = false;

            /// <summary>
            /// Whether the dialog box has a visible controlbox on it (minimise,maximise,close).
            /// </summary>
            private bool controlBox = true;
            
            /// <summary>
            /// Whether to ignore XML/HTML tags.
            /// </summary>
            private bool ignoreXML = false;
            
            /// <summary>
            /// Whether to show the message box at the end of spell checking.
            /// </summary>
            private bool showFinishedBoxAtEnd = true;

            /// <summary>
            /// Whether to include the user dictionary in suggestions.
            /// </summary>
            private bool includeUserDictionaryInSuggestions = false;

            /// <summary>
            /// Whether to ignore words with capitals in them.
            /// </summary>
            private bool ignoreCapitalizedWords = false;

            /// <summary>
            /// Whether to ignore incorrect sentence capitalization.
            /// </summary>
            private bool _IgnoreIncorrectSentenceCapitalization = false;

            /// <summary>
            /// Whether to ignore lower cast English "i" (it's valid English).
            /// </summary>
            private bool ignoreInEnglishLowerCaseI = false;

            /// <summary>
            /// Whether to look for words with hyphens in them.
            /// </summary>
            private bool lookIntoHyphenatedText = true;

            /// <summary>
            /// Whether the dialog is displayed as a modal form.
            /// </summary>
            private bool modal = false;

            /// <summary>
            /// Whether to produce a warn when a duplicate word is found.
            /// </summary>
            private bool warnDuplicates = true;

            /// <summary>
            /// Whether to ignore URLs and email addresses.
            /// </summary>
            private bool ignoreURLsAndEmailAddresses = true;

            /// <summary>
            /// Whether to use V2 Parser.
            /// </summary>
            private bool v2Parser = true;

            /// <summary>
            /// Whether to include words spelt with mixed case.
            /// </summary>
            private bool allowMixedCase = false;

            /// <summary>
            /// Whether the dialog is drawn on top of all other forms.
            /// </summary>
            private bool topMost = false;

            /// <summary>
            /// Whether to include capitalized words in the suggestions list.
            /// </summary>
            private bool findCapitalizedSuggestions = true;
            
            /// <summary>
            /// Whether the "not in dictionary" textbox is multiline or not.
            /// </summary>
            private bool queryTextBoxMultiline = true;

            /// <summary>
            /// The scope of operation of the ignore all button.
            /// </summary>
            private OperationScope _AllOperationScope = OperationScope.AllAssignedTextBoxes;
            
            /// <summary>
            /// Whether the dialog is shown in the taskbar.
            /// </summary>
            private bool showInTaskBar = false;
            
            /// <summary>
            /// Whether to check textboxes from the start on multiples or just the current position.
            /// </summary>
            private bool _CheckFromStartOfTextOnMultiples = true;

            /// <summary>
            /// The range of words which will be considered for suggestions.
            /// </summary>
            private int considerationRange = 500;

            /// <summary>
            /// Used when checking multiple spell checkable boxes.
            /// </summary>
            private int cptr = 0;
            
            /// <summary>
            /// The user specified messagebox finished setting (for multi textboxes).
            /// </summary>
            private bool origShowMessage = true;

            /// <summary>
            /// The location the dialog was at when it closed, used with multiple text boxes.
            /// </summary>
            private System.Windows.Point guiLoc = new System.Windows.Point(-1,-1);

            /// <summary>
            /// Whether to ignore words with digits in them.
            /// </summary>
            private bool ignoreWordsWithDigits = true;

            /// <summary>
            /// Whether to allow any case variations of words in the dictionary.
            /// </summary>
            private bool allowAnyCase = false;

            /// <summary>
            /// Whether to check compound words. Required for languages which allow compound words.
            /// </summary>
            private bool checkCompoundWords = false;

            /// <summary>
            /// Whether to suggest connected words.
            /// </summary>
            private bool suggestSplitWords = true;

            /// <summary>
            /// Whether to show the dialog, even if there are no errors.
            /// </summary>
            private bool alwaysShowDialog = false;

            /// <summary>
            /// Set only by ThirdPartyTextComponentToCheck and cleared by _SetupTextBoxBase. It
            /// decides what ThirdPartyTextComponentToCheck returns.
            /// </summary>
            private bool isChecking3rdParty = false;

            /// <summary>
            /// Whether the dialog was skipped for the current text component.
            /// </summary>
            private bool guiSkipped = false;

            /// <summary>
            /// Position of the GUI when first opened.
            /// </summary>
            private System.Windows.Point dialogLocation = new System.Windows.Point(300,200);

            /// <summary>
            /// Text/Title/Language settings.
            /// </summary>
            private DialogTexts texts = new DialogTexts();

            /// <summary>
            /// Whether the startup position has changed from default.
            /// </summary>
            private bool startPositionSet = false;

            /// <summary>
            /// Whether to show the options button.
            /// </summary>
            private bool showOptionsButton = true;

            /// <summary>
            /// Whether to show the undo button.
            /// </summary>
            private bool showUndoButton = true;

            /// <summary>
            /// Whether to show the "Check as you type" option in the options dialog.
            /// </summary>
            private bool showOptionForCheckAsYouType = false;
            
          
        #endregion

        #region Events

            /// <summary>
            /// Handler for exiting a spell check GUI instance.
            /// </summary>
            public delegate void SpellCheckEventHandler(object sender, Event.SpellCheckEventArgs e);

            /// <summary>
            /// This event is fired before the spell checker begins to check a textbox
            /// box, and also after it is finished, this is useful when working with
            /// multiple textcomponents.
            /// </summary>
            public delegate void TextBoxSpellCheckEventHandler(object sender, TextBoxSpellCheckEventArgs e);

            
        #endregion

        #region WPF


        /// <summary>
        /// Where the user options are stored.
        /// </summary>
        private UserOptions.StorageType _StorageLocation = UserOptions.StorageType.IsolatedStorage;

        /// <summary>
        /// The text box to be spell checked.
        /// </summary>
        public static readonly DependencyProperty TextBoxProperty =
               DependencyProperty.Register("TextBox", typeof(TextBoxBase), typeof(RapidSpellDialog),
                            new PropertyMetadata(null, new PropertyChangedCallback(TextBoxProperty_Changed)));

        private static void TextBoxProperty_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The static property callback forwards the change to the instance whose property
            // changed.
            if ((sender as RapidSpellDialog) != null)
            (sender as RapidSpellDialog)._SetupTextBoxBase(e.NewValue as TextBoxBase);
        }

        /// <summary>
        /// A text component to be spell checked.
        /// </summary>
        [Category("Common")]
        [Description("A text component to spell check.")]
        public TextBoxBase TextBox
        {
            get
            {
                return (TextBoxBase)GetValue(TextBoxProperty);
            }
            set
            {
                SetValue(TextBoxProperty, value);
            }
        }

        internal void _SetupTextBoxBase(TextBoxBase value)
        {
            // Null is ignored, so clearing the TextBox property leaves the current list in place.
            if (value != null)
            {
                TextBoxBase[] a = new TextBoxBase[1];
                a[0] = value;

                referenceTextBoxBase = value;

                TextBoxBasesToCheck = a;
                // Cleared after the list is replaced, so ThirdPartyTextComponentToCheck returns
                // null while a WPF text box is the target.
                isChecking3rdParty = false;
            }
        }

        /// <summary>
        /// Removes a text component from the list of text components to be spell checked.
        /// </summary>
        /// <param name="textComponent"></param>
        public virtual void RemoveTextComponent(ISpellCheckableTextComponent textComponent)
        {
            // ArrayList.Remove drops only the first matching entry, and does nothing when the
            // component is absent.
            ArrayList a = new ArrayList();
            if (textComponents != null)
                a.AddRange(textComponents);
            // The removed entry's Disposed handler goes with it, so it no longer holds this dialog.
            int i = a.IndexOf(textComponent);
            if (i >= 0 && a[i] != null) ((ISpellCheckableTextComponent)a[i]).Disposed -= new EventHandler(textComponent_Disposed);
            a.Remove(textComponent);
            textComponents = (ISpellCheckableTextComponent[])a.ToArray(typeof(ISpellCheckableTextComponent));
        }

        #endregion

        #region Private Data

            /// <summary>
            /// A reference to the text box set using the "TextBox" property.
            /// </summary>
            private TextBoxBase referenceTextBoxBase = null;

            /// <summary>
            /// The component or components which will be spell checked.
            /// </summary>
            private ISpellCheckableTextComponent[] textComponents = new ISpellCheckableTextComponent[1];

           

            /// <summary>
            /// Location of the words which were ignored in textbox(es).
            /// </summary>
            private Hashtable ignoreOnceBadWords = new Hashtable();
                        
        #endregion

        #region Event Handlers

            /// <summary>
            /// Handlers of the SpellCheckStarted event.
            /// </summary>
            private SpellCheckEventHandler SpellCheckStartedHandler;

            /// <summary>
            /// Handlers of the SpellCheckFinished event.
            /// </summary>
            private SpellCheckEventHandler SpellCheckFinishedHandler;

            /// <summary>
            /// Handlers of the WordIgnored event.
            /// </summary>
            private WordIgnoredEventHandler WordIgnoredHandler;

            /// <summary>
            /// Handlers of the WordChanged event.
            /// </summary>
            private WordChangedEventHandler WordChangedHandler;

            /// <summary>
            /// Handlers of the SpellCheckStartedTextBox event.
            /// </summary>
            private TextBoxSpellCheckEventHandler SpellCheckStartedTextBoxHandler;

            /// <summary>
            /// Handlers of the SpellCheckFinishedTextBox event.
            /// </summary>
            private TextBoxSpellCheckEventHandler SpellCheckFinishedTextBoxHandler;

            /// <summary>
            /// Handlers of the WordAdded event.
            /// </summary>
            private WordAddedEventHandler WordAddedHandler;

            /// <summary>
            /// Handlers of the WordRemoved event.
            /// </summary>
            private WordRemovedEventHandler WordRemovedHandler;

            /// <summary>
            /// This event is fired when the user is queried about a word.
            /// </summary>
            public event UserQueryEventHandler UserQuery;

            /// <summary>
            /// This event is fired when an operation is undone.
            /// </summary>
            public event UndoEventHandler Undone;

            /// <summary>
            /// This event is fired when the dialog view is created.
            /// </summary>
            public event CreateDialogViewEventHandler CreateDialogView;

            /// <summary>
            /// This event is fired when the options view is created.
            /// </summary>
            public event CreateDialogViewOptionsEventHandler CreateDialogViewOptions;

            /// <summary>
            /// This event is fired when the user interface form presenter is created.
            /// </summary>
            public event CreateUserInterfaceFormPresenterEventHandler CreateUserInterfaceFormPresenter;

            /// <summary>
            /// This event is fired when the user dictionary edit view is created.
            /// </summary>
            public event CreateDialogViewUserDictionaryEditEventHandler CreateDialogViewUserDictionaryEdit;

            /// <summary>
            /// This event is fired when a recheck of the document is requested.
            /// </summary>
            public event EventHandler RecheckDocumentRequest;

            /// <summary>
            /// This event is fired when the dialog is ready.
            /// </summary>
            public event EventHandler Ready;
            
        #endregion

    }
}
