/*
 * Finds spelling suggestions for the engine's current bad word on a background thread and shows
 * them in a dialog view. Start clears the list and launches a new thread running Run, which posts
 * a searching label, builds the list, then posts the list and a final label through
 * UIThreadInvoke. Stop aborts the thread and sets threadAborted. Run publishes only while it is
 * the thread Start last made and that flag is clear.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using System.Windows;
using Zallavio.RapidSpell.Wpf.DialogViews;
using Zallavio.RapidSpell.Wpf.Localization;
using Zallavio.RapidSpell;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Zallavio.RapidSpell.Wpf
{
    class SuggestionFinder
    {
        private Thread finderThread;
        private ICheckerEngine spellChecker;
        /// <summary>
        /// Cleared by Start and set by Stop; Run checks it just before publishing so a stopped
        /// search drops its results.
        /// </summary>
        private bool threadAborted = false;
        private bool isTX;

        private string suggestionsText = "Suggestions:";
        private LanguageType guiLanguage;
        private IDialogView dialogView;
        private string findingSuggestionsLabelText = "";
        private string removeDuplicateWordText = "";
        private string noSuggestionsText = "";

        public SuggestionFinder(IDialogView dialogView, ICheckerEngine spellChecker, LanguageType guiLanguage, string findingSuggestionsLabelText, string removeDuplicateWordText, string noSuggestionsText, bool isTX)
        {
            this.isTX = isTX;
            this.dialogView = dialogView;
            this.spellChecker = spellChecker;
            // Captures the view's label before Run overwrites it with the searching message, so it
            // can be restored once suggestions are found.
            this.suggestionsText = dialogView.SuggestionsLabelText;
            this.guiLanguage = guiLanguage;
            this.findingSuggestionsLabelText = findingSuggestionsLabelText;
            this.removeDuplicateWordText = removeDuplicateWordText;
            this.noSuggestionsText = noSuggestionsText;
        }

        public void Start()
        {
            // Runs on the calling thread before the worker starts, so the old entries are gone
            // while the new search runs.
            dialogView.SuggestionsListClear();
            threadAborted = false;
            // Each call replaces finderThread, so a thread from an earlier call sees that
            // finderThread is no longer its own thread and discards its result.
            finderThread = new Thread(new ThreadStart(Run));
            finderThread.Name = "RSGUI: Suggestion Finder";
            finderThread.Start();
        }

        public void Stop()
        {
            try
            {
                if (finderThread != null && finderThread.IsAlive)
                    finderThread.Abort();
                // Set whether or not a thread was alive, so a Run still between its search and its
                // publish check discards its list.
                this.threadAborted = true;
            }
            catch (ThreadStateException e)
            { Console.WriteLine(e); }

        }

        public void Run()
        {
            try
            {
                if (dialogView != null)
                {
                    // Status text is localized through CultureText.Get with the GUI language and
                    // posted through UIThreadInvoke because this runs on the worker thread.
                    dialogView.UIThreadInvoke(new UpdateTextDelegate(updateStatusText), new object[] { CultureText.Get(findingSuggestionsLabelText, guiLanguage) });

                    // Each thread keeps its own list, so an older search finishing late cannot
                    // replace the list of the newer one.
                    ArrayList suggestions;
                    try
                    {
                        // Duplicate and capitalization reasons get one fixed entry instead of an
                        // engine search: the localized remove text, or the MakeCap form of the
                        // word.
                        if (spellChecker != null && spellChecker.CurrentBadWord.Reason == BadWord.REASON_DUPLICATE)
                        {
                            suggestions = new ArrayList(1);
                            suggestions.Add(CultureText.Get(removeDuplicateWordText, guiLanguage));
                        }
                        else if (spellChecker != null && spellChecker.CurrentBadWord.Reason == BadWord.REASON_CAPITALIZATION)
                        {
                            suggestions = new ArrayList(1);
                            suggestions.Add(RapidSpellChecker.MakeCap(spellChecker.CurrentBadWord.Word));
                        }
                        else if (spellChecker != null)
                            suggestions = spellChecker.FindSuggestions();
                        else
                            suggestions = new ArrayList();

                        //if new thread has been created, dont set the suggestions.  
                        //threadAborted checks prevent rare race condition
                        if ((finderThread != null) && (finderThread == Thread.CurrentThread) && (!threadAborted))
                        {
                            dialogView.UIThreadInvoke(new UpdateListDelegate(updateList), new object[] { suggestions });

                            // An empty list shows the no-suggestions text; otherwise the label
                            // captured in the constructor is restored, also passed through
                            // CultureText.Get.
                            if (suggestions.Count <= 0)
                                dialogView.UIThreadInvoke(new UpdateTextDelegate(updateStatusText), new object[] { CultureText.Get(noSuggestionsText, guiLanguage) });
                            else
                                dialogView.UIThreadInvoke(new UpdateTextDelegate(updateStatusText), new object[] { CultureText.Get(suggestionsText, guiLanguage) });
                        }
                    }
                    catch (NoCurrentBadWordException ncbwe)
                    { Console.WriteLine("No current bad word " + ncbwe); } //tried to find suggestions when thread shouldnt be active anymore, change language when empty textbox
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort stops the runtime from rethrowing the abort at the end of this
                // handler, so Run returns normally.
                Thread.ResetAbort();
            }

        }

        private delegate void UpdateListDelegate(ArrayList suggestions);

        private void updateList(ArrayList suggestions)
        {
            // Runs on the UI thread through UIThreadInvoke; the worker's list is handed to the
            // view as is, not copied.
            dialogView.SuggestionsListItems = suggestions;
        }

        private delegate void UpdateTextDelegate(string text);

        private void updateStatusText(string text)
        {
            dialogView.SuggestionsLabelText = text;
        }
    }
}
