/*
 * Attaches as-you-type spell checking to one or more WPF text boxes and keeps them all in step
 * with one shared set of settings. Each attached text component gets its own
 * RapidSpellAsYouTypeAgent in the agents list. A single lazily created RapidSpellChecker checks
 * the words and raises word added, changed and ignored events, which this component answers with a
 * recheck before passing them on. Most setting setters forward the value to that checker and then
 * call ForceCheckAll when RecheckTextOnPropertyChange is true; that call reaches every agent or
 * only the current one, depending on UpdateAllTextBoxes. User options are loaded once, on the
 * first AddTextComponent call, and UseUserOptions copies them back onto the properties whenever
 * they are saved. Spelling errors handed to OnFoundSpellingError may get a replacement from a
 * built-in auto-correction table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Threading;
using Zallavio.RapidSpell;
using Zallavio.RapidSpell.Wpf.Event;
using Zallavio.RapidSpell.Wpf.Localization;
using Zallavio.RapidSpell.Wpf.Options;
using System.ComponentModel.Design;
using Zallavio.RapidSpell.Wpf;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// LicenseProviderAttribute names the provider type that the .NET LicenseManager consults when
    /// a license for this component is validated.
    /// </summary>
    [LicenseProvider(typeof(KLicenseProvider))]
    public class RapidSpellAsYouType : DesignableComponent
    {
        #region Constructors
        /// <summary>
        /// Chains to the container constructor, so either way the component starts with an empty
        /// agents list. ForceCheckAll, RefreshTextBoxes, RepaintUnderlines and the other loops walk
        /// that list without a null check.
        /// </summary>
        public RapidSpellAsYouType() : this(null) { agents = new ArrayList(); }
        /// <summary>
        /// Hands DesignableComponent a fixed component name and two numbers; the container argument
        /// is neither passed to the base nor stored.
        /// </summary>
        public RapidSpellAsYouType(IContainer container) : base("RapidSpellAYT", 86, 28) {agents = new ArrayList(); }

        /// <summary>
        /// The finalizer runs on the finalizer thread, so teardown is posted to this component's
        /// Dispatcher; BeginInvoke does not wait, so a busy or shut-down dispatcher cannot block it.
        /// </summary>
        ~RapidSpellAsYouType()
        {
            // OnDisposed later runs on the dispatcher thread with this instance as sender. It
            // detaches the option and checker handlers and disposes every agent and the checker.
            this.Dispatcher.BeginInvoke(new ThreadStart(() => OnDisposed(this, EventArgs.Empty)));
        }
        #endregion

        #region Public Members

        #region Events
        /// <summary>
        /// Raised only through OnSpellContextMenuRequest; callers can ask
        /// IsSpellContextMenuRequestHandlers first whether anyone is subscribed.
        /// </summary>
        [Description("Fired when a request is made (usually by a right click on an underlined word) for context menu.")]
        public event SpellContextMenuRequestEventHandler SpellContextMenuRequest;
        /// <summary>
        /// Raised by FireSpellCheckStarted in two cases: when CheckAsYouType changes from false to
        /// true, and when AddTextComponent adds the first agent to an empty list.
        /// </summary>
        [Description("Fired when spell checking starts.")]
        public event Zallavio.RapidSpell.Wpf.Event.SpellCheckEventHandler SpellCheckStarted;
        /// <summary>
        /// Raised by FireSpellCheckFinished in two cases: when CheckAsYouType changes from true to
        /// false while at least one agent exists, and when RemoveTextComponent removes the last
        /// agent.
        /// </summary>
        [Description("Fired when spell checking finishes.")]
        public event Zallavio.RapidSpell.Wpf.Event.SpellCheckEventHandler SpellCheckFinished;
        /// <summary>
        /// Raised from OnWordAdded after ForceCheckAll, with a cloned and shifted copy of the bad
        /// word rather than the checker's own object.
        /// </summary>
        [Description("Fired when a word is added to user dictionary.")]
        public event WordAddedEventHandler WordAdded;
        /// <summary>
        /// Raised from OnWordIgnored after ForceCheckAll has been called, with the checker's event
        /// arguments passed on unchanged.
        /// </summary>
        [Description("Fired when a word (or all instances of) is ignored.")]
        public event WordIgnoredEventHandler WordIgnored;
        /// <summary>
        /// Raised from OnWordChanged after ForceCheckAll has been called; its arguments come
        /// straight from the checker, so positions in them are not shifted the way OnWordAdded
        /// shifts its word.
        /// </summary>
        [Description("Fired when a word (or all instances of) is changed.")]
        public event WordChangedEventHandler WordChanged;
        /// <summary>
        /// Raised through OnWordsEntered; IsWordsEnteredListeners reports whether any handler is
        /// attached.
        /// </summary>
        [Description("Fired when words have been entered (typed or pasted).")]
        public event Zallavio.RapidSpell.Wpf.Event.WordsEnteredEventHandler WordsEntered;
        /// <summary>
        /// Handlers run inside OnFoundSpellingError before the auto-correction lookup. A
        /// Replacement that a handler sets on the arguments is therefore overwritten whenever the
        /// auto-correction table has an entry for the word.
        /// </summary>
        [Description("Fired when a spelling error is found.")]
        public event FoundSpellingErrorEventHandler FoundSpellingError;
        /// <summary>
        /// Read only when an adapter is created in AddTextComponent or _SetupTextBoxBase. Changing
        /// it later does not affect text boxes already attached, and the adapters built inside
        /// RemoveTextComponent always get false.
        /// </summary>
        [Description("Whether to show a cut copy paste context menu on TextBoxBase controls being checked.")]
        public bool ShowCutCopyPasteMenuOnTextBoxBase
        {
            get { return showCutCopyPasteMenuStripOnTextBoxBase; }
            set { showCutCopyPasteMenuStripOnTextBoxBase = value; }
        }

        /// <summary>
        /// Raises FoundSpellingError and then, when useAutoCorrectionMap is true and
        /// auto-correction is on, looks the bad word up in AutoCorrectionMap and stores any match
        /// in e.Replacement. The table compares keys case-sensitively, so the word's case picks the
        /// lookup. An all-capitals word is looked up in lower case and the result upper-cased. A
        /// capitalized word is looked up in lower case and the result passed through MakeCap.
        /// Anything still unmatched is tried with its exact spelling.
        /// </summary>
        protected internal void OnFoundSpellingError(FoundSpellingErrorEventArgs e, bool useAutoCorrectionMap)
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot leave a null delegate to be invoked.
            FoundSpellingErrorEventHandler theDelegate = FoundSpellingError;
            if (theDelegate != null)
                theDelegate(this, e);
            // AutoCorrectEnabled is tested first, so with auto-correction off the &&
            // short-circuits. The lazy getter is never reached and the built-in table is not
            // created by this call.
            if (AutoCorrectEnabled && AutoCorrectionMap != null && useAutoCorrectionMap)
            {
                // Null means no replacement has been found yet. Each later step only fills it when
                // the earlier ones left it null, and e.Replacement is left untouched if every
                // lookup fails.
                string theReplacement =null;
                // A null word skips all lookups, leaving e.Replacement however the handlers left
                // it.
                if (e.BadWord.Word != null)
                {
                    // Example: "TEH" is lowered to "teh", found as "the", and upper-cased to
                    // "THE", so the replacement keeps the all-capitals form the user typed.
                    if (RapidSpellChecker.IsAllCaps(e.BadWord.Word))
                    {
                        // Hashtable compares string keys with case-sensitive ordinal equality, so
                        // the all-capitals form has to be lowered before it can match the
                        // lower-case keys.
                        theReplacement = AutoCorrectionMap[e.BadWord.Word.ToLower()] as String;
                        if (theReplacement != null)
                            theReplacement = theReplacement.ToUpper();
                    }
                    else if (RapidSpellChecker.IsStartsWithCap(e.BadWord.Word))
                        theReplacement = RapidSpellChecker.MakeCap(AutoCorrectionMap[e.BadWord.Word.ToLower()] as String);
                    // Reached when the word is entirely lower case, or when the case-folded
                    // lookups above gave nothing. Lower-case input such as "teh" is matched only
                    // here. Keys stored with capitals, such as "Ameria" or "UnitedStates", can
                    // only match here, because the steps above always look up a lower-cased key.
                    if (theReplacement == null)
                        theReplacement = AutoCorrectionMap[e.BadWord.Word] as String;
                    // A replacement is written only when some lookup succeeded, so a word absent
                    // from the table keeps whatever value a FoundSpellingError handler put there.
                    if(theReplacement != null)
                        e.Replacement = theReplacement;
                }
            }
        }

        /// <summary>
        /// Lets code that raises FoundSpellingError check for subscribers first. It reports only on
        /// the event's handlers; the auto-correction step in OnFoundSpellingError runs whether or
        /// not any exist.
        /// </summary>
        internal bool HasFoundSpellingErrorEventHandlers()
        {
            return FoundSpellingError != null;
        }
        #endregion

        #region OptionsFileName
        /// <summary>
        /// Only stores the name. It is copied into Options whenever a UserOptions object is
        /// assigned, and again just before the one-time Load in AddTextComponent. A change made
        /// after options have been loaded is not picked up until a new UserOptions is assigned.
        /// </summary>
        [Description("The file name used to store the settings (by default in IsolatedStorage).  Changing this can ensure different applications have unique user settings.")]
        [Category("Behavior")]
        public string OptionsFileName
        {
            get { return settingsFileName; }
            set { settingsFileName = value; }
        }
        #endregion

        #region WarnDuplicates
        /// <summary>
        /// The flag itself is only stored here; the optional recheck makes already attached text
        /// boxes get checked again under the new setting. Defaults to true.
        /// </summary>
        [Description("Whether to show duplicate words as errors (eg. 'this is is an error').")]
        [Category("Behavior")]
        public bool WarnDuplicates
        {
            get { return warnDuplicates; }
            set 
            { 
                warnDuplicates = value;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region UserDictionaryFile
        /// <summary>
        /// Outside design mode the path goes straight to the checker. Null and the empty string are
        /// treated alike: both reach SetUserDictionary as a null string. In design mode only the
        /// field changes and the checker is not touched.
        /// </summary>
        [Description("(Optional) The user dictionary file path, if this file doesn't exist it will be created.")]
        [Category("Behavior")]
        public string UserDictionaryFile
        {
            get { return userDictionaryFile; }
            set 
            { 
                userDictionaryFile = value;
                if (!DesignMode)
                {
                    if (userDictionaryFile != null && !userDictionaryFile.Equals(""))
                        this.RapidSpellChecker.SetUserDictionary(userDictionaryFile);
                    else if ((userDictionaryFile == null) || userDictionaryFile.Equals(""))
                    {
                        // The typed local makes the null argument bind to a string parameter of
                        // SetUserDictionary.
                        string nullStr = null;
                        this.RapidSpellChecker.SetUserDictionary(nullStr);
                    }
                    // Once the checker has taken the path, its userDictionary is handed to
                    // Options, so the options object refers to the same dictionary the checker now
                    // uses.
                    this.Options.UserDictionary = this.RapidSpellChecker.userDictionary;
                    if (RecheckTextOnPropertyChange)
                        ForceCheckAll();
                }
            }
        }
        #endregion

        #region OnWordAdded
        /// <summary>
        /// Subscribed to the checker by AddRapidSpellCheckerHandlers; it only forwards to
        /// OnWordAdded, which does the recheck and re-raising.
        /// </summary>
        private void RapidSpellChecker_WordAdded(object sender, WordAddedEventArgs e)
        {
            OnWordAdded(e);
        }
        /// <summary>
        /// Rechecks first, then reports the added word. The clone leaves the checker's BadWord
        /// unchanged while its position is moved by checkFromPosition. The source component
        /// reported is theCurrentTextComponent, which stays null when text boxes were attached only
        /// through direct AddTextComponent calls.
        /// </summary>
        protected internal void OnWordAdded(WordAddedEventArgs e)
        {
            ForceCheckAll();
            BadWord adjusted = e.BadWord.Clone();
            adjusted.Shift(checkFromPosition); //shift position forwards so in correct position in text
            if (WordAdded != null)
                WordAdded(this, new WordAddedEventArgs(adjusted,e.UndoableState, theCurrentTextComponent));
        }
        #endregion

        #region OnWordChanged
        private void RapidSpellChecker_WordChanged(object sender, WordChangedEventArgs e)
        {
            OnWordChanged(e);
        }
        /// <summary>
        /// Rechecks before re-raising. The checker's arguments are passed on as they are, so no
        /// position shift like the one in OnWordAdded is applied.
        /// </summary>
        protected internal void OnWordChanged(WordChangedEventArgs e)
        {
            ForceCheckAll();
            if (WordChanged != null)
                WordChanged(this, e);
        }
        #endregion

        #region OnWordIgnored
        private void RapidSpellChecker_WordIgnored(object sender, WordIgnoredEventArgs e)
        {
            OnWordIgnored(e);
        }
        /// <summary>
        /// Same order as OnWordChanged: ForceCheckAll first, then WordIgnored with the checker's
        /// arguments unchanged.
        /// </summary>
        protected internal void OnWordIgnored(WordIgnoredEventArgs e)
        {
            ForceCheckAll();
            if (WordIgnored != null)
                WordIgnored(this, e);
        }
        #endregion

        #region OnWordsEntered
        /// <summary>
        /// Only raises WordsEntered with the caller's arguments; nothing else happens here and no
        /// recheck is started.
        /// </summary>
        protected internal void OnWordsEntered(Zallavio.RapidSpell.Wpf.Event.WordsEnteredEventArgs e)
        {
            {
                Zallavio.RapidSpell.Wpf.Event.WordsEnteredEventHandler theDelegate = WordsEntered;
                if (theDelegate != null)
                    theDelegate(this, e);
            }
        }
        #endregion

        #region OnSpellContextMenuRequest
        /// <summary>
        /// Raises SpellContextMenuRequest synchronously, so any change a handler makes to the
        /// arguments is visible to the caller as soon as this returns.
        /// </summary>
        protected internal void OnSpellContextMenuRequest(Zallavio.RapidSpell.Wpf.Event.SpellContextMenuEventArgs e)
        {
            {
                SpellContextMenuRequestEventHandler theDelegate = SpellContextMenuRequest;
                if (theDelegate != null)
                    theDelegate(this, e);
            }
        }
        #endregion

        #region TextBoundary
        /// <summary>
        /// Word boundary rules shared by the component; LanguageParser writes their LanguageParsing
        /// mode. A boundary assigned here keeps its own mode until LanguageParser is set again, and
        /// this setter starts no recheck.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Zallavio.RapidSpell.Wpf.FrameWorkSpecific.AdvancedTextBoundary TextBoundary
        {
            get { return wordIt; }
            set { wordIt = value; }
        }
        #endregion

        #region options serializer type
        /// <summary>
        /// Only stored. Like OptionsFileName, it reaches Options when a UserOptions object is
        /// assigned and just before the one-time Load.
        /// </summary>
        [Description("Where the user's options are stored.")]
        [Category("Behavior")]
        public UserOptions.StorageType OptionsStorageLocation
        {
            get { return _StorageLocation; }
            set { _StorageLocation = value; }
        }

        #endregion

        #region AutoCorrectEnabled
        /// <summary>
        /// Defaults to true, so the built-in table is used unless this is turned off.
        /// </summary>
        private bool _AutoCorrectEnabled = true;
        /// <summary>
        /// Turning it off stops OnFoundSpellingError from consulting the table. While no table
        /// exists yet, it also makes AutoCorrectionMap return null; a table already built or
        /// assigned is kept and still returned.
        /// </summary>
        [Category("Behavior"), Description("Whether to auto-correct common spelling/typographical mistakes (default is English errors).  To set a custom list (eg. other languages see AutoCorrectionMap)")]
        public bool AutoCorrectEnabled
        {
            get { return _AutoCorrectEnabled; }
            set { _AutoCorrectEnabled = value; }
        }
        #endregion

        #region AutoCorrectionMap
        /// <summary>
        /// Returns the assigned table, or builds the built-in English table on the first read while
        /// AutoCorrectEnabled is true. Assigning null discards the table, so the next read with
        /// auto-correction on rebuilds the built-in one. An empty Hashtable keeps auto-correction
        /// enabled but matches nothing.
        /// </summary>
        [Description("Whether to auto-correct common spelling/typographical mistakes (default is English errors).  To set a custom list (eg. other languages see AutoCorrectionMap)")]
        [Category("Behavior"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Hashtable AutoCorrectionMap
        {
            get
            {
                // Built lazily and only once. After this the field is non-null, and later reads
                // return the same table, including any entries callers have added to it.
                if (_AutoCorrectionMap == null && AutoCorrectEnabled)
                {
                    // Keys are matched with case-sensitive string equality. Most are lower case
                    // and are reached through OnFoundSpellingError's lower-casing steps. A few
                    // contain capitals, spaces or punctuation and only match when the bad word has
                    // exactly that form.
                    _AutoCorrectionMap = new Hashtable();
                    _AutoCorrectionMap["abbout"] = "about";
                    _AutoCorrectionMap["abotu"] = "about";
                    _AutoCorrectionMap["abouta"] = "about a";
                    _AutoCorrectionMap["aboutit"] = "about it";
                    _AutoCorrectionMap["aboutthe"] = "about the";
                    _AutoCorrectionMap["abscence"] = "absence";
                    _AutoCorrectionMap["accesories"] = "accessories";
                    _AutoCorrectionMap["accidant"] = "accident";
                    _AutoCorrectionMap["accomodate"] = "accommodate";
                    _AutoCorrectionMap["accordingto"] = "according to";
                    _AutoCorrectionMap["accross"] = "across";
                    _AutoCorrectionMap["acheive"] = "achieve";
                    _AutoCorrectionMap["acheived"] = "achieved";
                    _AutoCorrectionMap["acheiving"] = "achieving";
                    _AutoCorrectionMap["acn"] = "can";
                    _AutoCorrectionMap["acommodate"] = "accommodate";
                    _AutoCorrectionMap["acomodate"] = "accommodate";
                    _AutoCorrectionMap["actualyl"] = "actually";
                    _AutoCorrectionMap["additinal"] = "additional";
                    _AutoCorrectionMap["addtional"] = "additional";
                    _AutoCorrectionMap["adequit"] = "adequate";
                    _AutoCorrectionMap["adequite"] = "adequate";
                    _AutoCorrectionMap["adn"] = "and";
                    _AutoCorrectionMap["advanage"] = "advantage";
                    _AutoCorrectionMap["affraid"] = "afraid";
                    _AutoCorrectionMap["afterthe"] = "after the";
                    _AutoCorrectionMap["againstt he"] = "against the";
                    _AutoCorrectionMap["aganist"] = "against";
                    _AutoCorrectionMap["aggresive"] = "aggressive";
                    _AutoCorrectionMap["agian"] = "again";
                    _AutoCorrectionMap["agreemeent"] = "agreement";
                    _AutoCorrectionMap["agreemeents"] = "agreements";
                    _AutoCorrectionMap["agreemnet"] = "agreement";
                    _AutoCorrectionMap["agreemnets"] = "agreements";
                    _AutoCorrectionMap["agressive"] = "aggressive";
                    _AutoCorrectionMap["ahppen"] = "happen";
                    _AutoCorrectionMap["ahve"] = "have";
                    _AutoCorrectionMap["allwasy"] = "always";
                    _AutoCorrectionMap["allwyas"] = "always";
                    _AutoCorrectionMap["almots"] = "almost";
                    _AutoCorrectionMap["almsot"] = "almost";
                    _AutoCorrectionMap["alomst"] = "almost";
                    _AutoCorrectionMap["alot"] = "a lot";
                    _AutoCorrectionMap["alraedy"] = "already";
                    _AutoCorrectionMap["alreayd"] = "already";
                    _AutoCorrectionMap["alreday"] = "already";
                    _AutoCorrectionMap["alwasy"] = "always";
                    _AutoCorrectionMap["alwats"] = "always";
                    _AutoCorrectionMap["alway"] = "always";
                    _AutoCorrectionMap["alwyas"] = "always";
                    _AutoCorrectionMap["amde"] = "made";
                    // A capitalized key: the lower-cased lookups in OnFoundSpellingError cannot
                    // reach it, so it matches only through the exact-spelling fallback.
                    _AutoCorrectionMap["Ameria"] = "America";
                    _AutoCorrectionMap["amke"] = "make";
                    _AutoCorrectionMap["amkes"] = "makes";
                    _AutoCorrectionMap["anbd"] = "and";
                    _AutoCorrectionMap["andone"] = "and one";
                    _AutoCorrectionMap["andt he"] = "and the";
                    _AutoCorrectionMap["andteh"] = "and the";
                    _AutoCorrectionMap["andthe"] = "and the";
                    _AutoCorrectionMap["anothe"] = "another";
                    _AutoCorrectionMap["anual"] = "annual";
                    _AutoCorrectionMap["apparant"] = "apparent";
                    _AutoCorrectionMap["apparrent"] = "apparent";
                    _AutoCorrectionMap["appearence"] = "appearance";
                    _AutoCorrectionMap["appeares"] = "appears";
                    _AutoCorrectionMap["applicaiton"] = "application";
                    _AutoCorrectionMap["applicaitons"] = "applications";
                    _AutoCorrectionMap["applyed"] = "applied";
                    _AutoCorrectionMap["appointiment"] = "appointment";
                    _AutoCorrectionMap["approrpiate"] = "appropriate";
                    _AutoCorrectionMap["approrpriate"] = "appropriate";
                    _AutoCorrectionMap["aquisition"] = "acquisition";
                    _AutoCorrectionMap["aquisitions"] = "acquisitions";
                    // Keys containing a semicolon are replaced by the apostrophe form; they match
                    // only when the word handed to OnFoundSpellingError still contains the
                    // semicolon.
                    _AutoCorrectionMap["aren;t"] = "aren't";
                    _AutoCorrectionMap["arguement"] = "argument";
                    _AutoCorrectionMap["arguements"] = "arguments";
                    _AutoCorrectionMap["arn't"] = "aren't";
                    _AutoCorrectionMap["arond"] = "around";
                    _AutoCorrectionMap["artical"] = "article";
                    _AutoCorrectionMap["articel"] = "article";
                    _AutoCorrectionMap["asdvertising"] = "advertising";
                    _AutoCorrectionMap["askt he"] = "ask the";
                    _AutoCorrectionMap["assistent"] = "assistant";
                    _AutoCorrectionMap["asthe"] = "as the";
                    _AutoCorrectionMap["aswell"] = "as well";
                    _AutoCorrectionMap["atention"] = "attention";
                    _AutoCorrectionMap["atmospher"] = "atmosphere";
                    _AutoCorrectionMap["attentioin"] = "attention";
                    _AutoCorrectionMap["atthe"] = "at the";
                    _AutoCorrectionMap["audeince"] = "audience";
                    _AutoCorrectionMap["audiance"] = "audience";
                    _AutoCorrectionMap["availalbe"] = "available";
                    _AutoCorrectionMap["awya"] = "away";
                    _AutoCorrectionMap["aywa"] = "away";
                    _AutoCorrectionMap["bakc"] = "back";
                    _AutoCorrectionMap["balence"] = "balance";
                    _AutoCorrectionMap["ballance"] = "balance";
                    _AutoCorrectionMap["baout"] = "about";
                    _AutoCorrectionMap["bcak"] = "back";
                    _AutoCorrectionMap["beacuse"] = "because";
                    _AutoCorrectionMap["becasue"] = "because";
                    _AutoCorrectionMap["becaus"] = "because";
                    _AutoCorrectionMap["becausea"] = "because a";
                    _AutoCorrectionMap["becauseof"] = "because of";
                    _AutoCorrectionMap["becausethe"] = "because the";
                    _AutoCorrectionMap["becauseyou"] = "because you";
                    _AutoCorrectionMap["becomeing"] = "becoming";
                    _AutoCorrectionMap["becomming"] = "becoming";
                    _AutoCorrectionMap["becuase"] = "because";
                    _AutoCorrectionMap["becuse"] = "because";
                    _AutoCorrectionMap["befoer"] = "before";
                    _AutoCorrectionMap["beggining"] = "beginning";
                    _AutoCorrectionMap["begining"] = "beginning";
                    _AutoCorrectionMap["beginining"] = "beginning";
                    _AutoCorrectionMap["beleiev"] = "believe";
                    _AutoCorrectionMap["beleieve"] = "believe";
                    _AutoCorrectionMap["beleif"] = "belief";
                    _AutoCorrectionMap["beleive"] = "believe";
                    _AutoCorrectionMap["beleived"] = "believed";
                    _AutoCorrectionMap["beleives"] = "believes";
                    _AutoCorrectionMap["benifit"] = "benefit";
                    _AutoCorrectionMap["benifits"] = "benefits";
                    _AutoCorrectionMap["betwen"] = "between";
                    _AutoCorrectionMap["beutiful"] = "beautiful";
                    // The replacement differs from the key only by an accent. For an all-capitals
                    // bad word the value goes through ToUpper, which keeps the accent on the
                    // capital letter.
                    _AutoCorrectionMap["blase"] = "blasé";
                    _AutoCorrectionMap["boxs"] = "boxes";
                    _AutoCorrectionMap["brodcast"] = "broadcast";
                    _AutoCorrectionMap["butthe"] = "but the";
                    _AutoCorrectionMap["bve"] = "be";
                    _AutoCorrectionMap["byt he"] = "by the";
                    _AutoCorrectionMap["cafe"] = "café";
                    _AutoCorrectionMap["caharcter"] = "character";
                    _AutoCorrectionMap["calcullated"] = "calculated";
                    _AutoCorrectionMap["calulated"] = "calculated";
                    // Multi-word keys such as this one match only if the bad word itself spans
                    // those words, spaces included.
                    _AutoCorrectionMap["can't of been"] = "can't have been";
                    _AutoCorrectionMap["can;t"] = "can't";
                    _AutoCorrectionMap["candidtae"] = "candidate";
                    _AutoCorrectionMap["candidtaes"] = "candidates";
                    _AutoCorrectionMap["catagory"] = "category";
                    _AutoCorrectionMap["categiory"] = "category";
                    _AutoCorrectionMap["certian"] = "certain";
                    _AutoCorrectionMap["challange"] = "challenge";
                    _AutoCorrectionMap["challanges"] = "challenges";
                    _AutoCorrectionMap["chaneg"] = "change";
                    _AutoCorrectionMap["chanegs"] = "changes";
                    _AutoCorrectionMap["changable"] = "changeable";
                    _AutoCorrectionMap["changeing"] = "changing";
                    _AutoCorrectionMap["changng"] = "changing";
                    _AutoCorrectionMap["charachter"] = "character";
                    _AutoCorrectionMap["charachters"] = "characters";
                    _AutoCorrectionMap["charactor"] = "character";
                    _AutoCorrectionMap["charecter"] = "character";
                    _AutoCorrectionMap["charector"] = "character";
                    _AutoCorrectionMap["cheif"] = "chief";
                    _AutoCorrectionMap["chekc"] = "check";
                    _AutoCorrectionMap["chnage"] = "change";
                    _AutoCorrectionMap["cieling"] = "ceiling";
                    _AutoCorrectionMap["circut"] = "circuit";
                    _AutoCorrectionMap["claer"] = "clear";
                    _AutoCorrectionMap["claered"] = "cleared";
                    _AutoCorrectionMap["claerly"] = "clearly";
                    _AutoCorrectionMap["cliant"] = "client";
                    _AutoCorrectionMap["cliche"] = "cliché";
                    _AutoCorrectionMap["cna"] = "can";
                    _AutoCorrectionMap["colection"] = "collection";
                    _AutoCorrectionMap["comanies"] = "companies";
                    _AutoCorrectionMap["comany"] = "company";
                    _AutoCorrectionMap["comapnies"] = "companies";
                    _AutoCorrectionMap["comapny"] = "company";
                    _AutoCorrectionMap["combintation"] = "combination";
                    _AutoCorrectionMap["comited"] = "committed";
                    _AutoCorrectionMap["comittee"] = "committee";
                    _AutoCorrectionMap["commadn"] = "command";
                    _AutoCorrectionMap["comming"] = "coming";
                    _AutoCorrectionMap["commitee"] = "committee";
                    _AutoCorrectionMap["committe"] = "committee";
                    _AutoCorrectionMap["committment"] = "commitment";
                    _AutoCorrectionMap["committments"] = "commitments";
                    _AutoCorrectionMap["committy"] = "committee";
                    _AutoCorrectionMap["comntain"] = "contain";
                    _AutoCorrectionMap["comntains"] = "contains";
                    _AutoCorrectionMap["compair"] = "compare";
                    _AutoCorrectionMap["company;s"] = "company's";
                    _AutoCorrectionMap["compleated"] = "completed";
                    _AutoCorrectionMap["compleatly"] = "completely";
                    _AutoCorrectionMap["compleatness"] = "completeness";
                    _AutoCorrectionMap["completly"] = "completely";
                    _AutoCorrectionMap["completness"] = "completeness";
                    _AutoCorrectionMap["composate"] = "composite";
                    _AutoCorrectionMap["comtain"] = "contain";
                    _AutoCorrectionMap["comtains"] = "contains";
                    _AutoCorrectionMap["comunicate"] = "communicate";
                    _AutoCorrectionMap["comunity"] = "community";
                    _AutoCorrectionMap["condolances"] = "condolences";
                    _AutoCorrectionMap["conected"] = "connected";
                    _AutoCorrectionMap["conferance"] = "conference";
                    _AutoCorrectionMap["confirmmation"] = "confirmation";
                    _AutoCorrectionMap["considerit"] = "considerate";
                    _AutoCorrectionMap["considerite"] = "considerate";
                    _AutoCorrectionMap["consonent"] = "consonant";
                    _AutoCorrectionMap["conspiricy"] = "conspiracy";
                    _AutoCorrectionMap["consultent"] = "consultant";
                    _AutoCorrectionMap["convertable"] = "convertible";
                    _AutoCorrectionMap["cooparate"] = "cooperate";
                    _AutoCorrectionMap["cooporate"] = "cooperate";
                    _AutoCorrectionMap["corproation"] = "corporation";
                    _AutoCorrectionMap["corproations"] = "corporations";
                    _AutoCorrectionMap["corruptable"] = "corruptible";
                    _AutoCorrectionMap["cotten"] = "cotton";
                    _AutoCorrectionMap["coudl"] = "could";
                    _AutoCorrectionMap["coudln't"] = "couldn't";
                    _AutoCorrectionMap["coudn't"] = "couldn't";
                    _AutoCorrectionMap["couldn;t"] = "couldn't";
                    _AutoCorrectionMap["couldnt"] = "couldn't";
                    _AutoCorrectionMap["couldthe"] = "could the";
                    _AutoCorrectionMap["cpoy"] = "copy";
                    _AutoCorrectionMap["creme"] = "crème";
                    _AutoCorrectionMap["ctaegory"] = "category";
                    _AutoCorrectionMap["cusotmer"] = "customer";
                    _AutoCorrectionMap["cusotmers"] = "customers";
                    _AutoCorrectionMap["cutsomer"] = "customer";
                    _AutoCorrectionMap["cutsomers"] = "customers";
                    _AutoCorrectionMap["cxan"] = "can";
                    _AutoCorrectionMap["danceing"] = "dancing";
                    _AutoCorrectionMap["dcument"] = "document";
                    _AutoCorrectionMap["deatils"] = "details";
                    _AutoCorrectionMap["decison"] = "decision";
                    _AutoCorrectionMap["decisons"] = "decisions";
                    _AutoCorrectionMap["decor"] = "décor";
                    _AutoCorrectionMap["defendent"] = "defendant";
                    _AutoCorrectionMap["definately"] = "definitely";
                    _AutoCorrectionMap["deja vu"] = "déjà vu";
                    _AutoCorrectionMap["deptartment"] = "department";
                    _AutoCorrectionMap["desicion"] = "decision";
                    _AutoCorrectionMap["desicions"] = "decisions";
                    _AutoCorrectionMap["desision"] = "decision";
                    _AutoCorrectionMap["desisions"] = "decisions";
                    _AutoCorrectionMap["detente"] = "détente";
                    _AutoCorrectionMap["develeoprs"] = "developers";
                    _AutoCorrectionMap["devellop"] = "develop";
                    _AutoCorrectionMap["develloped"] = "developed";
                    _AutoCorrectionMap["develloper"] = "developer";
                    _AutoCorrectionMap["devellopers"] = "developers";
                    _AutoCorrectionMap["develloping"] = "developing";
                    _AutoCorrectionMap["devellopment"] = "development";
                    _AutoCorrectionMap["devellopments"] = "developments";
                    _AutoCorrectionMap["devellops"] = "develop";
                    _AutoCorrectionMap["develope"] = "develop";
                    _AutoCorrectionMap["developement"] = "development";
                    _AutoCorrectionMap["developements"] = "developments";
                    _AutoCorrectionMap["developor"] = "developer";
                    _AutoCorrectionMap["developors"] = "developers";
                    _AutoCorrectionMap["develpment"] = "development";
                    _AutoCorrectionMap["diaplay"] = "display";
                    _AutoCorrectionMap["didint"] = "didn't";
                    _AutoCorrectionMap["didn;t"] = "didn't";
                    _AutoCorrectionMap["didnot"] = "did not";
                    _AutoCorrectionMap["didnt"] = "didn't";
                    _AutoCorrectionMap["difefrent"] = "different";
                    _AutoCorrectionMap["diferences"] = "differences";
                    _AutoCorrectionMap["differance"] = "difference";
                    _AutoCorrectionMap["differances"] = "differences";
                    _AutoCorrectionMap["differant"] = "different";
                    _AutoCorrectionMap["differemt"] = "different";
                    _AutoCorrectionMap["differnt"] = "different";
                    _AutoCorrectionMap["diffrent"] = "different";
                    _AutoCorrectionMap["directer"] = "director";
                    _AutoCorrectionMap["directers"] = "directors";
                    _AutoCorrectionMap["directiosn"] = "direction";
                    _AutoCorrectionMap["disatisfied"] = "dissatisfied";
                    _AutoCorrectionMap["discoverd"] = "discovered";
                    _AutoCorrectionMap["disign"] = "design";
                    _AutoCorrectionMap["dispaly"] = "display";
                    _AutoCorrectionMap["dissonent"] = "dissonant";
                    _AutoCorrectionMap["distribusion"] = "distribution";
                    _AutoCorrectionMap["divsion"] = "division";
                    _AutoCorrectionMap["do'nt"] = "don't";
                    _AutoCorrectionMap["docuement"] = "documents";
                    _AutoCorrectionMap["docuemnt"] = "document";
                    _AutoCorrectionMap["documetn"] = "document";
                    _AutoCorrectionMap["documnet"] = "document";
                    _AutoCorrectionMap["documnets"] = "documents";
                    _AutoCorrectionMap["doe snot"] = "does not";
                    _AutoCorrectionMap["doens't"] = "doesn't";
                    _AutoCorrectionMap["doese"] = "does";
                    _AutoCorrectionMap["doesn;t"] = "doesn't";
                    _AutoCorrectionMap["doesnt"] = "doesn't";
                    _AutoCorrectionMap["doign"] = "doing";
                    _AutoCorrectionMap["doimg"] = "doing";
                    _AutoCorrectionMap["doind"] = "doing";
                    _AutoCorrectionMap["dollers"] = "dollars";
                    _AutoCorrectionMap["don't no"] = "don't know";
                    _AutoCorrectionMap["don;t"] = "don't";
                    _AutoCorrectionMap["donig"] = "doing";
                    _AutoCorrectionMap["dont"] = "don't";
                    _AutoCorrectionMap["dosn't"] = "doesn't";
                    _AutoCorrectionMap["driveing"] = "driving";
                    _AutoCorrectionMap["drnik"] = "drink";
                    _AutoCorrectionMap["eclair"] = "éclair";
                    _AutoCorrectionMap["efel"] = "feel";
                    _AutoCorrectionMap["effecient"] = "efficient";
                    _AutoCorrectionMap["efort"] = "effort";
                    _AutoCorrectionMap["eforts"] = "efforts";
                    _AutoCorrectionMap["ehr"] = "her";
                    _AutoCorrectionMap["eligable"] = "eligible";
                    _AutoCorrectionMap["embarass"] = "embarrass";
                    _AutoCorrectionMap["emigre"] = "émigré";
                    _AutoCorrectionMap["enought"] = "enough";
                    _AutoCorrectionMap["entree"] = "entrée";
                    _AutoCorrectionMap["equippment"] = "equipment";
                    _AutoCorrectionMap["equivalant"] = "equivalent";
                    _AutoCorrectionMap["esle"] = "else";
                    _AutoCorrectionMap["especally"] = "especially";
                    _AutoCorrectionMap["especialyl"] = "especially";
                    _AutoCorrectionMap["espesially"] = "especially";
                    _AutoCorrectionMap["excellant"] = "excellent";
                    _AutoCorrectionMap["excercise"] = "exercise";
                    _AutoCorrectionMap["exchagne"] = "exchange";
                    _AutoCorrectionMap["exchagnes"] = "exchanges";
                    _AutoCorrectionMap["excitment"] = "excitement";
                    _AutoCorrectionMap["exhcange"] = "exchange";
                    _AutoCorrectionMap["exhcanges"] = "exchanges";
                    _AutoCorrectionMap["experiance"] = "experience";
                    _AutoCorrectionMap["experienc"] = "experience";
                    _AutoCorrectionMap["exprience"] = "experience";
                    _AutoCorrectionMap["exprienced"] = "experienced";
                    _AutoCorrectionMap["eyt"] = "yet";
                    _AutoCorrectionMap["facade"] = "façade";
                    _AutoCorrectionMap["faeture"] = "feature";
                    _AutoCorrectionMap["faetures"] = "features";
                    _AutoCorrectionMap["familair"] = "familiar";
                    _AutoCorrectionMap["familar"] = "familiar";
                    _AutoCorrectionMap["familliar"] = "familiar";
                    _AutoCorrectionMap["fammiliar"] = "familiar";
                    _AutoCorrectionMap["feild"] = "field";
                    _AutoCorrectionMap["feilds"] = "fields";
                    _AutoCorrectionMap["fianlly"] = "finally";
                    _AutoCorrectionMap["fidn"] = "find";
                    _AutoCorrectionMap["finalyl"] = "finally";
                    _AutoCorrectionMap["firends"] = "friends";
                    _AutoCorrectionMap["firts"] = "first";
                    _AutoCorrectionMap["follwo"] = "follow";
                    _AutoCorrectionMap["follwoing"] = "following";
                    _AutoCorrectionMap["fora"] = "for a";
                    _AutoCorrectionMap["foriegn"] = "foreign";
                    _AutoCorrectionMap["forthe"] = "for the";
                    _AutoCorrectionMap["forwrd"] = "forward";
                    _AutoCorrectionMap["forwrds"] = "forwards";
                    _AutoCorrectionMap["foudn"] = "found";
                    _AutoCorrectionMap["foward"] = "forward";
                    _AutoCorrectionMap["fowards"] = "forwards";
                    _AutoCorrectionMap["freind"] = "friend";
                    _AutoCorrectionMap["freindly"] = "friendly";
                    _AutoCorrectionMap["freinds"] = "friends";
                    _AutoCorrectionMap["frmo"] = "from";
                    _AutoCorrectionMap["fromt he"] = "from the";
                    _AutoCorrectionMap["fromthe"] = "from the";
                    _AutoCorrectionMap["furneral"] = "funeral";
                    _AutoCorrectionMap["fwe"] = "few";
                    _AutoCorrectionMap["garantee"] = "guarantee";
                    _AutoCorrectionMap["gaurd"] = "guard";
                    _AutoCorrectionMap["gemeral"] = "general";
                    _AutoCorrectionMap["gerat"] = "great";
                    _AutoCorrectionMap["geting"] = "getting";
                    _AutoCorrectionMap["gettin"] = "getting";
                    _AutoCorrectionMap["gievn"] = "given";
                    _AutoCorrectionMap["giveing"] = "giving";
                    _AutoCorrectionMap["gloabl"] = "global";
                    _AutoCorrectionMap["goign"] = "going";
                    _AutoCorrectionMap["gonig"] = "going";
                    _AutoCorrectionMap["govenment"] = "government";
                    _AutoCorrectionMap["goverment"] = "government";
                    _AutoCorrectionMap["gruop"] = "group";
                    _AutoCorrectionMap["gruops"] = "groups";
                    _AutoCorrectionMap["grwo"] = "grow";
                    _AutoCorrectionMap["guidlines"] = "guidelines";
                    _AutoCorrectionMap["hadbeen"] = "had been";
                    _AutoCorrectionMap["hadn;t"] = "hadn't";
                    _AutoCorrectionMap["haev"] = "have";
                    _AutoCorrectionMap["hapen"] = "happen";
                    _AutoCorrectionMap["hapened"] = "happened";
                    _AutoCorrectionMap["hapening"] = "happening";
                    _AutoCorrectionMap["hapens"] = "happens";
                    _AutoCorrectionMap["happend"] = "happened";
                    _AutoCorrectionMap["hasbeen"] = "has been";
                    _AutoCorrectionMap["hasn;t"] = "hasn't";
                    _AutoCorrectionMap["hasnt"] = "hasn't";
                    _AutoCorrectionMap["havebeen"] = "have been";
                    _AutoCorrectionMap["haveing"] = "having";
                    _AutoCorrectionMap["haven;t"] = "haven't";
                    _AutoCorrectionMap["hda"] = "had";
                    _AutoCorrectionMap["he;ll"] = "he'll";
                    _AutoCorrectionMap["hearign"] = "hearing";
                    _AutoCorrectionMap["helpfull"] = "helpful";
                    _AutoCorrectionMap["herat"] = "heart";
                    _AutoCorrectionMap["here;s"] = "here's";
                    _AutoCorrectionMap["hesaid"] = "he said";
                    _AutoCorrectionMap["hewas"] = "he was";
                    _AutoCorrectionMap["hge"] = "he";
                    _AutoCorrectionMap["hismelf"] = "himself";
                    _AutoCorrectionMap["hlep"] = "help";
                    _AutoCorrectionMap["hsa"] = "has";
                    _AutoCorrectionMap["hsi"] = "his";
                    _AutoCorrectionMap["hte"] = "the";
                    _AutoCorrectionMap["htere"] = "there";
                    _AutoCorrectionMap["htese"] = "these";
                    _AutoCorrectionMap["htey"] = "they";
                    _AutoCorrectionMap["hting"] = "thing";
                    _AutoCorrectionMap["htink"] = "think";
                    _AutoCorrectionMap["htis"] = "this";
                    _AutoCorrectionMap["htp:"] = "http:";
                    // In C# source "\\" is one backslash, so this key is http: followed by a
                    // single backslash, and the value ends in two forward slashes.
                    _AutoCorrectionMap["http:\\"] = "http://";
                    _AutoCorrectionMap["httpL"] = "http:";
                    _AutoCorrectionMap["hvae"] = "have";
                    _AutoCorrectionMap["hvaing"] = "having";
                    _AutoCorrectionMap["hwich"] = "which";
                    // The escaped quote makes this key the letter I, a double-quote character and
                    // the letter m.
                    _AutoCorrectionMap["I\"m"] = "I'm";
                    _AutoCorrectionMap["I;d"] = "I'd";
                    _AutoCorrectionMap["I;ll"] = "I'll";
                    _AutoCorrectionMap["idae"] = "idea";
                    _AutoCorrectionMap["idaes"] = "ideas";
                    _AutoCorrectionMap["identofy"] = "identify";
                    _AutoCorrectionMap["ihs"] = "his";
                    _AutoCorrectionMap["imediate"] = "immediate";
                    _AutoCorrectionMap["imediatly"] = "immediately";
                    _AutoCorrectionMap["immediatly"] = "immediately";
                    _AutoCorrectionMap["importent"] = "important";
                    _AutoCorrectionMap["importnat"] = "important";
                    _AutoCorrectionMap["impossable"] = "impossible";
                    _AutoCorrectionMap["improvemnt"] = "improvement";
                    _AutoCorrectionMap["improvment"] = "improvement";
                    _AutoCorrectionMap["includ"] = "include";
                    _AutoCorrectionMap["indecate"] = "indicate";
                    _AutoCorrectionMap["indenpendence"] = "independence";
                    _AutoCorrectionMap["indenpendent"] = "independent";
                    _AutoCorrectionMap["indepedent"] = "independent";
                    _AutoCorrectionMap["independance"] = "independence";
                    _AutoCorrectionMap["independant"] = "independent";
                    _AutoCorrectionMap["influance"] = "influence";
                    _AutoCorrectionMap["infomation"] = "information";
                    _AutoCorrectionMap["informatoin"] = "information";
                    _AutoCorrectionMap["inital"] = "initial";
                    _AutoCorrectionMap["instaleld"] = "installed";
                    _AutoCorrectionMap["insted"] = "instead";
                    _AutoCorrectionMap["insurence"] = "insurance";
                    _AutoCorrectionMap["int he"] = "in the";
                    _AutoCorrectionMap["inteh"] = "in the";
                    _AutoCorrectionMap["interum"] = "interim";
                    _AutoCorrectionMap["inthe"] = "in the";
                    _AutoCorrectionMap["inwhich"] = "in which";
                    _AutoCorrectionMap["isn;t"] = "isn't";
                    _AutoCorrectionMap["isthe"] = "is the";
                    _AutoCorrectionMap["it snot"] = "it's not";
                    _AutoCorrectionMap["it' snot"] = "it's not";
                    _AutoCorrectionMap["it;ll"] = "it'll";
                    _AutoCorrectionMap["it;s"] = "it's";
                    _AutoCorrectionMap["itis"] = "it is";
                    _AutoCorrectionMap["ititial"] = "initial";
                    _AutoCorrectionMap["itnerest"] = "interest";
                    _AutoCorrectionMap["itnerested"] = "interested";
                    _AutoCorrectionMap["itneresting"] = "interesting";
                    _AutoCorrectionMap["itnerests"] = "interests";
                    _AutoCorrectionMap["itwas"] = "it was";
                    _AutoCorrectionMap["iwll"] = "will";
                    _AutoCorrectionMap["iwth"] = "with";
                    _AutoCorrectionMap["jsut"] = "just";
                    _AutoCorrectionMap["jugment"] = "judgment";
                    _AutoCorrectionMap["knowldge"] = "knowledge";
                    _AutoCorrectionMap["knowlege"] = "knowledge";
                    _AutoCorrectionMap["knwo"] = "know";
                    _AutoCorrectionMap["knwon"] = "known";
                    _AutoCorrectionMap["knwos"] = "knows";
                    _AutoCorrectionMap["konw"] = "know";
                    _AutoCorrectionMap["konwn"] = "known";
                    _AutoCorrectionMap["konws"] = "knows";
                    _AutoCorrectionMap["labratory"] = "laboratory";
                    _AutoCorrectionMap["lastyear"] = "last year";
                    _AutoCorrectionMap["learnign"] = "learning";
                    _AutoCorrectionMap["lenght"] = "length";
                    _AutoCorrectionMap["let's him"] = "lets him";
                    _AutoCorrectionMap["let's it"] = "lets it";
                    _AutoCorrectionMap["let;s"] = "let's";
                    _AutoCorrectionMap["levle"] = "level";
                    _AutoCorrectionMap["libary"] = "library";
                    _AutoCorrectionMap["librarry"] = "library";
                    _AutoCorrectionMap["librery"] = "library";
                    _AutoCorrectionMap["liek"] = "like";
                    _AutoCorrectionMap["liekd"] = "liked";
                    _AutoCorrectionMap["lieutenent"] = "lieutenant";
                    _AutoCorrectionMap["liev"] = "live";
                    _AutoCorrectionMap["likly"] = "likely";
                    _AutoCorrectionMap["lisense"] = "license";
                    _AutoCorrectionMap["littel"] = "little";
                    _AutoCorrectionMap["litttle"] = "little";
                    _AutoCorrectionMap["liuke"] = "like";
                    _AutoCorrectionMap["liveing"] = "living";
                    _AutoCorrectionMap["loev"] = "love";
                    _AutoCorrectionMap["lonly"] = "lonely";
                    _AutoCorrectionMap["lookign"] = "looking";
                    _AutoCorrectionMap["maintenence"] = "maintenance";
                    _AutoCorrectionMap["makeing"] = "making";
                    _AutoCorrectionMap["managment"] = "management";
                    _AutoCorrectionMap["mantain"] = "maintain";
                    _AutoCorrectionMap["marraige"] = "marriage";
                    _AutoCorrectionMap["memeber"] = "member";
                    _AutoCorrectionMap["merchent"] = "merchant";
                    _AutoCorrectionMap["mesage"] = "message";
                    _AutoCorrectionMap["mesages"] = "messages";
                    _AutoCorrectionMap["mispell"] = "misspell";
                    _AutoCorrectionMap["mispelling"] = "misspelling";
                    _AutoCorrectionMap["mispellings"] = "misspellings";
                    _AutoCorrectionMap["mkae"] = "make";
                    _AutoCorrectionMap["mkaes"] = "makes";
                    _AutoCorrectionMap["mkaing"] = "making";
                    _AutoCorrectionMap["moeny"] = "money";
                    _AutoCorrectionMap["morgage"] = "mortgage";
                    _AutoCorrectionMap["mroe"] = "more";
                    _AutoCorrectionMap["mysefl"] = "myself";
                    _AutoCorrectionMap["myu"] = "my";
                    _AutoCorrectionMap["naive"] = "naïve";
                    _AutoCorrectionMap["necassarily"] = "necessarily";
                    _AutoCorrectionMap["necassary"] = "necessary";
                    _AutoCorrectionMap["neccessarily"] = "necessarily";
                    _AutoCorrectionMap["neccessary"] = "necessary";
                    _AutoCorrectionMap["necesarily"] = "necessarily";
                    _AutoCorrectionMap["necesary"] = "necessary";
                    _AutoCorrectionMap["negotiaing"] = "negotiating";
                    _AutoCorrectionMap["nkow"] = "know";
                    _AutoCorrectionMap["nothign"] = "nothing";
                    _AutoCorrectionMap["nver"] = "never";
                    _AutoCorrectionMap["nwe"] = "new";
                    _AutoCorrectionMap["nwo"] = "now";
                    _AutoCorrectionMap["obediant"] = "obedient";
                    _AutoCorrectionMap["ocasion"] = "occasion";
                    _AutoCorrectionMap["occassion"] = "occasion";
                    _AutoCorrectionMap["occured"] = "occurred";
                    _AutoCorrectionMap["occurence"] = "occurrence";
                    _AutoCorrectionMap["occurrance"] = "occurrence";
                    _AutoCorrectionMap["ocur"] = "occur";
                    _AutoCorrectionMap["oeprator"] = "operator";
                    _AutoCorrectionMap["ofits"] = "of its";
                    _AutoCorrectionMap["oft he"] = "of the";
                    _AutoCorrectionMap["ofthe"] = "of the";
                    _AutoCorrectionMap["oging"] = "going";
                    _AutoCorrectionMap["ohter"] = "other";
                    _AutoCorrectionMap["omre"] = "more";
                    _AutoCorrectionMap["oneof"] = "one of";
                    _AutoCorrectionMap["onepoint"] = "one point";
                    _AutoCorrectionMap["ont he"] = "on the";
                    _AutoCorrectionMap["onthe"] = "on the";
                    _AutoCorrectionMap["onyl"] = "only";
                    _AutoCorrectionMap["oppasite"] = "opposite";
                    _AutoCorrectionMap["opperation"] = "operation";
                    _AutoCorrectionMap["oppertunity"] = "opportunity";
                    _AutoCorrectionMap["opposate"] = "opposite";
                    _AutoCorrectionMap["opposible"] = "opposable";
                    _AutoCorrectionMap["opposit"] = "opposite";
                    _AutoCorrectionMap["oppotunities"] = "opportunities";
                    _AutoCorrectionMap["oppotunity"] = "opportunity";
                    _AutoCorrectionMap["orginization"] = "organization";
                    _AutoCorrectionMap["orginized"] = "organized";
                    _AutoCorrectionMap["otehr"] = "other";
                    _AutoCorrectionMap["otu"] = "out";
                    _AutoCorrectionMap["outof"] = "out of";
                    _AutoCorrectionMap["overthe"] = "over the";
                    _AutoCorrectionMap["owrk"] = "work";
                    _AutoCorrectionMap["owuld"] = "would";
                    _AutoCorrectionMap["oxident"] = "oxidant";
                    _AutoCorrectionMap["papaer"] = "paper";
                    _AutoCorrectionMap["parliment"] = "parliament";
                    _AutoCorrectionMap["partof"] = "part of";
                    _AutoCorrectionMap["paymetn"] = "payment";
                    _AutoCorrectionMap["paymetns"] = "payments";
                    _AutoCorrectionMap["pciture"] = "picture";
                    _AutoCorrectionMap["peice"] = "piece";
                    _AutoCorrectionMap["peices"] = "pieces";
                    _AutoCorrectionMap["peolpe"] = "people";
                    _AutoCorrectionMap["peopel"] = "people";
                    _AutoCorrectionMap["percentof"] = "percent of";
                    _AutoCorrectionMap["percentto"] = "percent to";
                    _AutoCorrectionMap["performence"] = "performance";
                    _AutoCorrectionMap["perhasp"] = "perhaps";
                    _AutoCorrectionMap["perhpas"] = "perhaps";
                    _AutoCorrectionMap["permanant"] = "permanent";
                    _AutoCorrectionMap["perminent"] = "permanent";
                    _AutoCorrectionMap["personalyl"] = "personally";
                    _AutoCorrectionMap["pleasent"] = "pleasant";
                    _AutoCorrectionMap["poeple"] = "people";
                    _AutoCorrectionMap["porblem"] = "problem";
                    _AutoCorrectionMap["porblems"] = "problems";
                    _AutoCorrectionMap["porvide"] = "provide";
                    _AutoCorrectionMap["possable"] = "possible";
                    _AutoCorrectionMap["postition"] = "position";
                    _AutoCorrectionMap["potentialy"] = "potentially";
                    _AutoCorrectionMap["pregnent"] = "pregnant";
                    _AutoCorrectionMap["presance"] = "presence";
                    _AutoCorrectionMap["probelm"] = "problem";
                    _AutoCorrectionMap["probelms"] = "problems";
                    _AutoCorrectionMap["prominant"] = "prominent";
                    _AutoCorrectionMap["protege"] = "protégé";
                    _AutoCorrectionMap["protoge"] = "protégé";
                    _AutoCorrectionMap["psoition"] = "position";
                    _AutoCorrectionMap["ptogress"] = "progress";
                    _AutoCorrectionMap["puting"] = "putting";
                    _AutoCorrectionMap["pwoer"] = "power";
                    _AutoCorrectionMap["quater"] = "quarter";
                    _AutoCorrectionMap["quaters"] = "quarters";
                    _AutoCorrectionMap["quesion"] = "question";
                    _AutoCorrectionMap["quesions"] = "questions";
                    _AutoCorrectionMap["questioms"] = "questions";
                    _AutoCorrectionMap["questiosn"] = "questions";
                    _AutoCorrectionMap["questoin"] = "question";
                    _AutoCorrectionMap["quetion"] = "question";
                    _AutoCorrectionMap["quetions"] = "questions";
                    _AutoCorrectionMap["realyl"] = "really";
                    _AutoCorrectionMap["reccomend"] = "recommend";
                    _AutoCorrectionMap["reccommend"] = "recommend";
                    _AutoCorrectionMap["receieve"] = "receive";
                    _AutoCorrectionMap["recieve"] = "receive";
                    _AutoCorrectionMap["recieved"] = "received";
                    _AutoCorrectionMap["recieving"] = "receiving";
                    _AutoCorrectionMap["recomend"] = "recommend";
                    _AutoCorrectionMap["recomendation"] = "recommendation";
                    _AutoCorrectionMap["recomendations"] = "recommendations";
                    _AutoCorrectionMap["recomended"] = "recommended";
                    _AutoCorrectionMap["reconize"] = "recognize";
                    _AutoCorrectionMap["recrod"] = "record";
                    _AutoCorrectionMap["religous"] = "religious";
                    _AutoCorrectionMap["reluctent"] = "reluctant";
                    _AutoCorrectionMap["remeber"] = "remember";
                    _AutoCorrectionMap["reommend"] = "recommend";
                    _AutoCorrectionMap["representativs"] = "representatives";
                    _AutoCorrectionMap["representives"] = "representatives";
                    _AutoCorrectionMap["represetned"] = "represented";
                    _AutoCorrectionMap["represnt"] = "represent";
                    _AutoCorrectionMap["reserach"] = "research";
                    _AutoCorrectionMap["resollution"] = "resolution";
                    _AutoCorrectionMap["resorces"] = "resources";
                    _AutoCorrectionMap["respomd"] = "respond";
                    _AutoCorrectionMap["respomse"] = "response";
                    _AutoCorrectionMap["responce"] = "response";
                    _AutoCorrectionMap["responsability"] = "responsibility";
                    _AutoCorrectionMap["responsable"] = "responsible";
                    _AutoCorrectionMap["responsibile"] = "responsible";
                    _AutoCorrectionMap["responsiblity"] = "responsibility";
                    _AutoCorrectionMap["restaraunt"] = "restaurant";
                    _AutoCorrectionMap["restuarant"] = "restaurant";
                    _AutoCorrectionMap["reult"] = "result";
                    _AutoCorrectionMap["reveiw"] = "review";
                    _AutoCorrectionMap["reveiwing"] = "reviewing";
                    _AutoCorrectionMap["rumers"] = "rumors";
                    _AutoCorrectionMap["rwite"] = "write";
                    _AutoCorrectionMap["rythm"] = "rhythm";
                    _AutoCorrectionMap["saidhe"] = "said he";
                    _AutoCorrectionMap["saidit"] = "said it";
                    _AutoCorrectionMap["saidt he"] = "said the";
                    _AutoCorrectionMap["saidthat"] = "said that";
                    _AutoCorrectionMap["saidthe"] = "said the";
                    _AutoCorrectionMap["scedule"] = "schedule";
                    _AutoCorrectionMap["sceduled"] = "scheduled";
                    _AutoCorrectionMap["seance"] = "séance";
                    _AutoCorrectionMap["secratary"] = "secretary";
                    _AutoCorrectionMap["sectino"] = "section";
                    _AutoCorrectionMap["seh"] = "she";
                    _AutoCorrectionMap["selectoin"] = "selection";
                    _AutoCorrectionMap["sentance"] = "sentence";
                    _AutoCorrectionMap["separeate"] = "separate";
                    _AutoCorrectionMap["seperate"] = "separate";
                    _AutoCorrectionMap["sercumstances"] = "circumstances";
                    _AutoCorrectionMap["shcool"] = "school";
                    _AutoCorrectionMap["she;ll"] = "she'll";
                    _AutoCorrectionMap["shesaid"] = "she said";
                    _AutoCorrectionMap["shineing"] = "shining";
                    _AutoCorrectionMap["shiped"] = "shipped";
                    _AutoCorrectionMap["shoudl"] = "should";
                    _AutoCorrectionMap["shoudln't"] = "shouldn't";
                    _AutoCorrectionMap["should of been"] = "should have been";
                    _AutoCorrectionMap["should of had"] = "should have had";
                    _AutoCorrectionMap["shouldent"] = "shouldn't";
                    _AutoCorrectionMap["shouldn;t"] = "shouldn't";
                    _AutoCorrectionMap["shouldnt"] = "shouldn't";
                    _AutoCorrectionMap["showinf"] = "showing";
                    _AutoCorrectionMap["signifacnt"] = "significant";
                    _AutoCorrectionMap["simalar"] = "similar";
                    _AutoCorrectionMap["similiar"] = "similar";
                    _AutoCorrectionMap["simpyl"] = "simply";
                    _AutoCorrectionMap["sincerly"] = "sincerely";
                    _AutoCorrectionMap["sitll"] = "still";
                    _AutoCorrectionMap["smae"] = "same";
                    _AutoCorrectionMap["smoe"] = "some";
                    _AutoCorrectionMap["soem"] = "some";
                    _AutoCorrectionMap["sohw"] = "show";
                    _AutoCorrectionMap["soical"] = "social";
                    _AutoCorrectionMap["somethign"] = "something";
                    _AutoCorrectionMap["someting"] = "something";
                    _AutoCorrectionMap["somewaht"] = "somewhat";
                    _AutoCorrectionMap["somthing"] = "something";
                    _AutoCorrectionMap["somtimes"] = "sometimes";
                    _AutoCorrectionMap["soudn"] = "sound";
                    _AutoCorrectionMap["soudns"] = "sounds";
                    _AutoCorrectionMap["speach"] = "speech";
                    _AutoCorrectionMap["specificaly"] = "specifically";
                    _AutoCorrectionMap["specificalyl"] = "specifically";
                    _AutoCorrectionMap["statment"] = "statement";
                    _AutoCorrectionMap["statments"] = "statements";
                    _AutoCorrectionMap["stnad"] = "stand";
                    _AutoCorrectionMap["stopry"] = "story";
                    _AutoCorrectionMap["stoyr"] = "story";
                    _AutoCorrectionMap["stpo"] = "stop";
                    _AutoCorrectionMap["strentgh"] = "strength";
                    _AutoCorrectionMap["stroy"] = "story";
                    _AutoCorrectionMap["struggel"] = "struggle";
                    _AutoCorrectionMap["strugle"] = "struggle";
                    _AutoCorrectionMap["studnet"] = "student";
                    _AutoCorrectionMap["successfull"] = "successful";
                    _AutoCorrectionMap["successfuly"] = "successfully";
                    _AutoCorrectionMap["successfulyl"] = "successfully";
                    _AutoCorrectionMap["sucess"] = "success";
                    _AutoCorrectionMap["sucessfull"] = "successful";
                    _AutoCorrectionMap["sufficiant"] = "sufficient";
                    _AutoCorrectionMap["suposed"] = "supposed";
                    _AutoCorrectionMap["suppossed"] = "supposed";
                    _AutoCorrectionMap["suprise"] = "surprise";
                    _AutoCorrectionMap["suprised"] = "surprised";
                    _AutoCorrectionMap["swiming"] = "swimming";
                    _AutoCorrectionMap["tahn"] = "than";
                    _AutoCorrectionMap["taht"] = "that";
                    _AutoCorrectionMap["talekd"] = "talked";
                    _AutoCorrectionMap["talkign"] = "talking";
                    _AutoCorrectionMap["tath"] = "that";
                    _AutoCorrectionMap["tecnical"] = "technical";
                    _AutoCorrectionMap["teh"] = "the";
                    _AutoCorrectionMap["tehy"] = "they";
                    _AutoCorrectionMap["tellt he"] = "tell the";
                    _AutoCorrectionMap["termoil"] = "turmoil";
                    _AutoCorrectionMap["tghe"] = "the";
                    _AutoCorrectionMap["tghis"] = "this";
                    _AutoCorrectionMap["thansk"] = "thanks";
                    _AutoCorrectionMap["thats"] = "that's";
                    _AutoCorrectionMap["thatt he"] = "that the";
                    _AutoCorrectionMap["thatthe"] = "that the";
                    _AutoCorrectionMap["thecompany"] = "the company";
                    _AutoCorrectionMap["thefirst"] = "the first";
                    _AutoCorrectionMap["thegovernment"] = "the government";
                    _AutoCorrectionMap["their are"] = "there are";
                    _AutoCorrectionMap["their is"] = "there is";
                    _AutoCorrectionMap["themself"] = "themselves";
                    _AutoCorrectionMap["themselfs"] = "themselves";
                    _AutoCorrectionMap["thenew"] = "the new";
                    _AutoCorrectionMap["there's is"] = "theirs is";
                    _AutoCorrectionMap["theri"] = "their";
                    _AutoCorrectionMap["thesame"] = "the same";
                    _AutoCorrectionMap["thetwo"] = "the two";
                    _AutoCorrectionMap["they're are"] = "there are";
                    _AutoCorrectionMap["they're is"] = "there is";
                    _AutoCorrectionMap["they;l"] = "they'll";
                    _AutoCorrectionMap["they;ll"] = "they'll";
                    _AutoCorrectionMap["they;r"] = "they're";
                    _AutoCorrectionMap["they;re"] = "they're";
                    _AutoCorrectionMap["they;v"] = "they've";
                    _AutoCorrectionMap["they;ve"] = "they've";
                    _AutoCorrectionMap["theyll"] = "they'll";
                    _AutoCorrectionMap["theyve"] = "they've";
                    _AutoCorrectionMap["thgat"] = "that";
                    _AutoCorrectionMap["thge"] = "the";
                    _AutoCorrectionMap["thier"] = "their";
                    _AutoCorrectionMap["thigsn"] = "things";
                    _AutoCorrectionMap["thisyear"] = "this year";
                    _AutoCorrectionMap["thna"] = "than";
                    _AutoCorrectionMap["thne"] = "then";
                    _AutoCorrectionMap["thnig"] = "thing";
                    _AutoCorrectionMap["thnigs"] = "things";
                    _AutoCorrectionMap["threatend"] = "threatened";
                    _AutoCorrectionMap["thsi"] = "this";
                    _AutoCorrectionMap["thsoe"] = "those";
                    _AutoCorrectionMap["thta"] = "that";
                    _AutoCorrectionMap["tihs"] = "this";
                    _AutoCorrectionMap["timne"] = "time";
                    _AutoCorrectionMap["tiogether"] = "together";
                    _AutoCorrectionMap["tje"] = "the";
                    _AutoCorrectionMap["tjhe"] = "the";
                    _AutoCorrectionMap["tkae"] = "take";
                    _AutoCorrectionMap["tkaes"] = "takes";
                    _AutoCorrectionMap["tkaing"] = "taking";
                    _AutoCorrectionMap["tlaking"] = "talking";
                    _AutoCorrectionMap["todya"] = "today";
                    _AutoCorrectionMap["togehter"] = "together";
                    _AutoCorrectionMap["toldt he"] = "told the";
                    _AutoCorrectionMap["tomorow"] = "tomorrow";
                    _AutoCorrectionMap["tongiht"] = "tonight";
                    _AutoCorrectionMap["tonihgt"] = "tonight";
                    _AutoCorrectionMap["tot he"] = "to the";
                    _AutoCorrectionMap["totaly"] = "totally";
                    _AutoCorrectionMap["totalyl"] = "totally";
                    _AutoCorrectionMap["tothe"] = "to the";
                    _AutoCorrectionMap["towrad"] = "toward";
                    _AutoCorrectionMap["traditionalyl"] = "traditionally";
                    _AutoCorrectionMap["transfered"] = "transferred";
                    _AutoCorrectionMap["truely"] = "truly";
                    _AutoCorrectionMap["truley"] = "truly";
                    _AutoCorrectionMap["tryed"] = "tried";
                    _AutoCorrectionMap["tthe"] = "the";
                    _AutoCorrectionMap["tyhat"] = "that";
                    _AutoCorrectionMap["tyhe"] = "the";
                    _AutoCorrectionMap["udnerstand"] = "understand";
                    _AutoCorrectionMap["understnad"] = "understand";
                    _AutoCorrectionMap["undert he"] = "under the";
                    // A key with an inner capital. The capitalized-word lookup lowers it to
                    // "unitedstates", which has no entry, so only the exact-spelling fallback can
                    // find it.
                    _AutoCorrectionMap["UnitedStates"] = "United States";
                    _AutoCorrectionMap["unliek"] = "unlike";
                    _AutoCorrectionMap["unpleasently"] = "unpleasantly";
                    _AutoCorrectionMap["untilll"] = "until";
                    _AutoCorrectionMap["useing"] = "using";
                    _AutoCorrectionMap["usualyl"] = "usually";
                    _AutoCorrectionMap["veyr"] = "very";
                    _AutoCorrectionMap["virtualyl"] = "virtually";
                    _AutoCorrectionMap["vis-a-vis"] = "vis-à-vis";
                    _AutoCorrectionMap["vrey"] = "very";
                    _AutoCorrectionMap["vulnerible"] = "vulnerable";
                    _AutoCorrectionMap["wa snot"] = "was not";
                    _AutoCorrectionMap["waht"] = "what";
                    _AutoCorrectionMap["warrent"] = "warrant";
                    _AutoCorrectionMap["wasnt"] = "wasn't";
                    _AutoCorrectionMap["watn"] = "want";
                    _AutoCorrectionMap["we;d"] = "we'd";
                    _AutoCorrectionMap["we;ll"] = "we'll";
                    _AutoCorrectionMap["we;re"] = "we're";
                    _AutoCorrectionMap["we;ve"] = "we've";
                    _AutoCorrectionMap["wehn"] = "when";
                    _AutoCorrectionMap["wern't"] = "weren't";
                    _AutoCorrectionMap["werre"] = "were";
                    _AutoCorrectionMap["what;s"] = "what's";
                    _AutoCorrectionMap["whcih"] = "which";
                    _AutoCorrectionMap["where;s"] = "where's";
                    _AutoCorrectionMap["wherre"] = "where";
                    _AutoCorrectionMap["whic"] = "which";
                    _AutoCorrectionMap["whicht he"] = "which the";
                    _AutoCorrectionMap["whihc"] = "which";
                    _AutoCorrectionMap["who;s"] = "who's";
                    _AutoCorrectionMap["who;ve"] = "who've";
                    _AutoCorrectionMap["whta"] = "what";
                    _AutoCorrectionMap["wief"] = "wife";
                    _AutoCorrectionMap["wierd"] = "weird";
                    _AutoCorrectionMap["wihch"] = "which";
                    _AutoCorrectionMap["wiht"] = "with";
                    _AutoCorrectionMap["willbe"] = "will be";
                    _AutoCorrectionMap["windoes"] = "windows";
                    _AutoCorrectionMap["witha"] = "with a";
                    _AutoCorrectionMap["withe"] = "with";
                    _AutoCorrectionMap["witht he"] = "with the";
                    _AutoCorrectionMap["withthe"] = "with the";
                    _AutoCorrectionMap["wiull"] = "will";
                    _AutoCorrectionMap["wnat"] = "want";
                    _AutoCorrectionMap["wnated"] = "wanted";
                    _AutoCorrectionMap["wnats"] = "wants";
                    _AutoCorrectionMap["wo'nt"] = "won't";
                    _AutoCorrectionMap["woh"] = "who";
                    _AutoCorrectionMap["wohle"] = "whole";
                    _AutoCorrectionMap["wokr"] = "work";
                    _AutoCorrectionMap["won;t"] = "won't";
                    _AutoCorrectionMap["woudl"] = "would";
                    _AutoCorrectionMap["woudln't"] = "wouldn't";
                    _AutoCorrectionMap["wouldbe"] = "would be";
                    _AutoCorrectionMap["wouldn;t"] = "wouldn't";
                    _AutoCorrectionMap["wouldnt"] = "wouldn't";
                    _AutoCorrectionMap["wriet"] = "write";
                    _AutoCorrectionMap["writting"] = "writing";
                    _AutoCorrectionMap["wrod"] = "word";
                    _AutoCorrectionMap["wroet"] = "wrote";
                    _AutoCorrectionMap["wroking"] = "working";
                    _AutoCorrectionMap["wtih"] = "with";
                    _AutoCorrectionMap["wuould"] = "would";
                    _AutoCorrectionMap["wya"] = "way";
                    _AutoCorrectionMap["yera"] = "year";
                    _AutoCorrectionMap["yeras"] = "years";
                    _AutoCorrectionMap["yersa"] = "years";
                    _AutoCorrectionMap["yoiu"] = "you";
                    _AutoCorrectionMap["you're own"] = "your own";
                    _AutoCorrectionMap["you;d"] = "you'd";
                    _AutoCorrectionMap["youre"] = "you're";
                    _AutoCorrectionMap["youare"] = "you are";
                    _AutoCorrectionMap["youve"] = "you've";
                    _AutoCorrectionMap["ytou"] = "you";
                    _AutoCorrectionMap["yuo"] = "you";
                    _AutoCorrectionMap["yuor"] = "your";
                }
                // Null only when no table has been built or assigned and AutoCorrectEnabled is
                // false, or after null was assigned while auto-correction is off.
                return _AutoCorrectionMap;
            }

            // Replaces the whole table; nothing is merged with the built-in entries and no recheck
            // is started.
            set { _AutoCorrectionMap = value; }
        }
        #endregion

        /// <summary>
        /// Backing field for AutoCorrectionMap; null until the first read with auto-correction
        /// enabled, or until a table is assigned.
        /// </summary>
        private Hashtable _AutoCorrectionMap;
        #region CheckDisabledTextBoxes
        /// <summary>
        /// Only stored, with a default of false; unlike WarnDuplicates, setting it starts no
        /// recheck.
        /// </summary>
        [Category("Behavior"), Description("Whether to spell check textboxes which are disabled.")]
        public bool CheckDisabledTextBoxes
        {
            get { return _CheckDisabledTextBoxes; }
            set { _CheckDisabledTextBoxes = value; }
        }
        #endregion

        #region CheckReadOnlyTextBoxes
        /// <summary>
        /// Stored without side effects; defaults to false, and no recheck follows a change.
        /// </summary>
        [Description("Whether to spell check textboxes which are readonly.")]
        [Category("Behavior")]
        public bool CheckReadOnlyTextBoxes
        {
            get { return _CheckReadOnlyTextBoxes; }
            set { _CheckReadOnlyTextBoxes = value; }
        }
        #endregion

        #region OptionsEnabled
        /// <summary>
        /// Reading or writing goes through Options, which creates a UserOptions object on first
        /// access. When this is false, AddTextComponent skips loading options and UseUserOptions
        /// does nothing.
        /// </summary>
        [Description("Whether to use user options.")]
        [Category("Behavior")]
        public virtual bool OptionsEnabled
        {
            get { return Options.Enabled; }
            set { Options.Enabled = value; }
        }
        #endregion

        #region UserOptions
        /// <summary>
        /// Backing field; the Options getter fills it through the setter so that the event wiring
        /// is done every time.
        /// </summary>
        private UserOptions _UserOptions;
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual UserOptions Options
        {
            // The default object is created through the property setter, not the field. That way
            // it receives OptionsFileName and OptionsStorageLocation and gets its OptionsSaved and
            // RecheckDocumentRequest subscriptions.
            get
            {
                if (_UserOptions == null)
                {
                    this.Options = new UserOptions();
                }
                return _UserOptions;
            }
            // Unsubscribes from the previous object before replacing it, so a discarded
            // UserOptions no longer drives this component. Assigning null, as OnDisposed does,
            // only unsubscribes; the next read of Options then creates a fresh object.
            set
            {
                if(_UserOptions != null)
                {
                    // A new delegate for the same instance method compares equal to the one that
                    // was added, so -= removes the earlier subscription.
                    _UserOptions.OptionsSaved -= new OptionsSavedEventHandler(UserOptions_OptionsSaved);
                    _UserOptions.RecheckDocumentRequest -= new EventHandler(UserOptions_RecheckDocumentRequest);
                }
                _UserOptions = value;
                if(_UserOptions != null)
                {
                    // File name and storage location are copied here, so the new object carries
                    // the component's current values from the start.
                    _UserOptions.UserOptionsFileName = OptionsFileName;
                    _UserOptions.StorageLocation = OptionsStorageLocation;
                    _UserOptions.OptionsSaved += new OptionsSavedEventHandler(UserOptions_OptionsSaved);
                    _UserOptions.RecheckDocumentRequest += new EventHandler(UserOptions_RecheckDocumentRequest);
                }
            }
        }

        /// <summary>
        /// ResetIgnoredWords clears the ignore list, reloads the user dictionary, clears highlights
        /// and rechecks; the user dictionary is then reloaded once more.
        /// </summary>
        void UserOptions_RecheckDocumentRequest(object sender, EventArgs e)
        {
            ResetIgnoredWords();
            this.RapidSpellChecker.ReloadUserDictionary();
        }

        /// <summary>
        /// Copies the saved options back onto this component's properties through UseUserOptions,
        /// which ends with one recheck or a highlight clear.
        /// </summary>
        void UserOptions_OptionsSaved(object sender, OptionsSavedEventArgs e)
        {
            UseUserOptions();
        }
        #endregion

        #region GUILanguage
        /// <summary>
        /// Switching language retranslates each of the four menu texts only if it still equals its
        /// default translated into the old language; a text the caller set to anything else is
        /// kept. Example: if AddMenuText equals CultureText.Get(defaultAddMenuText, guiLanguage),
        /// it becomes CultureText.Get(defaultAddMenuText, value).
        /// </summary>
        [Description("The language to show the UI in.")]
        [NotifyParentProperty(true)]
        [Category("Appearance"), RefreshProperties(RefreshProperties.All)]
        public LanguageType GUILanguage
        {
            get { return guiLanguage; }
            set 
            {
                if (AddMenuText == CultureText.Get(defaultAddMenuText, guiLanguage))
                    AddMenuText = CultureText.Get(defaultAddMenuText, value);
                if (IgnoreAllMenuText == CultureText.Get(defaultIgnoreAllMenuText, guiLanguage))
                    IgnoreAllMenuText = CultureText.Get(defaultIgnoreAllMenuText, value);
                if (IgnoreMenuText == CultureText.Get(defaultIgnoreMenuText, guiLanguage))
                    IgnoreMenuText = CultureText.Get(defaultIgnoreMenuText, value);
                if (RemoveDuplicateWordText == CultureText.Get(defaultRemoveDuplicateWordText, guiLanguage))
                    RemoveDuplicateWordText = CultureText.Get(defaultRemoveDuplicateWordText, value);
                // Stored last, because each comparison above needs the previous language.
                guiLanguage = value;
            }
        }
        #endregion

        #region IgnoreMenuText
        /// <summary>
        /// Plain text holder, like the Ignore All and Add texts; GUILanguage rewrites it only while
        /// it still matches the translated default.
        /// </summary>
        [Category("Appearance"),Description("Ignore button text.")]
        public string IgnoreMenuText
        {
            get { return ignoreButtonText; }
            set { ignoreButtonText = value; }
        }
        #endregion

        #region IgnoreAllMenuText
        [Category("Appearance"), Description("Ignore All button text.")]
        public string IgnoreAllMenuText
        {
            get { return ignoreAllButtonText; }
            set { ignoreAllButtonText = value; }
        }
        #endregion

        #region AddMenuText
        [Category("Appearance"), Description("Add button text.")]
        public string AddMenuText
        {
            get { return addButtonText; }
            set { addButtonText = value; }
        }
        #endregion

        #region ShowAddMenuOption
        /// <summary>
        /// Only stored; setting it starts nothing here.
        /// </summary>
        [Category("Behavior"), Description("Whether to show the Add option in the context menu.")]
        public bool ShowAddMenuOption
        {
            get { return showAddMenuOption; }
            set { showAddMenuOption = value; }
        }
        #endregion

        #region UpdateAllTextBoxes
        /// <summary>
        /// Backed by checkAll, which defaults to true. When true, ForceCheckAll and
        /// ClearAllHighlights act on every agent. When false, they act only on the agent for
        /// theCurrentTextComponent, which means nothing happens if TextComponent was never set.
        /// </summary>
        [Description("Whether to update all text boxes when ForceCheckAll is called, usually this should be true.")]
        public bool UpdateAllTextBoxes
        {
            get { return checkAll; }
            set { checkAll = value; }
        }
        #endregion

        #region IgnoreURLsAndEmailAddresses
        /// <summary>
        /// No local copy is kept: the value lives in the checker, so even reading it creates the
        /// checker if none exists yet.
        /// </summary>
        [Category("Behavior"), Description("Whether to ignore URLs and email addresses (requires V2Parser=true).")]
        public bool IgnoreURLsAndEmailAddresses
        {
            get { return this.RapidSpellChecker.IgnoreURLsAndEmailAddresses; }
            set
            {
                this.RapidSpellChecker.IgnoreURLsAndEmailAddresses = value;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region FindCapitalizedSuggestions
        /// <summary>
        /// Forwarded to the checker without a recheck, so existing underlines are left as they are.
        /// </summary>
        [Description("Whether to look for capitalized suggestions, note this will slow FindSuggestions down by about 7 times.")]
        [Category("Behavior")]
        public bool FindCapitalizedSuggestions
        {
            get { return this.RapidSpellChecker.FindCapitalizedSuggestions; }
            set { this.RapidSpellChecker.FindCapitalizedSuggestions = value; }
        }
        #endregion

        #region AllowAnyCase
        /// <summary>
        /// Stored only in the checker, followed by a recheck when RecheckTextOnPropertyChange is
        /// true.
        /// </summary>
        [Description("Whether to allow words spelt with incorrect case, eg. 'africa', instead of 'Africa', this is more relaxed than AllowMixedCase."), Category("Behavior")]
        public bool AllowAnyCase
        {
            get { return this.RapidSpellChecker.AllowAnyCase; }
            set 
            { 
                this.RapidSpellChecker.AllowAnyCase = value;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region V2Parser
        /// <summary>
        /// Forwarded to the checker; attached text is rechecked when RecheckTextOnPropertyChange is
        /// true.
        /// </summary>
        [Category("Behavior"),Description("Whether to use parser version 2 - Set to false for backwards (pre v3.4) compatibility.")]
        public bool V2Parser
        {
            get { return this.RapidSpellChecker.V2Parser; }
            set 
            { 
                this.RapidSpellChecker.V2Parser = value;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region AllowMixedCase
        /// <summary>
        /// Same pattern as AllowAnyCase: stored only in the checker, then an optional recheck.
        /// </summary>
        [Category("Behavior"), Description("Whether to allow words spelt with mixed case, eg. MIxEd.")]
        public bool AllowMixedCase
        {
            get { return this.RapidSpellChecker.AllowMixedCase; }
            set 
            { 
                this.RapidSpellChecker.AllowMixedCase = value;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region SuggestionsMethod
        /// <summary>
        /// Only PhoneticSuggestions selects the phonetic method; every other value selects hashing.
        /// The enum value is kept locally, while the checker receives one of its own two constants.
        /// No recheck follows.
        /// </summary>
        [Description("The suggestions algorithm to use.")]
        [Category("Behavior")]
        public SuggestionsMethodType SuggestionsMethod
        {
            get { return suggestionsMethod; }
            set
            {
                suggestionsMethod = value;
                if (suggestionsMethod == SuggestionsMethodType.PhoneticSuggestions)
                    this.RapidSpellChecker.SetSuggestionsMethod(RapidSpellChecker.PHONETIC_SUGGESTIONS);
                else
                    this.RapidSpellChecker.SetSuggestionsMethod(RapidSpellChecker.HASHING_SUGGESTIONS);
            }
        }
        #endregion

        #region IgnoreWordsWithDigits
        /// <summary>
        /// Kept both in a local field and in the checker; the getter returns the local copy.
        /// Defaults to true.
        /// </summary>
        [Category("Behavior"), Description("Whether to ignore words with numbers in them (eg. A10 or 7-11).")]
        public bool IgnoreWordsWithDigits
        {
            get { return ignoreWordsWithDigits; }
            set
            {
                ignoreWordsWithDigits = value;
                this.RapidSpellChecker.IgnoreWordsWithDigits = value;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region IgnoreXML
        /// <summary>
        /// Same pattern as IgnoreWordsWithDigits: a local field, the checker's value, then an
        /// optional recheck.
        /// </summary>
        [Description("Whether to ignore XML/HTML tags.  "), Category("Behavior")]
        public bool IgnoreXML
        {
            get { return ignoreXML; }
            set
            {
                ignoreXML = value;
                this.RapidSpellChecker.IgnoreXML = ignoreXML;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region IncludeUserDictionaryInSuggestions
        /// <summary>
        /// Forwarded through SetIncludeUserDictionaryInSuggestions; no recheck is started.
        /// </summary>
        [Description("Whether the user dictionary should be used in finding suggestions for misspelt words.")]
        [Category("Behavior")]
        public bool IncludeUserDictionaryInSuggestions
        {
            get { return includeUserDictionaryInSuggestions; }
            set
            {
                includeUserDictionaryInSuggestions = value;
                this.RapidSpellChecker.SetIncludeUserDictionaryInSuggestions(includeUserDictionaryInSuggestions);
            }
        }
        #endregion

        #region IgnoreCapitalizedWords
        /// <summary>
        /// Forwarded through SetIgnoreCapitalizedWords and followed by a recheck when
        /// RecheckTextOnPropertyChange is true.
        /// </summary>
        [Description("Whether to ignore words with capital letters.")]
        [Category("Behavior")]
        public bool IgnoreCapitalizedWords
        {
            get { return ignoreCapitalizedWords; }
            set
            {
                ignoreCapitalizedWords = value;
                this.RapidSpellChecker.SetIgnoreCapitalizedWords(ignoreCapitalizedWords);
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region RecheckTextOnPropertyChange  
        /// <summary>
        /// Defaults to true. UseUserOptions sets it to false while it copies several options, so
        /// their setters skip their own rechecks, and then restores the earlier value.
        /// </summary>
        private bool _RecheckTextOnPropertyChange = true;
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RecheckTextOnPropertyChange
        {
            get { return _RecheckTextOnPropertyChange; }
            set { _RecheckTextOnPropertyChange = value; }
        }
        #endregion

        #region ConsiderationRange
        /// <summary>
        /// Defaults to 500 (50 * 10). The value reaches the checker both here and when the getter
        /// first creates a checker, but not when a checker is assigned through the
        /// RapidSpellChecker setter.
        /// </summary>
        [Category("Advanced"),Description("Sets the factor for words to consider for suggestions, lower values are faster but consider less words for suggestions. If this <= 1 this method won't do anything.")]
        public int ConsiderationRange
        {
            get { return considerationRange; }
            set
            {
                considerationRange = value;
                this.RapidSpellChecker.SetConsiderationRange(considerationRange);
            }
        }
        #endregion
        
        #region ShowSuggestionsContextMenu
        /// <summary>
        /// Only stored; nothing else changes when it is set.
        /// </summary>
        [Description("Whether to show a context menu with suggestions when a misspelt word is right clicked, has no effect on developer set context menu."), Category("Behavior")]
        public bool ShowSuggestionsContextMenu
        {
            get { return showSuggestionsContextMenu; }
            set { showSuggestionsContextMenu = value; }
        }
        #endregion

        #region CheckCompoundWords
        /// <summary>
        /// Forwarded to the checker and followed by an optional recheck; defaults to false.
        /// </summary>
        [Category("Behavior"), Description("Whether to check for compound words, setting this to true is essential for languages such as German which allow for compound words.")]
        public bool CheckCompoundWords
        {
            get { return checkCompoundWords; }
            set
            {
                checkCompoundWords = value;
                this.RapidSpellChecker.CheckCompoundWords = value;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region SuggestSplitWords
        /// <summary>
        /// Forwarded to the checker without a recheck; defaults to true.
        /// </summary>
        [Description("Whether to look for connected words in suggestions. Eg.myhouse -> my house"), Category("Behavior")]
        public bool SuggestSplitWords
        {
            get { return suggestSplitWords; }
            set
            {
                suggestSplitWords = value;
                this.RapidSpellChecker.SuggestSplitWords = value;
            }
        }
        #endregion

        #region DictFilePath
        /// <summary>
        /// Mirrors UserDictionaryFile. Outside design mode a non-empty path is passed to the
        /// checker, null or empty passes null, and a recheck may follow. In design mode only the
        /// field changes.
        /// </summary>
        [Description("(Optional) The file path to the main dictionary .dict file to use.  This should be set if the dictionary DLL should not be used."), Category("Behavior")]
        public string DictFilePath
        {
            get { return dictFilePath; }
            set 
            { 
                dictFilePath = value;
                if (!DesignMode)
                {
                    if (dictFilePath != null && !dictFilePath.Equals(""))
                        this.RapidSpellChecker.DictFilePath = dictFilePath;
                    else if (dictFilePath == null || dictFilePath.Equals(""))
                        this.RapidSpellChecker.DictFilePath = null;
                    if (RecheckTextOnPropertyChange)
                        ForceCheckAll();
                }
            }
        }
        #endregion

        #region LookIntoHyphenatedText
        /// <summary>
        /// Defaults to true; forwarded to the checker and followed by an optional recheck.
        /// </summary>
        [Category("Advanced"),Description("Whether to 'look into' text with hyphens (-), if the word has hyphens in it and this is true,  the parts of the text around the hyphens will be checked individually.")]
        public bool LookIntoHyphenatedText
        {
            get { return lookIntoHyphenatedText; }
            set
            {
                lookIntoHyphenatedText = value;
                if(this.RapidSpellChecker != null)
                    this.RapidSpellChecker.LookIntoHyphenatedText = value;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region LanguageParser
        /// <summary>
        /// ENGLISH and GERMAN select their own boundary rules; every other LanguageType falls
        /// through to the FRENCH rules. The checker itself receives the LanguageType unchanged.
        /// </summary>
        [Description("The type of language parsing to use. Eg. If the dictionary is set to French, you should use the French parser."), Category("Behavior")]
        public LanguageType LanguageParser
        {
            get { return languageParser; }
            // The recheck runs after TextBoundary is updated, so it splits words with the new
            // language's rules.
            set
            {
                languageParser = value;
                this.RapidSpellChecker.LanguageParser = languageParser;
                if (value == LanguageType.ENGLISH)
                    TextBoundary.LanguageParsing = FrameWorkSpecific.SimpleTextBoundary.ENGLISH;
                else if (value == LanguageType.GERMAN)
                    TextBoundary.LanguageParsing = FrameWorkSpecific.SimpleTextBoundary.GERMAN;                    
                else
                    TextBoundary.LanguageParsing = FrameWorkSpecific.SimpleTextBoundary.FRENCH;
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion
        
        #region RapidSpellChecker

        /// <summary>
        /// Every property that forwards to the checker goes through this getter, so the first such
        /// access creates the checker.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RapidSpellChecker RapidSpellChecker
        {
            get
            {
                if (theSpellChecker == null)
                {
                    // A new checker gets the current ConsiderationRange and has WordAdded,
                    // WordChanged and WordIgnored routed to this component before it is returned.
                    theSpellChecker = new RapidSpellChecker();
                    theSpellChecker.SetConsiderationRange(considerationRange);
                    AddRapidSpellCheckerHandlers();
                }
                return theSpellChecker;
            }
            // Replacing the checker detaches the old one first, so it no longer calls back here.
            // The user options are then reapplied to the new checker before its handlers are
            // attached.
            set
            {
                if(theSpellChecker != null)
                    RemoveRapidSpellCheckerHandlers();
                theSpellChecker = value; 
                // Only option-backed settings are pushed, and only when Options.Enabled. Settings
                // such as IgnoreXML or ConsiderationRange keep the new checker's own values.
                UseUserOptions();
                AddRapidSpellCheckerHandlers();
            }
        }

        /// <summary>
        /// Works on the field directly, so it must run only after theSpellChecker has been set; the
        /// getter and setter call it right after assigning.
        /// </summary>
        private void AddRapidSpellCheckerHandlers()
        {
            theSpellChecker.WordAdded += new WordAddedEventHandler(RapidSpellChecker_WordAdded);
            theSpellChecker.WordChanged += new WordChangedEventHandler(RapidSpellChecker_WordChanged);
            theSpellChecker.WordIgnored += new WordIgnoredEventHandler(RapidSpellChecker_WordIgnored);
        }

        /// <summary>
        /// Null-guarded, so OnDisposed and the setter can call it before any checker exists.
        /// </summary>
        private void RemoveRapidSpellCheckerHandlers()
        {
            if (theSpellChecker != null)
            {
                theSpellChecker.WordAdded -= new WordAddedEventHandler(RapidSpellChecker_WordAdded);
                theSpellChecker.WordChanged -= new WordChangedEventHandler(RapidSpellChecker_WordChanged);
                theSpellChecker.WordIgnored -= new WordIgnoredEventHandler(RapidSpellChecker_WordIgnored);
            }
        }

        #endregion

        #region ShowSuggestionsWhenTextIsSelected
        /// <summary>
        /// Only stored; defaults to false.
        /// </summary>
        [Category("Behavior"), Description("Whether to show the spelling context menu regardless of whether text is currently selected.")]
        public bool ShowSuggestionsWhenTextIsSelected
        {
            get { return showSuggestionsWhenTextIsSelected; }
            set
            {
                showSuggestionsWhenTextIsSelected = value;
            }
        }
        #endregion

        #region UnderlineStyle
        /// <summary>
        /// Existing underlines are cleared before the optional recheck, so none drawn in the old
        /// style remain. With rechecks off, the text stays without underlines until something else
        /// triggers a check.
        /// </summary>
        [Category("Appearance"), Description("The underline style to use with mis-spelt words."), RefreshProperties(RefreshProperties.Repaint)]
        public UnderlineStyle UnderlineStyle
        {
            get { return underlineStyle; }
            set
            {
                underlineStyle = value;
                ClearAllHighlights();
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region UnderlineColor
        /// <summary>
        /// Same clearing and optional recheck as UnderlineStyle; the default, FromRgb(255, 0, 0),
        /// is pure red.
        /// </summary>
        [Category("Appearance"), Description("The underline color to use with mis-spelt words."), RefreshProperties(RefreshProperties.Repaint)]
        public System.Windows.Media.Color UnderlineColor
        {
            get { return underlineColor; }
            set
            {
                underlineColor = value;
                ClearAllHighlights();
                if (RecheckTextOnPropertyChange)
                    ForceCheckAll();
            }
        }
        #endregion

        #region RemoveDuplicateWordText
        /// <summary>
        /// One of the four texts that GUILanguage retranslates while it still equals its translated
        /// default.
        /// </summary>
        [Category("Appearance"), Description("Remove duplicate word text.")]
        public string RemoveDuplicateWordText
        {
            get { return removeDuplicateWordText; }
            set
            {
                removeDuplicateWordText = value;
            }
        }
        #endregion

        #region CheckAsYouType
        /// <summary>
        /// Acts only on a change of state: assigning the current value does nothing, so the events
        /// fire once per transition. Turning on fires SpellCheckStarted even with no text boxes
        /// attached, then rechecks if allowed. Turning off fires SpellCheckFinished and clears
        /// underlines only when at least one agent exists.
        /// </summary>
        [Description("Whether to spell check words as the user types/modifies text. True turns spell checking on, false turns it off."), Category("Behavior")]
        public bool CheckAsYouType
        {
            get { return checkAsYouType; }
            set
            {
                if (value && !checkAsYouType)
                {
                    checkAsYouType = value;
                    FireSpellCheckStarted();
                    if (RecheckTextOnPropertyChange)
                        ForceCheckAll();
                }
                else if (!value && checkAsYouType)
                {
                    checkAsYouType = value;
                    // With no agents there is nothing to clear and no Finished event, even though
                    // the Started event would have fired when the flag was turned on.
                    if (agents.Count > 0)
                    {
                        FireSpellCheckFinished();
                        ClearAllHighlights();
                    }
                }
            }
        }
        #endregion

        #region Methods

        #region GetSuggestions
        /// <summary>
        /// Delegates to the agent recorded as current, and returns null, not an empty array, when
        /// there is none.
        /// </summary>
        public virtual object[] GetSuggestions()
        {
            if (CurrentAgent != null)
                return CurrentAgent.GetSuggestions();
            else
                return null;
        }
        #endregion

        #region ForceCheckAll
        /// <summary>
        /// UpdateAllTextBoxes decides which agents are rechecked. In the single-box case the agent
        /// is found from theCurrentTextComponent, and the null-conditional call turns an unmatched
        /// box into a no-op.
        /// </summary>
        public void ForceCheckAll()
        {
            if (UpdateAllTextBoxes)
            {
                foreach (RapidSpellAsYouTypeAgent agent in agents)
                    agent.ForceCheckAll();
            }
            else if (theCurrentTextComponent != null)
                FindTextComponentsAgent(theCurrentTextComponent)?.ForceCheckAll();
        }
        #endregion

        #region ClearAllHighlights
        /// <summary>
        /// Uses the same selection as ForceCheckAll. It is called by the underline setters,
        /// CheckAsYouType, ResetIgnoredWords and UseUserOptions.
        /// </summary>
        public void ClearAllHighlights()
        {
            RapidSpellAsYouTypeAgent theAgent;
            if (UpdateAllTextBoxes && agents != null)
            {
                foreach (RapidSpellAsYouTypeAgent agent in agents)
                    agent.ClearAllHighlights();
            }
            else if (theCurrentTextComponent != null)
            {
                theAgent = FindTextComponentsAgent(theCurrentTextComponent);
                if(theAgent != null)
                    theAgent.ClearAllHighlights();
            }
        }
        #endregion

        #region RefreshTextBoxes
        /// <summary>
        /// Calls Refresh on every attached adapter regardless of UpdateAllTextBoxes; it does not
        /// recheck.
        /// </summary>
        internal void RefreshTextBoxes()
        {
            foreach (RapidSpellAsYouTypeAgent agent in agents)
                agent.TextComponent.Refresh();
        }
        #endregion
        
        #region RepaintUnderlines
        /// <summary>
        /// Calls FullPaint(true) on whatever each text component's GetTBU returns, for every agent
        /// regardless of UpdateAllTextBoxes; no recheck happens.
        /// </summary>
        public void RepaintUnderlines()
        {
            foreach (RapidSpellAsYouTypeAgent agent in agents)
                agent.TextComponent.GetTBU().FullPaint(true);
        }
        #endregion

        #region ResetIgnoredWords
        /// <summary>
        /// The ignore list is emptied and the user dictionary reloaded before highlights are
        /// cleared and the text rechecked. The recheck therefore runs with the emptied ignore list,
        /// so words previously ignored can be flagged again.
        /// </summary>
        public virtual void ResetIgnoredWords()
        {
            this.RapidSpellChecker.IgnoreList.Clear();
            this.RapidSpellChecker.ReloadUserDictionary();
            ClearAllHighlights();
            ForceCheckAll();
        }
        #endregion
        
        /// <summary>
        /// Linear search using the stored component's Equals. A null argument or an unknown box
        /// returns null, and when several agents match, the first one added is returned.
        /// </summary>
        private RapidSpellAsYouTypeAgent FindTextComponentsAgent(IAYTTextBox tb)
        {
            if(tb == null)
                return null;
            foreach (RapidSpellAsYouTypeAgent agent in agents)
            {
                if (agent.TextComponent.Equals(tb))
                    return agent;
            }
            return null;
        }
                
        #region SetUserOptionDefaults
        /// <summary>
        /// Seeds Options with the component's current settings just before the first Load.
        /// FindSuggestions is read back from Options itself, so that value stays as it was.
        /// </summary>
        private void SetUserOptionDefaults()
        {
            this.Options.SetUserOptions(CheckAsYouType, IncludeUserDictionaryInSuggestions, IgnoreWordsWithDigits, IgnoreURLsAndEmailAddresses, IgnoreCapitalizedWords, AllowMixedCase, AllowAnyCase, this.Options.FindSuggestions, true);
        }
        #endregion

        #region UseUserOptions
        /// <summary>
        /// Copies seven option values onto the matching properties, so each setter also forwards
        /// its value to the checker. With rechecks suppressed, several setters that would each call
        /// ForceCheckAll cost a single pass at the end, or a highlight clear when CheckAsYouType
        /// ends up false. Does nothing when Options.Enabled is false.
        /// </summary>
        private void UseUserOptions()
        {
            if (this.Options.Enabled) {
                //to avoid the recheck in the property section of the asyoutype control
                bool tempRefCheckable = RecheckTextOnPropertyChange;
                RecheckTextOnPropertyChange = false;
                // Only the recheck is suppressed, so CheckAsYouType's setter can still raise
                // SpellCheckStarted or SpellCheckFinished here.
                CheckAsYouType = this.Options.CheckAsYouType;
                AllowAnyCase = this.Options.AllowAnyCase;
                AllowMixedCase = this.Options.AllowMixedCase;
                IgnoreCapitalizedWords = this.Options.IgnoreCapitalizedWords;
                IgnoreURLsAndEmailAddresses = this.Options.IgnoreURLsAndEmailAddresses;
                IgnoreWordsWithDigits = this.Options.IgnoreWordsWithDigits;
                IncludeUserDictionaryInSuggestions = this.Options.IncludeUserDictionaryInSuggestions;
                // The earlier value is restored rather than true, so a caller that had turned
                // rechecks off keeps them off.
                RecheckTextOnPropertyChange = tempRefCheckable;
                // This final recheck or clear runs regardless of RecheckTextOnPropertyChange.
                if (CheckAsYouType)
                    ForceCheckAll();
                else
                    ClearAllHighlights();
            }
        }
        #endregion

        /// <summary>
        /// Options are loaded at most once per component, on the first call made outside design
        /// mode with options enabled; they are then applied on every such call. Options are applied
        /// before the new agent exists, so the recheck they cause covers only boxes already
        /// attached. The component is then wrapped in a new agent, with no check for an existing
        /// agent of the same box.
        /// </summary>
        public virtual void AddTextComponent(IAYTTextBox textComponent)
        {
            if (this.Options.Enabled && !DesignMode)
            {
                // Defaults are written before the file name and location are set and Load runs, so
                // Options starts from the component's current settings.
                if (!haveLoadedUserOptions)
                {
                    SetUserOptionDefaults();
                    this.Options.UserOptionsFileName = OptionsFileName;
                    this.Options.StorageLocation = OptionsStorageLocation;
                    this.Options.Load();
                    haveLoadedUserOptions = true;
                }
                UseUserOptions();
            }
            // The agent is bound to this component and to the given text box before it joins the
            // list that ForceCheckAll and the other loops walk.
            RapidSpellAsYouTypeAgent newAgent = new RapidSpellAsYouTypeAgent(this);
            newAgent.TextComponent = textComponent; 
            agents.Add(newAgent);
            // Only the step from no agents to one raises the event; later additions do not.
            if (agents.Count == 1)
                FireSpellCheckStarted();
        }

        /// <summary>
        /// Wraps the WPF TextBox in an adapter carrying the current
        /// ShowCutCopyPasteMenuOnTextBoxBase value; the RichTextBox overload below does the same.
        /// </summary>
        public virtual void AddTextComponent(System.Windows.Controls.TextBox textComponent)
        {
            AddTextComponent(new WpfTextBoxAdapter(textComponent, ShowCutCopyPasteMenuOnTextBoxBase));
        }
        public virtual void AddTextComponent(System.Windows.Controls.RichTextBox textComponent)
        {
            AddTextComponent(new WpfRichTextBoxAdapter(textComponent, ShowCutCopyPasteMenuOnTextBoxBase));
        }

        /// <summary>
        /// The agent is taken out of the list, its underlines are cleared and it is then disposed.
        /// Removing the last agent raises SpellCheckFinished; an unknown or null box is ignored.
        /// </summary>
        public virtual void RemoveTextComponent(IAYTTextBox textComponent)
        {
            RapidSpellAsYouTypeAgent theAgent = FindTextComponentsAgent(textComponent);
            if (theAgent != null)
            {
                agents.Remove(theAgent);
                theAgent.ClearAllHighlights();
                theAgent.Dispose();
                if (agents.Count == 0)
                    FireSpellCheckFinished();
            }
        }
        /// <summary>
        /// The adapter built here serves only as a lookup key. Removal therefore depends on the
        /// stored adapter's Equals accepting this new wrapper of the same TextBox; the menu flag
        /// passed is false.
        /// </summary>
        public virtual void RemoveTextComponent(System.Windows.Controls.TextBox textComponent)
        {
            RemoveTextComponent(new WpfTextBoxAdapter(textComponent, false));
        }

        public virtual void RemoveTextComponent(System.Windows.Controls.RichTextBox textComponent)
        {
            RemoveTextComponent(new WpfRichTextBoxAdapter(textComponent, false));
        }

        /// <summary>
        /// Called from CheckAsYouType and from AddTextComponent when the first agent is added.
        /// </summary>
        private void FireSpellCheckStarted()
        {
            if (SpellCheckStarted != null)
                SpellCheckStarted(this, new Zallavio.RapidSpell.Wpf.Event.SpellCheckEventArgs());
        }

        /// <summary>
        /// Called from CheckAsYouType and from RemoveTextComponent when the last agent is removed.
        /// </summary>
        private void FireSpellCheckFinished()
        {
            if (SpellCheckFinished != null)
                SpellCheckFinished(this, new Zallavio.RapidSpell.Wpf.Event.SpellCheckEventArgs());
        }

        /// <summary>
        /// Read by GetSuggestions and CurrentTextBox. Nothing in this class assigns it except
        /// through this setter, so it starts null.
        /// </summary>
        internal RapidSpellAsYouTypeAgent CurrentAgent
        {
            get { return currentAgent; }
            set { currentAgent = value; }
        }

        /// <summary>
        /// Returns the WPF control behind the current agent. Adapters derived from WpfBaseAdapter
        /// are unwrapped to their WrappedTextBox, any other IAYTTextBox is returned as it is, and
        /// null means there is no current agent.
        /// </summary>
        public object CurrentTextBox
        {
            get
            {
                if (currentAgent == null)
                    return null;
                else
                {
                    IAYTTextBox textBox = currentAgent.TextComponent;
                    if (textBox is WpfBaseAdapter)
                        return (textBox as WpfBaseAdapter).WrappedTextBox;
                    else
                        return textBox;
                }
            }
        }

        #region TextComponent
        /// <summary>
        /// Backing field for CurrentAgent; null until set.
        /// </summary>
        private RapidSpellAsYouTypeAgent currentAgent = null;
        [Description("The IAYTTextBox text box to check as the user types/modifies text."), Browsable(false), Category("Behavior")]
        public IAYTTextBox TextComponent
        {
            // While a box is attached through the TextBox dependency property, this reports null
            // even though theCurrentTextComponent holds its adapter.
            get
            {
                return isCheckingTextBoxBase ? null : theCurrentTextComponent;
            }
            // Replacing the component detaches the previous one's agent, then attaches the new
            // one. In TextBox mode a null assignment is ignored, so only _SetupTextBoxBase, which
            // leaves that mode first, can detach that box.
            set
            {
                // Example: in TextBox mode with a null value the test is false || false, so
                // nothing happens. With the mode off, null removes the old agent and leaves
                // theCurrentTextComponent null.
                if (!isCheckingTextBoxBase || value != null)
                {
                    RemoveTextComponent(theCurrentTextComponent);
                    theCurrentTextComponent = value;
                    if (value != null)
                        AddTextComponent(theCurrentTextComponent);
                }
            }
        }
        #endregion

        #region TextBox
        /// <summary>
        /// Defaults to null. Every change of value, whether from code, XAML or a binding, goes
        /// through TextBoxProperty_Changed.
        /// </summary>
        [Description("The TextBox or RichTextBox text box to check as the user types/modifies text."), Category("Common")]
        public static readonly DependencyProperty TextBoxProperty = DependencyProperty.Register("TextBox",
                typeof(TextBoxBase), typeof(RapidSpellAsYouType), new PropertyMetadata(null, TextBoxProperty_Changed));

        /// <summary>
        /// Static callback required by the dependency property system; it routes the new value to
        /// the owning instance.
        /// </summary>
        private static void TextBoxProperty_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as RapidSpellAsYouType)._SetupTextBoxBase(e.NewValue as TextBoxBase);
        }

        /// <summary>
        /// CLR wrapper over TextBoxProperty; setting it attaches the box through _SetupTextBoxBase.
        /// </summary>
        [Description("The TextBox or RichTextBox text box to check as the user types/modifies text."), Category("Common")]
        public TextBoxBase TextBox
        {
            get { return (TextBoxBase)GetValue(TextBoxProperty); }
            set { SetValue(TextBoxProperty, value); }
        }
        TextBoxBase refTextBoxBase = null;
        /// <summary>
        /// The mode flag is cleared before TextComponent is assigned and set afterwards, so the
        /// setter detaches whatever was attached before. A RichTextBox is tested first, then
        /// TextBox. Any other TextBoxBase attaches nothing yet still turns TextBox mode on.
        /// </summary>
        internal void _SetupTextBoxBase(TextBoxBase value)
        {
            if (value != null)
            {
                isCheckingTextBoxBase = false;
                if (value is System.Windows.Controls.RichTextBox)
                    TextComponent = new WpfRichTextBoxAdapter(value as System.Windows.Controls.RichTextBox, ShowCutCopyPasteMenuOnTextBoxBase);
                else if (value is System.Windows.Controls.TextBox)
                    TextComponent = new WpfTextBoxAdapter(value as System.Windows.Controls.TextBox, ShowCutCopyPasteMenuOnTextBoxBase);
                isCheckingTextBoxBase = true;
            }
            else
            {
                // Null detaches only when TextBox mode was on, so a component attached directly
                // through TextComponent is left alone.
                if (isCheckingTextBoxBase)
                {
                    isCheckingTextBoxBase = false;
                    TextComponent = null;
                }
            }
            refTextBoxBase = value;
        }
        /// <summary>
        /// True while the attached box came from the TextBox dependency property; it hides
        /// TextComponent and blocks null assignments to it.
        /// </summary>
        bool isCheckingTextBoxBase = false;
        #endregion

        #endregion

        /// <summary>
        /// Setting Options to null unsubscribes from the options events. The checker handlers are
        /// then removed, each agent is disposed, and finally the checker itself. The agents stay in
        /// the list and no highlights are cleared here.
        /// </summary>
        private void OnDisposed(object s, EventArgs e)
        {
            this.Options = null;
            RemoveRapidSpellCheckerHandlers();
            foreach (RapidSpellAsYouTypeAgent agent in agents)
            {
                agent.Dispose();
            }
            // Goes through the property, which creates a checker first if none existed, so Dispose
            // always has an object to act on.
            this.RapidSpellChecker.Dispose();
        }

        /// <summary>
        /// Lets other code skip building WordsEntered arguments when nobody is listening;
        /// IsSpellContextMenuRequestHandlers below does the same for the menu event.
        /// </summary>
        internal bool IsWordsEnteredListeners()
        {
            return WordsEntered != null;
        }
        internal bool IsSpellContextMenuRequestHandlers()
        {
            return SpellContextMenuRequest != null;
        }

        #endregion

        /// <summary>
        /// Routes to the agent of the given box; an unknown box does nothing. Unlike OnWordIgnored,
        /// no recheck is requested here.
        /// </summary>
        public virtual void IgnoreOnce(BadWord badWord, IAYTTextBox textBox)
        {
            RapidSpellAsYouTypeAgent theAgent = FindTextComponentsAgent(textBox);
            if (theAgent != null)
                theAgent.IgnoreOnce(badWord);
        }

        /// <summary>
        /// Counterpart of IgnoreOnce, with the same lookup and the same silent no-op for an unknown
        /// box.
        /// </summary>
        public virtual void UnignoreWord(BadWord badWord, IAYTTextBox textBox)
        {
            RapidSpellAsYouTypeAgent theAgent = FindTextComponentsAgent(textBox);
            if (theAgent != null)
                theAgent.UnignoreWord(badWord);
        }

        #region Private Fields
        /// <summary>
        /// Offset added to a word's position in OnWordAdded. Nothing in this class assigns it, so
        /// it is 0 unless a derived class sets it.
        /// </summary>
        protected int checkFromPosition;

        private bool _CheckReadOnlyTextBoxes = false;
        
        /// <summary>
        /// Default storage for user options; copied into Options when one is assigned and before
        /// the first Load.
        /// </summary>
        private UserOptions.StorageType _StorageLocation = UserOptions.StorageType.IsolatedStorage;

        /// <summary>
        /// Default options file name; copied in the same places as the storage location.
        /// </summary>
        private string settingsFileName = "RapidSpell_UserSettings.xml";

        /// <summary>
        /// Created lazily by the RapidSpellChecker getter; other members reach it through that
        /// property, except the handler helpers and the getter and setter themselves.
        /// </summary>
        private RapidSpellChecker theSpellChecker = null;

        /// <summary>
        /// The box last set through TextComponent or the TextBox property; AddTextComponent alone
        /// does not change it.
        /// </summary>
        private IAYTTextBox theCurrentTextComponent = null;

        private bool checkCompoundWords = false;

        private bool suggestSplitWords = true;

        private bool showSuggestionsContextMenu = true;

        private bool ignoreXML = false;

        private bool ignoreCapitalizedWords = false;

        private int optimization = OPTIMIZE_FOR_SPEED; 

        /// <summary>
        /// Static fields are initialized before any instance field, so optimization above receives
        /// 1 even though this declaration comes later.
        /// </summary>
        private static int OPTIMIZE_FOR_SPEED = 1;
        private bool ignoreWordsWithDigits = true;
       
        private LanguageType guiLanguage = LanguageType.ENGLISH;

        private LanguageType languageParser = LanguageType.ENGLISH;

        private SuggestionsMethodType suggestionsMethod = SuggestionsMethodType.HashingSuggestions;

        private string dictFilePath = null;

        private bool separateHyphenWords = false;

        private bool lookIntoHyphenatedText = true;

        private bool includeUserDictionaryInSuggestions = false;

        private bool checkAsYouType = true;

        /// <summary>
        /// 500 by default; applied to the checker through ConsiderationRange and when the checker
        /// is first created.
        /// </summary>
        private int considerationRange = 50 * 10;

        private bool showSuggestionsWhenTextIsSelected = false;

        private UnderlineStyle underlineStyle = Zallavio.RapidSpell.Wpf.UnderlineStyle.Wavy;

        private System.Windows.Media.Color underlineColor = System.Windows.Media.Color.FromRgb(255, 0, 0);

        private bool showAddMenuOption = true;

        private bool showCutCopyPasteMenuStripOnTextBoxBase = true;

        #region Texts
        /// <summary>
        /// Untranslated defaults that GUILanguage passes to CultureText.Get when deciding whether a
        /// menu text has been changed by the caller.
        /// </summary>
        private string defaultIgnoreAllMenuText = "Ignore All";
        private string defaultAddMenuText = "Add";
        private string defaultIgnoreMenuText = "Ignore";

        /// <summary>
        /// Current menu texts, starting out equal to the defaults above.
        /// </summary>
        private string ignoreAllButtonText = "Ignore All";
        private string ignoreButtonText = "Ignore";
        private string addButtonText = "Add";
        private string removeDuplicateWordText = "Remove duplicate word";
        private string defaultRemoveDuplicateWordText = "Remove duplicate word";

        /// <summary>
        /// Set once the first AddTextComponent call has loaded options, so later calls only reapply
        /// them.
        /// </summary>
        private bool haveLoadedUserOptions = false;
        #endregion

        private bool checkAll = true;

        #region agents
        /// <summary>
        /// Holds RapidSpellAsYouTypeAgent objects. The constructors replace this null with an empty
        /// list, and the foreach loops cast each element to that type.
        /// </summary>
        private ArrayList agents = null;
        #endregion

        #region lockScanText
        /// <summary>
        /// Static, so a single value is shared by every RapidSpellAsYouType instance.
        /// </summary>
        internal static bool lockScanText = false;
        #endregion

        #region wordIt
        /// <summary>
        /// Each component gets its own boundary object, whose parsing mode LanguageParser sets.
        /// </summary>
        private Zallavio.RapidSpell.Wpf.FrameWorkSpecific.AdvancedTextBoundary wordIt = new Zallavio.RapidSpell.Wpf.FrameWorkSpecific.AdvancedTextBoundary();
        #endregion

        #region _CheckDisabledTextBoxes
        private bool _CheckDisabledTextBoxes = false;
        #endregion

        #region warnDuplicates
        /// <summary>
        /// Defaults to true; changed through WarnDuplicates, which may start a recheck.
        /// </summary>
        private bool warnDuplicates = true;
        #endregion

        /// <summary>
        /// Null until UserDictionaryFile is set; the checker learns of the path only through that
        /// setter.
        /// </summary>
        string userDictionaryFile;
        #endregion
    }
}
