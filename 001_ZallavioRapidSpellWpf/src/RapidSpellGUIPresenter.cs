using System;
using System.Collections;
using System.ComponentModel;
using Zallavio.RapidSpell;
using System.Threading;
using Zallavio.RapidSpell.Wpf.FrameWorkSpecific;
using Zallavio.RapidSpell.Wpf.Options;
using Zallavio.RapidSpell.Wpf.Event;
using Zallavio.RapidSpell.Wpf.Localization;
using System.Windows;
using Zallavio.RapidSpell.Wpf.DialogViews;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// A user interface presenter encapsulating RapidSpell which provides a user interface for the spell-check 
    /// engine.  Handles user events corresponding to the user interface such as the clicking of a button and responds
    /// accordingly by talking to the RapidSpell controller object to initiate tasks through a thread.
    /// <seealso cref="Check"/>
    /// </summary>
    /// <example>
    /// <code>
    /// 
    ///  void spellCheckButton_Click(object sender, EventArgs e)
    ///     {
    ///         try
    ///         {
    ///             RapidSpellGUIPresenter spellCheckerGUI = new RapidSpellGUIPresenter();
    ///             spellCheckerGUI.SetTextComponentToCheck(myTextBox);
    ///             spellCheckerGUI.Check();
    ///         }
    ///         catch (NoTextComponentException e)
    ///         {
    ///             MessageBox.Show(e.ToString());
    ///         }
    ///     }
    /// </code>
    /// </example>
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class RapidSpellGUIPresenter : Component, IUserInterfaceFormPresenter, Zallavio.RapidSpell.Wpf.DialogViews.IDialogViewEventHandler
    {
        /// <summary>
        /// Occurs when the controller wants to recheck the document (typically because a setting has been changed by the user).
        /// </summary>
        public event EventHandler RecheckDocumentRequest;

        /// <summary>
        /// Represents the method that handles the SpellCheckStarted and SpellCheckFinished events.
        /// </summary>
        public delegate void SpellCheckEventHandler(object sender, SpellCheckEventArgs e);

        /// <summary>
        /// Occurs when an undo operation has been performed.
        /// </summary>
        public event UndoEventHandler Undone;

        /// <summary>
        /// Occurs when the DialogView has just been loaded ready to check.
        /// </summary>
        public event EventHandler Load;

        /// <summary>
        /// Occurs when the presenter has a bad word ready for presentation to the component user.
        /// </summary>
        public event EventHandler Ready;

        /// <summary>
        /// Occurs when the spell check starts.
        /// </summary>
        public event SpellCheckEventHandler SpellCheckStarted;

        /// <summary>
        /// Occurs when the spell check finishes or is cancelled.
        /// </summary>
        public event SpellCheckEventHandler SpellCheckFinished;

        /// <summary>
        /// Occurs when a word encountered in the check has been ignored (using Ignore or Ignore All).
        /// </summary>
        public event WordIgnoredEventHandler WordIgnored;

        /// <summary>
        /// Occurs when a word encountered in the check has been changed (using Change or Change All)
        /// </summary>
        public event WordChangedEventHandler WordChanged;

        /// <summary>
        /// Occurs when a word encountered in the check has been added to the user dictionary
        /// </summary>
        public event WordAddedEventHandler WordAdded;

        /// <summary>
        /// A method handler delegate that handlers of the creation of the View in MVP should subscribe to, when they require a custom view.
        /// This should be used when there is no default constructor available for the view, or if another custom view instance is required.
        /// </summary>
        public event CreateDialogViewEventHandler CreateDialogView;

        /// <summary>
        /// A method handler delegate that handlers of the creation of the Options Dialog View in MVP should subscribe to, when they require a custom view.
        /// This should be used when there is no default constructor available for the view, or if another custom view instance is required.
        /// </summary>
        public event CreateDialogViewOptionsEventHandler CreateDialogViewOptions;

        /// <summary>
        /// A method handler delegate that handlers of the creation of the User Dicitonary Edit View in MVP should subscribe to, when they require a custom view.
        /// This should be used when there is no default constructor available for the view, or if another custom view instance is required.
        /// </summary>
        public event CreateDialogViewUserDictionaryEditEventHandler CreateDialogViewUserDictionaryEdit;

        /// <summary>
        /// Occurs when the core needs to get data from the user through the user interface
        /// </summary>
        public event UserQueryEventHandler UserQuery;

        /// <summary>
        /// The view used to display spell checker GUI and get input from the user
        /// </summary>
        public virtual Zallavio.RapidSpell.Wpf.DialogViews.IDialogView DialogView
        {
            get
            {
                if (dialogView == null)
                {
                    // A CreateDialogView handler may supply its own view. If NewView is left null,
                    // the default WPF view is used. The result is cached until the setter replaces
                    // it.
                    CreateDialogViewEventArgs ev = new CreateDialogViewEventArgs(null);
                    OnCreateDialogView(ev);

                    dialogView = ev.NewView;

                    if (dialogView == null) dialogView = new DialogViews.WPF();
                } 
                return dialogView;                
            }

            set
            {
                dialogView = value;
            }
        }

        /// <summary>
        /// Raises the CreateDialogView event, allowing a custom view to be supplied.
        /// </summary>
        /// <param name="e">The arguments in which a handler can set the new view</param>
        protected virtual void OnCreateDialogView(CreateDialogViewEventArgs e)
        {
            if (CreateDialogView != null)
                CreateDialogView(this, e);
        }

        #region Interface methods
        /// <summary>
        /// Determines whether the View has been disposed.
        /// <see cref="Dispose"/>
        /// </summary>
        public bool IsDisposed { get { if (DialogView == null) return true; else return DialogView.IsDisposed; } }

        /// <summary>
        /// Chains the call from the presenter to the View to dispose it.
        /// <see cref="DialogView"/>
        /// </summary>
        public void Dispose()
        {
            // The DialogView getter builds a default view when none is set, so this only throws
            // for an override of DialogView that returns null.
            if (DialogView == null) throw new System.InvalidOperationException("Cannot perform operation as a DialogView has not be set.");
            DialogView.Dispose();
            // The view is disposed first; Component.Dispose() then calls Dispose(bool), which
            // releases the presenter's own references.
            base.Dispose();
        }

        /// <summary>
        /// Gets or sets the location of the view on screen [X,Y].
        /// <see cref="DialogView"/>
        /// </summary>
        public Point Location
        {
            get
            {
                if (DialogView == null) throw new System.InvalidOperationException("Cannot perform operation as a DialogView has not be set.");
                return DialogView.Location;
            }
            set
            {
                if (DialogView == null) throw new System.InvalidOperationException("Cannot perform operation as a DialogView has not be set.");
                DialogView.Location = value;
            }
        }

        /// <summary>
        /// Chains the call from the presenter to the View to close it.
        /// <see cref="DialogView"/>
        /// </summary>
        public void Close()
        {
            if (DialogView == null) throw new System.InvalidOperationException("Cannot perform operation as a DialogView has not be set.");
            DialogView.Close();
        }
        #endregion

        /// <summary>
        /// Constructs a RapidSpellGUIPresenter object using a default view as the current DialogView.  See the <see cref="DialogView" />
        /// property for instruction to create a custom DialogView.
        /// You need to assign this object a TextComponent to check before calling check.
        /// </summary>
        /// <see href="DialogView"/>
        public RapidSpellGUIPresenter()
        {

        }
        
        /// <summary>
        /// The maximum contextual words which is the maximum amount of words before and after a misspelt word.
        /// Defaults to 150.
        /// </summary>
        private int maximumContextualWords = 150; 
        /// <summary>
        /// The collection of change all operations that have been performed on this check
        /// </summary>
        private ArrayList changeAllOperations = new ArrayList();
        /// <summary>
        /// Form used to display spell checker GUI and get user input
        /// </summary>
        private Zallavio.RapidSpell.Wpf.DialogViews.IDialogView dialogView = null;        
        ///<summary>
        ///Determines whether or not to check for spelling at the start of the textbox
        ///</summary>
        private bool _CheckFromStartOfText = false;
        private OperationScope _AllOperationScope = OperationScope.AllAssignedTextBoxes;
        private String ignoreButtonText = "&Ignore";
        private String notInDictionaryLabelText = "Not In Dictionary:";
        private String inDictionaryLabelText = "In Dictionary:";
        private String finishedCheckingSelectionPopUpText = "Finished checking selection, would you like to check the rest of the text?";
        private String finishedCheckingSelectionPopUpTitle = "Finished Checking Selection";

        private String checkCompletePopUpText = "The spelling check is complete.";
        private String checkCompletePopUpTitle = "Spelling";

        private String checkingSpellingText = "Checking Document...";
        private String resumeButtonText = "&Resume";

        private String dialogTitleText = "Spelling";
        private String ignoreAllButtonText = "Ignore &All";
        private String addButtonText = "A&dd";
        private String suggestionsLabelText = "Suggestions:";
        private String changeButtonText = "&Change";
        private String changeAllButtonText = "Chan&ge All";
        private String cancelButtonText = "Canc&el";
        private String findSuggestionsLabelText = "Find Suggestions?";

        private String findingSuggestionsLabelText = "Finding Suggestions...";
        private String removeDuplicateWordText = "Remove duplicate word";
        private String noSuggestionsText = "No Suggestions.";
        private String optionsButtonText = "Options";
        private String undoButtonText = "Undo";

        /// <summary>
        /// Set in RSEndActivation; until then enabling suggestions does not start a search.
        /// </summary>
        private bool preCheckCompleted = false;

        /// <summary>
        /// Shows the finsihed message box when checking is complete or allows to query this
        /// Set to true to show message
        /// </summary>
        protected bool showMessageBoxAtEnd = true;

        /// <summary>
        /// Shows the sentence the misspelt word is in
        /// </summary>
        private bool showContextSentence = true;
        /// <summary>
        /// Set by Cancel and by closing the view; it suppresses the completion box and is reported
        /// in SpellCheckFinished.
        /// </summary>
        internal bool cancelled = false;
        internal bool viewClosing = false;

        /// <summary>
        /// flag set to true if you show the GUI form once in the lifetime of this RapidspellGUI object
        /// </summary>
        protected bool guiShowing = false;

        /// <summary>
        /// flag set to ensure that the class rapidspell handler is assigned to the form loaded event only once 
        /// </summary>
        private bool addedFormLoadedListener = false;
        /// <summary>
        /// Reset only in Check; it keeps SpellCheckFinished to one raise per check.
        /// </summary>
        private bool firedFinishedEvent = false;
        private bool messageBoxOpen = false;
        private bool modalMode = false;
        private LanguageType guiLanguage = LanguageType.ENGLISH;
        /// <summary>
        /// The textcomponent to be spell-checked on a check call
        /// </summary>
        protected ISpellCheckableTextComponent2 theTextComponent = null;
        internal bool suppressEvalMesg = false;

        /// <summary>
        /// The owner of the view when it is shown modally.
        /// </summary>
        private object modalOwner = null;

        /// <summary>
        /// Flag dictating whether to dispose automatically - initially set to true
        /// </summary>
        private bool modalAutoDispose = true;
        internal bool disposeAtEnd = true;

        /// <summary>
        /// The spell checker engine
        /// </summary>
        protected ICheckerEngine theSpellChecker = null;

        /// <summary>
        /// whether or not to find suggestions
        /// </summary>
        protected bool findSuggestions = true;
        /// <summary>
        /// The badword just found, or the one that was found from/to when terminating a check using Remove().
        /// </summary>
        protected BadWord theBadWord = null;
        /// <summary>
        /// Sets or gets the text boundary which is used to deal with any splitting of the text into parts, ie.
        /// setting sentence boundaries etcetera
        /// </summary>
        private AdvancedTextBoundary wordIt = new AdvancedTextBoundary();

        private bool warnDuplicates = true;
        private bool queryTextBoxMultiline = true;
        /// <summary>
        /// Read by RunCheck after the engine returns, to skip activation once Remove has run.
        /// </summary>
        private bool preCheckThreadCancel = false;

        /// <summary>
        /// Bad words that are to be ignored once
        /// </summary>
        private ArrayList ignoreOnceBadWords;
        private bool oldHideSelection;
        /// <summary>
        /// The text checked by the pre-check
        /// </summary>
        private string textToCheck;
        /// <summary>
        /// False until RSActivate runs and again after RSDeactivate; the Ignore button uses it to
        /// choose between ignoring and restarting the check.
        /// </summary>
        protected bool active;
        /// <summary>
        /// True only during the first pass over a selection; ProceedFromEnd then offers to check
        /// the rest instead of wrapping.
        /// </summary>
        protected bool checkingSelection;
        /// <summary>
        /// Set once the pass has restarted from the document start, so a second wrap never happens
        /// and ChangeAll does not revisit the text before the pass.
        /// </summary>
        protected bool wrapped;
        /// <summary>
        /// fromPosition and toPosition are absolute positions in the whole text and mark the range
        /// the user asked for. While a selection is checked they are its start and end. With no
        /// selection both hold the starting caret, so toPosition also marks where a wrapped pass
        /// has to stop.
        /// </summary>
        protected int fromPosition;
        protected int toPosition;
        /// <summary>
        /// subFromPosition and subToPosition are absolute bounds of the current pass. Every
        /// position the engine reports is relative to subFromPosition, so engine positions get
        /// subFromPosition added before they touch the text box, and text positions have it
        /// subtracted before they go to the engine.
        /// </summary>
        protected int subFromPosition;
        protected int subToPosition;
        private SuggestionFinder suggestionFinder;
        private Thread preCheckThread;
        private UndoManager undoManager;



        /// <summary>
        /// Binds the interface events to the appropriate methods.
        /// </summary>
        private void addListeners()
        {
            // The word events feed UndoManager, whose records Undo later pops.
            DialogView.RegisterEvents(this);
            theTextComponent.GotFocus += new System.Windows.RoutedEventHandler(FocusGained);
            WordIgnored += UndoManager.g_WordIgnored;
            WordChanged += UndoManager.g_WordChanged;
            WordAdded += UndoManager.g_WordAdded;
        }

        /// <summary>
        /// Unbinds the interface events from the appropriate methods.
        /// </summary>
        private void removeListeners()
        {
            DialogView.UnregisterEvents(this);
            if (theTextComponent != null)
            {
                // A new delegate instance still unsubscribes, since delegates compare by target
                // and method.
                theTextComponent.GotFocus -= new System.Windows.RoutedEventHandler(FocusGained);
            }
            WordIgnored -= UndoManager.g_WordIgnored;
            WordChanged -= UndoManager.g_WordChanged;
            WordAdded -= UndoManager.g_WordAdded;
        }

        /// <summary>
        /// Sets the disposeAtEnd flag.  Handy if modalAutoDispose is false but you need to dispose it in content
        /// (such as an inline method)
        /// </summary>
        /// <param name="v"></param>
        protected void SetDisposeAtEnd(bool v)
        {
            disposeAtEnd = v;
        }

        /// <summary>
        /// Gets or sets the OptionsPresenter
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual OptionsPresenter OptionsPresenter
        {
            get
            {
                if (_OptionsPresenter == null) _OptionsPresenter = new OptionsPresenter();
                return _OptionsPresenter;
            }
            set
            {
                _OptionsPresenter = value;
            }
        }
        private OptionsPresenter _OptionsPresenter;

        /// <summary>
        /// Gets or sets the user options---if null (not set), a default implementation without persistence will be made.
        /// </summary>
        [Browsable(false)]
        public virtual UserOptions Options
        {
            get
            {
                if (_UserOptions == null)
                {
                    // Assigned through the setter so the new object is bound to the saved and
                    // recheck handlers.
                    Options = new UserOptions();
                }
                return _UserOptions;
            }
            set
            {
                //Unbind the user options object:
                if (_UserOptions != null)
                {
                    // The old object is unbound before the swap so it can no longer restart checks
                    // here. Assigning null only unbinds, and the getter builds a fresh default on
                    // the next read.
                    _UserOptions.OptionsSaved -= new OptionsSavedEventHandler(UserOptions_OptionsSaved);
                    _UserOptions.RecheckDocumentRequest -= UserOptions_RecheckDocumentRequest;
                }

                _UserOptions = value;

                // Bind the user options object:
                if (_UserOptions != null)
                {
                    _UserOptions.OptionsSaved += new OptionsSavedEventHandler(UserOptions_OptionsSaved);
                    _UserOptions.RecheckDocumentRequest += UserOptions_RecheckDocumentRequest;
                }
            }
        }


        /// <summary>
        /// Sets or gets the scope for the all operations.  When AllOperationScope.CurrentTextBox, every ignore-all or change-all 
        /// operation only takes effect on the current text component.   When AllOperationScope.AllAssignedTextBoxes, every ignore-all or change-all
        /// affects all text boxes that this object has checked (on subsequent calls to Check()). 
        /// </summary>
        [Category("Behavior"), Description("The scope that ignore-all should have.  Set to AllAssignedTextBoxes to perform the operation on all textboxes.")]
        public OperationScope AllOperationScope
        {
            get
            {
                return _AllOperationScope;
            }
            set
            {
                _AllOperationScope = value;
            }
        }
        private UserOptions _UserOptions;

        /// <summary>
        /// Sets the file containing dictionary entries for the user dictionary, initialising
        /// if it does not already exist.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if the file specified is null</exception>
        public string UserDictionaryFile
        {
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException
                        ("Null file name string passed to SetUserDictionaryFile(File userDictionaryFile) - ensure userDictionaryFile parameter is not null.");

                CheckerEngine.SetUserDictionary(value);
                // The Add button is shown only for a valid dictionary and enabled at once only
                // during an active check; otherwise RSEndActivation enables it.
                if (CheckerEngine.userDictionary.IsValid())
                    DialogView.AddButtonVisible = true;
                if (active)
                    DialogView.AddButtonEnabled = true;

            }
        }

        /// <summary>
        /// Gets or sets the file containing dictionary entries for the user dictionary, initialising
        /// if it does not already exist.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if the userDictionary is null</exception>
        public UserDictionary UserDictionary
        {
            get
            {
                return CheckerEngine.userDictionary;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException
                        ("Null file name string passed to SetUserDictionary(UserDictionary userDictionary) - ensure userDictionary parameter is not null.");

                CheckerEngine.SetUserDictionary(value);
                if (CheckerEngine.userDictionary.IsValid())
                    DialogView.AddButtonVisible = true;
                if (active)
                    DialogView.AddButtonEnabled = true;

            }
        }

        /// <summary>
        /// Sets whether or not to show the words from the user dictionary, if present, in the suggestions list.
        /// </summary>
        public bool IncludeUserDictionaryInSuggestions
        {
            get
            {
                return CheckerEngine.GetIncludeUserDictionaryInSuggestions();
            }
            set
            {
                CheckerEngine.SetIncludeUserDictionaryInSuggestions(value);
            }
        }

        /// <summary>
        /// Gets or sets whether or not to show the context sentence, in bold, which indicates the enclosing sentence
        /// the misspelling occurs in.
        /// </summary>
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
        /// Determines whether to ignore capitalized words.
        /// </summary>
        public bool IgnoreCapitalizedWords
        {
            get
            {
                return CheckerEngine.GetIgnoreCapitalizedWords();
            }

            set
            {
                CheckerEngine.SetIgnoreCapitalizedWords(value);
            }
        }

        /// <summary>
        /// Gets or sets whether to ignore incorrect sentence capitalization.  Only works with the
        /// default language (english).
        /// </summary>
        [Category("Behavior"), Description("Whether to ignore incorrect sentence capitalization.")]
        public bool IgnoreIncorrectSentenceCapitalization
        {
            get 
            { 
                return CheckerEngine.IgnoreIncorrectSentenceCapitalization; 
            }
            set 
            { 
                CheckerEngine.IgnoreIncorrectSentenceCapitalization = value; 
            }
        }

        /// <summary>
        /// Gets or sets whether to ignore a lower case 'i' in English.
        /// </summary>
        [Category("Behavior"), Description("Whether to ignore incorrect sentence capitalization.")]
        public bool IgnoreInEnglishLowerCaseI
        {
            get
            {
                return CheckerEngine.IgnoreInEnglishLowerCaseI;
            }
            set
            {
                CheckerEngine.IgnoreInEnglishLowerCaseI = value;
            }
        }

        /// <summary>
        /// Whether to search only a certain difference in length or use all words in the
        /// index.
        /// </summary>
        public int ConsiderationRange
        {
            get
            {
                return CheckerEngine.GetConsiderationRange();
            }
            set
            {
                CheckerEngine.SetConsiderationRange(value);
            }
        }


        /// <summary>
        /// Sets or gets whether or not the query text box is multiline.
        /// </summary>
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
        /// The directory where the dictionary files are stored.
        /// </summary>
        public string DictFilePath
        {
            get
            {
                return CheckerEngine.DictFilePath;
            }
            set
            {
                CheckerEngine.DictFilePath = value;
            }
        }


        /// <summary>
        /// Determines the language to use when parsing the text
        /// </summary>
        public LanguageType LanguageParser
        {
            get
            {
                return CheckerEngine.LanguageParser;
            }
            set
            {
                if (value == LanguageType.ENGLISH)
                {
                    wordIt.LanguageParsing = SimpleTextBoundary.ENGLISH;
                }
                else if (value == LanguageType.GERMAN)
                {
                    wordIt.LanguageParsing = SimpleTextBoundary.GERMAN;
                }
                else
                {
                    // Any language other than English and German gets French word boundaries.
                    wordIt.LanguageParsing = SimpleTextBoundary.FRENCH;
                }
                CheckerEngine.LanguageParser = value;
            }
        }

        /// <summary>
        /// Determines whether Rapidspell GUI will look intopartial hyphenated sentences in the text i.e. "this sentence is partially-" where
        /// the next part of the word is at the start of next sentence i.e. "hyphenated".
        /// </summary>
        public bool LookIntoHyphenatedText
        {
            get
            {
                return CheckerEngine.LookIntoHyphenatedText;
            }
            set
            {
                CheckerEngine.LookIntoHyphenatedText = value;
            }
        }

        /// <summary>
        /// The language used for the texts of the GUI
        /// </summary>
        public LanguageType GUILanguage
        {
            get
            {
                return guiLanguage;
            }
            set
            {
                guiLanguage = value;
            }
        }

        /// <summary>
        /// If true, the text is ignored between tags (<> start and </>).
        /// </summary>
        public bool IgnoreXML
        {
            get
            {
                return CheckerEngine.IgnoreXML;
            }
            set
            {
                CheckerEngine.IgnoreXML = value;
                // wordIt is kept in step with the engine because it splits the same text for
                // context and word-end lookups.
                wordIt.IgnoreXML = value;
            }
        }


        /// <summary>
        /// Whether or not to show the dialog box when the spell checker has ended.
        /// </summary>
        public bool ShowFinishedMessageBox
        {
            get
            {
                return showMessageBoxAtEnd;
            }
            set
            {
                showMessageBoxAtEnd = value;
            }
        }

        /// <summary>
        /// Determines which semantics are used to parse the text passed to the checker
        /// </summary>
        public AdvancedTextBoundary TextBoundary { get { return wordIt; } set { wordIt = value; } }

        /// <summary>
        /// Determines whether or not to find capitalized suggestions
        /// </summary>
        public bool FindCapitalizedSuggestions
        {
            get
            {
                return CheckerEngine.FindCapitalizedSuggestions;
            }
            set
            {
                CheckerEngine.FindCapitalizedSuggestions = value;
            }
        }

        /// <summary>
        /// Returns true if this check was cancelled
        /// </summary>
        public bool Cancelled { get { return cancelled; } }

        /// <summary>
        /// Determines whether the RapidSpellGUI will allow the control to dispose of itself at the end of a check - 
        /// default true
        /// This allows you to check multiple textcomponents and display the finished dialog only at the end; or
        /// do a manual spellcheck on a textComponent without removing the GUI form and stopping the spellcheck.
        ///
        /// </summary>
        public bool DisposeAtEnd { get { return disposeAtEnd; } set { disposeAtEnd = value; } }

        /// <summary>
        /// Determines whether the RapidSpellGUI will dispose of itself automatically in an automatically invoked
        /// modal form - default true.  Syncronous forms are assumed to be invoked when you use the
        /// ShowDialog method.  Setting to false is handy if you want to hide
        /// the form and make it show again without reconstructing the RapidSpellGUI object 
        /// (in a multi-form application, for example)
        /// </summary>
        public bool ModalAutoDispose { get { return modalAutoDispose; } set { modalAutoDispose = value; } }

        /// <summary>
        /// Determines whether or not to use one pass for checking valid compound words i.e. "he never dined at the WhiteHouse"
        /// is valid if "White" and "House" are valid words in the user dictionary or underlying dictionary.
        /// </summary>
        public bool CheckCompoundWords
        {
            get
            {
                return CheckerEngine.CheckCompoundWords;
            }
            set
            {
                CheckerEngine.CheckCompoundWords = value;
            }
        }

        /// <summary>
        /// Determines whether or not to ignore words with digits
        /// </summary>
        public bool IgnoreWordsWithDigits
        {
            get
            {
                return CheckerEngine.IgnoreWordsWithDigits;
            }
            set
            {
                CheckerEngine.IgnoreWordsWithDigits = value;
            }
        }

        ///<summary>
        ///Determines whether to move the caret to the start of the text before beginning the check
        ///</summary>
        public bool CheckFromStartOfText { get { return _CheckFromStartOfText; } set { _CheckFromStartOfText = value; } }


        /// <summary>
        /// Gets or sets the text to show on the Options button on the UI.
        /// </summary>
        public String OptionsButtonText { get { return optionsButtonText; } set { optionsButtonText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the Undo button on the UI.
        /// </summary>
        public String UndoButtonText { get { return undoButtonText; } set { undoButtonText = value; } }


        /// <summary>
        /// Gets or sets the text to show on the IgnoreButton on the UI.
        /// </summary>
        public String IgnoreButtonText { get { return ignoreButtonText; } set { ignoreButtonText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the IgnoreAllButton on the UI.
        /// </summary>
        public String IgnoreAllButtonText { get { return ignoreAllButtonText; } set { ignoreAllButtonText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the ChangeButton on the UI.
        /// </summary>
        public String ChangeButtonText { get { return changeButtonText; } set { changeButtonText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the ChangeAllButton on the UI.
        /// </summary>
        public String ChangeAllButtonText { get { return changeAllButtonText; } set { changeAllButtonText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the AddButton on the UI.
        /// </summary>
        public String AddButtonText { get { return addButtonText; } set { addButtonText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the CancelButton on the UI.
        /// </summary>
        public String CancelButtonText { get { return cancelButtonText; } set { cancelButtonText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the suggestion finder label on the UI.
        /// </summary>
        public String FindSuggestionsLabelText { get { return findSuggestionsLabelText; } set { findSuggestionsLabelText = value; } }

        /// <summary>
        /// Gets or sets the text to show in the "Finding Suggestions" context, next to the progress bar, on the UI.
        /// </summary>
        public String FindingSuggestionsLabelText { get { return findingSuggestionsLabelText; } set { findingSuggestionsLabelText = value; } }

        /// <summary>
        /// Gets or sets the text to show for the suggestion to remove a duplicate word on the UI.
        /// </summary>
        public String RemoveDuplicateWordText { get { return removeDuplicateWordText; } set { removeDuplicateWordText = value; } }

        /// <summary>
        /// Gets or sets the text to show if there are no suggestions found on the UI.
        /// </summary>
        public String NoSuggestionsText { get { return noSuggestionsText; } set { noSuggestionsText = value; } }

        /// <summary>
        /// Gets or sets the text to show next to the icon when the word is not in the dictionary on the UI.
        /// </summary>
        public String NotInDictionaryLabelText { get { return notInDictionaryLabelText; } set { notInDictionaryLabelText = value; } }

        /// <summary>
        /// Gets or sets the text to show next to the icon when the word is in the dictionary on the UI.
        /// </summary>
        public String InDictionaryLabelText { get { return inDictionaryLabelText; } set { inDictionaryLabelText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the suggestions label on the UI.
        /// </summary>
        public String SuggestionsLabelText { get { return suggestionsLabelText; } set { suggestionsLabelText = value; } }

        /// <summary>
        /// Sets or gets the text to show on the message box for "FinishedCheckingSelectionPopUp" on the UI.
        /// </summary>
        public String FinishedCheckingSelectionPopUpText { get { return finishedCheckingSelectionPopUpText; } set { finishedCheckingSelectionPopUpText = value; } }

        /// <summary>
        /// Sest or gets the text to show on the message box title for "FinishedCheckingSelectionPopUpTitle" on the UI.
        /// </summary>
        public String FinishedCheckingSelectionPopUpTitle { get { return finishedCheckingSelectionPopUpTitle; } set { finishedCheckingSelectionPopUpTitle = value; } }

        /// <summary>
        /// Gets or sets the text to show on the message box for "checkCompletePopUpText" on the UI.
        /// </summary>
        public String CheckCompletePopUpText { get { return checkCompletePopUpText; } set { checkCompletePopUpText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the message box title for "checkCompletePopUpTitle" on the UI.
        /// </summary>
        public String CheckCompletePopUpTitle { get { return checkCompletePopUpTitle; } set { checkCompletePopUpTitle = value; } }

        /// <summary>
        /// Gets or sets the text to show in the suggestions list, when the suggestions are being calculated.
        /// </summary>
        public String CheckingSpellingText { get { return checkingSpellingText; } set { checkingSpellingText = value; } }

        /// <summary>
        /// Sest or gets the text to show on the resume button.
        /// </summary>
        public String ResumeButtonText { get { return resumeButtonText; } set { resumeButtonText = value; } }

        /// <summary>
        /// Gets or sets the text to show on the title bar of the form
        /// </summary>
        public String DialogTitleText { get { return dialogTitleText; } set { dialogTitleText = value; } }

        /// <summary>
        /// Determines whether or not to split words that do not exist in the user dictionary or "master" dictionary
        /// </summary>
        public bool SuggestSplitWords
        {
            get
            {
                return CheckerEngine.SuggestSplitWords;
            }
            set
            {
                CheckerEngine.SuggestSplitWords = value;
            }
        }

        /// <summary>
    /// Returns the underlying checker engine.  Allows you to configure the spelling check behaviour
    /// if this is not available directly from the RapidsSpellGUI object.  Could be useful to use
    /// a custom checker engine that implements ICheckerEngine if you do not want to use RapidSpell
    /// to perform the spell checking, but an alternative algorithm instead but still use the RapidSpell
    /// GUI.
    /// </summary>
    public virtual ICheckerEngine CheckerEngine
        {
            get
            {
                if (theSpellChecker == null)
                {
                    theSpellChecker = new RapidSpellChecker();
                }
                return theSpellChecker;
            }
            set
            {
                // A null assignment is ignored and the current engine is kept.
                if (value != null)
                    theSpellChecker = value;
            }
        }

        /// <summary>
        /// Sets whether or not to consider duplicate words errors that need correcting.
        /// </summary>
        [Category("Behavior"), Description("Whether to show duplicate words as errors (eg. 'this is is an error').")]
        public bool WarnDuplicates
        {
            get
            {
                return warnDuplicates;
            }
            set
            {
                warnDuplicates = value;
                CheckerEngine.WarnDuplicates = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum words that the context contains (before and after the misspelt word).
        /// </summary>
        public int MaximumContextualWords
        {
            get
            {
                return maximumContextualWords;
            }
            set
            {
                maximumContextualWords = value;
            }
        }

        /// <summary>
        /// Sets or gets the method to use when calculating suggestions - can be either phonetic or hashing based.
        /// </summary>
        public SuggestionsMethodType SuggestionsMethod
        {
            set
            {
                if (value == SuggestionsMethodType.HashingSuggestions)
                {
                    CheckerEngine.SetSuggestionsMethod(RapidSpellChecker.HASHING_SUGGESTIONS);
                }
                else
                {
                    CheckerEngine.SetSuggestionsMethod(RapidSpellChecker.PHONETIC_SUGGESTIONS);
                }
            }
            get
            {
                if (CheckerEngine.GetSuggestionsMethod() == RapidSpellChecker.HASHING_SUGGESTIONS)
                    return SuggestionsMethodType.HashingSuggestions;
                else
                    return SuggestionsMethodType.PhoneticSuggestions;
            }
        }
        

        /// <summary>
        /// Sets whether to show the spell checker GUI as modal.
        /// </summary>
        public bool ModalMode
        {
            get
            {
                return modalMode;
            }
            set
            {
                modalMode = value;
            }
        }


        /// <summary>
        /// Sets whether to treat the hyphen character '-' as a word delimiter or not.  If set to
        /// true, the word "example-text" will be treated as "example" and "text" instead of a third,
        /// hypothetical, word "example-text".  You will generally want to set this to true if your
        /// dictionary treats hyphens as word delimiters, which is the case with default dictionaries supplied.
        /// </summary>
        public bool SeparateHyphenWords
        {
            get
            {
                return wordIt
                    .SeparateHyphenWords;
            }
            set
            {
                CheckerEngine.SetSeparateHyphenWords(value);
                wordIt
                    .SeparateHyphenWords = value;
            }
        }
        #region EventHandlers
        /// <summary>
        /// to define handling to, call suggestion double click (this will normally be on a new thread) in your GUI,
        /// then from this call ChangeWord
        /// <see cref="ChangeWord"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnSuggestionsDoubleClick(object sender, EventArgs e)
        {
            // The thread only passes ChangeWord back through UIThreadInvoke, so the double-click
            // handler returns before the change is made.
            Thread t = new Thread(new ThreadStart(SuggestionDoubleClick));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Changes the word without blocking the calling thread.
        /// <see cref="ChangeWord"/>
        /// </summary>
        private void SuggestionDoubleClick()
        {
            DialogView.UIThreadInvoke(new NoArgsDelegate(ChangeWord));
        }
        
        /// <summary>
        /// Set user options to defaults (which have been set in this object using the <see cref="RapidSpellGUIPresenter"/>
        /// methods).
        /// </summary>
        internal void SetUserOptionDefaults()
        {
            Options.SetUserOptions(Options.CheckAsYouType,
                IncludeUserDictionaryInSuggestions, 
                IgnoreWordsWithDigits,
                CheckerEngine.IgnoreURLsAndEmailAddresses,
                IgnoreCapitalizedWords,
                CheckerEngine.AllowMixedCase,
                CheckerEngine.AllowAnyCase,
                findSuggestions,
                true);
        }

        /// <summary>
        /// appies the popular options - all - if they are enabled
        /// </summary>
        private void UseUserOptions()
        {
            if (Options.Enabled == true)
            {
                CheckerEngine.AllowAnyCase = Options.AllowAnyCase;
                CheckerEngine.AllowMixedCase = Options.AllowMixedCase;
                IgnoreCapitalizedWords = Options.IgnoreCapitalizedWords;
                CheckerEngine.IgnoreURLsAndEmailAddresses = Options.IgnoreURLsAndEmailAddresses;
                IgnoreWordsWithDigits = Options.IgnoreWordsWithDigits;
                IncludeUserDictionaryInSuggestions = Options.IncludeUserDictionaryInSuggestions;
                findSuggestions = Options.FindSuggestions;
                if (findSuggestions == true)
                    ActivateSuggestions();
                else
                    DeactivateSuggestions();
            }
        }
        #endregion

        /// <summary>
        /// <see cref="IUserInterfaceFormPresenter.Check"/>
        /// </summary>
        /// <exception cref="NoTextComponentException">
        /// Thrown if there is no text component set to check.
        /// </exception>
        public virtual void Check()
        {
            if (theTextComponent == null)
                throw new NoTextComponentException
                    ("Use SetTextComponentToCheck() before calling check().");

            // Moving the caret before SetEnterState makes the first pass run from 0 to the end and
            // leaves the wrapped pass empty.
            if (CheckFromStartOfText == true)
            {
                theTextComponent.CaretPosition = 0;
                theTextComponent.Select(0, 0);
            }
            

            //Reset the precheck flag:
            preCheckCompleted = false;
            
            // Stays false until RSActivate, so an Ignore click before activation restarts the
            // check instead of ignoring.
            active = false;

            if (Options.Enabled)
            {
                // Defaults are taken from the current properties, stored values are loaded over
                // them, and the result is applied back. Applying in another order would let the
                // defaults overwrite stored choices.
                SetUserOptionDefaults();
                Options.Load();
                UseUserOptions();
            }
            
            lock (theTextComponent)
            {
                wrapped = false;
                cancelled = false;
                viewClosing = false;
                firedFinishedEvent = false;


                // -1,-1 is taken to mean an unplaced view, which is then placed at 300,200.
                if (Location.X == -1 && Location.Y == -1)
                {
                    Location = new System.Windows.Point(300, 200);
                }

                SetEnterState();

                if (guiShowing == false)
                {
                    SetUITexts();
                    //in case you've used a default modal form having set the text to something like
                    //'finding suggestions':
                    ignoreButtonText = DialogView.IgnoreButtonText;
                    notInDictionaryLabelText = DialogView.NotInDictionaryLabelText;
                }

                // Removing before adding keeps repeated Check calls from subscribing the same
                // handlers twice.
                removeListeners();

                // A new SuggestionFinder for each check picks up the current view, engine and
                // texts.
                suggestionFinder = new SuggestionFinder(DialogView, CheckerEngine, GUILanguage, 
                    FindingSuggestionsLabelText,
                    RemoveDuplicateWordText,
                    NoSuggestionsText,IsWorkingWithTX());

                addListeners();

                FireSpellCheckStarted();

                if (guiShowing == false)
                {
                    guiShowing = true;
                    if (addedFormLoadedListener == false)
                    {
                        addedFormLoadedListener = true;
                    }

                    // On first show the check itself starts from the view's Load event through
                    // FormLoaded. Later calls start it straight away with RSActivate.
                    if (modalMode && modalOwner == null) DialogView.ShowDialog();
                    else if (modalMode && modalOwner != null) DialogView.ShowDialog(modalOwner);
                    else DialogView.Show();
                }
                else
                {
                    RSActivate();
                }
            }
            if (theTextComponent != null)
            {
                lock (theTextComponent)
                {
                    // HideSelection is turned off so the selected bad word stays visible while
                    // focus is in the dialog.
                    oldHideSelection = theTextComponent.HideSelection;
                    theTextComponent.HideSelection = false;
                }
            }

            try{
                DialogView.IgnoreButtonSelect();
            }
            catch(System.Security.SecurityException){
                // Do not have required UI permission
            }
            
        }

        /// <summary>
        /// Allows you to set pre-ignored bad words.  This enables you to validate
        /// words you have already corrected when performing a check, something that
        /// could be useful if you need to loop a check until there is nothing more to
        /// correct - so that the same errors are not found each loop
        /// ie.  foreach(BadWord badWord in myBadWords){
        ///        //add to check queue
        ///        ignoreOnceBadWords.add(badWord);
        ///        }
        /// </summary>
        /// <param name="ignoreOnceBadWords"></param>
        public void SetIgnoreOnceBadWords(ArrayList ignoreOnceBadWords)
        {
            this.ignoreOnceBadWords = ignoreOnceBadWords;
        }

        /// <summary>
        /// Handler for when the Form is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLoaded(object sender, EventArgs e)
        {
            RSActivate();
            DialogView.SuggestionFinderCheckBoxChecked = findSuggestions; // set checkbox on if finding suggestions
        }

        /// <summary>
        /// <see cref="IUserInterfaceFormPresenter.Check"/>
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException">
        ///    The <paramref name="textComponent"/> parameter is null.
        /// </exception>
        public virtual void Check(ISpellCheckableTextComponent textComponent)
        {
            // A component that already implements ISpellCheckableTextComponent2 is used directly
            // rather than wrapped.
            if (textComponent is ISpellCheckableTextComponent2)
                SetTextComponentToCheck(textComponent as ISpellCheckableTextComponent2);
            else
                SetTextComponentToCheck(textComponent);

            try
            {
                Check();
            }
            catch (NoTextComponentException e)
            {
                // Turns the missing-component error into ArgumentNullException, as documented for
                // this overload.
                throw new System.ArgumentNullException("Null text component set to check." + e);
            }
        }

        /// <summary>
        /// Sets the WPF TextBox component to check.
        /// </summary>
        /// <param name="textComponent">The TextBox control (WPF) containing the text you want to check</param>
        public virtual void SetTextComponentToCheck(System.Windows.Controls.TextBox textComponent)
        {
            if (textComponent == null)
                throw new System.ArgumentNullException("Null TextBox (WPF) passed to SetTextComponentToCheck() - ensure textComponent parameter is not null.");

            SetTextComponentToCheck((ISpellCheckableTextComponent)new WpfTextBoxAdapter(textComponent,false));
        }

        /// <summary>
        /// Sets the WPF RichTextBox component to check.
        /// </summary>
        /// <param name="textComponent">The RichTextBox control (WPF) containing the text you want to check</param>
        public virtual void SetTextComponentToCheck(System.Windows.Controls.RichTextBox textComponent)
        {
            if (textComponent == null)
                throw new System.ArgumentNullException("Null TextBox (WPF) passed to SetTextComponentToCheck() - ensure textComponent parameter is not null.");

            SetTextComponentToCheck((ISpellCheckableTextComponent)new WpfRichTextBoxAdapter(textComponent, false));
        }

        /// <summary>
        /// Sets the text component to check.
        /// <see cref="Check(ISpellCheckableTextComponent)"/>
        /// <seealso cref="WpfTextBoxAdapter"/>
        /// </summary>
        /// <exception cref="ArgumentNullException">If a null object is passed as the text component to this method, an ArgumentNullException is thrown.</exception>
        /// <param name="textComponent">The class implementing the ISpellCheckableTextComponent interface  containing the text you want to check</param>
        public virtual void SetTextComponentToCheck(ISpellCheckableTextComponent textComponent)
        {
            if (textComponent == null)
                throw new System.ArgumentNullException("Null ISpellCheckableTextComponent passed to SetTextComponentToCheck() - ensure textComponent parameter is not null.");
            // Older components are wrapped so the rest of the class deals only with
            // ISpellCheckableTextComponent2.
            theTextComponent = new SpellCheckableTextComponentWrapper(textComponent);
            //do some checks just in case i.e. caret index out of range:
            if (textComponent.SelectionStart < 0)
                textComponent.SelectionStart = 0;
            //document length in case user has created a custom ISpellCheckableTextComponent:
            toPosition = theTextComponent.Text.Length;
            // toPosition is only provisional here, since SetEnterState recomputes the range on
            // each Check.
            wrapped = false;
        }

        public virtual void SetTextComponentToCheck(ISpellCheckableTextComponent2 textComponent)
        {
            if (textComponent == null)
                throw new System.ArgumentNullException("Null ISpellCheckableTextComponent passed to SetTextComponentToCheck() - ensure textComponent parameter is not null.");

            theTextComponent = textComponent;
            //do some checks just in case i.e. caret index out of range:
            if (theTextComponent.CaretPosition < 0)
                theTextComponent.CaretPosition = 0;
            //document length in case user has created a custom ISpellCheckableTextComponent:
            toPosition = theTextComponent.Text.Length;
            wrapped = false;
        }

        /// <summary>
        /// <see cref="MakeChange"/>
        /// </summary>
        protected virtual void ChangeWord()
        {
            string changedWord = MakeChange();

            if (WordChanged != null)
            {
                //We need to shift the position the bad word was found back before the subtext position, as we 
                //always work off an absolute position from the document start (text that is checked on wrapping, for example
                //is zero-based).
                BadWord shiftedBadWord = theBadWord.Clone();
                shiftedBadWord.Shift(subFromPosition);
                WordChanged(this, new WordChangedEventArgs(false, shiftedBadWord, changedWord, CheckerEngine.GetUndoableStatePoint(), null, 0,theTextComponent));
            }

            Resume();
        }

        /// <summary>
        /// The chosen correction is substituted for the all following occurances of the error in the underlying text.
        /// <see cref="MakeChange"/>
        /// <seealso cref="ChangeAll(string,string,ArrayList)"/>
        /// </summary>
        protected virtual void ChangeAll()
        {
            // The overload below overwrites theBadWord while it scans, so the source word and the
            // undo state are captured before anything changes.
            BadWord sourceWord = theBadWord;
            RapidSpellChecker.State undoableState = CheckerEngine.GetUndoableStatePoint();
            string changedWord = MakeChange();

            // Recorded so RSEndActivation can replay the same change on later checks when
            // AllOperationScope is AllAssignedTextBoxes.
            changeAllOperations.Add(new ChangeAllOperation(changedWord, theBadWord.Word));
            ArrayList indices = new ArrayList();
            int wrappedChangeDelta = ChangeAll(changedWord, theBadWord.Word, indices);
            

            if (WordChanged != null)
            {
                //We need to shift the position the bad word was found back before the subtext position, as we 
                //always work off an absolute position from the document start (text that is checked on wrapping, for example
                //is zero-based).
                BadWord shiftedBadWord = sourceWord.Clone();
                shiftedBadWord.Shift(subFromPosition);
                WordChanged(this, new WordChangedEventArgs(true, shiftedBadWord, changedWord, undoableState, indices, wrappedChangeDelta,theTextComponent));
            }
            Resume();
        }


        /// <summary>
        /// Replace all occurances of misspelling with replacement in the theTextComponent textbox, then ignores all
        /// occurances of the replacement.
        /// </summary>
        /// <param name="replacement"></param>
        /// <param name="misspelling"></param>
        /// <param name="changeIndices">The indices at which the word was replaced</param>
        /// <returns>Returns the delta of the amount of characters added to the end because wrapped words could be replaced, that are
        /// at the front of the text, thereby changing the absolute character positions of the text we are spell checking which is
        /// a subset - or the absolute beginning point of the spell check, subFromPosition</returns>
        private int ChangeAll(string replacement, string misspelling, ArrayList changeIndices)
        {
            int oldCaretPosition = theTextComponent.CaretPosition;
      
            // Consumes the engine's remaining bad words for this pass and replaces only exact
            // matches. The engine is moved back to the saved caret afterwards, so the words
            // skipped here come up again.
            while ((theBadWord = CheckerEngine.NextBadWord()) != null)
            {
                if (misspelling.Equals(theBadWord.GetWord()))
                {
                    SelectText(theBadWord);
                    // inChangeAllProcess true keeps duplicate removal out, and removeDuplicate
                    // false passes the replacement through unchanged.
                    MakeChange(true, replacement, false);

                    //Get the absolute position from the start of the text (rather than the offset in this
                    //method, as a previous text could have been wrapped, if) we wrapped once, for example, for a total change after
                    //wrapping:
                    if (changeIndices != null) changeIndices.Add(theBadWord.StartPosition);
                }
            }

            //Return to location in case it does not exist in the dictionary.  Should match the golden rule of 'do not 
            //overcorrect'
            CheckerEngine.SetPosition(oldCaretPosition - subFromPosition);
            // The engine was repositioned with the saved caret made relative to the pass. Ignoring
            // the replacement stops a replacement that is not in the dictionary from being flagged
            // later in the check.
            CheckerEngine.IgnoreAll(replacement);

            //Don't wrap if the current iteration is already from the start:
            int wrappedChangeDelta = 0;
            // Once wrapped, the delta stays 0, so Undo makes no wrapped adjustment for change-alls
            // made during the wrapped pass.
            if (!wrapped) wrappedChangeDelta = ChangeWrappedWords(replacement, misspelling, changeIndices);
            
            // Puts back the caret that the selections in both loops moved.
            theTextComponent.CaretPosition = oldCaretPosition; 

            return wrappedChangeDelta;
        }

        /// <summary>
        /// Changes the words for a change all operation that are at the start or wrap-around of the check.
        /// This is necessary if we have wrapped a spell check, for example, and need to get words at the start
        /// of the text
        /// </summary>
        /// <param name="replacement">The word replacing the misspelling</param>
        /// <param name="misspelling">The incorrect word to replace with 'replacement'</param>
        /// <param name="changeIndices">Returns the indices of the start position of the text</param>
        /// <returns>Returns the change in replaced text length (positive if the text is longer than before).  This is
        /// to allow us to compensate for start-of-text changes - for exact working-backwards type changes we need
        /// to adjust the start and end text positions each time else we will miss overlap-end words.
        /// </returns>
        private int ChangeWrappedWords(string replacement, string misspelling, ArrayList changeIndices)
        {
            // subFromPosition is zero only when the current pass began at the document start, so
            // there is no earlier text for the change-all to reach.
            if (subFromPosition == 0) return 0; //have not wrapped
            
            // s is the text in front of the current pass, so indices within it are already
            // absolute.
            string s = theTextComponent.Text.Substring (0, subFromPosition);
            wordIt
                .SetText(s);
            int firstIndex = 0;
            int lastIndex = 0;
            int totalChangedCharacters = 0;
            // Keeps the width the prefix had before any replacement. Indices recorded below stay
            // relative to the original pass start even while subFromPosition moves as replacements
            // grow or shrink the prefix.
            int originalLength = subFromPosition;
            // Walks the prefix one wordIt segment at a time; Following returns the next boundary,
            // so each iteration covers exactly one segment.
            while (lastIndex < wordIt
                .Last())
            {
                firstIndex = lastIndex;
                lastIndex = wordIt
                    .Following(lastIndex);

                //if at least one character in a text segment, and that character
                //is a letter or a digit - ignore punctuation:
                if (lastIndex - firstIndex > 0 && char.IsLetterOrDigit(s[firstIndex]))
                {
                    string currentWord = s.Substring(firstIndex, lastIndex - firstIndex);

                    if (currentWord == misspelling)
                    {
                        // Worked example: with subFromPosition 20, a match at 5 is recorded as 5 +
                        // 0 - 20 = -15. If the replacement is 2 characters longer, a later match
                        // at 12 is recorded as 12 + 2 - 20 = -6.
                        if (changeIndices != null) changeIndices.Add(firstIndex + totalChangedCharacters - originalLength); //a negative index marks a wrapped change for undo
                        
                        // The BadWord is relative to the current subFromPosition, which already
                        // includes earlier growth, and SelectText adds it back. Continuing the
                        // example, subFromPosition is now 22, so the match at 12 gets 12 - 22 + 2
                        // = -8 and is selected at -8 + 22 = 14. That is where it sits after the
                        // first change.
                        SelectText(new BadWord(currentWord, firstIndex - subFromPosition + totalChangedCharacters, lastIndex - subFromPosition + totalChangedCharacters));
                        theTextComponent.SelectedText = replacement;

                        // s is never updated, so later matches found in s must be offset by the
                        // change accumulated so far.
                        totalChangedCharacters += replacement.Length - currentWord.Length;

                        //Compensate for changed word end position:
                        subToPosition += replacement.Length - currentWord.Length;
                        // All three positions lie after the changed word, so each moves by the
                        // same length difference. Otherwise the remaining pass and the wrap end
                        // would point into shifted text.
                        subFromPosition += replacement.Length - currentWord.Length;
                        toPosition += replacement.Length - currentWord.Length;
                    }
                }
            }
            return totalChangedCharacters;
        }

        /// <summary>
        /// Ignores a misspelling once - it cannot appear a second time.
        /// <see cref="IgnoreAll"/>
        /// <see cref="Resume"/>
        /// </summary>
        protected virtual void Ignore()
        {
            if (WordIgnored != null)
            {
                object theTextComponent = this.theTextComponent;
                
                if (this.theTextComponent is SpellCheckableTextComponentWrapper) theTextComponent = (this.theTextComponent as SpellCheckableTextComponentWrapper).InnerSpellCheckableTextComponent;

                BadWord adjustedPositionBadWord = null;
                if (IsWorkingWithTX())
                {

                }
                else adjustedPositionBadWord = new BadWord(theBadWord.Word, theBadWord.StartPosition + subFromPosition, theBadWord.EndPosition + subFromPosition);
                WordIgnored(this, new WordIgnoredEventArgs(false, adjustedPositionBadWord, theTextComponent, CheckerEngine.GetUndoableStatePoint()));
            }
            Resume();
        }

        /// <summary>
        /// Moves to the last known word boundary position.
        /// <value>The wordIt property contains the textbreaker engine which performs the word boundary parsing.</value>
        /// </summary>
        protected virtual void MoveCaretToWordStart()
        {
            if (theTextComponent != null)
            {
                wordIt
                    .SetText(theTextComponent.Text);
                // Only a caret inside the text that is not on a boundary moves; a caret at the end
                // or on a boundary stays.
                if (theTextComponent.Text.Length > theTextComponent.CaretPosition && !wordIt
                    .IsBoundary(theTextComponent.CaretPosition))
                {
                    theTextComponent.CaretPosition = wordIt
                        .Preceding(theTextComponent.CaretPosition);
                }
            }
        }

        /// <summary>
        /// Moves to the next last known word boundary position.
        /// <value>The wordIt property contains the textbreaker engine which performs the word boundary parsing.</value>
        /// </summary>
        protected virtual void MoveCaretToWordEnd()
        {
            theTextComponent.CaretPosition = FindWordEnd(theTextComponent.CaretPosition);
        }

        /// <summary>
        /// Moves to the next last known word boundary position.
        /// <value>The wordIt property contains the textbreaker engine which performs the word boundary parsing.</value>
        /// </summary>
        protected virtual int FindWordEnd(int fromPos)
        {
            if (theTextComponent != null)
            {
                wordIt
                    .SetText(theTextComponent.Text);
                // Returns fromPos unchanged when it is already on a boundary or at or past the end
                // of the text.
                if (theTextComponent.Text.Length > fromPos && !wordIt
                    .IsBoundary(fromPos))
                {
                    return wordIt
                        .Following(fromPos);
                }
                else
                {
                    return fromPos;
                }
            }
            else //if you are checking a string
            {
                wordIt
                    .SetText(theTextComponent.Text);
                if (theTextComponent.Text.Length > fromPos && !wordIt
                    .IsBoundary(fromPos))
                {
                    return wordIt
                        .Following(fromPos);
                }
                else
                {
                    return fromPos;
                }
            }
        }

        /// <summary>
        /// Returns whether or not the bad word is ignored or not
        /// </summary>
        /// <param name="theBadWord"></param>
        /// <param name="ignoreOnceBadWords"></param>
        /// <returns></returns>
        internal static bool BadWordIsIgnored(BadWord theBadWord, ArrayList ignoreOnceBadWords)
        {
            // A null list means nothing is ignored. Matching uses BadWord.Equals, so the positions
            // must be absolute.
            if (ignoreOnceBadWords == null)
                return false;
            foreach (BadWord badWord in ignoreOnceBadWords)
            {
                if (badWord.Equals(theBadWord))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes an action to a badword from the ignore-once queue
        /// </summary>
        /// <param name="theBadWord"></param>
        /// <param name="ignoreOnceBadWords"></param>
        /// <returns></returns>
        internal static void UnignoreBadWord(BadWord theBadWord, ArrayList ignoreOnceBadWords)
        {
            if (ignoreOnceBadWords == null)
                return;
            BadWord badWord;
            for (int i = 0; i < ignoreOnceBadWords.Count; i++)
            {
                badWord = ignoreOnceBadWords[i] as BadWord;
                if (badWord.Equals(theBadWord))
                {
                    // Only the first equal entry is removed, so one undo cancels one ignore.
                    ignoreOnceBadWords.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns whether working with TX, which is always false here
        /// </summary>
        /// <returns></returns>
        private bool IsWorkingWithTX()
        {
            return false;
        }

        /// <summary>
        /// Returns the next badword from the engine (can be overriden to provide string check support etcetera)
        /// </summary>
        /// <returns></returns>
        private BadWord NextBadWord()
        {
            return CheckerEngine.NextBadWord();
        }

        /// <summary>
        /// Resumes the check after the GUI has been opened or gone through some other arduous stage.
        /// </summary>
        protected virtual void Resume()
        {
            Console.WriteLine("RSResume");
            try
            {
                ResetTextComponents(); //This is done before NextBadWord, so the UI is cleared before the next bad word is set

                //get the next bad word, skipping those that are ignored once
                if ((theBadWord = NextBadWord()) != null)
                {
                    // Engine positions are relative to the pass while the ignore-once list holds
                    // absolute ones, hence the shift. Each skipped word adds one level of
                    // recursion.
                    if (BadWordIsIgnored(
                        new BadWord(theBadWord.Word, theBadWord.StartPosition + subFromPosition, theBadWord.EndPosition + subFromPosition), 
                        ignoreOnceBadWords))
                        Resume();
                    else
                    {
                        SelectText(theBadWord);

                        OnUserQuery(new UserQueryEventArgs(theBadWord, theTextComponent));

                        // Duplicate and capitalization errors both disable Ignore All, Change All
                        // and Add.
                        SetButtonState(
                            theBadWord.Reason == BadWord.REASON_DUPLICATE
                            || theBadWord.Reason == BadWord.REASON_CAPITALIZATION);

                        // Made absolute so it can be compared with subToPosition, which is
                        // absolute.
                        int absoluteStartWordPosition = theBadWord.GetStartPosition() + subFromPosition;

                        //Only query the word if it is within the range being checked, as wrapping can count
                        //beyond the subToPosition.
                        if (absoluteStartWordPosition <= subToPosition || IsWorkingWithTX())
                        {
                            string contextParts1 = "";
                            string contextParts2 = "";

                            //if user hasn't selected the option not to show sentences:
                            if (ShowContextSentence)
                            {
                                // The context is cut from the whole text, so the word's bounds are
                                // made absolute first.
                                string[] contextParts = GenerateSentenceParts(
                                    theBadWord.GetStartPosition() + subFromPosition,
                                    theBadWord.GetEndPosition() + subFromPosition);

                                contextParts1 = contextParts[0];
                                contextParts2 = contextParts[1];
                            }                            

                            DialogView.SetQuery(contextParts1, theBadWord.GetWord(), contextParts2);
                            try{
                                DialogView.IgnoreButtonSelect();
                            }
                            catch(System.Security.SecurityException){
                                //Do not have required UI permission
                            }

                            // The search is also started for duplicates when suggestions are off.
                            // The remove-duplicate choice reaches MakeChange only as a selected
                            // suggestion.
                            if (findSuggestions || theBadWord.Reason == BadWord.REASON_DUPLICATE)
                                suggestionFinder.Start();
                        }
                        else
                        {
                            // A bad word beyond the range ends the pass in the same way as running
                            // out of bad words.
                            ProceedFromEnd();
                        }
                    }
                }
                else
                {
                    Console.WriteLine("RSNoMoreBadWords");
                    ProceedFromEnd();
                }
            }
            catch (System.OutOfMemoryException oomException)
            {
                //show a message box to notify, as it is possible that it is not via UI thread.
                DialogView.ShowMessageBox(
                    "Sorry, there isn't enough memory to proceed and the spell checker must close."
                    , "Error",
                    DialogViews.MessageBoxButtons.OK,
                    DialogViews.MessageBoxIcon.Error);

                System.Console.Error.WriteLine("Ran out of memory in RapidSpellGUI; " + oomException.Message + "\n" + oomException.StackTrace);
                // Turned off so End shows only the error box and not the completion message.
                showMessageBoxAtEnd = false;
                //Note, it's probably going to be impossible to proceed at this point if its an internal convert-to-string trigger 
                //outofmemory exception, so we end here.
                End();
            }
        }

        /// <summary>
        /// Fires a UserQueryEvent.  This allows you to customize the prompt by determining
        /// whether the misspelled word is in a contextual range.  For example, if you want
        /// to start checking from position 5-30 of your document, and you go out of range,
        /// you will have the choice to check outside the range.  Normally you would answer
        /// no, but with the event you can test to see if the range is the one you originally 
        /// requested by checking the location of the misspelling against a range you use explicitly.
        /// </summary>
        /// <param name="userQueryEventArgs">The event arguments</param>
        protected void OnUserQuery(UserQueryEventArgs userQueryEventArgs)
        {
            if (UserQuery != null)
                UserQuery(this, userQueryEventArgs);
        }

        /// <summary>
        /// Returns the text in two parts; the first part from start-pos(preEnd)-maxWords in the text.  
        /// Then the mistake.  Then the second returned string array is postMistakeStart to post+maxWords i.e. the area after the mistake.
        /// </summary>
        /// <param name="preEnd"></param>
        /// <param name="postStart"></param>
        /// <returns></returns>
        protected virtual string[] GenerateSentenceParts(int preEnd, int postStart)
        {
            string myText = theTextComponent.Text;
            wordIt
                .SetText(myText);
            string contextParts1 = "";
            string contextParts2 = "";

            string nextTextSegment;
            int wordCount = 0;
            // Walks backwards from preEnd, the bad word's start, one wordIt segment at a time,
            // prepending to contextParts1. It stops after maximumContextualWords segments or at
            // the first segment that holds a delimiter.
            int segmentEnd = preEnd;
            int segmentStart = segmentEnd;

            // Line breaks count as sentence ends, so the context never runs across a line.
            char[] sentenceDelimiters = new char[] { '!', '?', '.', '\r', '\n' };
            int minimumSentenceBoundaryFoundPosition = -1;
            int maxSentenceBoundaryFoundPosition = -1;
            int foundPos;
            bool foundPositionBoundary = false;

            //the segment end position is greater than zero - start and look
            //backwards from the mistake to find the words that are in front of
            //it:
            while (wordCount < maximumContextualWords && segmentEnd >= 0)
            {
                // On the first pass segmentEnd equals segmentStart, so nothing is added until
                // Preceding has moved segmentEnd back.
                if (segmentEnd < segmentStart)
                {
                    nextTextSegment = myText.Substring(segmentEnd, segmentStart - segmentEnd);
                    //if the new segment has a sentence delimiter in it:
                    for (int k = 0; k < sentenceDelimiters.Length; k++)
                    {
                        // LastIndexOf takes the delimiter nearest the bad word, and only the text
                        // after it is kept. Example: a segment ". " keeps " ".
                        if ((foundPos = nextTextSegment.LastIndexOf(sentenceDelimiters[k])) > minimumSentenceBoundaryFoundPosition)
                        {
                            minimumSentenceBoundaryFoundPosition = foundPos;
                            // if it is the new highest on a new iteration of the loop
                            foundPositionBoundary = true;
                        }
                    }
                    // if we have found any then move past it
                    // to the next char - the first thing we want to show
                    if (minimumSentenceBoundaryFoundPosition >= -1)
                        nextTextSegment = nextTextSegment.Substring(minimumSentenceBoundaryFoundPosition + 1);
                    
                    // With no delimiter found the position is still -1, so Substring(0) keeps the
                    // whole segment.
                    contextParts1 = nextTextSegment + contextParts1;
                    
                    
                    wordCount++;
                    if (foundPositionBoundary)
                    {
                        break;
                    }
                }                
                segmentStart = segmentEnd;

                // At the text start there is nothing further back to read.
                if (segmentEnd > 0) 
                    segmentEnd = wordIt.Preceding(segmentEnd);
                else
                    break;
            }

            wordCount = 0;
            // Walks forwards from postStart, the bad word's end, appending to contextParts2 under
            // the same limits.
            segmentEnd = postStart;
            segmentStart = segmentEnd;
            bool foundNextSentencePosition = false;


            //get the rest of the words on the end of the text after the mistake:
            while (wordCount < maximumContextualWords && segmentEnd <= wordIt.Last())
            {
                if (segmentEnd > segmentStart)
                {
                    nextTextSegment = myText.Substring(segmentStart, segmentEnd - segmentStart);
                    //if the new segment has a sentence delimiter in it:
                    for (int k = 0; k < sentenceDelimiters.Length; k++)
                    {
                        int indexOf = nextTextSegment.IndexOf(sentenceDelimiters[k]);
                        foundPos = indexOf;

                        // Keeps the smallest delimiter index in the segment, which is the one
                        // nearest the bad word.
                        if ((indexOf < maxSentenceBoundaryFoundPosition || maxSentenceBoundaryFoundPosition == -1) && foundPos > -1)
                        {
                            maxSentenceBoundaryFoundPosition = foundPos;
                            // if it is the new highest on a new iteration of the loop
                            foundNextSentencePosition = true;
                        }
                    }
                    //if we have found any then move to that point, so we don't
                    //drag stray characters.  Exclude the sentence delimiter
                    //only if it's a new line character else include any sentence delimiter:
                    if (maxSentenceBoundaryFoundPosition > -1)
                    {
                        // A line-break delimiter is dropped while '.', '!' or '?' is kept.
                        // Example: ". " keeps "." and "\n" keeps nothing.
                        if (nextTextSegment[maxSentenceBoundaryFoundPosition] == '\r'
                            || nextTextSegment[maxSentenceBoundaryFoundPosition] == '\n')
                            maxSentenceBoundaryFoundPosition--;
                        if (maxSentenceBoundaryFoundPosition >= -1)
                            nextTextSegment = nextTextSegment.Substring(0, maxSentenceBoundaryFoundPosition + 1);
                    }
                        contextParts2 += nextTextSegment;


                    wordCount++;
                    if (foundNextSentencePosition)
                    {
                        break;
                    }
                }
                segmentStart = segmentEnd;
                if (segmentEnd < wordIt.Last())
                    segmentEnd = wordIt.Following(segmentEnd);
                else
                {
                    break;
                }
            }

            return new string[2] { contextParts1, contextParts2 };
        }

        /// <summary>
        /// Sets the state of the buttons on the form for the current error.
        /// <seealso cref="Resume"/>
        /// </summary>
        /// <param name="errorIsDuplicateWord">If true, the all-operation and add buttons are disabled, otherwise they are enabled</param>
        private void SetButtonState(bool errorIsDuplicateWord)
        {
            if (errorIsDuplicateWord)
            {
                DialogView.IgnoreAllButtonEnabled = false;
                DialogView.ChangeAllButtonEnabled = false;
                DialogView.AddButtonEnabled = false; 
            }
            else
            {
                DialogView.IgnoreAllButtonEnabled = true;
                DialogView.ChangeAllButtonEnabled = true;
                // Add is enabled only when there is a valid user dictionary.
                DialogView.AddButtonEnabled = ShouldEnableAddButton();
            }            
        }



        /// <summary>
        /// This method will prompt the user if they would like to wrap if they are not
        /// already wrapped, otherwise it will call End().
        /// </summary>
        /// <seealso cref="Resume"/>
        protected virtual void ProceedFromEnd()
        {
            int maxPos = 0;
            maxPos = theTextComponent.Text.Length;
            // Undo history is cleared whenever a pass ends, so Undo never reaches into a finished
            // pass whose positions were relative to a different subFromPosition.
            UndoManager.Reset();
            // Example: a selection from 0 to the full text length counts as the whole text. A
            // caret start with no selection has toPosition equal to fromPosition, so it never
            // counts unless the text is empty.
            bool wholeTextChecked = toPosition - fromPosition >= maxPos;

            if (checkingSelection == true && !wholeTextChecked)
            {
                if (DialogView.ShowMessageBox(
                    CultureText.Get(FinishedCheckingSelectionPopUpText, guiLanguage)
                    , CultureText.Get(FinishedCheckingSelectionPopUpTitle, guiLanguage)
                    , MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    // The two bounds swap roles here. The new pass starts at the old selection
                    // end, and toPosition becomes the old selection start, which Wrap later uses
                    // as the end of the wrapped pass.
                    int oldOriginalFromPosition = fromPosition;
                    MoveCaretToWordEnd();
                    fromPosition = toPosition;
                    toPosition = oldOriginalFromPosition;


                    subFromPosition = fromPosition;
                    subToPosition = maxPos;
                    // Clamped so a selection end beyond the current text gives an empty pass
                    // rather than a negative length.
                    if (subFromPosition > subToPosition)
                        subFromPosition = subToPosition;
                    // This turns the rest of the check into a caret-style pass, so its end leads
                    // to Wrap and then to End.
                    wrapped = false;
                    checkingSelection = false;
                    //We may need to reset the component's selection here.  This is set to the end
                    //of the selection.  This will deselect the text too.
                    theTextComponent.CaretPosition = fromPosition;
                    try
                    {
                        CheckSubRange();
                        Resume();
                    }
                    catch (System.ArgumentOutOfRangeException e)
                    {
                        System.Console.WriteLine("Argument out of range exception occured in RapidSpellGUI.ProceedFromEnd() " + e);
                        //Usually, we only want to check the selection.  If for some reason the
                        //selection is not overlaying the text there is no more text so we end here:
                        End();
                    }
                }
                else
                {
                    //We need to turn off the finished dialog as this method is what causes it to show if it is not
                    // turned off
                    bool oldShowMessageBoxAtEnd = showMessageBoxAtEnd;
                    showMessageBoxAtEnd = false;

                    End();
                    // Restored so the setting still applies to later checks.
                    showMessageBoxAtEnd = oldShowMessageBoxAtEnd;
                }
            }
            else if (!wrapped && !wholeTextChecked) Wrap();
            else End();
        }

        private void CheckSubRange()
        {
            // The text before the pass goes to the engine only as context. The second argument is
            // true only when the pass starts at the document start. Example: a pass from 20 to 50
            // checks 30 characters and passes the first 20 as context.
            CheckerEngine.SetOptionalContext(subFromPosition == 0 ? "" : theTextComponent.Text.Substring(0, subFromPosition), null);
            CheckerEngine.Check(theTextComponent.Text.Substring(subFromPosition, subToPosition - subFromPosition), subFromPosition == 0);
        }

        /// <summary>
        /// This function occurs only if we are not wrapped yet.
        /// Sets up the spell checker to engine in a state such that it can resume from the
        /// beginning of a text again, i.e. to wrap around.
        /// </summary>
        /// <seealso cref="Resume"/>
        protected virtual void Wrap()
        {
            wrapped = true;
            // The wrapped pass runs from the document start to toPosition. Example: a caret start
            // at 40 in 100 characters gives a first pass of 40..100 and a wrapped pass of 0..40.
            subFromPosition = 0;
            subToPosition = toPosition;
            
            try 
            {
                CheckSubRange();
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                System.Console.WriteLine("Argument out of range exception occurred in RapidSpellGUI.Wrap " + e);
                //Usually, we only want to check the selection.  If for some reason the
                //selection is not overlaying the text there is no more text so we end here:
                End();
                return;
            }
            Resume();
        }

        /// <summary>
        /// Ignores all occurances of this word
        /// </summary>
        protected virtual void IgnoreAll()
        {
            CheckerEngine.IgnoreAll(theBadWord.GetWord());

            if (WordIgnored != null)
            {
                object temp = theTextComponent;
                WordIgnored(this, new WordIgnoredEventArgs(true, theBadWord, temp, CheckerEngine.GetUndoableStatePoint()));
            }

            Resume();
        }

        /// <summary>
        /// Adds the misspelling to the user dictionary.
        /// </summary>
        protected virtual void AddWord()
        {
            CheckerEngine.AddWord(theBadWord.GetWord());

            if (WordAdded != null)
            {
                //Adjust undo bad word position
                BadWord shiftedBadWord = theBadWord.Clone();
                shiftedBadWord.Shift(subFromPosition);
                WordAdded(this, new WordAddedEventArgs(shiftedBadWord, CheckerEngine.GetUndoableStatePoint(), theTextComponent));
            }

            Resume();
        }



        /// <summary>
        /// Ends the RSCheck process, i.e. simulates termination of a check.
        /// Queries about finishing up with the compeleted message box - depending on <see cref="ShowFinishedMessageBox"/>.
        /// <seealso cref="ShowFinishedMessageBox"/>
        /// </summary>
        protected virtual void End()
        {
            Console.WriteLine("RSEnd");
            //Show that the check is finished:
            if (showMessageBoxAtEnd && !cancelled && !messageBoxOpen)
            {
                // Guards against a nested End, reached while the box is open, showing a second
                // completion box.
                messageBoxOpen = true;
                DialogView.ShowMessageBox(
                    CultureText.Get(CheckCompletePopUpText, guiLanguage)
                    , CultureText.Get(CheckCompletePopUpTitle, guiLanguage)
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Information);
                messageBoxOpen = false;
            }

            // Remove runs whether or not the box was shown, so a cancelled check is still torn
            // down and still raises SpellCheckFinished.
            Remove(); 
        }


        /// <summary>
        /// Sets the selection end to the end of the highlighted text if we've checked selected text
        /// only.
        /// </summary>
        private void resetTextSelection()
        {
            int theMaxPos = 0;
            theMaxPos = theTextComponent.Text.Length;
            lock (theTextComponent)
            {
                // Clamped because the text may have shrunk since toPosition was set.
                if (toPosition > theMaxPos)
                    toPosition = theMaxPos;
                theTextComponent.CaretPosition = toPosition;

                theTextComponent.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Removes the rapidspell GUI from the users sight
        /// <seealso cref="End"/>
        /// </summary>
        public void Remove()
        {
            Console.WriteLine("RSRemove " + firedFinishedEvent);
            //Stops the backgroundThread thread from being started by the suggestion finder:
            if (suggestionFinder != null)
                suggestionFinder.Stop();

            // A running pre-check is aborted, except when Remove is itself reached on the
            // pre-check thread, as through End in RunCheck's out-of-memory handler.
            if (preCheckThread != null && preCheckThread.IsAlive
                && Thread.CurrentThread != preCheckThread)
            {
                preCheckThread.Abort();
            }
            // Set even when no thread is alive, so a pre-check that escapes the abort still skips
            // RSEndActivation.
            preCheckThreadCancel = true;

            // The caret reset goes through the view's UIThreadInvoke because Remove can run on the
            // pre-check thread.
            if (theTextComponent != null)
                DialogView.UIThreadInvoke(new NoArgsDelegate(resetTextSelection));

            removeListeners();

            if (disposeAtEnd == true)
            {
                guiShowing = false;
                // When the view is already closing, it is neither hidden nor closed a second time.
                if (!modalMode && !viewClosing) DialogView.Visible = false;
                if (!viewClosing) Close();
                // A modeless view is always disposed here. A modal one is kept only when
                // ModalAutoDispose is false.
                if (modalAutoDispose == true || modalMode == false)
                    Dispose();
            }
            
            // The flag is reset only in Check, so SpellCheckFinished is raised once per check even
            // if Remove runs more than once.
            if (firedFinishedEvent == false)
            {
                Console.WriteLine("RSCallToFireFinished");
                firedFinishedEvent = true;
                FireSpellCheckFinished();
            }            
        }

        /// <summary>
        /// Gets rid of global resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Reading UndoManager creates one if none exists yet, and that one is then disposed.
            UndoManager.Dispose();
            Options = null;// also releases event subscriptions
            suggestionFinder = null; // may contain references to controls, etc
            theSpellChecker = null;//releases dictionary resources too
            modalOwner = null;//modal form 

            base.Dispose(disposing);
        }

        #region Spell Check Section
        /// <summary>
        /// Activates the check: disables the buttons and starts the pre-check.
        /// </summary>
        void RSActivate()
        {
            // Relies on SetEnterState having set textToCheck; every caller runs it first.
            Console.WriteLine("RSActivate text length " + textToCheck.Length);
            active = true;
            // All actions stay disabled until RSEndActivation, so nothing can use engine positions
            // before the pre-check has finished.
            DialogView.IgnoreButtonEnabled = false;
            DialogView.IgnoreAllButtonEnabled = false;
            DialogView.ChangeButtonEnabled = false;
            DialogView.ChangeAllButtonEnabled = false;
            DialogView.AddButtonEnabled = false;
            RSActivateStep2();
        }

        /// <summary>
        /// Shows the checking status and starts the pre-check thread.
        /// </summary>
        void RSActivateStep2()
        {
            // The label doubles as a status line while the pre-check runs.
            DialogView.NotInDictionaryLabelText = CultureText.Get(checkingSpellingText, guiLanguage);
            //Reset UndoManager
            UndoManager.Reset();
            

            try
            {
                preCheckThread = new Thread(new ThreadStart(RunCheck));
                preCheckThread.Name = "RSGUI:PreCheck Thread";
                preCheckThread.IsBackground = true;
                preCheckThread.Start();
            }
            catch (Exception e)
            {
                System.Console.WriteLine("RapidSpellGUI Error: " + e);
            }
        }

        /// <summary>
        /// Returns true if add button is to be enabled, otherwise should return with false
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldEnableAddButton()
        {
            return (CheckerEngine.userDictionary != null && CheckerEngine.userDictionary.IsValid());
        }

        /// <summary>
        /// Activates the Rapidspell GUI after it has checked the text in the thread initiated by 
        /// RSActivateStep2, ie. when the text has been checked
        /// </summary>
        void RSEndActivation()
        {
            Console.WriteLine("RSEndActivation");
            preCheckCompleted = true;
            DialogView.NotInDictionaryLabelText = CultureText.Get(notInDictionaryLabelText, guiLanguage);
            DialogView.IgnoreButtonEnabled = true;
            DialogView.ChangeButtonEnabled = true;
            DialogView.ChangeAllButtonEnabled = true;
            if (ShouldEnableAddButton()) DialogView.AddButtonEnabled = true;
            DialogView.IgnoreAllButtonEnabled = true;
            // Puts back the Ignore caption that RSDeactivate had swapped for Resume.
            DialogView.IgnoreButtonText = CultureText.Get(ignoreButtonText, guiLanguage);
            DialogView.SuggestionFinderCheckBoxEnabled = true;

            // CurrentTextBox scope clears the engine's ignore list, dropping Ignore All words from
            // earlier checks. Otherwise earlier change-alls are replayed on this text before the
            // first bad word is shown.
            if (AllOperationScope == OperationScope.CurrentTextBox)
            {
                CheckerEngine.IgnoreList.Clear();
            }
            else
            {
                //Reapply the change all operations performed so far to this text
                foreach (ChangeAllOperation operation in changeAllOperations)
                {
                    ChangeAll(operation.replacement, operation.error, null);
                }
            }

            // Raised after any replay but before the first bad word is queried.
            if (this.Ready != null) Ready(this, EventArgs.Empty);

            Resume();
        }

        /// <summary>
        /// Deactivates the gui, prevening more reparsing and preventing adding, ignoring and changing because the actual
        /// text has changed (to keep track of index positions for the rest of the replaced/ignored results)
        /// </summary>
        void RSDeactivate()
        {
            active = false;
            DialogView.ChangeButtonEnabled = false;
            DialogView.ChangeAllButtonEnabled = false;
            DialogView.AddButtonEnabled = false;
            DialogView.IgnoreAllButtonEnabled = false;
            // Ignore now reads as Resume. Clicking it runs SetEnterState and RSActivate again,
            // re-checking from the caret because the text may have been edited.
            DialogView.IgnoreButtonText = CultureText.Get(resumeButtonText, guiLanguage);
            // Collapses the selection to its start so the user can type without replacing the
            // highlighted word.
            theTextComponent.Select(theTextComponent.SelectionStart, theTextComponent.SelectionStart);
            ResetTextComponents();
        }

        /// <summary>
        /// Assigns static text to each element on the UI according to the language chosen or
        /// custom text specified by the user.
        /// </summary>
        protected virtual void SetUITexts()
        {
            DialogView.Title = CultureText.Get(dialogTitleText, guiLanguage);
            DialogView.NotInDictionaryLabelText = CultureText.Get(notInDictionaryLabelText, guiLanguage);
            DialogView.IgnoreButtonText = CultureText.Get(ignoreButtonText, guiLanguage); 
            DialogView.IgnoreAllButtonText = CultureText.Get(ignoreAllButtonText, guiLanguage);
            DialogView.AddButtonText = CultureText.Get(addButtonText, guiLanguage);            
            DialogView.SuggestionsLabelText = CultureText.Get(suggestionsLabelText, guiLanguage); 
            DialogView.ChangeButtonText = CultureText.Get(changeButtonText, guiLanguage);
            DialogView.ChangeAllButtonText = CultureText.Get(changeAllButtonText, guiLanguage);
            DialogView.CancelButtonText = CultureText.Get(cancelButtonText, guiLanguage);            
            DialogView.SuggestionFinderCheckBoxText = CultureText.Get(findSuggestionsLabelText, guiLanguage);
            DialogView.OptionsButtonText = CultureText.Get(optionsButtonText, guiLanguage);
            DialogView.UndoButtonText = CultureText.Get(undoButtonText, guiLanguage); 
        }
        #endregion

        #region event handlers for RapidSpellGUIForm
        /// <summary>
        /// Called when the text component gains focus; deactivates the check so the user can edit the text.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e"></param>
        protected virtual void FocusGained(object sender, EventArgs e)
        {
            // Only focus on the checked component pauses the check.
            if (sender == theTextComponent)
                RSDeactivate();
        }

        #endregion

        #region Fire events
        /// <summary>
        /// Fires the SpellCheckStarted event.
        /// </summary>
        private void FireSpellCheckStarted()
        {
            if (SpellCheckStarted != null)
                SpellCheckStarted(this, new SpellCheckEventArgs());
        }

        /// <summary>
        /// Fires the SpellCheckFinished event.
        /// </summary>
        private void FireSpellCheckFinished()
        {
            if (SpellCheckFinished != null)
            {
                System.Console.WriteLine("RSFinishedFired");
                SpellCheckFinished(this,
                    new SpellCheckEventArgs(cancelled));
            }
        }
        #endregion

        /// <summary>
        /// Resets the query text and the suggestions list.
        /// </summary>
        private void ResetTextComponents()
        {
            DialogView.SetQuery("", "", "");
            DialogView.SuggestionsListClear();
        }

        /// <summary>
        /// Sets the badword properties at the start of a check to the first unchecked place
        /// in the text, i.e. the selection if there is one, or from the caret position
        /// to the end of the text if there is no selection.
        /// 
        /// This method is necessary to have proper checking-from-the-middle-selection-mode spell checking.
        /// </summary>
        private void SetEnterState()
        {
            int selLen;
            // Read before MoveCaretToWordStart moves the caret, which can change the selection.
            int originalEndPosition = theTextComponent.SelectionEnd;
            MoveCaretToWordStart();
            // Read after the move, so a start inside a word is widened back to the word's
            // beginning.
            int selStart = theTextComponent.SelectionStart;
            selLen = theTextComponent.SelectionEnd - selStart;
            int maxLength = theTextComponent.Text.Length;
            fromPosition = selStart;
            if (selLen > 0)
            {
                // The end comes from the saved original end, widened to the end of any word it
                // falls inside, so a partly selected word is checked whole.
                toPosition = FindWordEnd(originalEndPosition);
                selLen = toPosition - fromPosition;
                subFromPosition = fromPosition;
                subToPosition = toPosition;
                checkingSelection = true;
            }
            else
            {
                // With no selection the range collapses to the start, so the later wrapped pass
                // covers exactly the text before the caret.
                toPosition = fromPosition;
                subFromPosition = fromPosition;
                subToPosition = maxLength;
                checkingSelection = false;
                wrapped = false;
            }
            // This is what RunCheck hands to the engine. It must be set before RSActivate, which
            // reads its length.
            textToCheck = theTextComponent.Text.Substring(subFromPosition, subToPosition - subFromPosition);
        }

        /// <summary>
        /// Runs the precheck - the check before the GUI is opened - to make sure no spelling mistakes are skipped over
        /// after the GUI is opened.
        /// </summary>
        private void RunCheck()
        {
            // Cleared on each run. Remove sets it, so a pre-check that finishes after the dialog
            // has gone does not call RSEndActivation.
            preCheckThreadCancel = false;
            //the check runs in a background thread, as it can take a while
            try
            {
                // Locking the engine keeps two pre-check threads from running Check on it at once.
                lock (CheckerEngine)
                {
                    CheckerEngine.Check(textToCheck, (subFromPosition == 0));
                }
                if (!preCheckThreadCancel)
                    DialogView.UIThreadInvoke(new NoArgsDelegate(RSEndActivation));
            }
            catch (System.InvalidOperationException)
            {
                //thrown if the GUI was closed before the check finished, so we end the thread:
                return;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // ResetAbort lets the thread end normally after Remove has aborted it.
                System.Threading.Thread.ResetAbort();
            }
            catch (System.OutOfMemoryException oomException)
            {
                //show a message box to notify, as it is possible that it is not via UI thread.
                DialogView.ShowMessageBox(
                    "Sorry, there isn't enough memory to proceed and the spell checker must close."
                    , "Error",
                    DialogViews.MessageBoxButtons.OK,
                    DialogViews.MessageBoxIcon.Error);

                System.Console.Error.WriteLine("Ran out of memory in RapidSpellGUI; " + oomException.Message + "\n" + oomException.StackTrace);
                showMessageBoxAtEnd = false;
                //Note, it's probably going to be impossible to proceed at this point if its an internal convert-to-string trigger 
                //outofmemory exception, so we end here.
                End();
            }
        }

        /// <summary>
        /// Selects the current badword in the text, defined as current starting at offset + badword start index,
        /// and going to offset + badword end index.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the start or end position of a bad word is out of range</exception>
        protected virtual void SelectText(BadWord theBadWord)
        {
            //set the caret to the new selection

            theTextComponent.Select(theBadWord.GetStartPosition() + subFromPosition, theBadWord.GetEndPosition() + subFromPosition);
            theTextComponent.ScrollToCaret();
        }

        /// <summary>
        /// Gets the chosen correction the user would like to change the misspelling to.  This returns the setting
        /// contained in the suggestions box is one is selected, or the setting contained in the text box.
        /// </summary>
        protected virtual string MakeChange()
        {
            return MakeChange(false);
        }

        protected string MakeChange(bool inChangeAllProcess)
        {
            string s = GetChosenCorrection();

            // removeDuplicate is true whenever a suggestion is selected; MakeChange acts on it
            // only for a duplicate-word error outside change-all.
            return MakeChange(inChangeAllProcess, s, DialogView.SuggestionsListSelectedItem != null);
        }

        /// <summary>
        /// Gets the correction (replacement) that the user has chosen - if the user has selected a suggestion, it is that
        /// but if not it is the text in the replacement text box that the correction is.
        /// </summary>
        /// <returns></returns>
        private string GetChosenCorrection()
        {
            string s = DialogView.SuggestionsListSelectedItem;
            // A selected suggestion wins. Otherwise the typed correction is used with line breaks
            // stripped, since the query box can be multiline.
            if (s == null) s = DialogView.GetQueryCorrection().Replace("\n", "").Replace("\r", "");
            return s;
        }

        /// <summary>
        /// Performs the operation that makes the change or changeAll between the chosen correction and the misspelling
        /// </summary>
        /// <param name="newWord"></param>
        /// <param name="removeDuplicate">Determines whether or not to remove the duplicate, such as the duplicate word "the" in 
        /// the incorrect sentence: "on the the words of weight".  In this case, the system produces a user term of " the" and target of "the", 
        /// which results in the sentence "on the words of weight" being output.</param>
        protected virtual string MakeChange(bool inChangeAllProcess, string newWord, bool removeDuplicate)
        {
            //update the badword, which is the old word, and the new word replaced, then correct the position:
            int oldLength = theBadWord.GetWord().Length;

            if (IsWorkingWithTX() == false)
            {
                // Example: in "on the the words" the second "the" at 7..10 becomes " the" starting
                // at 6 and the replacement becomes empty. Replacing the selection therefore drops
                // the word and the space before it.
                if (removeDuplicate && theBadWord.Reason == BadWord.REASON_DUPLICATE && !inChangeAllProcess)
                {
                    newWord = "";
                    theBadWord.StartPosition -= 1;
                    theBadWord.Word = " " + theBadWord.Word;
                    // With the word selected from 7, this selects 6 to 10, one character wider on
                    // the left.
                    theTextComponent.Select(theTextComponent.SelectionStart - 1, theTextComponent.SelectionStart + oldLength);
                }
            }
            
            try
            {
                if (IsWorkingWithTX() == false)
                {
                    // The engine is updated first. If it throws NoCurrentBadWordException the text
                    // box is left as it was and the range is not adjusted.
                    CheckerEngine.ChangeBadWord(newWord);
                    theTextComponent.SelectedText = newWord;
                }
                else
                {
                }
                // Keeps the pass end in line with the text after the length change; toPosition
                // moves only while it marks a selection end. Example: "teh" changed to "they" adds
                // 1 to both.
                subToPosition += newWord.Length - oldLength;
                if (checkingSelection)
                    toPosition += newWord.Length - oldLength;
            }
            catch (NoCurrentBadWordException e)
            {
                System.Console.WriteLine("NoCurrentBadWordException: " + e);
                //ignore as there may be no bad word remaining, eg. if a suggestion has been double clicked repeatedly
            }
            return newWord;
        }        

        /// <summary>
        /// When the textbox is entered into - remove the listbox selection or it is a bit confusing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_QueryTextBoxEnter(object sender, EventArgs e)
        {
            DialogView.SuggestionsListDeselect();
        }

        /// <summary>
        /// Activates or deactivates suggestions finding as found in the SugestionFinder class
        /// </summary>
        /// <param name="sender">The DialogView object calling this method</param>
        /// <param name="e"></param>
        public virtual void DialogView_UserNeedsSuggestionsChanged(object sender, EventArgs e)
        {
            if (DialogView.SuggestionFinderCheckBoxChecked)
            {
                ActivateSuggestions();
            }
            else
            {
                DeactivateSuggestions();
            }
        }

        /// <summary>
        /// Disable suggestions.  See <see cref="SuggestionFinder.Stop"></see>
        /// </summary>
        private void DeactivateSuggestions()
        {
            findSuggestions = false;
            DialogView.SuggestionsListEnabled = false;
            DialogView.SuggestionsLabelEnabled = false;
        }

        /// <summary>
        /// Enable suggestions.  See <see cref="SuggestionFinder.Start"></see>
        /// </summary>
        private void ActivateSuggestions()
        {
            findSuggestions = true;
            DialogView.SuggestionsListEnabled = true;
            DialogView.SuggestionsLabelEnabled = true;
            if (active && preCheckCompleted)//if not preCheckCompleted (pre-check ready, and user enables
                //suggestions - Resume() is bypassed and the GUI completes the check misreading there was nothing to correct
                suggestionFinder.Start();
        }

        /// <summary>
        /// Clicking the options button will show the form that allows the user to edit the settings
        /// such as languages, ignore lists, etcetera.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_OptionsButtonClick(object sender, EventArgs e)
        {
            //Associate the presenter calls to create the view:
            OptionsPresenter.CreateDialogViewOptions += DialogViewOptionsPresenter_CreateDialogViewOptions;
            // The create-view handlers are attached only while Show runs and detached afterwards,
            // so repeated clicks do not pile up subscriptions.
            OptionsPresenter.CreateDialogViewUserDictionaryEdit += DialogViewOptionsPresenter_CreateDialogViewUserDictionaryEdit;

            bool ok = OptionsPresenter.Show(DialogView, Options);

            //Disassociate the presenter calls to create the view:
            OptionsPresenter.CreateDialogViewOptions -= DialogViewOptionsPresenter_CreateDialogViewOptions;
            OptionsPresenter.CreateDialogViewUserDictionaryEdit -= DialogViewOptionsPresenter_CreateDialogViewUserDictionaryEdit;

            // Options are saved only when the options view returns true.
            if(ok)
                Options.Save();
        }

        /// <summary>
        /// Invoked when the user options object has had options changed in the options GUI, and has saved them
        /// </summary>
        private void UserOptions_OptionsSaved(object sender, OptionsSavedEventArgs e)
        {
            if (e.TextRecheckRequired && guiShowing)
            {
                // The caret is placed at toPosition first, so the restarted Check begins from
                // there.
                resetTextSelection();
                Check();
            }
        }

        /// <summary>
        /// Invoked when the options object wants to recheck the document - for example when the minimum identifier length would have changed
        /// </summary>
        private void UserOptions_RecheckDocumentRequest(object sender, EventArgs e)
        {
            // Ignore-once entries are cleared because positions recorded before a recheck may no
            // longer match.
            if (ignoreOnceBadWords != null) ignoreOnceBadWords.Clear();
            if(RecheckDocumentRequest != null) RecheckDocumentRequest(this, EventArgs.Empty);
            if (guiShowing)
            {
                resetTextSelection();
                Check();
            }
        }

        /// <summary>
        /// Lazily loads the UndoManager object
        /// </summary>
        private UndoManager UndoManager
        {
            get
            {
                if (undoManager == null)
                {
                    undoManager = new UndoManager();
                    // Handlers are attached once, when the manager is created.
                    undoManager.BufferAddedTo += undoManager_BufferAddedTo;
                    undoManager.BufferEmptied += undoManager_BufferEmptied;
                }
                return undoManager;
            }
        }

        /// <summary>
        /// Disables the undo button if the buffer is emptied - default
        /// </summary>
        private void undoManager_BufferEmptied(object sender, EventArgs e)
        {
            DialogView.UndoButtonEnabled = false;
        }

        /// <summary>
        /// Enables the undo button if the buffer becomes non-empty - default
        /// </summary>
        private void undoManager_BufferAddedTo(object sender, EventArgs e)
        {
            DialogView.UndoButtonEnabled = true;
        }

        /// <summary>
        /// Undoes the previous operation.
        /// </summary>
        public virtual void Undo()
        {
            // Pop yields null when there is nothing to undo; then nothing changes and Undone is
            // not raised.
            UndoableOperation undoableOperation = UndoManager.Pop();

            if (undoableOperation != null)
            {
                switch (undoableOperation.OperationType)
                {
                    case UndoableOperation.Operation.Ignore:
                        CheckerEngine.RevertToUndoableStatePoint(undoableOperation.SourceEvent.UndoableState);
                        // The event's bad word carries absolute positions, set in Ignore, which is
                        // the same form Resume uses when testing the ignore-once list.
                        UnignoreBadWord(
                            new BadWord(undoableOperation.SourceEvent.BadWord.Word, undoableOperation.SourceEvent.BadWord.StartPosition, undoableOperation.SourceEvent.BadWord.EndPosition), 
                            ignoreOnceBadWords);
                        Resume();
                        break;

                    case UndoableOperation.Operation.IgnoreAll:
                        CheckerEngine.RevertToUndoableStatePoint(undoableOperation.SourceEvent.UndoableState);
                        // An Ignore All is undone by dropping the word from the engine's ignore
                        // list after the revert.
                        CheckerEngine.IgnoreList.Remove(undoableOperation.SourceEvent.BadWord.Word);
                        Resume();
                        break;

                    case UndoableOperation.Operation.Change:
                        WordChangedEventArgs changedEvent = undoableOperation.SourceEvent as WordChangedEventArgs;
                        CheckerEngine.RevertToUndoableStatePoint(undoableOperation.SourceEvent.UndoableState);
                        // The event stores an absolute start, and the engine works relative to the
                        // pass, so subFromPosition is subtracted. The range spans the replacement
                        // as it now stands in the text.
                        CheckerEngine.ChangeBadWord(
                            new BadWord(changedEvent.Replacement, 
                                undoableOperation.SourceEvent.BadWord.StartPosition - subFromPosition,
                                undoableOperation.SourceEvent.BadWord.StartPosition + changedEvent.Replacement.Length - subFromPosition),
                                undoableOperation.SourceEvent.BadWord.Word);
                        // Reverted again so the engine ends at the captured state whatever
                        // ChangeBadWord altered.
                        CheckerEngine.RevertToUndoableStatePoint(undoableOperation.SourceEvent.UndoableState);

                        // The recorded end belongs to the original word, so it is shortened by the
                        // length difference to cover the replacement. Example: "colour" at 10..16
                        // changed to "color" selects 10 to 16 - (6 - 5) = 15.
                        theTextComponent.Select(undoableOperation.SourceEvent.BadWord.StartPosition,
                            undoableOperation.SourceEvent.BadWord.EndPosition - (undoableOperation.SourceEvent.BadWord.Word.Length - changedEvent.Replacement.Length));

                        theTextComponent.SelectedText = undoableOperation.SourceEvent.BadWord.Word;

                        Resume();
                        break;

                    case UndoableOperation.Operation.ChangeAll:
                        WordChangedEventArgs changedAllEvent = undoableOperation.SourceEvent as WordChangedEventArgs;
                        ArrayList indices = changedAllEvent.ChangeIndices;
                        // The source word's stored start is absolute, so it is made relative to
                        // the pass in the same way as the other recorded indices before sorting.
                        indices.Add(undoableOperation.SourceEvent.BadWord.StartPosition - subFromPosition); //adjust for text offsets
                        // After sorting, the negative entries come first; these are changes made
                        // before the pass start. Walking backwards restores the rightmost
                        // occurrence first, so each restoration leaves the positions still to be
                        // visited unchanged.
                        indices.Sort();

                        int finalIndex;

                        //Start iterating backwards to prevent any index screw-ups:
                        for (int i = indices.Count - 1; i >= 0; i--)
                        {
                            // Only non-negative indices fall inside the text the engine is
                            // checking. Wrapped ones are restored in the text box alone.
                            if((int)indices[i] >= 0) CheckerEngine.ChangeBadWord(
                                new BadWord(changedAllEvent.Replacement,
                                    (int)indices[i],
                                    (int)indices[i] + changedAllEvent.Replacement.Length),
                                    undoableOperation.SourceEvent.BadWord.Word);

                            // Wrapped indices were recorded against the original pass start, but
                            // subFromPosition has since grown by WrappedChangeDelta. Example: two
                            // wrapped changes, each 2 characters longer, give a delta of 4 and
                            // subFromPosition 24. Index -6 then selects from -6 + 24 - 4 = 14 and
                            // index -15 from 5.
                            if ((int)indices[i] < 0) finalIndex = changedAllEvent.WrappedChangeDelta; else finalIndex = 0;
                            theTextComponent.Select((int)indices[i] + subFromPosition - finalIndex,
                                (int)indices[i] + subFromPosition - finalIndex + changedAllEvent.Replacement.Length);
                            
                            theTextComponent.SelectedText = undoableOperation.SourceEvent.BadWord.Word;
                        }

                        // Returns the engine to the state captured before the change-all, after
                        // the ChangeBadWord calls above have put the original words back.
                        CheckerEngine.RevertToUndoableStatePoint(undoableOperation.SourceEvent.UndoableState);
                        // Removing the wrapped growth moves the pass bounds and the wrap end back
                        // to where they were before ChangeWrappedWords shifted them.
                        subFromPosition -= changedAllEvent.WrappedChangeDelta;   
                        subToPosition -= changedAllEvent.WrappedChangeDelta;
                        toPosition -= changedAllEvent.WrappedChangeDelta;
                        Resume();
                        break;
                   
                    case UndoableOperation.Operation.Add:
                        CheckerEngine.RevertToUndoableStatePoint(undoableOperation.SourceEvent.UndoableState);
                        CheckerEngine.IgnoreList.Remove(undoableOperation.SourceEvent.BadWord.Word);
                        // An Add is undone in the ignore list and, when a user dictionary exists,
                        // in the dictionary as well.
                        if (CheckerEngine.userDictionary != null) CheckerEngine.userDictionary.RemoveWord(undoableOperation.SourceEvent.BadWord.Word);  //remove it from the user dictionary too
                        Resume();
                        break;
                }

                // Raised after Resume has already moved on to the next bad word.
                OnUndone(new UndoEventArgs(undoableOperation));
            }
        }

        /// <summary>
        /// Called when an Undo operation has been performed
        /// </summary>
        /// <param name="e">The arguments enclosing the undo event</param>
        protected virtual void OnUndone(UndoEventArgs e)
        {
            if (Undone != null) Undone(this, e);
        }

        /// <summary>
        /// Handles the undo button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_UndoButtonClick(object sender, EventArgs e)
        {
            Undo();
        }

        /// <summary>
        /// Forwards the request to create the options view to the CreateDialogViewOptions event.
        /// </summary>
        protected internal virtual void DialogViewOptionsPresenter_CreateDialogViewOptions(object s, CreateDialogViewOptionsEventArgs ev)
        {
            if (CreateDialogViewOptions != null)
                CreateDialogViewOptions(this, ev);
        }

        /// <summary>
        /// Forwards the request to create the user dictionary edit view to the CreateDialogViewUserDictionaryEdit event.
        /// </summary>
        protected internal virtual void DialogViewOptionsPresenter_CreateDialogViewUserDictionaryEdit(object sender, CreateDialogViewUserDictionaryEditEventArgs e)
        {
            if (CreateDialogViewUserDictionaryEdit != null)
                CreateDialogViewUserDictionaryEdit(this, e);            
        }
        
        /// <summary>
        /// Called when the view has loaded and is ready to start checking
        /// </summary> 
        public virtual void DialogView_Load(object s, EventArgs e)
        {
            FormLoaded(s,e);
            if (Load != null) Load(this, e);
        }

        /// <summary>
        /// Called when "ignore" clicked - ignores the misspelled word, moving on to the next bad word,
        /// or resumes the check if it is not active
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        public virtual void DialogView_IgnoreButtonClick(object s, EventArgs e)
        {
            if (active)
                Ignore();
            else
            {
                // Recomputes the range from the current caret or selection before restarting the
                // pre-check.
                SetEnterState();
                RSActivate();
            }
        }

        /// <summary>
        /// Called when "ignore all" clicked, ignores all occurances of the word - therefore
        /// not adding it to the user dictionary.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        public virtual void DialogView_IgnoreAllButtonClick(object s, EventArgs e)
        {
            IgnoreAll();
        }

        /// <summary>
        /// Called when "add" clicked - the current misspelled word is added to the user dictionary and
        /// the check moves ahead to the next bad word.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_AddButtonClick(object sender, EventArgs e)
        {
            AddWord();
        }

        /// <summary>
        /// Called when "change" is clicked - the current misspelling is changed with the chosen
        /// word or the string in the query text box and moves on to the next bad word.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_ChangeButtonClick(object sender, EventArgs e)
        {
            ChangeWord();
        }

        /// <summary>
        /// Called when "ChangeAll" is clicked - the current misspelling is changed with the chosen word or the 
        /// string in the query text box - and ALL identical occurences of the badword in the underlying text are changed
        /// with this word.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_ChangeAllButtonClick(object sender, EventArgs e)
        {
            ChangeAll();
        }

        /// <summary>
        /// Called when cancel or the red cross hit - the GUI is torn down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_CancelButtonClick(object sender, EventArgs e)
        {
            cancelled = true;
            // Forces disposal on cancel even if DisposeAtEnd had been turned off.
            disposeAtEnd = true;
            End();
        }

        /// <summary>
        /// Change the icon next to the query text box if the word being entered into the textbox has
        /// a dictionary match
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_QueryTextBoxTextChanged(object sender, EventArgs e)
        {
            if (CheckerEngine.LookUp(DialogView.GetQueryCorrection()))
            {
                DialogView.NotInDictionaryLabelText = CultureText.Get(inDictionaryLabelText, guiLanguage);
            }
            else
            {
                DialogView.NotInDictionaryLabelText = CultureText.Get(notInDictionaryLabelText, guiLanguage);
            }
            DialogView.SuggestionsListDeselect();
        }

        /// <summary>
        /// Invoked when a double-click of a suggestion occurs
        /// </summary>
        public virtual void DialogView_SuggestionsListDoubleClick(object sender, EventArgs e)
        {
            OnSuggestionsDoubleClick(sender, e);
        }

        /// <summary>
        /// Cancels the GUI if the user has closed it via the window's cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void DialogView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Set first so Remove neither hides nor closes the view that is already closing.
            viewClosing = true;
            Console.WriteLine("CancelActionPerformed");
            guiShowing = false;
            cancelled = true;
            End();
        }

        #region private member variables

        /// <summary>
        /// Each change all operation performs a change all when the change all 
        /// has been successful (when there are >= 0 changeAlls on this check)
        /// </summary>
        private struct ChangeAllOperation
        {
            /// <summary>
            /// A replay record: the misspelling and its replacement, applied again by
            /// RSEndActivation.
            /// </summary>
            public string error;
            public string replacement;

            public ChangeAllOperation(string replacement, string error)
            {
                this.error = error;
                this.replacement = replacement;
            }
        }

        private delegate void NoArgsDelegate();
        #endregion

    }
}
