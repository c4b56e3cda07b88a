/*
 * Contract for the options dialog. It exposes a caption string per control and the UserOptions it
 * edits. It raises RecheckDocumentRequest and EditUserDictionary for the caller to act on.
 * ShowDialog takes three flags that choose which optional controls appear.
 */
using System;
using Zallavio.RapidSpell.Wpf.Options;

namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    /// <summary>
    /// Consists only of a GUI scheme and no logic.
    /// </summary>
    public interface IDialogViewOptions
    {
        string OptionsFormAdvancedSettingsText { get; set; }
        
        string OptionsFormAlwaysSuggestCorrectionsText { get; set; }
        
        string OptionsFormBasicSettingsText { get; set; }
        
        string OptionsFormCancelText { get; set; }
        
        string OptionsFormCheckAsYouTypeText { get; set; }
        
        string OptionsFormIgnoreImproperCaseText { get; set; }
        
        string OptionsFormIgnoreInternetAddressesText { get; set; }
        
        string OptionsFormIgnoreWordsInUppercaseText { get; set; }
        
        string OptionsFormIgnoreWordsWithNumbersText { get; set; }
        
        string OptionsFormOKText { get; set; }
        
        string OptionsFormRecheckTextText { get; set; }
        
        string OptionsFormSuggestFromMainDictionaryOnlyText { get; set; }
        
        string OptionsFormTitleText { get; set; }
        
        string OptionsFormUserDictionaryEditText { get; set; }

        /// <summary>
        /// The settings object the dialog shows and edits; the caller sets it before ShowDialog.
        /// </summary>
        UserOptions Options { get; set; }

        void Dispose();
        
        event EventHandler RecheckDocumentRequest;

        event EventHandler EditUserDictionary;

        /// <summary>
        /// The flags separately show or hide the check-as-you-type option, the find-suggestions
        /// option and the user dictionary button.
        /// </summary>
        DialogResult ShowDialog(object owner, 
            bool showCheckAsYouTypeOption, 
            bool showFindSuggestionsOption,
            bool showUserDictionaryButton);
    }
}
