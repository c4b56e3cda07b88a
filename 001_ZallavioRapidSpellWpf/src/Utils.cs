using System.Collections.Generic;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// The library's own named texts.
    /// </summary>
    internal static class Utils
    {
        private static readonly Dictionary<string, string> ResStrings = new Dictionary<string, string>
        {
            { "NoSuggestions", "No Suggestions." },
        };

        /// <summary>
        /// The text named name, or name itself when there is none.
        /// </summary>
        internal static string getDotNetResString(string name)
        {
            string text;
            return ResStrings.TryGetValue(name, out text) ? text : name;
        }
    }
}
