using System.IO;
using Xunit;
using Zallavio.RapidSpell.Wpf;
using Zallavio.RapidSpell.Wpf.Options;

namespace SpellChecker.Tests
{
    public class OptionsAndTextsTests
    {
        [Fact]
        public void ApplyLanguageTranslatesDefaultTextsAndKeepsTheUsersOwn()
        {
            DialogTexts texts = new DialogTexts();
            texts.AddButtonText = "Put in my list";
            texts.ApplyLanguage(LanguageType.GERMAN, LanguageType.ENGLISH);
            Assert.Equal("Ä&ndern", texts.ChangeButtonText);
            Assert.Equal("Nicht im Wörterbuch:", texts.NotInDictionaryLabelText);
            Assert.Equal("Put in my list", texts.AddButtonText);

            texts.ApplyLanguage(LanguageType.ENGLISH, LanguageType.GERMAN);
            Assert.Equal("&Change", texts.ChangeButtonText);
            Assert.Equal("Not In Dictionary:", texts.NotInDictionaryLabelText);
            Assert.Equal("Put in my list", texts.AddButtonText);
        }

        [Fact]
        public void SavedOptionsLoadIntoANewInstanceAndAMissingFileKeepsTheCurrentOnes()
        {
            // A random name in the temp folder, so the options file does not exist until something
            // writes it.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                UserOptions options = new UserOptions();
                options.StorageLocation = UserOptions.StorageType.FileSystem;
                options.UserOptionsFileName = path;
                options.SetUserOptions(true, false, true, false, true, false, true, false, false);
                // Loading from a missing file keeps the values just set instead of resetting them.
                options.Load();
                Assert.True(options.IgnoreCapitalizedWords);
                Assert.True(options.AllowAnyCase);

                // A first Save needs no file made by an earlier Load.
                File.Delete(path);
                options.SetUserOptions(false, true, false, true, false, true, false, true, false);
                // Save writes every value just set, and a fresh instance that loads the file reads
                // them back.
                options.Save();

                UserOptions loaded = new UserOptions();
                loaded.StorageLocation = UserOptions.StorageType.FileSystem;
                loaded.UserOptionsFileName = path;
                loaded.Load();
                Assert.False(loaded.CheckAsYouType);
                Assert.True(loaded.IncludeUserDictionaryInSuggestions);
                Assert.True(loaded.IgnoreURLsAndEmailAddresses);
                Assert.True(loaded.AllowMixedCase);
                Assert.False(loaded.AllowAnyCase);
                Assert.True(loaded.FindSuggestions);
                // Right after Load the values match what was loaded, so nothing counts as changed.
                Assert.False(loaded.OptionsHaveChanged());

                // With Enabled off, neither Save nor Delete touches the stored options.
                string stored = File.ReadAllText(path);
                // The file's text is captured first so the test can prove that this disabled Save
                // and Delete leave it byte for byte the same.
                loaded.Enabled = false;
                loaded.SetUserOptions(true, false, true, false, true, false, true, false, false);
                loaded.Save();
                loaded.Delete();
                Assert.Equal(stored, File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
