using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Zallavio.RapidSpell
{
    /// <summary>
    /// A main dictionary: gzip-compressed UTF-8 text, one word a line. The library embeds an
    /// English one under the resource name "wordlist".
    /// </summary>
    public class WordList
    {
        internal const string BuiltInName = "wordlist";

        private readonly HashSet<string> words = new HashSet<string>(StringComparer.Ordinal);
        private readonly HashSet<string> lowerCaseWords = new HashSet<string>(StringComparer.Ordinal);
        private Dictionary<string, List<string>> wordsByPhoneticKey;

        internal WordList(Stream compressed)
        {
            using (StreamReader reader = new StreamReader(new GZipStream(compressed, CompressionMode.Decompress), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0)
                        continue;
                    words.Add(line);
                    lowerCaseWords.Add(line.ToLowerInvariant());
                }
            }
        }

        /// <summary>
        /// The decompressed bytes of the word list embedded in the library under name.
        /// </summary>
        public static byte[] ReadAll(string name)
        {
            using (Stream compressed = OpenResource(name))
            using (GZipStream unzipped = new GZipStream(compressed, CompressionMode.Decompress))
            using (MemoryStream bytes = new MemoryStream())
            {
                unzipped.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        internal static Stream OpenResource(string name)
        {
            Stream stream = typeof(WordList).Assembly.GetManifestResourceStream(name);
            if (stream == null)
                throw new FileNotFoundException("No word list named " + name + " is embedded in the library.");
            return stream;
        }

        internal IEnumerable<string> Words
        {
            get { return words; }
        }

        internal bool Contains(string word)
        {
            return words.Contains(word);
        }

        /// <summary>
        /// Whether any word of the list equals word when case is ignored.
        /// </summary>
        internal bool ContainsIgnoringCase(string word)
        {
            return lowerCaseWords.Contains(word.ToLowerInvariant());
        }

        /// <summary>
        /// The words whose phonetic key is key; the index is built on first use.
        /// </summary>
        internal List<string> SoundingLike(string key)
        {
            lock (words)
            {
                if (wordsByPhoneticKey == null)
                {
                    wordsByPhoneticKey = new Dictionary<string, List<string>>(StringComparer.Ordinal);
                    foreach (string word in words)
                    {
                        string wordKey = RapidSpellChecker.PhoneticKey(word);
                        List<string> list;
                        if (!wordsByPhoneticKey.TryGetValue(wordKey, out list))
                            wordsByPhoneticKey[wordKey] = list = new List<string>();
                        list.Add(word);
                    }
                }
            }
            List<string> found;
            return wordsByPhoneticKey.TryGetValue(key, out found) ? found : new List<string>();
        }
    }
}
