namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// The text component the spelling dialog checks; it asks nothing beyond
    /// ISpellCheckableTextComponent.
    /// </summary>
    public interface ISpellCheckableTextComponent2 : ISpellCheckableTextComponent
    {
    }
}
