using System.Windows;
using System.Windows.Threading;
namespace SpellChecker
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App 
    {
    }
}
