using System.Windows;

namespace SpellChecker {
	/// <summary>
	/// Implemented on any UI Element that wishes the Form Service Contoller to locate the element and
	/// treat it as a possible UI Element to provide a form level service.
	/// </summary>
	public interface IFormServiceConsumer {
		/// <summary>
		/// Tested with HasFlag; SpellCheck consumers must be TextBoxes.
		/// </summary>
		FormLevelServiceType ServiceTypes { get; }
	}
}
