namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Seven members with implicit ordinals 0 to 6 in declaration order. ENGLISH is 0 and the
    /// default for an unset field; reordering changes stored numbers.
    /// </summary>
    public enum LanguageType
    {
        /// <summary>
        /// English language
        /// </summary>
        ENGLISH,
        /// <summary>
        /// Dutch language
        /// </summary>
        DUTCH,
        /// <summary>
        /// French language
        /// </summary>
        FRENCH,
        /// <summary>
        /// German language
        /// </summary>
        GERMAN,
        /// <summary>
        /// Italian language
        /// </summary>
        ITALIAN,
        /// <summary>
        /// Portuguese language
        /// </summary>
        PORTUGUESE,
        /// <summary>
        /// Spanish language
        /// </summary>
        SPANISH
    }
}
