using System;
using System.IO;
using Zallavio.RapidSpell;
using Zallavio.RapidSpell.Wpf;


namespace SpellChecker
{
    public  class ZallavioConfigurator
    {
        /// <summary>
        /// LanguageCode is a const, so it already holds "EN" here; for example the name becomes
        /// RapidSpellDictEN.dict.
        /// </summary>
        private static readonly string SpellingDictionaryName = String.Format("RapidSpellDict{0}.dict", LanguageCode);
        /// <summary>
        /// Computed once at type load; a dictionary file added later is not seen until restart.
        /// </summary>
        private static readonly string FullDictPath = GetFullPath(SpellingDictionaryName);
        private const string LanguageCode = "EN";
        private const string ZallavioFolder = @"C:\FakeFolder";
        /// <summary>
        /// Create a user dictionary for RapidSpell
        /// In a real application, the name should be more unique, e.g. include the application name
        /// and something that defines the usage like client or central, i.e. this will always be running
        /// on the same machine as a central service or a "client" instance. Both will share the dictionary. 
        /// </summary>
        /// <returns></returns>
        public static CustomUserDictionary CreateUserDictionary()
        {
            // Each call reads the dictionary files again and builds a new instance.
            return new CustomUserDictionary("SytezaCustomDictionary");
        }

        ///<summary>
        /// Makes it easy to configure RapidSpell in all cases
        /// </summary>
        public static void ConfigureRapidSpellAsYouType(RapidSpellAsYouType sayt, CustomUserDictionary customDictionary)
        {
            sayt.OptionsEnabled = false;
            sayt.ShowSuggestionsContextMenu = false;
            // May be null when the dictionary file is not found.
            sayt.DictFilePath = FullDictPath;
            sayt.GUILanguage = LanguageType.ENGLISH;
            sayt.LanguageParser = LanguageType.ENGLISH;
            sayt.AddMenuText = "Add to Dictionary";
            sayt.IgnoreAllMenuText = "Ignore All";
            sayt.RemoveDuplicateWordText = "Remove duplicate word";
            // A new checker is assigned before it is configured so the settings go to the engine
            // actually used.
            sayt.RapidSpellChecker = new RapidSpellChecker();
            ConfigureCheckerEngine(sayt.RapidSpellChecker, customDictionary);
        }

        public static void ConfigureRapidSpellDialog(RapidSpellDialog sd, CustomUserDictionary customDictionary)
        {
            sd.OptionsEnabled = false;
            ConfigureCheckerEngine(sd.CheckerEngine, customDictionary);
            sd.DictFilePath = FullDictPath;
            sd.GUILanguage = LanguageType.ENGLISH;
        }

        public static void ConfigureCheckerEngine(ICheckerEngine engine, CustomUserDictionary customDictionary)
        {
            engine.SetUserDictionary(customDictionary);
            engine.DictFilePath = FullDictPath;
            engine.LanguageParser = LanguageType.ENGLISH;
        }

        /// <summary>
        /// Find the full dictionary path candidate to be used in this application.
        /// Search for the dictionary file in the configured dictionary folder.
        /// </summary>
        /// <param name="dictName">File name of the dictionary to search for.</param>
        /// <returns>Dictionary path candidate, null if none exists.</returns>
        private static string GetFullPath(string dictName)
        {
            // Search for dictionary
            string fullDictPath = null;
            if (!String.IsNullOrEmpty(ZallavioFolder))
            {
                fullDictPath = Path.Combine(ZallavioFolder, dictName);
            }

            // Null is returned instead of a path to a file that does not exist.
            if (String.IsNullOrWhiteSpace(fullDictPath) || !File.Exists(fullDictPath))
                fullDictPath = null;

            return fullDictPath;
        }
    }

}
