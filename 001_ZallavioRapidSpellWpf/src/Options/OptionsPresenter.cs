/*
 * Runs the options dialog and the nested user dictionary editor, and reports whether anything
 * changed that the caller must act on. Show first lets CreateDialogViewOptions listeners supply a
 * view, falling back to WPFOptions. It then wires the view's recheck and edit-dictionary requests
 * to private handlers for as long as the modal dialog is open. Those handlers rely on the
 * userOptions, modalOwner and changeMade fields that Show sets, so they only work during Show. The
 * dictionary editor changes an in-memory copy of the word list and writes it back only on OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zallavio.RapidSpell.Wpf.DialogViews;
using Zallavio.RapidSpell.Wpf.Event;
using System.Windows;

namespace Zallavio.RapidSpell.Wpf.Options
{
    /// <summary>
    /// Carries one word and whether it is being added or removed; the editor view passes it to the
    /// AddWord and RemoveWord handlers.
    /// </summary>
    public class UserDictionaryEditEventArgs
    {
        public enum EditType
        {
            Add,
            Remove
        }

        EditType _Edit;
        string _Word;

        public string Word
        {
            get { return _Word; }
            set { _Word = value; }
        }

        public EditType Edit
        {
            get { return _Edit; }
            set { _Edit = value; }
        }

        public UserDictionaryEditEventArgs(EditType edit, string word)
        {
            _Edit = edit;
            _Word = word;
        }
    }

    public class OptionsPresenter
    {
        /// <summary>
        /// Fired when a word is removed from the user dictionary
        /// </summary>
        [System.ComponentModel.Description("Fired when a word is removed from user dictionary.")]
        public event WordRemovedEventHandler WordRemoved;

        bool showCheckAsYouTypeOption = true;

        /// <summary>
        /// True if the view should display the check as you type options. False to hide them (if there is not enough space)
        /// </summary>
        public bool ShowCheckAsYouTypeOption
        {
            get { return showCheckAsYouTypeOption;}
            set { showCheckAsYouTypeOption = value;}
        }

        bool showUserDictionaryButton = true;

        /// <summary>
        /// True if the view should display the button for editing user dictionary
        /// </summary>
        public bool ShowUserDictionaryButton
        {
            get { return showUserDictionaryButton;}
            set { showUserDictionaryButton = value;}
        }

        bool showFindSuggestionsOption = true;

        /// <summary>
        /// True if the view should display the find suggestions option. False to hide it
        /// </summary>
        public bool ShowFindSuggestionsOption
        {
            get { return showFindSuggestionsOption; }
            set { showFindSuggestionsOption = value; }
        }
        
        /// <summary>
        /// Raised when we need to create a dialog view for Options. The event is cancellable by setting e.Cancel, and you can set
        /// NewView to specify a dialog view to use.
        /// </summary>
        public event CreateDialogViewOptionsEventHandler CreateDialogViewOptions;
        /// <summary>
        /// Raised before the user dictionary editor opens; a listener may set NewView to supply its
        /// own editor, otherwise WPFUserDictionaryEdit is used.
        /// </summary>
        public event CreateDialogViewUserDictionaryEditEventHandler CreateDialogViewUserDictionaryEdit;

        protected virtual void OnCreateDialogViewOptions(CreateDialogViewOptionsEventArgs ev)
        {
            if (CreateDialogViewOptions != null)
                CreateDialogViewOptions(this, ev);
        }

        /// <summary>
        /// Show resets this at its start. It becomes true on OK with changed options, on a recheck
        /// request, or on OK in the dictionary editor, and Show returns it.
        /// </summary>
        bool changeMade = false;
        UserOptions userOptions;
        object modalOwner;
        DialogViews.IDialogViewUserDictionaryEdit _IDialogViewUserDictionaryEdit;
        System.Collections.ArrayList userDictionaryContents;

        /// <summary>
        /// Because a recheck request sets changeMade directly, pressing Recheck in the dialog and
        /// then Cancel still returns true.
        /// </summary>
        public virtual bool Show(object modalOwner, UserOptions userOptions)
        {
            this.modalOwner = modalOwner;
            this.userOptions = userOptions;
            CreateDialogViewOptionsEventArgs dvargs = new CreateDialogViewOptionsEventArgs(null, userOptions);
            changeMade = false;
            OnCreateDialogViewOptions(dvargs);
            //initialise and run the Options view
            IDialogViewOptions dialogView;
            if (dvargs.NewView != null)
                dialogView = dvargs.NewView;
            else
               dialogView = new WPFOptions();

            dialogView.Options = dvargs.Options;
            dialogView.RecheckDocumentRequest += new System.EventHandler(Options_RecheckDocumentRequest);
            dialogView.EditUserDictionary += new System.EventHandler(Options_EditUserDictionary);
            // The dictionary button is hidden when there is no user dictionary or it reports
            // itself invalid, whatever ShowUserDictionaryButton says.
            bool showUserDictionaryButton = ShowUserDictionaryButton;
            if (userOptions.UserDictionary == null || !userOptions.UserDictionary.IsValid())
                showUserDictionaryButton = false;
            
            DialogResult dr = dialogView.ShowDialog(modalOwner, ShowCheckAsYouTypeOption, ShowFindSuggestionsOption, showUserDictionaryButton);
            // OK alone is not enough, because the options must also report a change. OK with
            // nothing edited therefore returns false unless a recheck happened.
            if (dr == DialogResult.OK && dvargs.Options.OptionsHaveChanged())
                changeMade = true;

            // Removing a freshly built delegate detaches the handler added above, since delegates
            // compare equal by target and method.
            dialogView.RecheckDocumentRequest -= new System.EventHandler(Options_RecheckDocumentRequest);
            dialogView.EditUserDictionary -= new System.EventHandler(Options_EditUserDictionary);

            dialogView.Dispose();
            return changeMade;
        }

        /// <summary>
        /// Reached from the options dialog. Show hides the button that leads here when
        /// UserDictionary is null or invalid.
        /// </summary>
        private void Options_EditUserDictionary(object sender, System.EventArgs e)
        {
            CreateDialogViewUserDictionaryEditEventArgs args = new CreateDialogViewUserDictionaryEditEventArgs(null);
            OnCreateDialogViewUserDictionaryEdit(args);
            _IDialogViewUserDictionaryEdit = args.NewView;
            if (_IDialogViewUserDictionaryEdit == null)
                _IDialogViewUserDictionaryEdit = new WPFUserDictionaryEdit();

            _IDialogViewUserDictionaryEdit.AddWord += new UserDictionaryEditEventHandler(dialogView_AddWord);
            _IDialogViewUserDictionaryEdit.RemoveWord += new UserDictionaryEditEventHandler(dialogView_RemoveWord);

            userDictionaryContents = new System.Collections.ArrayList();
            userOptions.UserDictionary.ReadAll(userDictionaryContents);
            DialogResult dr = _IDialogViewUserDictionaryEdit.ShowDialog(modalOwner, userDictionaryContents);
            // On OK, the edited copy replaces the stored dictionary and the document is rechecked.
            // On cancel, the copy is dropped and the stored dictionary is left as it was.
            if (dr == DialogResult.OK)
            {
                changeMade = true;
                userOptions.UserDictionary.SaveList(userDictionaryContents);
                Options_RecheckDocumentRequest(this, System.EventArgs.Empty);
            }

            _IDialogViewUserDictionaryEdit.AddWord -= new UserDictionaryEditEventHandler(dialogView_AddWord);
            _IDialogViewUserDictionaryEdit.RemoveWord -= new UserDictionaryEditEventHandler(dialogView_RemoveWord);

            _IDialogViewUserDictionaryEdit.Dispose();
        }

        /// <summary>
        /// ArrayList.Remove drops the first equal entry and does nothing if the word is absent.
        /// WordRemoved is raised in both cases, before the editor's OK or cancel.
        /// </summary>
        private void dialogView_RemoveWord(object s, UserDictionaryEditEventArgs e)
        {
            userDictionaryContents.Remove(e.Word);
            if (WordRemoved != null)
                WordRemoved(this, new WordRemovedEventArgs(e.Word));
        }

        private void dialogView_AddWord(object s, UserDictionaryEditEventArgs e)
        {
            // Empty words and exact duplicates are skipped, and new words go to the front. With
            // ["cat"], adding "dog" gives ["dog", "cat"], while adding "cat" again changes
            // nothing.
            if (e.Word.Length > 0 && !userDictionaryContents.Contains(e.Word))
                userDictionaryContents.Insert(0, e.Word);
        }

        protected virtual void OnCreateDialogViewUserDictionaryEdit(CreateDialogViewUserDictionaryEditEventArgs ev)
        {
            if (CreateDialogViewUserDictionaryEdit != null)
                CreateDialogViewUserDictionaryEdit(this, ev);
        }

        /// <summary>
        /// Passes the view's recheck request on to UserOptions and counts it as a change.
        /// </summary>
        private void Options_RecheckDocumentRequest(object s, System.EventArgs e)
        {
            userOptions.OnRecheckDocumentRequest(System.EventArgs.Empty);
            changeMade = true;
        }
      
    }
}
