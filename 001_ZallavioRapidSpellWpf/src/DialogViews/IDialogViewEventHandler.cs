/*
 * Callback set a dialog view invokes for its load, closing, text-box and button events; it is
 * attached through IDialogView.RegisterEvents.
 */
using System;
using System.ComponentModel;

namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    public interface IDialogViewEventHandler
    {
        void DialogView_QueryTextBoxEnter(object sender, EventArgs e);
        void DialogView_UserNeedsSuggestionsChanged(object sender, EventArgs e);
        void DialogView_Load(object sender, EventArgs e);
        void DialogView_IgnoreButtonClick(object sender, EventArgs e);
        void DialogView_IgnoreAllButtonClick(object sender, EventArgs e);
        void DialogView_AddButtonClick(object sender, EventArgs e);
        void DialogView_ChangeButtonClick(object sender, EventArgs e);
        void DialogView_ChangeAllButtonClick(object sender, EventArgs e);
        void DialogView_CancelButtonClick(object sender, EventArgs e);
        void DialogView_QueryTextBoxTextChanged(object sender, EventArgs e);
        void DialogView_SuggestionsListDoubleClick(object sender, EventArgs e);
        /// <summary>
        /// Unlike the other callbacks, this one gets CancelEventArgs, so the handler can set Cancel
        /// to ask that the dialog stay open.
        /// </summary>
        void DialogView_Closing(object sender, CancelEventArgs e);
        void DialogView_OptionsButtonClick(object sender, EventArgs e);
        void DialogView_UndoButtonClick(object sender, EventArgs e);
    }
}
