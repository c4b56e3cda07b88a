/*
 * Contract for a user dictionary editor: ShowDialog receives the current word list, AddWord and
 * RemoveWord report each edit, and each control's caption is settable.
 */
using System.Collections;
using Zallavio.RapidSpell.Wpf.Options;

namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    public interface IDialogViewUserDictionaryEdit
    {
        event UserDictionaryEditEventHandler AddWord;
        event UserDictionaryEditEventHandler RemoveWord;

        string UserDictionaryFormAddText { get; set; }

        string UserDictionaryFormCancelText { get; set; }

        string UserDictionaryFormContentsText{ get; set; }

        string UserDictionaryFormDeleteText { get; set; }

        string UserDictionaryFormDictionaryLabelText { get; set; }

        string UserDictionaryFormOKText { get; set; }

        string UserDictionaryFormTitleText { get; set; }

        string UserDictionaryFormWordLabelText { get; set; }
        void Dispose();

        /// <summary>
        /// The contents are a non-generic ArrayList, so the element type is agreed with the caller.
        /// </summary>
        DialogResult ShowDialog(object owner, ArrayList userDictionaryContents);
    }
}
