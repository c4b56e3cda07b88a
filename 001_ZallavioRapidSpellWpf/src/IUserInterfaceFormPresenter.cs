/*
 * Contract for the presenter behind the spell-check dialog. It extends IDialogViewEventHandler, so
 * the same object receives the dialog view's events while holding that view in DialogView.
 * CreateDialogView, CreateDialogViewOptions and CreateDialogViewUserDictionaryEdit are events
 * through which it obtains its views. Check sets up a run over the components given to
 * SetTextComponentToCheck, limited by AllOperationScope, or over one component passed to the
 * overload, with CheckerEngine as its engine. Progress is reported through SpellCheckStarted,
 * SpellCheckFinished, WordIgnored, WordChanged, WordAdded and Undone. The other members are
 * captions and checking settings.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using Zallavio.RapidSpell.Wpf.DialogViews;
using Zallavio.RapidSpell.Wpf.Event;
using Zallavio.RapidSpell.Wpf.Options;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Because this inherits IDialogViewEventHandler, an implementation can be passed straight to
    /// IDialogView.RegisterEvents.
    /// </summary>
    public interface IUserInterfaceFormPresenter : IDialogViewEventHandler
    {
        event UndoEventHandler Undone;
        event UserQueryEventHandler UserQuery;
        /// <summary>
        /// Chooses between checking every assigned text box and only the current one when Check is
        /// called without an argument.
        /// </summary>
        OperationScope AllOperationScope { get; set; }
        void Dispose();

        bool ShowContextSentence { get; set; }         
        bool CheckFromStartOfText { get; set; }
        event EventHandler RecheckDocumentRequest;
        int MaximumContextualWords { get; set; }

        /// <summary>
        /// Holds the presenter used for the options dialog, alongside the UserOptions kept in
        /// Options.
        /// </summary>
        OptionsPresenter OptionsPresenter { get; set; } 
        bool IgnoreIncorrectSentenceCapitalization { get; set; }
        bool IgnoreInEnglishLowerCaseI { get; set; }
        string IgnoreButtonText { get; set; }
        string IgnoreAllButtonText { get; set; }
        string ChangeButtonText { get; set; }
        string ChangeAllButtonText { get; set; }
        string AddButtonText { get; set; }
        string CancelButtonText { get; set; }
        string FindSuggestionsLabelText { get; set; }
        string FindingSuggestionsLabelText { get; set; }
        string RemoveDuplicateWordText { get; set; }
        string NoSuggestionsText { get; set; }
        string NotInDictionaryLabelText { get; set; }
        string InDictionaryLabelText { get; set; }
        string SuggestionsLabelText { get; set; }        
        string FinishedCheckingSelectionPopUpText { get; set; }
        string FinishedCheckingSelectionPopUpTitle { get; set; }
        string CheckCompletePopUpText { get; set; }
        string CheckCompletePopUpTitle { get; set; }
        string CheckingSpellingText { get; set; }
        string ResumeButtonText { get; set; }
        string DialogTitleText { get; set; }
        string OptionsButtonText { get; set; }
        string UndoButtonText { get; set; }

        UserOptions Options { get; set; }

        IDialogView DialogView { get; set; }
        event CreateDialogViewEventHandler CreateDialogView;
        event CreateDialogViewOptionsEventHandler CreateDialogViewOptions;
        event CreateDialogViewUserDictionaryEditEventHandler CreateDialogViewUserDictionaryEdit;
        ICheckerEngine CheckerEngine { get; set; }
        bool FindCapitalizedSuggestions { get; set; }
        bool DisposeAtEnd { get; set; }
        /// <summary>
        /// Only a getter is declared, so the implementation sets this flag and callers can only
        /// read it.
        /// </summary>
        bool Cancelled { get; }

        /// <summary>
        /// This uses the delegate nested in RapidSpellGUIPresenter, not the SpellCheckEventHandler
        /// of the Event namespace, even though the names match.
        /// </summary>
        event RapidSpellGUIPresenter.SpellCheckEventHandler SpellCheckStarted;
        event RapidSpellGUIPresenter.SpellCheckEventHandler SpellCheckFinished;
        event WordIgnoredEventHandler WordIgnored;
        event WordChangedEventHandler WordChanged;
        event WordAddedEventHandler WordAdded;

        SuggestionsMethodType SuggestionsMethod { get; set; }

        bool CheckCompoundWords { get; set; }

        bool IgnoreWordsWithDigits { get; set; }

        bool SuggestSplitWords { get; set; }

        bool WarnDuplicates { get; set; }

        bool ModalMode { get; set; }
        
        bool ModalAutoDispose { get; set; }

        /// <summary>
        /// Sets up spellchecker for scope defined by <see cref="AllOperationScope"/>
        /// </summary>
        void Check();

        /// <summary>
        /// Sets up spellchecker for specified editable text component
        /// </summary>
        void Check(ISpellCheckableTextComponent textComponent);

        string DictFilePath { get; set; }
        LanguageType LanguageParser { get; set; }
        bool LookIntoHyphenatedText { get; set; }
        LanguageType GUILanguage { get; set; }
        bool IgnoreXML { get; set; }
        bool ShowFinishedMessageBox { get; set; }
        bool SeparateHyphenWords { get; set; }
        /// <summary>
        /// The overloads take the WPF TextBox and RichTextBox from System.Windows.Controls, not
        /// ISpellCheckableTextComponent.
        /// </summary>
        void SetTextComponentToCheck(TextBox textComponent);
        void SetTextComponentToCheck(RichTextBox textComponent);
        UserDictionary UserDictionary { get; set; }
        /// <summary>
        /// Write-only, so a file path cannot be read back through this interface; use
        /// UserDictionary for the loaded dictionary.
        /// </summary>
        string UserDictionaryFile { set; }

        void Remove();
        bool IncludeUserDictionaryInSuggestions { get; set; }
        bool IgnoreCapitalizedWords { get; set; }
        int ConsiderationRange { get; set; }
        event EventHandler Load;
        event EventHandler Ready;

        /// <summary>
        /// Takes a non-generic ArrayList, so the element type is agreed with the caller.
        /// </summary>
        void SetIgnoreOnceBadWords(ArrayList ignoreOnceBadWords);
    }
}
