/*
 * Spell checks one WPF text component as the user edits it, on behalf of a RapidSpellAsYouType
 * parent whose settings, checker and text boundary it reads. Assigning TextComponent wires the
 * text, key, focus and context-menu events through the component's utility adapter and then runs a
 * full check. Each change is found by diffing the text against currentOldText, widened to word
 * boundaries and checked by the parent's RapidSpellChecker. Its words are then underlined or
 * cleared through the adapter, and errors are reported and may be auto-corrected. A right-click
 * builds a suggestions menu through AYTContextMenuManager, and OnPopUpClick maps the clicked index
 * back to Add, Ignore All, Ignore or a replacement using the menuHas flags set when that menu was
 * built.
 */
using Zallavio.RapidSpell.Wpf.Event;
using Zallavio.RapidSpell.Wpf.FrameWorkSpecific;
using Zallavio.RapidSpell.Wpf.Event.Objects;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text;
using System.Threading;

namespace Zallavio.RapidSpell.Wpf
{
    class RapidSpellAsYouTypeAgent
    {

        /// <summary>
        /// The checker gives BadWord positions relative to the checked substring, so adding
        /// checkFromPosition turns them into text positions. A caller holding absolute positions
        /// subtracts checkFromPosition first, as OnPopUpClick does.
        /// </summary>
        virtual protected void DeHighlightText(BadWord theBadWord)
        {
            currentTbUtilityAdapter.RemoveUnderline(
                theBadWord.GetStartPosition() + checkFromPosition,
                theBadWord.GetEndPosition() + checkFromPosition,parent.UnderlineStyle,parent.UnderlineColor);

        }
        
        bool debugMessages = false;
        /// <summary>
        /// These record which option items the last built menu contains. OnPopUpClick uses them to
        /// tell which index counted from the end is Add, Ignore All or Ignore.
        /// </summary>
        bool menuHasAdd;
        bool menuHasIgnoreAll;
        bool menuHasIgnore;
        /// <summary>
        /// Start and end, in the component's text, of the range last passed to the checker. All
        /// highlight offsets and the headOffset in scanChange are based on checkFromPosition.
        /// </summary>
        protected int checkFromPosition;
        protected int checkToPosition;
        private WpfTextBoxBaseUtilityAdapter currentTbUtilityAdapter;
        /// <summary>
        /// The text as it was when a check last ran, which IdentifyChange diffs against. It is
        /// updated only when a check actually runs, so skipped edits add up into the next diff.
        /// Setting it to "" makes the whole text count as changed.
        /// </summary>
        private string currentOldText = "";
        private IAYTTextBox theCurrentTextComponent = null;
        private RapidSpellAsYouType parent;

        public RapidSpellAsYouTypeAgent(RapidSpellAsYouType parent)
        {
            this.parent = parent;
        }

        ~RapidSpellAsYouTypeAgent()
        {
            // The finalizer runs off the UI thread, so the handler removal and component disposal
            // are sent to the parent's Dispatcher. Invoke blocks until they finish.
            parent.Dispatcher.Invoke(new ThreadStart(() =>
            {
                Dispose();
            }));
        }

        private AYTContextMenuManager _AYTCMManager = new AYTContextMenuManager();
        private AYTContextMenuManager AYTCMManager
        {
            get { return _AYTCMManager; }
        }

        /// <summary>
        /// Stays false until initTextBoxesToCheck has wired the component, and ForceCheckAll does
        /// nothing until then.
        /// </summary>
        private bool textBoxesInitialized = false;

        public void ClearAllHighlights()
        {
            // Needs an adapter, which is only set once a component has been assigned.
            currentTbUtilityAdapter.RemoveAllUnderlines();
        }

        public bool CheckAsYouType
        {
            get
            {
                // True only when the parent has as-you-type checking on, and the component is
                // either writable or read-only checking is allowed, and it is either enabled or
                // disabled checking is allowed. It reads theCurrentTextComponent, so a component
                // must be assigned first.
                return parent.CheckAsYouType &&
                    !(theCurrentTextComponent.ReadOnly && !parent.CheckReadOnlyTextBoxes) &&
                    ((theCurrentTextComponent.Enabled || parent.CheckDisabledTextBoxes));
            }
        }

        [Category("Behavior"),
        Description("The IAYTTextBox text box to check as the user types/modifies text.")]
        public IAYTTextBox TextComponent
        {
            get
            {
                return theCurrentTextComponent;
            }
            // The previous component is unhooked and disposed before the new one is stored.
            // Assigning null only does that unhooking, while a non-null value is wired up and
            // fully checked through check().
            set
            {
                if (theCurrentTextComponent != null) RemoveHandlers();
                theCurrentTextComponent = value;
                if (value != null)
                {
                    currentTbUtilityAdapter = value.GetTBU();
                    check();
                }
            }
        }

        /// <summary>
        /// Undoes the subscriptions made in initTextBoxesToCheck, then finishes the adapter and
        /// disposes the component, so the agent cannot be reused with that component afterwards.
        /// </summary>
        private void RemoveHandlers()
        {
            // Removing through a new delegate works because delegates compare equal when they
            // share target and method.
            theCurrentTextComponent.GotFocus -= new RoutedEventHandler(theCurrentTextComponent_GotFocus);
            currentTbUtilityAdapter.TextChanged -= new EventHandler(OnTextChanged);
            currentTbUtilityAdapter.KeyUp -= new KeyEventHandler(OnKeyUp);
            currentTbUtilityAdapter.KeyDown -= new KeyEventHandler(OnKeyDown);
            theCurrentTextComponent.LostFocus -= new RoutedEventHandler(OnLeave);
            if (theCurrentTextComponent.ContextMenu != null)
            {
                // OnPopup was subscribed only when the agent itself created the ContextMenu.
                theCurrentTextComponent.ContextMenuOpening -= new ContextMenuEventHandler(OnPopup);
            }
            currentTbUtilityAdapter.Finish();
            theCurrentTextComponent.Dispose();
        }

        internal void Dispose()
        {
            // Exceptions raised while unhooking are only written to the console. The finally block
            // still clears both references, so a second Dispose does nothing.
            if (theCurrentTextComponent != null)
            {
                try
                {
                    RemoveHandlers();
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    System.Console.WriteLine(e.StackTrace);
                }
                finally
                {
                    theCurrentTextComponent = null;
                    currentTbUtilityAdapter = null;
                }
            }
        }

        public void ForceCheckAll()
        {
            if (!textBoxesInitialized || !CheckAsYouType) return;
            // With an empty baseline, IdentifyChange returns the range 0 to the text length.
            // scanChange then checks the whole text, with the last word forced in.
            currentOldText = "";
            if (theCurrentTextComponent != null)
            {
                scanChange(true);
                currentTbUtilityAdapter.RepaintUnderlines();
            }
        }

        virtual protected void HighlightText(BadWord theBadWord)
        {
            // The BadWord is handed to the adapter with the underline. CreateMenuItems later reads
            // its Reason back through FindUnderLineAt to tell duplicate and capitalization errors
            // apart.
            currentTbUtilityAdapter.Underline(
                theBadWord.GetStartPosition() + checkFromPosition,
                theBadWord.GetEndPosition() + checkFromPosition, parent.UnderlineStyle, parent.UnderlineColor, theBadWord);

        }

        /// <summary>
        /// Items from the last CreateMenuItems call, or null when no word was under the last
        /// right-click. OnPopUpClick finds the clicked item's index in this array.
        /// </summary>
        private object[] menuItems;
        /// <summary>
        /// Acts only for the component this agent owns. LastRightClickChar is -1 when no character
        /// position was recorded.
        /// </summary>
        virtual public void OnPopup(object sender, ContextMenuEventArgs e)
        {
            bool handled = false;
            if (theCurrentTextComponent != null &&
               sender == theCurrentTextComponent)
            {
                int p = currentTbUtilityAdapter.LastRightClickChar;

                if (p != -1 &&
                        (theCurrentTextComponent.SelectionLength == 0
                        || parent.ShowSuggestionsWhenTextIsSelected))
                {
                    if (parent.ShowSuggestionsContextMenu ||
                        parent.IsSpellContextMenuRequestHandlers())
                    {
                        //create RS contextmenu (to be displayed or passed to event handlers)
                        CreateMenuItems();
                        // When the spell items are shown, they replace the component's ContextMenu
                        // items. Otherwise (no word found, or only event handlers want the items)
                        // the component's default menu is opened instead.
                        if (menuItems != null && parent.ShowSuggestionsContextMenu)
                        {
                            theCurrentTextComponent.ContextMenu.Items.Clear();
                            foreach (object m in menuItems)
                                theCurrentTextComponent.ContextMenu.Items.Add(m);
                            handled = true;
                        }
                        else
                        {
                            ShowExistingCM(e);
                            handled = true;
                        }
                        // The request event always gets the click position and word bounds, even
                        // when menuItems is null.
                        int wordStart = FindWordStart(p);
                        int wordEnd = FindWordEnd(p);
                        parent.OnSpellContextMenuRequest(
                            new Zallavio.RapidSpell.Wpf.Event.SpellContextMenuEventArgs(
                            menuItems, p, wordStart, wordEnd));
                    }
                    else
                    {//ShowSuggestionsContextMenu and RequestSpellContextMenuHandlers are false
                        if (parent.ShowSuggestionsContextMenu)
                        {
                            theCurrentTextComponent.ContextMenu.Items.Clear();
                            e.Handled = true;
                        }
                    }
                }
                else
                {
                    // Either there is no click position, or text is selected and suggestions are
                    // not wanted for selections. The spell menu is emptied and the event handled.
                    if (parent.ShowSuggestionsContextMenu)
                    {
                        theCurrentTextComponent.ContextMenu.Items.Clear();
                        e.Handled = true;
                    }
                }
                // Anything not handled above falls back to the component's default menu.
                if(!handled)
                    ShowExistingCM(e);
                    
                
            }
        }

        private void ShowExistingCM(EventArgs e)
        {
            // Nothing happens without a default menu. Otherwise the spell ContextMenu is emptied
            // and the opening event marked handled, so WPF does not open that empty menu. The
            // default menu is then opened, unless it is already visible.
            if (theCurrentTextComponent.ContextMenuDefault != null)
            {
                theCurrentTextComponent.ContextMenu.Items.Clear();
                if (e is ContextMenuEventArgs)
                    ((ContextMenuEventArgs)e).Handled = true;

                if (theCurrentTextComponent.ContextMenuDefault != null &&
                    !theCurrentTextComponent.ContextMenuDefault.IsVisible)
                    theCurrentTextComponent.ContextMenuDefault.IsOpen = true;
            }
        }

        /// <summary>
        /// Get suggestions for the word at point where a right-click has occurred, if available.
        /// Will return null if there is no word at that point.
        /// </summary>
        virtual public object[] GetSuggestions()
        {
            // Rebuilds the items for the last right-click position, so the result reflects the
            // current text and underlines.
            CreateMenuItems();
            return menuItems;
        }

        private void CreateMenuItems()
        {
            if (debugMessages) Console.WriteLine("CreateMenuItems");
            ArrayList theSuggestions;

            // The word is found again from the current text around the last right-click, not taken
            // from the underline.
            int p = currentTbUtilityAdapter.LastRightClickChar;
            if (p != -1)
            {
                int wordStart = FindWordStart(p);
                int wordEnd = FindWordEnd(p);
                string word = "";
                if (wordEnd > wordStart)
                    word =
                        theCurrentTextComponent.Text.Substring(wordStart, wordEnd - wordStart);
                if (word.Length != 0)
                {
                    int loc_pos;
                    // The underline that covers the word carries the BadWord stored by
                    // HighlightText, and its Reason picks the kind of menu.
                    Underline underline = currentTbUtilityAdapter.FindUnderLineAt(
                        wordStart, wordEnd, out loc_pos, false);
                    bool isDuplicate = underline != null
                                    && underline.OriginalBadWord != null
                                    && underline.OriginalBadWord.Reason == BadWord.REASON_DUPLICATE;
                    bool isCapError = underline != null
                                    && underline.OriginalBadWord != null
                                    && underline.OriginalBadWord.Reason == BadWord.REASON_CAPITALIZATION;
                    // A capitalization error offers only the capitalized form, and a duplicate
                    // offers only the RemoveDuplicateWordText entry. Since both pass false for the
                    // ignore options, their menu ends in a single Ignore item. For example, a
                    // duplicate gives [RemoveDuplicateWordText, Ignore].
                    if (isCapError)
                    {
                        theSuggestions = new ArrayList(
                            new string[] { RapidSpellChecker.MakeCap(word) });
                    }
                    else if (isDuplicate)
                    {
                        theSuggestions = new ArrayList(
                                            new string[] { parent.RemoveDuplicateWordText });
                    }
                    else theSuggestions = parent.RapidSpellChecker.FindSuggestions(word);
                    // Add appears when ShowAddMenuOption is set, but it is enabled only when a
                    // user dictionary exists and reports itself valid.
                    bool userDictionaryIsValid = (parent.RapidSpellChecker.userDictionary != null &&
                        parent.RapidSpellChecker.userDictionary.IsValid());
                    menuItems = AYTCMManager.CreateMenuItems(
                        theSuggestions,
                        userDictionaryIsValid,
                        this,
                        parent.ShowAddMenuOption,
                        parent.AddMenuText,
                        parent.IgnoreAllMenuText,
                        parent.IgnoreMenuText,
                        !isDuplicate && !isCapError); 
                    // These flags must match the layout the manager builds, since OnPopUpClick
                    // counts from the end of menuItems to find the option items.
                    menuHasAdd = !isDuplicate && !isCapError && parent.ShowAddMenuOption;
                    menuHasIgnore = true;
                    menuHasIgnoreAll = !isDuplicate && !isCapError;
                }
                else
                {
                    menuItems = null;
                }
            }
            else
            {
                menuItems = null;
            }
        }

        /// <summary>
        /// The sender is the clicked MenuItem. Its header is the replacement text, and its index
        /// decides the action.
        /// </summary>
        virtual public void OnPopUpClick(object sender, EventArgs e)
        {
            int itemIndex = -1;
            int indexOffset = -1;
            string senderText = "";
            itemIndex = AYTCMManager.GetItemIndex(sender, menuItems);
            // Option items are matched by position counted back from indexOffset. With [s1, s2,
            // Ignore, Ignore All, Add], indexOffset is 5, so Add is index 4, Ignore All is index 3
            // and Ignore is index 2. Any index not matched falls into the replacement branch.
            indexOffset = menuItems.Length;
            if (itemIndex > -1)
                senderText = (menuItems[itemIndex] as MenuItem).Header.ToString();
            if (itemIndex < 0)
                senderText = AYTCMManager.GetMenuItemText(sender);
            if (itemIndex > -1 || senderText.Length > 0)
            {
                int p = currentTbUtilityAdapter.LastRightClickChar;
                if (p != -1)
                {
                    int start = FindWordStart(p);
                    int end = FindWordEnd(p);
                    string badword = "";
                    if (end > start) badword =
                        theCurrentTextComponent.Text.Substring(start, end - start);
                    // bw holds absolute text positions, which IgnoreOnce uses unchanged.
                    BadWord bw = new BadWord(badword, start, end);

                    bool isDuplicateMenu = senderText == parent.RemoveDuplicateWordText;

                    if (menuHasAdd && itemIndex == indexOffset - 1)
                    {
                        parent.RapidSpellChecker.AddWord(badword);
                    }//add
                    else if ((menuHasIgnoreAll && menuHasAdd && itemIndex == indexOffset - 2)
                                || (menuHasIgnoreAll && !menuHasAdd && itemIndex == indexOffset - 1))
                    {
                        parent.RapidSpellChecker.IgnoreAll(badword);
                    }//ignoreall
                    else if ((!menuHasIgnoreAll && !menuHasAdd && itemIndex == indexOffset - 1)
                                || (menuHasIgnoreAll && menuHasAdd && itemIndex == indexOffset - 3)
                                || (menuHasIgnoreAll && !menuHasAdd && itemIndex == indexOffset - 2))
                    {
                        IgnoreOnce(bw);
                    }//ignore
                    else
                    {//any other menuitems for replacement
                        // The positions are shifted back by checkFromPosition because
                        // DeHighlightText adds it again.
                        DeHighlightText(new BadWord(badword, start - checkFromPosition, end - checkFromPosition));
                        if (!isDuplicateMenu)
                        {
                            ChangeWord(start, end, senderText, false, null);
                        }
                        else
                        {
                            // The duplicate is deleted along with the character just before it,
                            // starting at start - 1, so the separator between the repeated words
                            // goes too.
                            ChangeWord(start - 1, end, "", false, null);
                        }
                        BadWord neww = (BadWord)bw.Clone();
                        parent.OnWordChanged(new WordChangedEventArgs(false, neww, senderText,
                            parent.RapidSpellChecker.GetUndoableStatePoint(), null, 0,theCurrentTextComponent));
                    }
                }
            }
        }

        protected void OnTextChanged(Object sender, EventArgs e)
        {
            // Runs the check directly on the thread that raised TextChanged.
            DoTextChangedWork(null);
        }

        private void DoTextChangedWork_Delegator(object dummy)
        {
            // Runs DoTextChangedWork on the application's dispatcher thread at Normal priority,
            // and waits until it returns.
            Application.Current.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Threading.DispatcherOperationCallback(DoTextChangedWork), null);
        }

        private object DoTextChangedWork(object dummy)
        {
            if (CheckAsYouType)
            {
                TextChangeHint hint = null;
                // The location hint saved by OnKeyDown is used once and then cleared. A later
                // change that no KeyDown came before is scanned without a location.
                if (keyUpHint != null)
                {
                    hint = new TextChangeHint();
                    hint.ActionLocation = keyUpHint.ActionLocation;
                    keyUpHint = null;
                }

                scanChange(false, hint);
            }
            return null;
        }

        virtual protected void OnKeyUp(Object sender, KeyEventArgs e)
        {
            // Only navigation keys lead here. The hint is marked as unlikely to change the text,
            // so IdentifyChange finds nothing when the text equals currentOldText, and canShortCut
            // never skips the scan.
            if (e.Key == Key.Down
                || e.Key == Key.Up
                || e.Key == Key.Left
                || e.Key == Key.Right
                || e.Key == Key.Home
                || e.Key == Key.End
                || e.Key == Key.PageDown
                || e.Key == Key.PageUp)
            {
                if (CheckAsYouType)
                {
                    TextChangeHint hint = new TextChangeHint();
                    hint.ActionUnlikelyToMeanChangeMade = true;
                    scanChange(false, hint);
                }
            }
        }

        TextChangeHint keyUpHint;

        virtual protected void OnKeyDown(Object sender, KeyEventArgs e)
        {
            // For any key that is not a navigation key, the caret position is saved as the likely
            // edit location for the coming TextChanged.
            if (e.Key != Key.Down
                    && e.Key != Key.Up
                    && e.Key != Key.Left
                    && e.Key != Key.Right
                    && e.Key != Key.Home
                    && e.Key != Key.End
                    && e.Key != Key.PageDown
                    && e.Key != Key.PageUp)
            {
                if (theCurrentTextComponent != null)
                {
                    keyUpHint = new TextChangeHint();
                    keyUpHint.ActionLocation = theCurrentTextComponent.SelectionStart;
                }
            }
            // This is read by LastChangeFromAutoCorrectableSource. scanChange sets
            // lastKeyPressCausedChange back to false when it finishes.
            lastKeyPress = e.Key;
            lastKeyPressCausedChange = true;
        }

        protected void OnLeave(Object sender, RoutedEventArgs e)
        {
            // Leaving the component checks the whole text again, including a word still at the
            // caret.
            ForceCheckAll();
        }

        bool lastKeyPressCausedChange;
        Key lastKeyPress;

        private void scanChange(bool forceIncludeLastWord)
        {
            scanChange(forceIncludeLastWord, null);
        }

        private bool canShortCut(TextChangeHint hint)
        {
            // Only a hint with a location from a non-navigation key can skip the scan. The
            // boundary is given the current text first, and then the right-boundary test at
            // ActionLocation + 1 decides whether to skip.
            if (hint != null && hint.ActionLocation > -1 && !hint.ActionUnlikelyToMeanChangeMade)
            {
                parent.TextBoundary.SetText(theCurrentTextComponent.Text);

                return parent.TextBoundary.IsBoundaryRight(hint.ActionLocation + 1);
            }
            return false;
        }

        private void scanChange(bool forceIncludeLastWord, TextChangeHint hint)
        {
            ArrayList auditBuffer = null;
            ArrayList badWords = new ArrayList();
            // Nothing is scanned while the parent's static lockScanText is set or no component is
            // assigned.
            if (!RapidSpellAsYouType.lockScanText && theCurrentTextComponent != null)
            {
                //if this change isn't an important one, we can definetly ignore it
                if (!forceIncludeLastWord && canShortCut(hint))
                {
                    return;
                }

                // A start of -1 means IdentifyChange found no change.
                int[] startAndEnd = IdentifyChange(hint);
                if (startAndEnd[0] > -1)
                {
                    //if indentifychange didn't catch it, then it might be that the
                    //current word has changed (and thats why its now a boundary
                    //on the left (even if its not a boundary)
                    parent.TextBoundary.SetText(theCurrentTextComponent.Text);

                    // a change of length greater than 1 means its not just a cut or
                    // paste, which is effecting so many characters we must check
                    // the whole set - preferably aligning on word boundaries!!!
                    bool includeLastWord = !(theCurrentTextComponent.TextLength >= currentOldText.Length
                        && !forceIncludeLastWord &&
                        !parent.TextBoundary.IsBoundaryLeft(startAndEnd[1])) ||
                                !parent.TextBoundary.IsBoundaryRight(theCurrentTextComponent.SelectionStart);

                    startAndEnd = AdjustAroundWords(startAndEnd, (AdvancedTextBoundary)parent.TextBoundary,
                        includeLastWord, theCurrentTextComponent.SelectionStart);

                    int oldStart = startAndEnd[0];
                    int oldEnd = startAndEnd[1];

                    // With WarnDuplicates, the range grows to take in the neighbouring words, so a
                    // repeat across its edge can be compared. The includes flags record whether
                    // that happened.
                    if (parent.WarnDuplicates) startAndEnd = AdjustIncludeSurroundingWord(startAndEnd, (AdvancedTextBoundary)parent.TextBoundary);
                    bool includesPreviousWord = startAndEnd[0] < oldStart;
                    bool includesNextWord = startAndEnd[1] > oldEnd;

                    this.checkFromPosition = startAndEnd[0];
                    this.checkToPosition = startAndEnd[1];

                    if (debugMessages) Console.WriteLine(startAndEnd[0] + " & " + startAndEnd[1]);

                    // A check runs only if the range is non-empty, or empty after a deletion. It
                    // also needs one of these: the range starts inside the text, the caret is not
                    // at a right boundary and the changed word is not the last one; or the text
                    // shrank; or the last word is included.
                    if ((checkToPosition > checkFromPosition || (startAndEnd[0] == startAndEnd[1]
                        && theCurrentTextComponent.TextLength < currentOldText.Length))
                        && (checkFromPosition < theCurrentTextComponent.TextLength
                        && !parent.TextBoundary.IsBoundaryRight(theCurrentTextComponent.SelectionStart)
                            && !currentWordIsLast(oldStart)
                        || theCurrentTextComponent.TextLength < currentOldText.Length
                        || includeLastWord))
                    {
                        auditBuffer = CheckNewText(
                            includesPreviousWord, includesNextWord,
                            badWords);
                        // The baseline moves forward only when a check actually ran.
                        currentOldText =
                            theCurrentTextComponent.Text;
                    }
                }
            }
            if (auditBuffer != null)
                parent.OnWordsEntered(new WordsEnteredEventArgs(auditBuffer, theCurrentTextComponent));

            // An auto-correct can change the text length, so each later bad word is shifted by the
            // total change so far. headOffset turns the relative positions into text positions.
            // For example, if a 3-letter word at 0 becomes 5 letters, a bad word at 10–14 moves to
            // 12–16.
            int offsetAdjust = 0;
            int headOffset = checkFromPosition;
            StringBuilder currentText =
                        new StringBuilder(theCurrentTextComponent.Text);
            foreach (BadWord badWord in badWords)
            {
                badWord.Shift(offsetAdjust);
                offsetAdjust += HandleMisspeltWord(badWord, currentText, headOffset);
            }
            lastKeyPressCausedChange = false;
        }

        private bool currentWordIsLast(int position)
        {
            int len = theCurrentTextComponent.TextLength;
            // True when the position is the text end, or when the next boundary after it is the
            // text end.
            return position == len ||
                parent.TextBoundary.Following(position) == len;
        }

        /// <summary>
        ///  returns position of changed text, just for case of single
        /// insert into middle of text, or all from position if contingency fails.
        /// </summary>
        protected int[] IdentifyChange(TextChangeHint hint)
        {
            // Navigation with unchanged text gives {-1, -1}. A hinted single insertion is found
            // directly: with old "cat", new "cart" and location 2, the prefixes "ca" match and the
            // suffixes "t" match, so the result is [2,3]. Otherwise start is the first differing
            // index from the front. end is found from the back: old "hello world" against new
            // "hello there world" gives start 6 and end 17 - (11 - 6) = 12, covering "there ".
            string newText = theCurrentTextComponent.Text;
            int start = -1; int end = -1;

            if (hint != null && hint.ActionUnlikelyToMeanChangeMade && newText == currentOldText)
            {
                //nothing has changed
                return new int[2] { -1, -1 };
            }

            if (hint != null && !hint.ActionUnlikelyToMeanChangeMade
            && hint.ActionLocation > -1)
            {
                if (newText.Length == currentOldText.Length + 1
                        && hint.ActionLocation < currentOldText.Length)
                {
                    if (newText.Substring(0, hint.ActionLocation) ==
                            currentOldText.Substring(0, hint.ActionLocation))
                    {
                        if (newText.Substring(hint.ActionLocation + 1) ==
                                currentOldText.Substring(hint.ActionLocation))
                        {
                            start = hint.ActionLocation;
                            end = hint.ActionLocation + 1;
                        }
                    }
                }
            }

            // If no difference is found in the shared prefix, start is the shorter length, which
            // marks a pure append or truncation.
            int compareLength = newText.Length > currentOldText.Length ?
                            currentOldText.Length : newText.Length;
            for (int i = 0; i < compareLength && start < 0; i++)
                if (newText[i] != currentOldText[i]) start = i;
            if (start == -1)
                start = newText.Length > currentOldText.Length ?
                                currentOldText.Length : newText.Length;

            //account for insert ahead of last insert
            for (int i = 1; i <= currentOldText.Length - start
                                && i <= newText.Length - start && end < 0; i++)
            {
                if (newText[newText.Length - i] !=
                    currentOldText[currentOldText.Length - i])
                    end = newText.Length - i + 1;
            }

            if (end == -1)
                end = newText.Length - (currentOldText.Length - start);

            // A change starting at or past the old end is an append, so the whole tail is taken.
            if (start >= currentOldText.Length){ end = newText.Length;}
            //special case for when, possibly
            //another word fragment is sitting to the right of the
            //joined refrag
            if (end == -1 && newText.Length > currentOldText.Length) end =
                    newText.Length - currentOldText.Length;
            // Deletions can leave end before start. For example, "abcd" becoming "abd" gives start
            // 2 and end 1, which is clamped to the empty range [2,2].
            if (end < start) end = start;

            // When either text is empty, the whole new text counts as changed.
            if (compareLength == 0)
            {
                start = 0;
                end = newText.Length;
            }
            return new int[2] { start, end };
        }

        /// <summary>
        /// Moves start back to the start of the previous word when the character before start is
        /// not a left boundary, and moves end forward to the end of the next word in the same way.
        /// It uses resetText false because scanChange has already given the boundary the current
        /// text.
        /// </summary>
        private int[] AdjustIncludeSurroundingWord(int[] positions, AdvancedTextBoundary tb)
        {
            int start = positions[0];
            int end = positions[1];

            if (start > 0 && !tb.IsBoundaryLeft(start - 1))
                start = FindWordStart(start - 1, false);
            if (end < tb.Last() - 1 && !tb.IsBoundaryRight(end + 1))
                end = FindWordEnd(end + 1, false);

            positions[0] = start;
            positions[1] = end;
            return positions;
        }

        private int[] AdjustAroundWords(int[] positions, SimpleTextBoundary stb,
                    bool includeLastWord, int cursorPos)
        {
            int start = positions[0];
            int end = positions[1];

            // The start is always aligned to the start of its word.
            if (!parent.TextBoundary.IsBoundaryLeft(start))
                start = FindWordStart(start, false);

            // When the last word is included, end moves to the end of its word if the caret sits
            // at end or end is not a right boundary. Otherwise end is pulled back to the start of
            // its word, which leaves the partial word at the end unchecked.
            if (includeLastWord)
            {
                if (cursorPos == end)
                    end = FindWordEnd(end);
                else if (!parent.TextBoundary.IsBoundaryRight(end))
                    end = FindWordEnd(end);
            }
            else
            {
                end = FindWordStart(end);
            }

            positions[0] = start;
            positions[1] = end;
            return positions;
        }

        private ArrayList CheckNewText(
                    bool includesPreviousWord, bool includesNextWord,
                    ArrayList errors)
        {
            ArrayList checked_ = null;
            string currentText = theCurrentTextComponent.Text;
            // Positions in the changed text are relative to checkFromPosition, and every highlight
            // adds it back.
            string changedText = currentText.Substring(checkFromPosition, checkToPosition - checkFromPosition);
            if (debugMessages) Console.WriteLine("CheckNewText changed:" + changedText);
            // With IgnoreXML, a tag that opens inside the range is extended to its closing '>', or
            // to the text end. A range that contains only a '>' is extended to the next '<', or to
            // the text end. checkToPosition grows to match.
            if (parent.IgnoreXML == true)
            {
                int xmlStartPos = changedText.IndexOf("<");
                int xmlEndPos;
                if (xmlStartPos > -1)
                {
                    //continue seperately from the > so that its a noop if its not found
                    xmlEndPos = currentText.IndexOf(">", xmlStartPos + checkFromPosition);
                    if (xmlEndPos == -1) xmlEndPos = currentText.Length;

                    if (xmlEndPos > checkToPosition)
                        checkToPosition = xmlEndPos;
                    changedText = currentText.Substring(checkFromPosition, checkToPosition - checkFromPosition);
                }
                else
                {
                    //continue seperately from the > so that its a noop if it isnt found
                    xmlEndPos = changedText.IndexOf(">");
                    if (xmlEndPos > -1)
                    {
                        xmlStartPos = currentText.IndexOf("<", xmlEndPos + checkFromPosition);
                        if (xmlStartPos == -1) xmlStartPos = currentText.Length;
                        if (xmlStartPos > checkToPosition)
                            checkToPosition = xmlStartPos;
                        changedText = currentText.Substring(checkFromPosition, checkToPosition - checkFromPosition);
                    }
                }
            }

            // Locking on the shared checker keeps threads that lock the same instance from running
            // Check at the same time.
            lock(parent.RapidSpellChecker)
                parent.RapidSpellChecker.Check(changedText, checkFromPosition == 0);
    
            int currentCursorPos = theCurrentTextComponent.SelectionStart;
            // Word occurrences are gathered only when WordsEntered listeners exist, and null is
            // returned otherwise.
            if(parent.IsWordsEnteredListeners())
                checked_ = new ArrayList();

            string lastWord = null;
            int lastWordStart = 0;
            int lastWordEnd = 0;
            int compensatorPosOffset = 0;
            int lastCompensatorPosOffset = 0;
            string wordToCheck;
            while ((wordToCheck = parent.RapidSpellChecker.GetNextWord()) != null)
            {
                if (debugMessages) System.Console.WriteLine("CheckNewText 1:" + wordToCheck);
                if (parent.WarnDuplicates &&
                    lastWord == null && parent.RapidSpellChecker.IsWord(lastWordStart, lastWordEnd) && includesPreviousWord)
                {
                    //dont check this,its already checked
                }
                else
                {
                    // The positions are stored as text positions, by adding checkFromPosition to
                    // the checker's relative ones.
                    if(checked_ != null)
                        checked_.Add(new WordOccurrence(wordToCheck,
                            parent.RapidSpellChecker._WordStart + checkFromPosition + compensatorPosOffset,
                            parent.RapidSpellChecker._WordEnd + checkFromPosition + compensatorPosOffset));		//store for use by anyone using RSAYT and wordsEntered listeners
                    // A word counts as accepted when the checker does not flag it, it is in the
                    // ignore list, or it lies inside an XML tag. Accepted words can still be
                    // marked as duplicates or capitalization errors, and otherwise any old
                    // underline on them is removed.
                    if (!parent.RapidSpellChecker.Flagged(wordToCheck) //any words that are not in user dict etc will get flagged
                        || parent.RapidSpellChecker.IgnoreList.Contains(wordToCheck)
                        || IsInIgnorePos(checkFromPosition + parent.RapidSpellChecker._WordStart + compensatorPosOffset))
                    {
                        if (parent.WarnDuplicates
                            && RapidSpellChecker.IsDuplicateWord(lastWord, wordToCheck,
                                    parent.RapidSpellChecker._WordStart + compensatorPosOffset,
                                    parent.RapidSpellChecker.Text))
                        {
                            BadWord bw = new BadWord(wordToCheck,
                                                          parent.RapidSpellChecker._WordStart,
                                                          parent.RapidSpellChecker._WordEnd,
                                                          BadWord.REASON_DUPLICATE);
                            errors.Add(bw);
                            HighlightText(bw);
                        }
                        else if (!parent.RapidSpellChecker.IgnoreIncorrectSentenceCapitalization
                            && parent.RapidSpellChecker.TextBoundary.IsStartOfSentence(
                                    parent.RapidSpellChecker._WordStart)
                            && Char.IsLetter(wordToCheck[0])
                            && Char.IsLower(wordToCheck[0]))
                        {
                            BadWord bw = new BadWord(wordToCheck,
                                                        parent.RapidSpellChecker._WordStart,
                                                        parent.RapidSpellChecker._WordEnd,
                                                        BadWord.REASON_CAPITALIZATION);
                            errors.Add(bw);
                            HighlightText(bw);
                        }
                        else
                        {
                            //remove the highlight, as the word may have existed as a misspelling, and is now spelt correctly
                            DeHighlightText(new BadWord(wordToCheck,parent.RapidSpellChecker._WordStart + compensatorPosOffset,
                                                        parent.RapidSpellChecker._WordEnd + compensatorPosOffset));
                        }
                    }
                    else
                    {
                        // Flagged words get a BadWord with the default reason, which later gives
                        // ordinary suggestions in the context menu.
                        if (debugMessages) System.Console.WriteLine("CheckNewText error:" + wordToCheck);
                        BadWord bw = new BadWord(wordToCheck,
                                                      parent.RapidSpellChecker._WordStart,
                                                      parent.RapidSpellChecker._WordEnd);
                        errors.Add(bw);
                        HighlightText(bw);
                        
                    }
                }

                // The previous word is kept for the next duplicate test.
                lastWord = wordToCheck;
                lastWordStart = parent.RapidSpellChecker._WordStart + lastCompensatorPosOffset;
                lastWordEnd = parent.RapidSpellChecker._WordEnd + lastCompensatorPosOffset;
                lastCompensatorPosOffset = compensatorPosOffset;
            }

            // The adapter repaints once, after all underline changes for this range.
            currentTbUtilityAdapter.FullPaint(true);
            return checked_;
        }

        /// <summary>
        /// The range is replaced by selecting it and assigning SelectedText. The caret goes after
        /// the new text, or, when asked, back to its old place, moved by the length change if it
        /// lay after the word. For example, with the caret at 20, replacing 10–14 with five
        /// characters puts it at 20 - (4 - 5) = 21.
        /// </summary>
        private void ChangeWord(int wordStart, int wordEnd,
                string newWord, bool preserveCaretPosition,
                StringBuilder currentText)
        {
            int caretPos = 0;
            if (preserveCaretPosition)
                caretPos = theCurrentTextComponent.SelectionStart;

            theCurrentTextComponent.SelectionStart = wordStart;
            theCurrentTextComponent.SelectionLength = wordEnd - wordStart;
            theCurrentTextComponent.SelectedText = newWord;
            theCurrentTextComponent.SelectionStart = wordStart + newWord.Length;
            theCurrentTextComponent.SelectionLength = 0;
            if (preserveCaretPosition && wordStart < caretPos)
            {
                theCurrentTextComponent.SelectionStart = caretPos - (wordEnd - wordStart - newWord.Length);
            }
            else if (preserveCaretPosition) theCurrentTextComponent.SelectionStart = caretPos;

            // A non-null currentText is sent to the adapter after the edit.
            if (currentText != null)
                currentTbUtilityAdapter.DoUpdates(currentText.ToString());
        }

        private Boolean LastChangeFromAutoCorrectableSource
        {
            get
            {
                // A space counts only if the last key press caused a change. Period, comma, Oem2
                // and D1 with Shift held count every time.
                if ((lastKeyPressCausedChange && lastKeyPress == Key.Space) ||
                        lastKeyPress == Key.OemPeriod ||
                        (lastKeyPress == Key.D1 &&
                         (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) ||
                        lastKeyPress == Key.Oem2
                    || lastKeyPress == Key.OemComma)
                    return true;
                else return false;
            }
        }

        private int HandleMisspeltWord(BadWord badWord, StringBuilder currentText, int positionOffset)
        {
            int offsetAdjust = 0;
            // The event is raised only when someone handles it or auto-correct is on, and a
            // handler may set Replacement.
            if (parent.HasFoundSpellingErrorEventHandlers()
                || parent.AutoCorrectEnabled)
            {
                FoundSpellingErrorEventArgs e =
                    new FoundSpellingErrorEventArgs(
                        badWord, theCurrentTextComponent);
                parent.OnFoundSpellingError(e, true);
                if (e.Replacement != null)
                {
                    
                    // A replacement is applied only when the last key was a sentence or word
                    // terminator. It is applied to the StringBuilder copy and the component alike,
                    // and positionOffset turns the relative positions into text positions.
                    if (LastChangeFromAutoCorrectableSource)
                    {
                        DeHighlightText(badWord);
                        currentText.Replace(badWord.Word, e.Replacement,
                                badWord.StartPosition + positionOffset,
                                badWord.EndPosition - badWord.StartPosition);
                        
                        ChangeWord(badWord.StartPosition + positionOffset,
                                    badWord.EndPosition + positionOffset,
                                    e.Replacement, true, currentText);
                        // The length change is returned so scanChange can shift the later bad
                        // words.
                        offsetAdjust +=
                            e.Replacement.Length
                                    - (badWord.EndPosition - badWord.StartPosition);
                    }
                }
            }
            return offsetAdjust;
        }

        /// <summary>
        /// Determines whether characters at specified position are in "ignore region". Ignore
        /// region is currently an XML tag, and characters between the start '&lt;' and end '&gt;' of
        /// an XML tag.
        /// </summary>
        /// <param name="pos">The position/index of the character to check. This is the index within
        /// component text of RapidSpellAsYouType</param>
        /// <returns></returns>
        virtual protected bool IsInIgnorePos(int pos)
        {
            // Walks back from pos - 1 to the nearest '<' or '>' and returns true when it finds
            // '<', meaning pos lies inside an unclosed tag. For example, with "a <b c" and pos 5
            // the walk reaches '<' at index 2. The walk stops at index 0 and tests that character.
            if (pos == 0) return false;
            else if(parent.IgnoreXML)
            {
                int start = pos - 1;
                string s = theCurrentTextComponent.Text.Substring(0,pos);
                while (start > 0 && s[start] != '>'
                        && s[start] != '<') start--;
                return s[start] == '<';
            }
            else return false;
        }

        private int FindWordStart(int pos)
        {
            return FindWordStart(pos, true);
        }

        /// <summary>
        /// A position inside the text that is not a left boundary moves to the preceding boundary.
        /// Positions outside the text are returned as they are, except that negatives become 0.
        /// Calls with resetText false rely on the boundary already holding the current text.
        /// </summary>
        private int FindWordStart(int pos,bool resetText)
        {
            int start = pos;
            if (resetText)
                parent.TextBoundary.SetText(theCurrentTextComponent.Text);
            if (pos<theCurrentTextComponent.TextLength && pos>=0)
            {
                if (!parent.TextBoundary.IsBoundaryLeft(pos))
                    start = parent.TextBoundary.Preceding(pos);
            }
            if (start < 0) start = 0;
            return start;
        }

        private int FindWordEnd(int pos)
        {
            return FindWordEnd(pos, true);
        }
        /// <summary>
        /// A position before the text end that is not a right boundary moves to the following
        /// boundary, and negatives become 0.
        /// </summary>
        private int FindWordEnd(int pos,bool resetText)
        {
            int end = pos;
            if(resetText)
                parent.TextBoundary.SetText(theCurrentTextComponent.Text);
            if (theCurrentTextComponent.TextLength > pos
                    && !parent.TextBoundary.IsBoundaryRight(pos))
            {
                if (!parent.TextBoundary.IsBoundaryRight(pos))
                    end = parent.TextBoundary.Following(pos);
            }
            if (end < 0) end = 0;
            return end;
        }

        private void check()
        {
            // The flag is cleared during wiring, so ForceCheckAll cannot run against a
            // half-initialized component.
            textBoxesInitialized = false;
            initTextBoxesToCheck();
        }
        private void initTextBoxesToCheck()
        {
            if (theCurrentTextComponent != null)
            {
                theCurrentTextComponent.GotFocus += new RoutedEventHandler(theCurrentTextComponent_GotFocus);
                // The baseline is the text at wiring time, and ForceCheckAll, called below, clears
                // it to check everything.
                currentOldText = theCurrentTextComponent.Text;
                currentTbUtilityAdapter = theCurrentTextComponent.GetTBU();
                currentTbUtilityAdapter.TextChanged += new EventHandler(OnTextChanged);
                currentTbUtilityAdapter.KeyUp += new KeyEventHandler(OnKeyUp);
                currentTbUtilityAdapter.KeyDown += new KeyEventHandler(OnKeyDown);
                theCurrentTextComponent.LostFocus += new RoutedEventHandler(OnLeave);
                // A ContextMenu and the OnPopup handler are added only when the component has no
                // menu and suggestions are to be shown, so a component with its own menu is not
                // hooked here.
                if (theCurrentTextComponent.ContextMenu == null && parent.ShowSuggestionsContextMenu)
                {
                    theCurrentTextComponent.ContextMenu = new ContextMenu();
                    theCurrentTextComponent.ContextMenuOpening += new ContextMenuEventHandler(OnPopup);
                }
            }
            textBoxesInitialized = true;
            if (CheckAsYouType)
            {
                ForceCheckAll();
            }
        }

        private void theCurrentTextComponent_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus makes this agent the parent's current agent.
            parent.CurrentAgent = this;
        }

        private void currentTbUtilityAdapter_RequestingContextMenu(object sender, EventArgs e)
        {
            parent.CurrentAgent = this;
        }
        
        virtual public void UnignoreWord(BadWord badWord)
        {
            // The positions are used as given, with no checkFromPosition added, unlike
            // HighlightText.
            currentTbUtilityAdapter.UnhideUnderline(badWord.StartPosition, badWord.EndPosition);
        }

        virtual public void IgnoreOnce(BadWord badWord)
        {
            // The underline is only hidden, not removed, so UnignoreWord can show it again.
            // WordIgnored is raised with the same BadWord.
            currentTbUtilityAdapter.HideUnderline(badWord.StartPosition, badWord.EndPosition);
            
            parent.OnWordIgnored(new WordIgnoredEventArgs(false, badWord, theCurrentTextComponent, null));
        }
    }
}
