namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// A class used to indentify changes to the text that should be spell checked, when
    /// an OnTextChanged event is not sufficient (e.g. if you are using the ArrowKeyChecked approach, and
    /// responding to keydown events.
    /// 
    /// Creates a TextChangeHint. Call currentRSayt.OnTextChanged(TextChangeHint) to
    /// cause RapidSpellAsYouType to check the text.
    /// </summary>
    public class TextChangeHint
    {
        private bool _ActionUnlikelyToMeanChangeMade = false;
        /// <summary>
        /// Some changes are unneccesary - e.g. in ArrowKeyChecked approach to
        /// checking, the user pressed some key that was nto an "up, down, left, right, home,
        /// end, pageup, pagedown" key of the keyboard. This property signifies that, in addition
        /// to the location of the action (if applicable).
        /// 
        /// Only set this if your key press that caused the hint was not an "up, down, left, right, home,
        /// end, pageup, pagedown" key of the keyboard.
        /// </summary>
        public bool ActionUnlikelyToMeanChangeMade
        {
            get { return _ActionUnlikelyToMeanChangeMade; }
            set { _ActionUnlikelyToMeanChangeMade = value; }
        }

        /// <summary>
        /// -1 means no location is known; canShortCut and IdentifyChange use a location only when
        /// it is above -1.
        /// </summary>
        private int _ActionLocation = -1;
        /// <summary>
        /// When the user presses keys such as delete, backspace, ctrl+v, etc. RapidSpellAsYouType
        /// needs to know to focus on correcting the current word containing the ActionLocation, as
        /// that word's spelling will likely have been affected.
        /// 
        /// When ctrl+v or ctrl+x are pressed, and your textbox modifies itself, you should set
        /// ActionLocation equal to your textbox's SelectionStart.
        /// </summary>
        public int ActionLocation
        {
            get { return _ActionLocation; }
            set { _ActionLocation = value; }
        }

        public	TextChangeHint(){}
    }
}
