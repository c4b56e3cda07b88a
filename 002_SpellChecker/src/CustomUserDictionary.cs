using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Diagnostics;
using Zallavio.RapidSpell;
using Zallavio.RapidSpell.Wpf;
using Microsoft.Win32;

namespace SpellChecker
{
    /// <summary>
    /// Zallavio Custom User Dictionary add-on.
    /// This dictionary provider tries to be compatible with Microsoft Word Custom Dictionaries.
    /// 
    /// The "default" dictionary is tried first, or the first occurrence of a dictionary in 
    /// the locations pointed in the 1.0 registry key: 
    /// HKEY_CURRENT_USER\Software\Microsoft\Shared Tools\Proofing Tools\1.0\Custom Dictionaries
    /// </summary>
    public class CustomUserDictionary : UserDictionary
    {
        #region Attributes/Properties
        private readonly string defaultCustomDicPath = String.Empty;
        private readonly ArrayList wordList;
        bool? isValid;
        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// Constructor, word limit is 100.000
        /// </summary>
        /// <param name="dictionaryId"></param>
        public CustomUserDictionary(string dictionaryId) : this(dictionaryId, 100000)
        {
            Location = StorageLocation.FILE;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dictionaryId">The identification of this dictionary in the dictinary manager.</param>
        /// <param name="maxNumWords">Maximum number of words the dictionary will contain.</param>
        public CustomUserDictionary(string dictionaryId, int maxNumWords)
        {
            wordList = new ArrayList(1);
            // The dictionary stays invalid until at least one existing file has been read, so a
            // user with no custom dictionary gets none.
            isValid = false;
            // Values whose names parse as integers are read as dictionary entries; any other value
            // names are skipped.
            RegistryKey customDictionariesKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Shared Tools\Proofing Tools\1.0\Custom Dictionaries");
            if (customDictionariesKey == null)
            {
                // Without the registry key, only Custom.dic in the default proofing folders is
                // used.
                string path = GetDefaultLocationCustomDic("Custom.dic");
                if (File.Exists(path))
                {
                    defaultCustomDicPath = path;
                    AddWordsFromFile(path);
                }
            }
            else
            {
                string[] mruItems = customDictionariesKey.GetValueNames();
                foreach (string mruItemKey in mruItems)
                {
                    int id;
                    if (Int32.TryParse(mruItemKey, out id))
                    {
                        string path = String.Empty;

                        object value = customDictionariesKey.GetValue(mruItemKey);
                            
                        if (value is string)
                        {
                            path = (string)value;
                            // A value with no backslash is treated as a bare file name and
                            // resolved under the per-user proofing folders.
                            if (path.IndexOf("\\") < 0)
                                path = GetDefaultLocationCustomDic(path);
                        }
                        
                        // Only entry "1" can become the file that new words are appended to, and
                        // only if it exists; every other entry is just read.
                        if (id == 1)
                        {
                            if (File.Exists(path))
                                defaultCustomDicPath = path;
                        }

                        // Words from every listed file go into one list, so the same word can
                        // appear more than once.
                        AddWordsFromFile(path);
                    }
                }
                customDictionariesKey.Close();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines that the dictionary is valid.
        /// </summary>
        /// <returns>Validity of this dictionary. If false, this dictionary is not used.</returns>
        public override bool IsValid()
        {
            return isValid == true;
        }

        /// <summary>
        /// Add a word to the dictionary. 
        /// This word will be appended to the end of the default custom dictionary file.
        /// </summary>
        /// <param name="word">Word to be added.</param>
        /// <returns></returns>
        public override bool AddWord(string word)
        {
            // Words already known are not appended again; the check is case-sensitive.
            if (wordList.Contains(word))
            {
                return true;
            }

            // The word is kept in memory even when the file is missing or the write fails, so it
            // counts for this session only.
            wordList.Add(word);
            if (File.Exists(defaultCustomDicPath))
            {
                Encoding encoding = GetFileEncoding(defaultCustomDicPath);

                try
                {
                    using (StreamWriter sw = new StreamWriter(defaultCustomDicPath, true, encoding))
                    {
                        sw.WriteLine(word);
                    }
                }
                catch (IOException)
                {
                }
            }
            else
                return false;
            // A failed write still returns true; false means only that there was no default file.
            return true;
        }

        /// <summary>
        /// Remove a word from the dictionary.
        /// The word is also taken out of the default custom dictionary file.
        /// </summary>
        /// <param name="word">Word to be removed.</param>
        /// <returns>False when there is no default custom dictionary file.</returns>
        public override bool RemoveWord(string word)
        {
            while (wordList.Contains(word))
            {
                wordList.Remove(word);
            }
            return WriteDefaultFile(new ArrayList(new string[] { word }), new ArrayList());
        }

        /// <summary>
        /// Make the given list the words of the dictionary, as the dictionary editor does.
        /// The default custom dictionary file loses the words left out and gains the new ones;
        /// words read from the other files stay in those files.
        /// </summary>
        /// <param name="words">The new words of the dictionary.</param>
        /// <returns>False when there is no default custom dictionary file.</returns>
        public override bool SaveList(ArrayList words)
        {
            ArrayList removedWords = new ArrayList();
            foreach (string word in wordList)
            {
                if (!words.Contains(word))
                    removedWords.Add(word);
            }
            ArrayList newWords = new ArrayList();
            foreach (string word in words)
            {
                if (!wordList.Contains(word))
                    newWords.Add(word);
            }
            wordList.Clear();
            wordList.AddRange(words);
            return WriteDefaultFile(removedWords, newWords);
        }

        /// <summary>
        /// Gets all words of the dictionary.
        /// </summary>
        /// <param name="words">List to be filled with the words.</param>
        /// <returns>Number of words read from the dictionary.</returns>
        public override int ReadAll(ArrayList words)
        {
            // The caller's list is replaced, not extended.
            words.Clear();
            words.AddRange(wordList);
            return words.Count;
        }

        ///  <summary>
        /// Try to well known default custom dict location..
        /// It will be:
        ///  %appdata%/Microsoft/UProof/customDicName, this is the default one or
        ///  %appdata%/Microsoft/Proof/customDicName any other being created in result of some problem (i.e. no write permitions)
        ///  </summary>
        ///  <param name="customDicName">Custom dictionary name to look for</param>
        private static string GetDefaultLocationCustomDic(string customDicName)
        {
            // Returns the Proof path even when that file does not exist either; callers check
            // File.Exists.
            string appData = Environment.ExpandEnvironmentVariables(@"%appdata%");

            string defCustomDic = Path.Combine(appData, "Microsoft", "UProof", customDicName);
            if (!File.Exists(defCustomDic))
                defCustomDic = Path.Combine(appData, "Microsoft", "Proof", customDicName);

            return defCustomDic;
        }


        /// <summary>
        /// Add words to the list
        /// </summary>
        /// <param name="path"></param>
        private void AddWordsFromFile(string path)
        {
            if (File.Exists(path))
            {
                isValid = true;

                Encoding encoding = GetFileEncoding(path);
                try
                {
                    // A read failure keeps the words read so far and leaves the dictionary marked
                    // valid.
                    using (StreamReader sr = new StreamReader(path, encoding))
                    {
                        string s;
                        while ((s = sr.ReadLine()) != null)
                        {
                            wordList.Add(s);
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Rewrite the default custom dictionary file in its own encoding, without the removed
        /// words and with the new ones at the end.
        /// </summary>
        /// <returns>False when there is no default custom dictionary file.</returns>
        private bool WriteDefaultFile(ArrayList removedWords, ArrayList newWords)
        {
            if (!File.Exists(defaultCustomDicPath))
                return false;
            Encoding encoding = GetFileEncoding(defaultCustomDicPath);
            try
            {
                ArrayList lines = new ArrayList();
                foreach (string line in File.ReadAllLines(defaultCustomDicPath, encoding))
                {
                    if (!removedWords.Contains(line))
                        lines.Add(line);
                }
                lines.AddRange(newWords);
                File.WriteAllLines(defaultCustomDicPath, (string[])lines.ToArray(typeof(string)), encoding);
            }
            catch (IOException)
            {
            }
            // As in AddWord, a failed write still returns true.
            return true;
        }

        /// <summary>
        /// Get encoding of dictionary file.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Encoding GetFileEncoding(string filename)
        {
            // Use a fixed list of encodings brought from MS Word custom dictionary
            // UTF-16BE(y), UTF-16LE(y), UTF-8(y), ANSI(n), CP1252(n), ISO-8859-1, etc.
            Encoding encoding = null;
            FileInfo fi = new FileInfo(filename);
            FileStream fileStream = null;
            try
            {
                fileStream = fi.OpenRead();
                // Order matters: the UTF-16 marks are two bytes and are tested before the
                // three-byte UTF-8 mark.
                Encoding[] encodings = new Encoding[] { Encoding.BigEndianUnicode, Encoding.Unicode, Encoding.UTF8 };
                for (int i = 0; encoding == null && i < encodings.Length; i++)
                {
                    fileStream.Position = 0;
                    byte[] preamble = encodings[i].GetPreamble();
                    bool matching = true;
                    for (int j = 0; matching && j < preamble.Length; j++)
                    {
                        // ReadByte returns -1 at end of file, which never equals a preamble byte,
                        // so short files fail the match.
                        matching = preamble[j] == fileStream.ReadByte();
                    }

                    if (matching)
                    {
                        encoding = encodings[i];
                    }
                }
            }
            catch (Exception)
            {
                Trace.WriteLine("An exception occured while determining encoding of file.");
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            if (encoding == null)
            {
                // A file without a byte order mark is read with the system ANSI code page.
                encoding = Encoding.Default;
            }
            return encoding;
        }

        #endregion
    }
}
