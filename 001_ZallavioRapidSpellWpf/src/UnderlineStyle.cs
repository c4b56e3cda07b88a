/*
 * Lists the line styles, single, dashed, wavy and bar variants, for underlining.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public enum UnderlineStyle
    {
        Single,
        Dashed,
        Double,

        Wavy,
        ThinWavy,
        Wavy2,
        Wavy3,

        Bar,
        ThinBar,
    }
}
