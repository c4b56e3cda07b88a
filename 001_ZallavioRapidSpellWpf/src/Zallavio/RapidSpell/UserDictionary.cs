using System.Collections;
using System.IO;
using System.Text;

namespace Zallavio.RapidSpell
{
    /// <summary>
    /// The user's own words: a plain UTF-8 text file, one word a line. Without a file the words
    /// are kept for this session only.
    /// </summary>
    public class UserDictionary
    {
        public enum StorageLocation
        {
            FILE
        }

        private readonly string filePath;
        private readonly ArrayList words = new ArrayList();

        /// <summary>
        /// A dictionary with no file, for subclasses that keep their words elsewhere.
        /// </summary>
        public UserDictionary()
        {
        }

        /// <summary>
        /// A dictionary kept in filePath; the file is read now if it exists and written on change.
        /// </summary>
        public UserDictionary(string filePath)
        {
            this.filePath = filePath;
            Location = StorageLocation.FILE;
            if (File.Exists(filePath))
            {
                foreach (string line in File.ReadAllLines(filePath, Encoding.UTF8))
                {
                    if (line.Trim().Length > 0)
                        words.Add(line.Trim());
                }
            }
        }

        public StorageLocation Location { get; set; }

        /// <summary>
        /// Whether the dictionary can be used; the checker leaves out one that is not.
        /// </summary>
        public virtual bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Adds the word and writes the file. False when the word could not be written.
        /// </summary>
        public virtual bool AddWord(string word)
        {
            if (!words.Contains(word))
                words.Add(word);
            return Save();
        }

        /// <summary>
        /// Removes the word and writes the file. False when the word was not there.
        /// </summary>
        public virtual bool RemoveWord(string word)
        {
            if (!words.Contains(word))
                return false;
            words.Remove(word);
            return Save();
        }

        /// <summary>
        /// Replaces the contents of list with the dictionary's words and returns their number.
        /// </summary>
        public virtual int ReadAll(ArrayList list)
        {
            list.Clear();
            list.AddRange(words);
            return list.Count;
        }

        /// <summary>
        /// Replaces the dictionary's words with those in list and writes the file.
        /// </summary>
        public virtual bool SaveList(ArrayList list)
        {
            words.Clear();
            foreach (string word in list)
            {
                if (!words.Contains(word))
                    words.Add(word);
            }
            return Save();
        }

        private bool Save()
        {
            if (filePath == null)
                return false;
            try
            {
                File.WriteAllLines(filePath, (string[])words.ToArray(typeof(string)), new UTF8Encoding(false));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
