/*
 * Implements the spell-check dialog as a WPF window behind the IDialogView interface. A
 * caller-supplied IDialogViewEventHandler receives every button click, focus, text change, load
 * and closing notification. Properties and methods let that handler set labels, enable or hide
 * buttons, fill the suggestions list and read back the user's correction. SetQuery lays out the
 * sentence around the queried word in a rich text box and records text pointers that bound the
 * word. The selection and key handlers keep the caret and edits inside those bounds, so
 * GetQueryCorrection can read back just the edited word. RegisterEvents must run before the dialog
 * is used, since it stores the handler, wires every control and fires the load notification once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Zallavio.RapidSpell.Wpf.DialogViews
{
    using ViewDialogResult = DialogResult;

    /// <summary>
    /// Interaction logic for WPFDialogView.xaml
    /// </summary>
    internal partial class WPF : Window, IDialogView
    {

        /// <summary>
        /// Character counts recorded by SetQuery: the length of the text before the word and the
        /// length of the text after it. Both are reset to -1 at the start of each query.
        /// </summary>
        private int editableStart;
        private int editableEndFromEnd;
        /// <summary>
        /// Pointers bounding the editable word in queryWordPane. They stay null until SetQuery
        /// runs, and GetQueryCorrection treats null as nothing to read.
        /// </summary>
        private TextPointer editableStartPtr;
        private TextPointer editableEndPtr;
        /// <summary>
        /// The word last passed to SetQuery, returned by GetQueryCorrection when the editable range
        /// can't be resolved.
        /// </summary>
        private string queryWord;
        /// <summary>
        /// Makes RegisterEvents fire the handler's load notification only on the first
        /// registration.
        /// </summary>
        private bool firedLoaded = false;
        private IDialogViewEventHandler handler;
        /// <summary>
        /// Set by Dispose and combined with isClosed in IsDisposed.
        /// </summary>
        private bool isDisposed = false;

        //because window doesn't have isdisposed property like a winforms control. 

        private bool isClosed = false; 

        public WPF()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Maps the multiline flag straight onto the rich text box's AcceptsReturn.
        /// </summary>
        public bool QueryTextBoxMultiline
        {
            get
            {
                return queryWordPane.AcceptsReturn;
            }
            set
            {
                queryWordPane.AcceptsReturn = value;
            }
        }

        /// <summary>
        /// Runs the delegate synchronously on this window's dispatcher thread at Normal priority,
        /// blocking the caller until it returns, so code on other threads can reach the controls.
        /// </summary>
        public void UIThreadInvoke(System.Delegate d)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, d);
        }
        /// <summary>
        /// Splits the argument array to fit Dispatcher.Invoke's (arg, params args) overload: the
        /// first element goes as the single argument and the rest are copied into a new array. For
        /// example {a, b, c} becomes a plus {b, c}, and {a} becomes a plus an empty array, so the
        /// array is expected to hold at least one element.
        /// </summary>
        public void UIThreadInvoke(System.Delegate d, object[] parameters)
        {
            object[] paras;
            if (parameters.Length > 1)
            {
                paras = new object[parameters.Length - 1];
                for (int i = 1; i < parameters.Length; i++)
                    paras[i - 1] = parameters[i];
            }
            else
                paras = new object[0];
            this.Dispatcher.Invoke(DispatcherPriority.Normal, d, parameters[0], paras);
        }
        public bool UndoButtonEnabled
        {
            get
            {
                return undoButton.IsEnabled;
            }
            set
            {
                undoButton.IsEnabled = value;
            }
        }

        public string OptionsButtonText
        {
            get
            {
                return optionsButton.Content.ToString();
            }
            set
            {
                optionsButton.Content = value;
            }
        }

        public string UndoButtonText
        {
            get
            {
                return undoButton.Content.ToString();
            }
            set
            {
                undoButton.Content = value;
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the button's layout space. The getter reads
        /// IsVisible, which is also false while the window itself isn't shown, so it can differ
        /// from the last value set.
        /// </summary>
        [Description("Whether to show the options button.")]
        [Category("Appearance")]
        public bool ShowOptionsButton
        {
            get
            {
                return optionsButton.IsVisible;
            }
            set
            {
                optionsButton.Visibility = value? Visibility.Visible :Visibility.Hidden;
            }
        }
        [Category("Appearance")]
        [Description("Whether to show the undo button.")]
        public bool ShowUndoButton
        {
            get
            {
                return undoButton.IsVisible;
            }
            set
            {
                undoButton.Visibility =value? Visibility.Visible: Visibility.Hidden;
            }
        }
        /// <summary>
        /// Maps WPF's nullable result: true becomes OK, while false or null (closed without a
        /// DialogResult being set) become Cancel.
        /// </summary>
        public DialogResult ShowDialog(object owner)
        {
            return base.ShowDialog() == true ? ViewDialogResult.OK : ViewDialogResult.Cancel;
        }
        /// <summary>
        /// WPFMessageBox.Show takes the title before the message, the reverse of this method's
        /// parameter order.
        /// </summary>
        public DialogResult ShowMessageBox(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return WPFMessageBox.Show(title, message, buttons, icon);
        }

        private void queryWordPane_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            
        }

        /// <summary>
        /// Clamps the caret into the editable word. A caret before editableStartPtr snaps to it. A
        /// caret at or past editableEndPtr moves one insertion position back. That is the end of
        /// the word, because editableEndPtr sits one position into the trailing text.
        /// </summary>
        private void queryWordPane_SelectionChanged(object sender, EventArgs e)
        {
            if (queryWordPane.CaretPosition.CompareTo(editableStartPtr) < 0)
                queryWordPane.CaretPosition = editableStartPtr;
            if (queryWordPane.CaretPosition.CompareTo(editableEndPtr) >= 0)
                queryWordPane.CaretPosition = editableEndPtr.GetNextInsertionPosition(LogicalDirection.Backward);
        }

        /// <summary>
        /// Swallows keys that would change text outside the word. Backspace is swallowed when there
        /// is no earlier insertion position or the earlier one lies before editableStartPtr. Delete
        /// is swallowed when the next insertion position is editableEndPtr, which would remove the
        /// first trailing character. Return is always swallowed.
        /// </summary>
        private void queryWordPane_KeyDown(object sender, KeyEventArgs e)
        {
            //we want to avoid letting the user delete or edit the part of the query to the left and 
            //right of the editable text.

            //also, user shouldn't be allowed to edit text after position of editableEnd
            if (e.Key == Key.Back
                && //back
                (queryWordPane.CaretPosition.GetNextInsertionPosition(LogicalDirection.Backward) == null
                || queryWordPane.CaretPosition.GetNextInsertionPosition(LogicalDirection.Backward).CompareTo(editableStartPtr) < 0)) //and backspace would occur outside editable area
                e.Handled = true;
            else if (e.Key == Key.Delete && queryWordPane.CaretPosition.GetNextInsertionPosition(LogicalDirection.Forward).CompareTo(editableEndPtr) == 0) // delete key, and right after editable area
                e.Handled = true;
            else if (e.Key == Key.Return)
                e.Handled = true;
        }

        public void SetQuery(string beforeSentence, string word, string afterSentence)
        {
            queryWord = word;
            editableStart = -1;
            editableEndFromEnd = -1;

            // An empty trailing text becomes a single space, so there is always a character after
            // the word for editableEndPtr to step into. In that case editableEndFromEnd is 1.
            if (afterSentence.Length == 0)
                afterSentence = " ";
            
            //set the "query" text box
            TextRange before = new TextRange(queryWordPane.Document.ContentStart, queryWordPane.Document.ContentEnd);
            // A range spanning the whole document discards whatever an earlier query left.
            before.Text = beforeSentence;

            before = new TextRange(queryWordPane.Document.ContentEnd, queryWordPane.Document.ContentEnd);
            before.Text = word;
            // The start pointer is taken from the word's own range, so the editable area begins
            // exactly at the word.
            editableStartPtr = before.Start.GetInsertionPosition(LogicalDirection.Forward);


            // This range now holds only the word, so just the word is formatted.
            before.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Bold);
            before.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Red);


            before = new TextRange(queryWordPane.Document.ContentEnd, queryWordPane.Document.ContentEnd);
            // The counts are recorded here, after the word is placed; they hold the lengths of the
            // surrounding strings, not document offsets.
            editableStart = beforeSentence.Length;
         
            editableEndFromEnd = afterSentence.Length;

            before.Text = afterSentence;
            // Weight and colour are set explicitly so the trailing text shows as normal black
            // rather than in the word's formatting.
            before.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Normal);
            before.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Black);

            // One insertion position into the trailing text, so stepping back one position from
            // here lands on the end of the word.
            editableEndPtr = before.Start.GetNextInsertionPosition(LogicalDirection.Forward);            

            // Scrolls so that the top of the selection's character box is at the top of the view.
            queryWordPane.ScrollToVerticalOffset(queryWordPane.Selection.Start.GetCharacterRect(LogicalDirection.Forward).Top);
        }
        /// <summary>
        /// Returns the text from editableStartPtr to one insertion position before editableEndPtr,
        /// the span the key and selection handlers keep editable.
        /// </summary>
        public string GetQueryCorrection()
        {

            // Falls back to the original word when SetQuery hasn't set the pointers or no earlier
            // position exists.
            if (editableEndPtr == null || editableStartPtr == null || editableEndPtr.GetNextInsertionPosition(LogicalDirection.Backward)==null)
                return queryWord;
            else
            {
                TextRange before = new TextRange(editableStartPtr, editableEndPtr.GetNextInsertionPosition(LogicalDirection.Backward));
                return before.Text;
            }
        }
        public string NotInDictionaryLabelText
        {
            get
            {
                return (string)notInDictionaryLabel.Content;
            }
            set
            {
                notInDictionaryLabel.Content = value;
            }
        }
        public void SuggestionsListDeselect()
        {
            // An index of -1 clears the selection, so no suggestion is highlighted.
            suggestionsList.SelectedIndex = -1;
        }
        public bool SuggestionsListEnabled
        {
            get
            {
                return suggestionsList.IsEnabled;
            }
            set
            {
                suggestionsList.IsEnabled = value;
            }
        }
        public bool SuggestionsLabelEnabled
        {
            get
            {
                return suggestionsLabel.IsEnabled;
            }
            set
            {
                suggestionsLabel.IsEnabled = value;
            }
        }
        public string IgnoreButtonText
        {
            get
            {
                return ignoreButton.Content.ToString();
            }
            set
            {
                ignoreButton.Content = (value.Replace("&", "_"));
            }
        }
        public string IgnoreAllButtonText
        {
            get
            {
                return (string)ignoreAllButton.Content;
            }
            set
            {
                ignoreAllButton.Content = value.Replace("&", "_");
            }
        }
        public string AddButtonText
        {
            get
            {
                return (string)addButton.Content;
            }
            set
            {
                addButton.Content = value.Replace("&", "_");
            }
        }
        public string ChangeButtonText
        {
            get
            {
                return (string)changeButton.Content;
            }
            set
            {
                changeButton.Content = value.Replace("&", "_");
            }
        }
        public string ChangeAllButtonText
        {
            get
            {
                return (string)changeAllButton.Content;
            }
            set
            {
                changeAllButton.Content = value.Replace("&", "_");
            }
        }
        public string CancelButtonText
        {
            get
            {
                return (string)cancelCheckButton.Content;
            }
            set
            {
                cancelCheckButton.Content = value.Replace("&", "_");
            }
        }
        /// <summary>
        /// Unlike the button texts, the checkbox text is stored unchanged, so a &amp; is shown
        /// literally.
        /// </summary>
        public string SuggestionFinderCheckBoxText
        {
            get { return (string)suggestionFinderCheckBox.Content; }
            set
            {
                suggestionFinderCheckBox.Content = value;
            }
        }

        public bool IgnoreAllButtonEnabled
        {
            get
            {
                return ignoreAllButton.IsEnabled;
            }
            set
            {
                ignoreAllButton.IsEnabled = value;
            }
        }
        public bool ChangeAllButtonEnabled
        {
            get
            {
                return changeAllButton.IsEnabled;
            }
            set
            {
                changeAllButton.IsEnabled = value;
            }
        }

        public bool AddButtonEnabled
        {
            get
            {
                return addButton.IsEnabled;
            }
            set
            {
                addButton.IsEnabled = value;
            }
        }

        public bool IgnoreButtonEnabled
        {
            get { return ignoreButton.IsEnabled; }
            set
            {
                ignoreButton.IsEnabled = value;
            }
        }
        public bool ChangeButtonEnabled
        {
            get { return changeButton.IsEnabled; }
            set
            {
                changeButton.IsEnabled = value;
            }
        }

        public bool SuggestionFinderCheckBoxEnabled
        {
            get { return suggestionFinderCheckBox.IsEnabled; }
            set
            {
                suggestionFinderCheckBox.IsEnabled = value;
            }
        }

        /// <summary>
        /// Hidden keeps the button's layout space; the getter reports actual on-screen visibility.
        /// </summary>
        public bool AddButtonVisible
        {
            get
            {
                return addButton.IsVisible;
            }
            set
            {
                addButton.Visibility=value?Visibility.Visible:Visibility.Hidden;
            }
        }
        /// <summary>
        /// Moves keyboard focus to the Ignore button.
        /// </summary>
        public void IgnoreButtonSelect()
        {
            ignoreButton.Focus();
        }
        /// <summary>
        /// Clears the list by dropping its items source, so it stays empty until
        /// SuggestionsListItems is set again.
        /// </summary>
        public void SuggestionsListClear()
        {
            suggestionsList.ItemsSource=null;
        }
        public string SuggestionsListSelectedItem
        {
            // Null when nothing is selected or the selected item isn't a string.
            get { return suggestionsList.SelectedItem as string; }
        }
        /// <summary>
        /// The setter expects an IEnumerable and then selects index 0, so a new suggestion set
        /// starts with its first entry highlighted. The getter returns the same source object.
        /// </summary>
        public object SuggestionsListItems
        {
            get { return suggestionsList.ItemsSource; }
            set { suggestionsList.ItemsSource = (System.Collections.IEnumerable)value;
            suggestionsList.SelectedIndex = 0;
            }
        }
        public string SuggestionsLabelText
        {
            get
            {
                return (string)suggestionsLabel.Content;
            }
            set
            {
                suggestionsLabel.Content = value;
            }
        }

        /// <summary>
        /// IsChecked is nullable; .Value assumes the box is never in the null, indeterminate state.
        /// </summary>
        public bool SuggestionFinderCheckBoxChecked
        {
            get
            {
                return suggestionFinderCheckBox.IsChecked.Value;
            }
            set
            {
                suggestionFinderCheckBox.IsChecked = value;
            }
        }

        /// <summary>
        /// Re-exposes Window.Title as a member of this view.
        /// </summary>
        public string Title
        {
            get
            {
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }


        /// <summary>
        /// Stores the handler, then attaches one forwarding method per control event; each
        /// forwarder passes EventArgs.Empty in place of the WPF event args.
        /// </summary>
        public void RegisterEvents(IDialogViewEventHandler handler)
        {

            this.handler = handler;
            queryWordPane.GotFocus += new RoutedEventHandler(queryWordPane_GotFocus);
            suggestionFinderCheckBox.Checked += new RoutedEventHandler(suggestionFinderCheckBox_Checked);
            ignoreButton.Click += new RoutedEventHandler(ignoreButton_Click);
            ignoreAllButton.Click += new RoutedEventHandler(ignoreAllButton_Click);
            addButton.Click += new RoutedEventHandler(addButton_Click);
            changeButton.Click += new RoutedEventHandler(changeButton_Click);
            changeAllButton.Click += new RoutedEventHandler(changeAllButton_Click);
            cancelCheckButton.Click += new RoutedEventHandler(cancelCheckButton_Click);
            queryWordPane.TextChanged += new System.Windows.Controls.TextChangedEventHandler(queryWordPane_TextChanged);
            undoButton.Click += new RoutedEventHandler(undoButton_Click);
            optionsButton.Click += new RoutedEventHandler(optionsButton_Click);
            // The handler's Closing method is added before WPF_Closing, so it runs first and
            // isClosed is set afterward.
            Closing += new System.ComponentModel.CancelEventHandler(handler.DialogView_Closing);
            Closing += new System.ComponentModel.CancelEventHandler(WPF_Closing);
            // The handler is stored above, so the load notification can reach it. Only the first
            // registration sends it; calling RegisterEvents again attaches every forwarder a
            // second time.
            if (!firedLoaded)
            {
                WPF_Loaded(this, EventArgs.Empty);
                firedLoaded = true;
            }
        }

        /// <summary>
        /// Marks the window closed so that IsDisposed reports true; a closed WPF window can't be
        /// shown again.
        /// </summary>
        void WPF_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            isClosed = true;
        }


        /// <summary>
        /// Detaches by building new delegates, which works because delegates compare equal when
        /// target and method match. The Closing removal uses the handler argument, so it has to be
        /// the object given to RegisterEvents.
        /// </summary>
        public void UnregisterEvents(IDialogViewEventHandler handler)
        {

            queryWordPane.GotFocus -= new RoutedEventHandler(queryWordPane_GotFocus);
            suggestionFinderCheckBox.Checked -= new RoutedEventHandler(suggestionFinderCheckBox_Checked);
            ignoreButton.Click -= new RoutedEventHandler(ignoreButton_Click);
            ignoreAllButton.Click -= new RoutedEventHandler(ignoreAllButton_Click);
            addButton.Click -= new RoutedEventHandler(addButton_Click);
            changeButton.Click -= new RoutedEventHandler(changeButton_Click);
            changeAllButton.Click -= new RoutedEventHandler(changeAllButton_Click);
            cancelCheckButton.Click -= new RoutedEventHandler(cancelCheckButton_Click);
            queryWordPane.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(queryWordPane_TextChanged);
            undoButton.Click -= new RoutedEventHandler(undoButton_Click);
            optionsButton.Click -= new RoutedEventHandler(optionsButton_Click);
            Closing -= new System.ComponentModel.CancelEventHandler(handler.DialogView_Closing);
            Closing -= new System.ComponentModel.CancelEventHandler(WPF_Closing);
        }
        /// <summary>
        /// optionsButton and undoButton report this window as sender; the other forwarders pass the
        /// control that raised the event.
        /// </summary>
        void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            handler.DialogView_OptionsButtonClick(this, EventArgs.Empty);
        }
        void undoButton_Click(object sender, RoutedEventArgs e)
        {
            handler.DialogView_UndoButtonClick(this, EventArgs.Empty);
        }
        void queryWordPane_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            handler.DialogView_QueryTextBoxTextChanged(sender, EventArgs.Empty);
        }

        void cancelCheckButton_Click(object sender, RoutedEventArgs e)
        {
            handler.DialogView_CancelButtonClick(sender, EventArgs.Empty);
        }
        void changeAllButton_Click(object sender, RoutedEventArgs e)
        {
            handler.DialogView_ChangeAllButtonClick(sender, EventArgs.Empty);
        }
        void changeButton_Click(object sender, RoutedEventArgs e)
        {
            handler.DialogView_ChangeButtonClick(sender, EventArgs.Empty);
        }
        void addButton_Click(object sender, RoutedEventArgs e)
        {
            handler.DialogView_AddButtonClick(sender, EventArgs.Empty);
        }
        void ignoreAllButton_Click(object sender, RoutedEventArgs e)
        {
            handler.DialogView_IgnoreAllButtonClick(sender, EventArgs.Empty);
        }
        void suggestionFinderCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            handler.DialogView_UserNeedsSuggestionsChanged(sender, EventArgs.Empty);
        }
        void queryWordPane_GotFocus(object sender, RoutedEventArgs e)
        {
            handler.DialogView_QueryTextBoxEnter(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Not attached to Window.Loaded: RegisterEvents calls it directly, once.
        /// </summary>
        void WPF_Loaded(object sender, EventArgs e)
        {
            handler.DialogView_Load(sender, EventArgs.Empty);
        }
        void ignoreButton_Click(object sender, RoutedEventArgs e)
        {
            handler.DialogView_IgnoreButtonClick(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Only sets the flag; the window is neither closed nor released.
        /// </summary>
        public void Dispose()
        {
            isDisposed = true;
        }

        /// <summary>
        /// True after Dispose or once Closing has fired, even if a Closing handler cancelled the
        /// close.
        /// </summary>
        public bool IsDisposed
        {
            get {
                return isDisposed || isClosed;
            }
        }

        /// <summary>
        /// Maps a point onto the window's Left and Top, in device-independent units.
        /// </summary>
        public Point Location
        {
            get
            {
                return new Point(Left, Top);
            }
            set
            {
                Left = value.X;
                Top = value.Y;
            }
        }

        /// <summary>
        /// Shows the window modally with a null owner.
        /// </summary>
        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }
       
      
        /// <summary>
        /// Hides rather than collapses the window; the getter reports the actual shown state
        /// through IsVisible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return IsVisible;
            }
            set
            {
                Visibility = value?Visibility.Visible: Visibility.Hidden;
            }
        }    
    }
}
