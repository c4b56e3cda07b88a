/*
 * Tests the program's custom user dictionary, which finds its word files through a list of file
 * names under a per-user registry key and reads them from a folder under the application-data
 * directory. Each test points the application-data variables at a fresh temporary folder and
 * clears the registry key, and Dispose removes both again. Files are written as UTF-16, the
 * encoding the dictionary keeps when it rewrites them.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using Microsoft.Win32;
using Xunit;
using Zallavio.RapidSpell;

namespace SpellChecker.Tests
{
    public class ProgramTests : IDisposable
    {
        private const string CustomDictionariesKey = @"Software\Microsoft\Shared Tools\Proofing Tools\1.0\Custom Dictionaries";
        private readonly string appData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Both spellings of the variable are set so the lookup gets the temporary folder whichever
        /// name it reads.
        /// </summary>
        public ProgramTests()
        {
            Directory.CreateDirectory(appData);
            Environment.SetEnvironmentVariable("appdata", appData);
            Environment.SetEnvironmentVariable("APPDATA", appData);
            Registry.CurrentUser.DeleteSubKeyTree(CustomDictionariesKey, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(CustomDictionariesKey, false);
            Directory.Delete(appData, true);
        }

        private string WriteCustomDic(string name, params string[] words)
        {
            string folder = Path.Combine(appData, "Microsoft", "UProof");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            // Encoding.Unicode writes UTF-16 with a byte-order mark, which GetFileEncoding later
            // reports.
            File.WriteAllLines(path, words, Encoding.Unicode);
            return path;
        }

        [Fact]
        public void CustomDictionaryNamedInTheRegistryIsReadAndAddedTo()
        {
            string path = WriteCustomDic("Mine.dic", "Zallavio", "Syteza");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CustomDictionariesKey))
                key.SetValue("1", "Mine.dic");

            CustomUserDictionary dictionary = new CustomUserDictionary("test");
            Assert.True(dictionary.IsValid());
            ArrayList words = new ArrayList();
            Assert.Equal(2, dictionary.ReadAll(words));
            Assert.Equal(new object[] { "Zallavio", "Syteza" }, words.ToArray());

            Assert.True(dictionary.AddWord("Quuxly"));
            // AddWord appends to the named file in UTF-16 and keeps the existing words in order.
            Assert.Equal(new[] { "Zallavio", "Syteza", "Quuxly" }, File.ReadAllLines(path, Encoding.Unicode));
        }

        [Fact]
        public void WithoutKeyOrFileTheDictionaryIsInvalidAndWritesNothing()
        {
            CustomUserDictionary dictionary = new CustomUserDictionary("test");
            Assert.False(dictionary.IsValid());
            Assert.False(dictionary.AddWord("Quuxly"));
            // With no registry entry and no file, AddWord fails and creates no default file.
            Assert.False(File.Exists(Path.Combine(appData, "Microsoft", "UProof", "Custom.dic")));
        }

        [Fact]
        public void RemovedAndEditedWordsLeaveTheDefaultFileAndAreFlaggedAgain()
        {
            string path = WriteCustomDic("Custom.dic", "Zallavio", "Syteza", "Quuxly");
            string other = WriteCustomDic("Other.dic", "Frobnic");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CustomDictionariesKey))
            {
                key.SetValue("1", "Custom.dic");
                key.SetValue("2", "Other.dic");
            }
            CustomUserDictionary dictionary = ZallavioConfigurator.CreateUserDictionary();
            RapidSpellChecker checker = new RapidSpellChecker();
            ZallavioConfigurator.ConfigureCheckerEngine(checker, dictionary);

            // The dialog's Undo of Add.
            Assert.True(dictionary.RemoveWord("Zallavio"));
            ArrayList words = new ArrayList();
            dictionary.ReadAll(words);
            words.Sort();
            // ReadAll merges both listed files. The list is sorted because only its contents are
            // checked, not the order across files.
            Assert.Equal(new object[] { "Frobnic", "Quuxly", "Syteza" }, words.ToArray());
            // RemoveWord rewrites the first file without the word, and the engine flags the word
            // again.
            Assert.Equal(new[] { "Syteza", "Quuxly" }, File.ReadAllLines(path, Encoding.Unicode));
            checker.Check("Zallavio works.");
            Assert.Equal("Zallavio", checker.NextBadWord().Word);

            // The editor's OK, after deleting two words and adding one.
            words.Remove("Syteza");
            words.Remove("Frobnic");
            words.Add("Blorf");
            Assert.True(dictionary.SaveList(words));
            ArrayList saved = new ArrayList();
            dictionary.ReadAll(saved);
            // SaveList writes the whole list to the first file. "Frobnic" is not read back, yet
            // the other file still holds it.
            Assert.Equal(new object[] { "Quuxly", "Blorf" }, saved.ToArray());
            Assert.Equal(new[] { "Quuxly", "Blorf" }, File.ReadAllLines(path, Encoding.Unicode));
            Assert.Equal(Encoding.Unicode, CustomUserDictionary.GetFileEncoding(path));
            Assert.Equal(new[] { "Frobnic" }, File.ReadAllLines(other, Encoding.Unicode));
            checker.Check("Syteza works.");
            Assert.Equal("Syteza", checker.NextBadWord().Word);
        }

        [Fact]
        public void StartPageIsWhereAppXamlsStartupUriLooks()
        {
            // App.xaml's StartupUri "MainWindow.xaml" is resolved from the assembly root.
            Assembly program = typeof(CustomUserDictionary).Assembly;
            // The compiled WPF resources of the program assembly must hold the main window's
            // markup at their root.
            using (Stream stream = program.GetManifestResourceStream("SpellChecker.g.resources"))
            using (ResourceReader reader = new ResourceReader(stream))
            {
                ArrayList names = new ArrayList();
                foreach (DictionaryEntry entry in reader)
                    names.Add(entry.Key);
                Assert.Contains("mainwindow.baml", names.ToArray());
            }
        }

        [Fact]
        public void ConfiguredEngineAcceptsAWordOnlyInTheUserDictionary()
        {
            WriteCustomDic("Custom.dic", "Zallavio");
            CustomUserDictionary dictionary = ZallavioConfigurator.CreateUserDictionary();
            RapidSpellChecker checker = new RapidSpellChecker();
            // Before configuration the engine does not know the word.
            checker.Check("Zallavio works.");
            Assert.Equal("Zallavio", checker.NextBadWord().Word);

            ZallavioConfigurator.ConfigureCheckerEngine(checker, dictionary);
            // Configuration hands the engine this same dictionary instance. Here it reads the
            // default file, though no registry entry names it.
            Assert.Same(dictionary, checker.userDictionary);
            checker.Check("Zallavio works.");
            Assert.Null(checker.NextBadWord());
        }
    }
}
