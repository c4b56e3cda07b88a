using System.Windows;

namespace SpellChecker {
	// Registration events are used by a control to register itself with a service provider above
	// it in the logical tree.
	public class ElementRegistrationEventArgs : RoutedEventArgs
	{
		/// <summary>
		/// Presetting the routed event lets callers pass these args straight to RaiseEvent.
		/// </summary>
		public ElementRegistrationEventArgs() {
			RoutedEvent = FormServiceController.ElementRegistrationEvent;
		}

		public ElementRegistrationAction Action { get; set; }
		public FormLevelServiceType ServiceTypes { get; set; }
	}
}
