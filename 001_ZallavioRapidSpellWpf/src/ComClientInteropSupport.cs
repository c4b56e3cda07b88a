/*
 * Write-only Key property stores its value in a static field shared by every instance.
 */
namespace Zallavio.RapidSpell.Wpf
{
    public class ComClientInteropSupport
    {
        internal static string _key = null;

        public string Key
        {
            set
            {
                _key = value;
            }
        }
    }
}
