/*
 * Lists the two methods available for producing spelling suggestions.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public enum SuggestionsMethodType
    {
        PhoneticSuggestions,
        HashingSuggestions
    }
}
