using System.Windows;
using Zallavio.RapidSpell.Wpf;

namespace SpellChecker {
	/// <summary>
	/// Implemented by any Window that wishes to provide form level services to its descendants.
	/// </summary>
	public interface IFormServiceHost {
		RapidSpellAsYouType RapidSpellAsYouType { get; }
		RapidSpellDialog RapidSpellDialog { get; }
		/// <summary>
		/// Static helpers reach the window's controller through this property.
		/// </summary>
		FormServiceController ServiceController { get; }
	}
}
