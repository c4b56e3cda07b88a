/*
 * Contract for a spell-check dialog window that another object drives. RegisterEvents attaches an
 * IDialogViewEventHandler that receives the window's user actions, and UnregisterEvents detaches
 * it. Through this interface the handler sets captions, enabled and visible flags, the queried
 * word and the suggestion list. It then reads the user's input back through GetQueryCorrection and
 * SuggestionsListSelectedItem.
 */
using System;
using System.Windows;

namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    public interface IDialogView
    {
        void RegisterEvents(IDialogViewEventHandler handler);
        void UnregisterEvents(IDialogViewEventHandler handler);

        bool IsDisposed { get; }

        void Dispose();

        bool QueryTextBoxMultiline { get; set; }

        bool ShowOptionsButton { get; set; }

        bool ShowUndoButton { get; set; }

        /// <summary>
        /// Gets and sets the location that the dialog at on the user’s 
        /// screen in desktop coordinates.
        /// </summary>
        System.Windows.Point Location { get; set; }


        bool Visible { get; set; }

        void Close();

        /// <summary>
        /// The second overload takes an argument array for the delegate; the first passes none.
        /// </summary>
        void UIThreadInvoke(Delegate d);

        void UIThreadInvoke(Delegate d, object[] parameters);

        void Show();

        DialogResult ShowDialog();

        /// <summary>
        /// The owner is typed as object, so each implementation decides which owner types it
        /// accepts.
        /// </summary>
        DialogResult ShowDialog(object owner);

        /// <summary>
        /// The button set and icon use this namespace's enums rather than WPF's, so callers stay
        /// independent of a UI toolkit.
        /// </summary>
        DialogResult ShowMessageBox(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon);

        /// <summary>
        /// The queried word is passed apart from the text before and after it, so the view can show
        /// it inside its context.
        /// </summary>
        void SetQuery(string beforeSentence, string word, string afterSentence);

        string GetQueryCorrection();

        void SuggestionsListDeselect();

        bool SuggestionFinderCheckBoxChecked { get; set; }

        bool SuggestionsListEnabled { get; set; }

        bool SuggestionsLabelEnabled { get; set; }

        string Title { get; set; }

        string NotInDictionaryLabelText { get; set; }

        string IgnoreButtonText { get; set; }

        string IgnoreAllButtonText { get; set; }

        string AddButtonText { get; set; }

        string SuggestionsLabelText { get; set; }

        string ChangeButtonText { get; set; }

        string ChangeAllButtonText { get; set; }

        string CancelButtonText { get; set; }

        string SuggestionFinderCheckBoxText { get; set; }

        string OptionsButtonText { get; set; }

        string UndoButtonText { get; set; }

        bool UndoButtonEnabled { get; set; }

        bool IgnoreAllButtonEnabled { get; set; }

        bool ChangeAllButtonEnabled { get; set; }

        bool AddButtonEnabled { get; set; }

        bool IgnoreButtonEnabled { get; set; }

        bool ChangeButtonEnabled { get; set; }

        bool SuggestionFinderCheckBoxEnabled { get; set; }

        void IgnoreButtonSelect();

        bool AddButtonVisible { get; set; }

        void SuggestionsListClear();

        /// <summary>
        /// Read-only here, so the caller can only read the selection, not change it, through this
        /// property; SuggestionsListDeselect is the only way to clear it.
        /// </summary>
        string SuggestionsListSelectedItem { get; }

        /// <summary>
        /// Typed as object, so the shape of the item source is agreed between the caller and the
        /// implementation.
        /// </summary>
        object SuggestionsListItems { get; set; }

    }
}
