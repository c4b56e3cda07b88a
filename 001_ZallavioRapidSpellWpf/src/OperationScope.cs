namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// AllAssignedTextBoxes is 0, so it is the default for an unset field of this type.
    /// </summary>
    public enum OperationScope
    {
        /// <summary>
        /// Used for Check and ShowFindReplaceForm. All assigned text boxes are checked.
        /// </summary>
        AllAssignedTextBoxes,

        /// <summary>
        /// Used for Check and ShowFindReplaceForm. Only the current text box at the selection 
        /// is checked instead of all assigned text boxes.
        /// </summary>
        CurrentTextBox
    }
}
